/*
 * Holds the light load-more row's colors and font, a black activity indicator on white with a pale
 * gray border, and lays its view over the full slot.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class LightLoadMoreViewCustomizer : ILoadMoreViewCustomizer {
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
        public LightLoadMoreViewCustomizer() {
            ActivityViewColor = Color.Black;
            BackgroundColor = Color.White;
            BorderColor = new Color(0.86, 0.86, 0.88);
            Font = ThemeBase.CreateDefaultFont(Color.Black);            
        }
        /// <summary>
        /// No border strip is trimmed; the view takes the exact bounds passed in.
        /// </summary>
        public virtual void LocateViewInRow(View view, Rectangle cellBounds) {
            view.Layout(cellBounds);
        }
    }
}
