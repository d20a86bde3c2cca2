/*
 * Adjusts a slot's X and width for the dark theme's fixed-column separators.
 */
namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkFixedColumnSeparatorHelper {
        public static double GetX(double x, bool isRightFixedColumnBorder) {
			if (!isRightFixedColumnBorder)
                return x;
			return x + 1;
		}
        /// <summary>
        /// A right border takes precedence when both flags are set and removes 1 unit, while a left
        /// border alone removes 2. Width 100 becomes 99 or 98.
        /// </summary>
        public static double GetWidth(double width, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			if(isRightFixedColumnBorder)
                return width - 1;
            else if (isLeftFixedColumnBorder)
                return width - 2;
            return width;
        }
    }
}
