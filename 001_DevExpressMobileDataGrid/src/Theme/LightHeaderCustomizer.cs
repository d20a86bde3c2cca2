/*
 * Styles column headers for the light theme with a bold black font on white. Each header is placed
 * in the panel with one unit trimmed from the bottom and one from the right, or two for the last
 * header, before LightFixedColumnSeparatorHelper adjusts for fixed columns. The arrow methods
 * return the light down, up and none arrows by name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
	public class LightHeaderCustomizer : IHeaderCustomizer {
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
        double borderThickness = 1;
		public LightHeaderCustomizer() {
			BackgroundColor = Color.White;
			BorderColor = new Color(0.86, 0.86, 0.88);
			Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(Color.Black, FontAttributes.Bold);
		}
		public virtual void LocateHeaderViewInPanel(View header, Rectangle headerBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // A last header 100 wide and 40 tall gets 98 by 39 before the helper runs; any other
            // header gets 99 by 39.
            double rightBorderThickness = isLast ? 2 * borderThickness : borderThickness;
            header.Layout(new Rectangle(LightFixedColumnSeparatorHelper.GetX(headerBounds.X, isRightFixedColumnBorder), headerBounds.Y, LightFixedColumnSeparatorHelper.GetWidth(headerBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), headerBounds.Height - borderThickness));
		}
		public virtual ImageSource CreateArrowDownImageSource() {
			return ThemeManager.AcquirePlatformImageSource("LightArrowDown");
		}
		public virtual ImageSource CreateArrowUpImageSource() {
			return ThemeManager.AcquirePlatformImageSource("LightArrowUp");
		}
		public virtual ImageSource CreateArrowNoneImageSource() {
			return ThemeManager.AcquirePlatformImageSource("LightArrowNone");
		}
	}
}
