/*
 * Defines the dark filter panel's colors, padding and font, places its content below a one-unit
 * top border, and fetches the dark clear-filter icon.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkFilterPanelCustomizer : IFilterPanelCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
            get;
            set;
        }
        public ThemeFontAttributes Font {
            get;
            set;
        }
        public Thickness PanelPadding {
            get;
            set;
        }
        /// <summary>
        /// Height of the border strip kept free along the panel's top edge.
        /// </summary>
        int borderThickness = 1;
        public DarkFilterPanelCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.30);
            PanelPadding = ThemeBase.CreateDefaultPadding();
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        /// <summary>
        /// Moves the content down one unit and shortens it by one, so its bottom edge stays put
        /// while X and width are untouched. Bounds (0, 0, 300, 44) become (0, 1, 300, 43).
        /// </summary>
        public virtual void LocateContentInPanel(View content, Rectangle contentBounds) {
            content.Layout(new Rectangle(contentBounds.X, contentBounds.Y + borderThickness, contentBounds.Width,
                      contentBounds.Height - borderThickness));
        }
        public virtual ImageSource CreateClearFilterImageSource() {
            return ThemeManager.AcquirePlatformImageSource("DarkClearFilter");
        }
    }
}
