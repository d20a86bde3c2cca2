/*
 * Styles the new item row in dark colors and lays each of its cell views into the row, trimming
 * border strips and applying DarkFixedColumnSeparatorHelper the same way the header customizer
 * does.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkNewItemRowCustomizer : INewItemRowCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
            get;
            set;
        }
        public ThemeFontAttributes Font {
            get;
            set;
        }
        /// <summary>
        /// Width of the bottom and right strips left free around each cell.
        /// </summary>
        double borderThickness = 1;
        public DarkNewItemRowCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.30);
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // This row follows the header rule rather than the data-cell rule: the last cell loses
            // two units of width. A last cell 100 wide becomes 98 here, where a data cell would
            // keep 100.
            double rightBorderThickness = isLast ? 2 * borderThickness : borderThickness;
            cell.Layout(new Rectangle(DarkFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, DarkFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder),
                    cellBounds.Height - borderThickness));
        }
        }
    }
