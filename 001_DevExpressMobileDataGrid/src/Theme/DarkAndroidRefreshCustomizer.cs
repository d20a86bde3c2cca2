/*
 * Supplies the dark theme's Android pull-to-refresh bar color, the same blue that the light
 * theme's Android refresh customizer sets.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkAndroidRefreshCustomizer : IAndroidRefreshCustomizer {
        public Color BarColor {
            get;
            set;
        }
        public DarkAndroidRefreshCustomizer() {
            BarColor = Color.FromRgb(51, 181, 229);
        }
    }
}
