/*
 * Gives group rows a dark gray background, default padding and a light gray font. It lays each
 * group view over its whole slot and supplies the dark right-arrow image.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkGroupCustomizer : IGroupCustomizer {
        public Color BackgroundColor {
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
        public DarkGroupCustomizer() {
            BackgroundColor = new Color(0.26, 0.26, 0.26);
            Padding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        /// <summary>
        /// No border is trimmed here, unlike data cells; the view gets exactly the bounds it is
        /// given.
        /// </summary>
        public virtual void LocateViewInRow(View view, Rectangle cellBounds) {
            view.Layout(cellBounds);
        }
        public virtual ImageSource CreateArrowRightImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkGroupArrowRight");
        }
    }
}
