/*
 * Sets the dark theme's iOS refresh indicator to a light gray; the light theme uses a dark gray.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkIOSRefreshCustomizer : IIOSRefreshCustomizer {
        public Color RefreshColor {
            get;
            set;
        }
        public DarkIOSRefreshCustomizer() {
            RefreshColor = new Color(0.71, 0.71, 0.71);
        }
    }
}
