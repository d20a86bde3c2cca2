/*
 * Sets the light theme's Android pull-to-refresh bar to the same blue that the dark theme uses.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme { 
    public class LightAndroidRefreshCustomizer : IAndroidRefreshCustomizer {
        public Color BarColor {
            get;
            set;
        }
        public LightAndroidRefreshCustomizer() {
            BarColor = Color.FromRgb(51, 181, 229);
        }
    }
}
