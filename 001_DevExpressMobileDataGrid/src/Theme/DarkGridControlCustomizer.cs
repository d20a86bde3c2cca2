/*
 * Sets the dark grid's outer background, border color, border thickness and popup menu highlight;
 * it only stores values and does no layout.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkGridControlCustomizer : IGridControlCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
            get;
            set;
        }
        public Thickness BorderThickness {
            get;
            set;
        }
        public Color PopupMenuHighlightColor {
            get;
            set;
        }
        public DarkGridControlCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.30);
            // A uniform border of one unit on all four sides.
            BorderThickness = new Thickness(1);
            // Black at alpha 64 out of 255, about a quarter opaque, so the highlight darkens
            // whatever lies beneath it.
            PopupMenuHighlightColor = Color.FromRgba(0, 0, 0, 64);
        }
    }
}
