/*
 * Gives grid data cells their dark colors, padding and font, and places each cell view within its
 * row slot. LocateCellViewInRow trims one unit from the bottom and, except for the last column,
 * one from the right, then applies DarkFixedColumnSeparatorHelper's fixed-column adjustments. The
 * three image methods fetch the dark check-box state images from ThemeManager by resource name.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkCellCustomizer : ICellCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
            get;
            set;
        }
        public Color SelectionColor {
            get;
            set;
        }
        public Color SelectionFontColor {
            get;
            set;
        }
        public Color HighlightColor {
			get;
			set;
		}
        public Thickness Padding {
            get;
            set;
        }
        public ThemeFontAttributes Font {
			get;
			set;
		}
		/// <summary>
		/// Width of the strip left uncovered at a cell's bottom edge and right edge.
		/// </summary>
		double borderThickness = 1;
        public DarkCellCustomizer() {
			BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.30);
            // The first platform argument gives a brighter blue; the other three share the same
            // darker blue.
            SelectionColor = PlatformHelper.OnPlatform(Color.FromRgb(76, 161, 255), Color.FromRgb(47, 125, 154), Color.FromRgb(47,125,154), Color.FromRgb(47, 125, 154));
            SelectionFontColor = Color.White;
			HighlightColor = Color.FromRgb(255, 227, 76);
			Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
		public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // Unlike headers, the last column keeps its full width. A cell 100 wide and 40 tall
            // that is not last is laid out as 99 by 39, and the last one as 100 by 39.
            double rightBorderThickness = isLast ? 0 : borderThickness;
            cell.Layout(new Rectangle(DarkFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, DarkFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), cellBounds.Height - borderThickness));
		}
		public ImageSource CreateCheckedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkCheckedImage");
		}
		public ImageSource CreateUncheckedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkUncheckedImage");
		}
		public ImageSource CreateUnassignedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkUnassignedImage");
		}
	}
}
