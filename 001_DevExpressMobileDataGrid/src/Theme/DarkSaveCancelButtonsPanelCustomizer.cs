/*
 * Sets the dark save and cancel button panel's colors and font. It uses a fixed dark gray
 * background that does not vary by platform, the shared gray border, and a bold light blue font
 * from ThemeBase's default font helper.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkSaveCancelButtonsPanelCustomizer : ISaveCancelButtonsPanelCustomizer {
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
        public DarkSaveCancelButtonsPanelCustomizer() {
            BackgroundColor = Color.FromRgb(48, 48, 48);
            BorderColor = new Color(0.29, 0.29, 0.30);
            Font = ThemeBase.CreateDefaultFont(Color.FromRgb(119, 199, 255), FontAttributes.Bold);
        }
    }
}
