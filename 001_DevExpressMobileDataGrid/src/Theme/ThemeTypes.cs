/*
 * Declares the font value and the customizer contracts through which a theme gives each part of
 * the grid its colours, paddings, fonts, images and layout. ThemeFontAttributes holds a family,
 * size, attributes and colour, and can build a Xamarin.Forms Font or copy itself onto a Label.
 * FontSizeFromNamedSize turns a NamedSize into a size. The interfaces carry no code, and their
 * Locate methods receive a view with its bounds. The column-aligned ones also receive whether the
 * view is first or last in its row and whether it touches a left or right fixed-column border.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
	/// <summary>
	/// A font (family, size, attributes) with its colour, as the theme customizers hand it out.
	/// </summary>
	public class ThemeFontAttributes {
		/// <summary>
		/// Values are set only here, so changing a font means making a new instance.
		/// </summary>
		public ThemeFontAttributes(string fontFamily, double size, FontAttributes attributes, Color color) {
			FontFamily = fontFamily;
			Size = size;
			Attributes = attributes;
			Color = color;
		}
		public string FontFamily { get; private set; }
		public double Size { get; private set; }
		public FontAttributes Attributes { get; private set; }
		public Color Color { get; private set; }
		/// <summary>
		/// Built anew from the stored values on each read; the colour is not part of it.
		/// </summary>
		public Font FontObject { get { return Font.OfSize(FontFamily, Size).WithAttributes(Attributes); } }
		/// <summary>
		/// Sets only the four font and colour properties; anything else on the label stays.
		/// </summary>
		public void ApplyToLabel(Label label) {
			label.FontFamily = FontFamily;
			label.FontSize = Size;
			label.FontAttributes = Attributes;
			label.TextColor = Color;
		}
		public static double FontSizeFromNamedSize(NamedSize size) {
			// Asks the platform only when Xamarin.Forms has platform services; otherwise it falls
			// back to fixed sizes.
			if(Device.PlatformServices != null)
				return Device.GetNamedSize(size, typeof(Label));
			// Fallback sizes are Micro 10, Small 12, Medium 16 and Large 20, with anything else,
			// such as NamedSize.Default, giving 14.
			switch(size) {
				case NamedSize.Micro: return 10;
				case NamedSize.Small: return 12;
				case NamedSize.Medium: return 16;
				case NamedSize.Large: return 20;
				default: return 14;
			}
		}
	}
	/// <summary>
	/// One callback for objects that react when the theme changes.
	/// </summary>
	public interface IThemeChangingHandler {
		void OnThemeChanged();
	}
	public interface IAndroidRefreshCustomizer {
		Color BarColor { get; set; }
	}
	public interface IIOSRefreshCustomizer {
		Color RefreshColor { get; set; }
	}
	public interface IAutoFilterPanelCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		void LocateContentInPanel(View content, Rectangle contentBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
	}
	public interface ICellCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		Color SelectionColor { get; set; }
		Color SelectionFontColor { get; set; }
		Color HighlightColor { get; set; }
		Thickness Padding { get; set; }
		ThemeFontAttributes Font { get; set; }
		/// <summary>
		/// ICellCustomizer and IEditorCustomizer place a view in a row with the same signature.
		/// </summary>
		void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
		ImageSource CreateCheckedImageSource();
		ImageSource CreateUncheckedImageSource();
		/// <summary>
		/// Cells ask for three check images: checked, unchecked and unassigned.
		/// </summary>
		ImageSource CreateUnassignedImageSource();
	}
	public interface IColumnChooserCustomizer {
		ThemeFontAttributes LabelFont { get; set; }
	}
	public interface IDialogFormCustomizer {
		Color BackgroundColor { get; set; }
		Color CaptionBackgroundColor { get; set; }
		ThemeFontAttributes CaptionFont { get; set; }
		ThemeFontAttributes FullScreenCaptionFont { get; set; }
		Thickness PanelPadding { get; set; }
		Color FullScreenBorderColor { get; set; }
		Color FullScreenBackgroundColor { get; set; }
	}
	public interface IEditorCustomizer {
		Color EditorBackgroundColor { get; set; }
		Color UnfocusedCellHighlighting { get; set; }
		ThemeFontAttributes Font { get; set; }
		ThemeFontAttributes FormEditorsFont { get; set; }
		void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
	}
	public interface IFilterPanelCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		ThemeFontAttributes Font { get; set; }
		Thickness PanelPadding { get; set; }
		/// <summary>
		/// The filter panel's content is placed by bounds alone, without the column-position flags.
		/// </summary>
		void LocateContentInPanel(View content, Rectangle contentBounds);
		ImageSource CreateClearFilterImageSource();
	}
	public interface IGridControlCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		/// <summary>
		/// The grid border is a Thickness, so each side can differ.
		/// </summary>
		Thickness BorderThickness { get; set; }
		Color PopupMenuHighlightColor { get; set; }
	}
	public interface IGroupCustomizer {
		Color BackgroundColor { get; set; }
		Thickness Padding { get; set; }
		ThemeFontAttributes Font { get; set; }
		/// <summary>
		/// Group rows and the load-more row are also placed by bounds alone.
		/// </summary>
		void LocateViewInRow(View view, Rectangle cellBounds);
		ImageSource CreateArrowRightImageSource();
	}
	public interface IHeaderCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		Thickness Padding { get; set; }
		ThemeFontAttributes Font { get; set; }
		void LocateHeaderViewInPanel(View header, Rectangle headerBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
		ImageSource CreateArrowDownImageSource();
		ImageSource CreateArrowUpImageSource();
		ImageSource CreateArrowNoneImageSource();
	}
	public interface ILoadMoreViewCustomizer {
		Color BackgroundColor { get; set; }
		Color ActivityViewColor { get; set; }
		ThemeFontAttributes Font { get; set; }
		Color BorderColor { get; set; }
		void LocateViewInRow(View view, Rectangle cellBounds);
	}
	public interface INewItemRowCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		ThemeFontAttributes Font { get; set; }
		void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
	}
	public interface ISaveCancelButtonsPanelCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		ThemeFontAttributes Font { get; set; }
	}
	public interface ITotalSummaryCustomizer {
		Color BackgroundColor { get; set; }
		Color BorderColor { get; set; }
		Thickness Padding { get; set; }
		ThemeFontAttributes Font { get; set; }
		void LocateSummaryViewInPanel(View summaryView, Rectangle summaryBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder);
	}
}
