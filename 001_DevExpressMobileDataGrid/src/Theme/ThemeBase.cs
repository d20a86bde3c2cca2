/*
 * Abstract base for a grid theme: it holds one replaceable customizer per grid area and shared
 * factory methods for idiom-dependent padding and fonts. Subclasses fill the slots in their
 * constructors and supply a name, which ThemeManager uses to tell themes apart.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
	public abstract class ThemeBase {
		protected abstract string GetThemeName();
		/// <summary>
		/// Computed on each read from GetThemeName; it is not stored.
		/// </summary>
		public string Name { get { return GetThemeName(); } }
		public ICellCustomizer CellCustomizer { get; set; }
		public IEditorCustomizer EditorCustomizer { get; set; }
		public IHeaderCustomizer HeaderCustomizer { get; set; }
		public ITotalSummaryCustomizer TotalSummaryCustomizer { get; set; }
		public IGroupCustomizer GroupCustomizer { get; set; }
		public IFilterPanelCustomizer FilterPanelCustomizer { get; set; }
		public IGridControlCustomizer GridControlCustomizer { get; set; }
		public IAutoFilterPanelCustomizer AutoFilterPanelCustomizer { get; set; }
		public INewItemRowCustomizer NewItemRowCustomizer { get; set; }
		public IIOSRefreshCustomizer IOSRefreshCustomizer { get; set; }
		public IAndroidRefreshCustomizer AndroidRefreshCustomizer { get; set; }
		public ILoadMoreViewCustomizer LoadMoreViewCustomizer { get; set; }
		public IColumnChooserCustomizer ColumnChooserCustomizer { get; set; }
		public IDialogFormCustomizer DialogFormCustomizer { get; set; }
		public ISaveCancelButtonsPanelCustomizer SaveCancelButtonsPanelCustomizer { get; set; }
		public static Thickness CreateDefaultPadding() {
			// OnIdiom converts implicitly to Thickness for the current device idiom: 3 units left
			// and right on phones and 10 on tablets, with no vertical padding.
			return new OnIdiom<Thickness>() { Phone = new Thickness(3, 0, 3, 0), Tablet = new Thickness(10, 0, 10, 0) };
		}
		public static ThemeFontAttributes CreateDefaultFont(Color color) {
			return CreateDefaultFont(color, FontAttributes.None);
		}
		public static ThemeFontAttributes CreateDefaultFontForFormEditors(Color color) {
			return new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Large), FontAttributes.None, color);
		}
		/// <summary>
		/// Tablets get the mean of the Medium and Small named sizes and other idioms get Medium.
		/// For example, Medium 17 and Small 14 give 15.5 on a tablet. The family is always
		/// HelveticaNeue.
		/// </summary>
		public static ThemeFontAttributes CreateDefaultFont(Color color, FontAttributes attributes) {
			double size;
			if(Device.Idiom == TargetIdiom.Tablet)
				size = (ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Medium) + ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Small)) / 2;
			else
				size = ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Medium);
			return new ThemeFontAttributes("HelveticaNeue", size, attributes, color);
		}
	}
}
