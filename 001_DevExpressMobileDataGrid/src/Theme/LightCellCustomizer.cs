/*
 * Gives data cells the light theme's white background, pale gray border, black font and selection
 * colors. Each cell view is placed in its row with a one-unit bottom trim, plus a right trim on
 * every column except the last. LightFixedColumnSeparatorHelper then adjusts for fixed columns.
 * The three virtual image methods fetch the light check-box state images by name from
 * ThemeManager, and a subclass can override any of them.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class LightCellCustomizer : ICellCustomizer {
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
        /// One unit kept free at the bottom of each cell, and at its right unless it is the last
        /// column.
        /// </summary>
        double borderThickness = 1;
        public LightCellCustomizer() {
            BackgroundColor = Color.White;
            BorderColor = new Color(0.86, 0.86, 0.88);
            // The second platform argument pairs a pale blue selection with the black text set on
            // the next line; the other arguments keep white text on a stronger blue.
            SelectionColor = PlatformHelper.OnPlatform(Color.FromRgb(76, 161, 255), Color.FromRgb(157, 216, 237), Color.FromRgb(47, 125, 154), Color.FromRgb(47, 125, 154));
            SelectionFontColor = PlatformHelper.OnPlatform(Color.White, Color.Black, Color.White, Color.White);
            HighlightColor = Color.FromRgb(255, 227, 76);
            Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(Color.Black);
        }
        public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // A cell 100 wide and 40 tall that is not last is laid out as 99 by 39 before
            // LightFixedColumnSeparatorHelper changes X or width.
            double rightBorderThickness = isLast ? 0 : borderThickness;
            cell.Layout(new Rectangle(LightFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, LightFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), cellBounds.Height - borderThickness));
        }
        public virtual ImageSource CreateCheckedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("LightCheckedImage");
        }
        public virtual ImageSource CreateUncheckedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("LightUncheckedImage");
        }
		public virtual ImageSource CreateUnassignedImageSource() {
            return ThemeManager.AcquirePlatformImageSource("LightUnassignedImage");
		}
	}
}
