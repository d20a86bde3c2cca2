/*
 * Light-theme customizers for each grid area: constructors fill default colours, fonts and
 * paddings, and the Locate methods give each view a layout rectangle inset from its slot. The
 * inset leaves room for border lines and fixed-column separators. LightTheme puts one of these in
 * each customizer slot of ThemeBase, and LightFixedColumnSeparatorHelper holds the separator
 * arithmetic that several Locate methods share. Paddings and most fonts come from ThemeBase
 * helpers, so they vary by device idiom, and image sources are looked up through ThemeManager by
 * resource name.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
	public class LightTotalSummaryCustomizer :  ITotalSummaryCustomizer {
		double borderThickness = 1;
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public Thickness Padding { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public LightTotalSummaryCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			Padding = ThemeBase.CreateDefaultPadding();
			Font = ThemeBase.CreateDefaultFont(Color.Black);
		}
		/// <summary>
		/// The local borderThickness hides the field: it is 2 in the last column and 0 elsewhere,
		/// so only the last summary loses width. The field's 1 is always taken off the top.
		/// Example: bounds (0,0,100,40) give (0,1,98,39) when isLast and (0,1,100,39) otherwise.
		/// </summary>
		public virtual void LocateSummaryViewInPanel(View summaryView, Rectangle summaryBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			double borderThickness = isLast ? 2 * this.borderThickness : 0;
			summaryView.Layout(new Rectangle(summaryBounds.X, summaryBounds.Y + this.borderThickness, summaryBounds.Width - borderThickness, summaryBounds.Height - this.borderThickness));
		}
	}
	public class LightGroupCustomizer : IGroupCustomizer {
		public Color BackgroundColor { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public Thickness Padding { get; set; }
		public LightGroupCustomizer() {
			// Picks one of four background colours by platform through PlatformHelper; three of
			// the four values are the same.
			BackgroundColor = PlatformHelper.OnPlatform<Color>(Color.FromRgb(239, 239, 244), Color.FromRgb(242, 242, 242), Color.FromRgb(239, 239, 244), Color.FromRgb(239, 239, 244));
			Padding = ThemeBase.CreateDefaultPadding();
			Font = ThemeBase.CreateDefaultFont(Color.Black);
		}
		/// <summary>
		/// Group rows get their bounds unchanged, with no border inset.
		/// </summary>
		public virtual void LocateViewInRow(View view, Rectangle cellBounds) {
			view.Layout(cellBounds);
		}
		/// <summary>
		/// Loads the arrow image by resource name through ThemeManager, not from a file path.
		/// </summary>
		public virtual ImageSource CreateArrowRightImageSource() {
			var result = ThemeManager.AcquirePlatformImageSource("LightGroupArrowRight");
			return result;
		}
    }
	public class LightEditorCustomizer : IEditorCustomizer {
		double borderThickness = 1;
		public Color EditorBackgroundColor { get; set; }
		public Color UnfocusedCellHighlighting { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public ThemeFontAttributes FormEditorsFont { get; set; }
		public LightEditorCustomizer() {
			EditorBackgroundColor = Color.White;
			UnfocusedCellHighlighting = Color.FromRgb(219, 236, 255);
			Font = ThemeBase.CreateDefaultFont(Color.Black);
			FormEditorsFont = ThemeBase.CreateDefaultFontForFormEditors(Color.Black);
		}
		/// <summary>
		/// One unit is taken off both width and height for the cell border, then the separator
		/// helper adjusts for fixed columns. Example: bounds (10,0,100,40) beside a right fixed
		/// border give (11,0,98,39); beside a left fixed border they give (10,0,97,39).
		/// </summary>
		public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			cell.Layout(new Rectangle(LightFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, LightFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - borderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), cellBounds.Height - borderThickness));
		}
	}
	public class LightFilterPanelCustomizer : IFilterPanelCustomizer {
		int borderThickness = 1;
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public Thickness PanelPadding { get; set; }
		public LightFilterPanelCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			PanelPadding = ThemeBase.CreateDefaultPadding();
			Font = ThemeBase.CreateDefaultFont(Color.Black);
		}
		/// <summary>
		/// Content is moved down by one unit and made shorter by one, which leaves a strip at the
		/// top. Width is not changed. Example: (0,0,300,44) becomes (0,1,300,43).
		/// </summary>
		public virtual void LocateContentInPanel(View content, Rectangle contentBounds) {
			content.Layout(new Rectangle(contentBounds.X, contentBounds.Y + borderThickness, contentBounds.Width, contentBounds.Height - borderThickness));
		}
		public virtual ImageSource CreateClearFilterImageSource() {
			var restult = ThemeManager.AcquirePlatformImageSource("LightClearFilter");
			return restult;
		}
	}
	public class LightAutoFilterPanelCustomizer : IAutoFilterPanelCustomizer {
		int borderThickness = 1;
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		/// <summary>
		/// Internal, unlike the other properties, and used only as an argument to the layout helper
		/// below.
		/// </summary>
		internal Thickness PanelPadding { get; set; }
		public LightAutoFilterPanelCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			PanelPadding = ThemeBase.CreateDefaultPadding();
		}
		/// <summary>
		/// The layout itself always trims one unit from width and height, with the separator
		/// adjustment. The value border, 2 in the last column and 1 otherwise, goes only to
		/// DarkAutoFilterPanelCustomizer.ForcePickerLayoutForWinPhone, which is called after the
		/// default layout has been applied.
		/// </summary>
		public virtual void LocateContentInPanel(View content, Rectangle contentBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			int border = isLast ? 2 * borderThickness : borderThickness;
			content.Layout(new Rectangle(LightFixedColumnSeparatorHelper.GetX(contentBounds.X, isRightFixedColumnBorder), contentBounds.Y, LightFixedColumnSeparatorHelper.GetWidth(contentBounds.Width - borderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), contentBounds.Height - borderThickness));
			DarkAutoFilterPanelCustomizer.ForcePickerLayoutForWinPhone(content, contentBounds, border, PanelPadding, borderThickness);
		}
	}
	public class LightGridControlCustomizer : IGridControlCustomizer {
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public Thickness BorderThickness { get; set; }
		public Color PopupMenuHighlightColor { get; set; }
		public LightGridControlCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			BorderThickness = new Thickness(1);
			// The Xamarin.Forms integer overload takes 0 to 255 per channel, so this is black at
			// an alpha of 64 of 255, about a quarter opacity.
			PopupMenuHighlightColor = Color.FromRgba(0, 0, 0, 64);
		}
	}
	public class LightNewItemRowCustomizer : INewItemRowCustomizer {
		double borderThickness = 1;
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public LightNewItemRowCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			Font = ThemeBase.CreateDefaultFont(Color.Black);
		}
		/// <summary>
		/// Width loses 2 units in the last column and 1 elsewhere. Height always loses the field's
		/// 1. Example: bounds (200,0,100,40) in the last column with no fixed borders give
		/// (200,0,98,39).
		/// </summary>
		public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			double borderThickness = isLast ? 2 * this.borderThickness : this.borderThickness;
			cell.Layout(new Rectangle(LightFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, LightFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - borderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), cellBounds.Height - this.borderThickness));
		}
	}
	public class LightColumnChooserCustomizer : IColumnChooserCustomizer {
		public ThemeFontAttributes LabelFont { get; set; }
		public LightColumnChooserCustomizer() {
			// A fixed Medium size, so unlike CreateDefaultFont this label is not reduced on
			// tablets.
			LabelFont = new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Medium), FontAttributes.None, Color.Black);
		}
	}
	public class LightDialogFormCustomizer : IDialogFormCustomizer {
		public Color BackgroundColor { get; set; }
		public ThemeFontAttributes CaptionFont { get; set; }
		public ThemeFontAttributes FullScreenCaptionFont { get; set; }
		public Color CaptionBackgroundColor { get; set; }
		public Thickness PanelPadding { get; set; }
		public Color FullScreenBorderColor { get; set; }
		public Color FullScreenBackgroundColor { get; set; }
		public LightDialogFormCustomizer() {
			BackgroundColor = Color.White;
			// A fixed 20 on every side, not scaled by device idiom like CreateDefaultPadding.
			PanelPadding = new Thickness(20, 20, 20, 20);
			FullScreenBorderColor = new Color(0.86, 0.86, 0.88);
			FullScreenBackgroundColor = Color.White;
			// The full-screen caption is black on a light background, while CaptionFont below is
			// white so it can sit on the blue CaptionBackgroundColor.
			FullScreenCaptionFont = new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Large), FontAttributes.Bold, Color.Black);
			CaptionFont = new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Large), FontAttributes.Bold, Color.White);
			CaptionBackgroundColor = Color.FromRgb(0, 122, 255);
		}
	}
	public class LightSaveCancelButtonsPanelCustomizer : ISaveCancelButtonsPanelCustomizer {
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public ThemeFontAttributes Font { get; set; }
		public LightSaveCancelButtonsPanelCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = Color.FromRgb(141, 184, 255);
			Font = ThemeBase.CreateDefaultFont(Color.FromRgb(40, 134, 238), FontAttributes.Bold);
		}
	}
	/// <summary>
	/// Separator arithmetic for cells next to a fixed column boundary, shared by the editor,
	/// auto-filter and new-item-row layouts.
	/// </summary>
	public class LightFixedColumnSeparatorHelper {
		/// <summary>
		/// Only a right fixed-column border moves the view, shifting it one unit to the right.
		/// </summary>
		public static double GetX(double x, bool isRightFixedColumnBorder) {
			if(!isRightFixedColumnBorder)
				return x;
			return x + 1.0;
		}
		/// <summary>
		/// The right border takes precedence: when both flags are set, only 1 is subtracted, not 2.
		/// Example: width 99 gives 98 for a right border, 97 for a left border only, and 99 with
		/// neither.
		/// </summary>
		public static double GetWidth(double width, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			if(isRightFixedColumnBorder)
				return width - 1.0;
			if(isLeftFixedColumnBorder)
				return width - 2.0;
			return width;
		}
	}
	public class LightTheme : ThemeBase {
		/// <summary>
		/// Fills all fifteen customizer slots that ThemeBase declares, so none is left null for the
		/// grid to read.
		/// </summary>
		public LightTheme() {
			this.CellCustomizer = new LightCellCustomizer();
			this.HeaderCustomizer = new LightHeaderCustomizer();
			this.TotalSummaryCustomizer = new LightTotalSummaryCustomizer();
			this.GroupCustomizer = new LightGroupCustomizer();
			this.EditorCustomizer = new LightEditorCustomizer();
			this.FilterPanelCustomizer = new LightFilterPanelCustomizer();
			this.GridControlCustomizer = new LightGridControlCustomizer();
			this.AutoFilterPanelCustomizer = new LightAutoFilterPanelCustomizer();
			this.NewItemRowCustomizer = new LightNewItemRowCustomizer();
			this.IOSRefreshCustomizer = new LightIOSRefreshCustomizer();
			this.AndroidRefreshCustomizer = new LightAndroidRefreshCustomizer();
			this.LoadMoreViewCustomizer = new LightLoadMoreViewCustomizer();
			this.ColumnChooserCustomizer = new LightColumnChooserCustomizer();
			this.DialogFormCustomizer = new LightDialogFormCustomizer();
			this.SaveCancelButtonsPanelCustomizer = new LightSaveCancelButtonsPanelCustomizer();
		}
		/// <summary>
		/// ThemeManager compares this name when ThemeName is set, so a Light request with a
		/// LightTheme already active builds no new instance.
		/// </summary>
		protected override string GetThemeName() {
			return Themes.Light;
		}
	}
}
