/*
 * Holds the dark load-more row's colors and font, with a white activity indicator over the
 * platform-dependent dark background. It places the row's view over its full slot without trimming
 * any border.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkLoadMoreViewCustomizer : ILoadMoreViewCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color ActivityViewColor {
            get;
            set;
        }
        public ThemeFontAttributes Font {
			get;
			set;
        }
	    public Color BorderColor {
			get;
			set;
	    }        
        public DarkLoadMoreViewCustomizer() {
            ActivityViewColor = Color.White;
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.3);
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        /// <summary>
        /// Uses the given bounds as they are, just as the group customizer and the light load-more
        /// customizer do.
        /// </summary>
        public virtual void LocateViewInRow(View view, Rectangle cellBounds) {
            view.Layout(cellBounds);
        }
    }
}
