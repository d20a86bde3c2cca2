/*
 * Styles column headers for the dark theme with a bold light gray font and places each header view
 * inside the header panel. It leaves border strips at the right and bottom, then applies
 * DarkFixedColumnSeparatorHelper for fixed-column separators. The three arrow methods return the
 * dark down, up and none arrow images by resource name.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkHeaderCustomizer : IHeaderCustomizer {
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
		/// Border width in layout units, removed from every header's height and from its width.
		/// </summary>
		double borderThickness = 1;
        public DarkHeaderCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
			BorderColor = new Color(0.29, 0.29, 0.3);
            Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8), FontAttributes.Bold);
        }
        public virtual void LocateHeaderViewInPanel(View header, Rectangle headerBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			// The last header loses two units of width instead of one. For example, a last header
			// at X 200 and width 100 with isRightFixedColumnBorder set gets width 98, then 97
			// after the helper, and its X moves to 201.
			double rightBorderThickness = isLast ? 2 * borderThickness : borderThickness;
			header.Layout(new Rectangle(DarkFixedColumnSeparatorHelper.GetX(headerBounds.X, isRightFixedColumnBorder), headerBounds.Y, DarkFixedColumnSeparatorHelper.GetWidth(headerBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), headerBounds.Height - borderThickness));
		}
        public virtual ImageSource CreateArrowDownImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkArrowDown");
        }
        public virtual ImageSource CreateArrowUpImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkArrowUp");
        }
        public virtual ImageSource CreateArrowNoneImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkArrowNone");
        }
    }
}
