/*
 * Styles the total summary panel in dark colors and places each column's summary view below a
 * one-unit top border, narrowing only the last one.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkTotalSummaryCustomizer : ITotalSummaryCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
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
		/// Height of the top strip left free, and half of the width taken from the last summary.
		/// </summary>
		double borderThickness = 1;
        public DarkTotalSummaryCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.3);
            Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        public virtual void LocateSummaryViewInPanel(View summaryView, Rectangle summaryBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // Only the last summary is narrowed, by two units. For example, bounds (300, 0, 100,
            // 40) for the last column become (300, 1, 98, 39), while any other column keeps its
            // width of 100.
            double rightBorderThickness = isLast ? 2 * borderThickness : 0;
            summaryView.Layout(new Rectangle(summaryBounds.X, summaryBounds.Y + borderThickness, summaryBounds.Width - rightBorderThickness, summaryBounds.Height - borderThickness));
        }
    }
}
