/*
 * Sets the light theme's iOS refresh indicator to a dark gray, 0.17 on each channel.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class LightIOSRefreshCustomizer : IIOSRefreshCustomizer {
        public Color RefreshColor {
            get;
            set;
        }
        public LightIOSRefreshCustomizer() {
            RefreshColor = new Color(0.17, 0.17, 0.17);
        }
    }
}
