/*
 * Holds the dark theme's dialog form colors, caption fonts and padding as plain settable
 * properties, with no layout logic. The regular caption sits on a blue background. The full-screen
 * variant uses the same platform-dependent dark gray as grid cells, with a gray border.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkDialogFormCustomizer : IDialogFormCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color CaptionBackgroundColor {
            get;
            set;
        }
        public ThemeFontAttributes CaptionFont {
            get;
            set;
        }
        public ThemeFontAttributes FullScreenCaptionFont {
            get;
            set;
        }
        public Thickness PanelPadding {
            get;
            set;
        }
        public Color FullScreenBorderColor {
            get;
            set;
        }
        public Color FullScreenBackgroundColor {
            get;
            set;
        }
        public DarkDialogFormCustomizer() {
            BackgroundColor = Color.FromRgb(68, 68, 69);
            CaptionBackgroundColor = Color.FromRgb(14, 133, 255);
            FullScreenBorderColor = new Color(0.29, 0.29, 0.30);
            FullScreenBackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            // Twenty units of padding on each of the four sides.
            PanelPadding = new Thickness(20, 20, 20, 20);
            CaptionFont = new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Large), FontAttributes.Bold, Color.White);
            // Starts with the same face, large size, bold weight and white color as CaptionFont,
            // but is a separate new object assigned to its own property.
            FullScreenCaptionFont = new ThemeFontAttributes("HelveticaNeue", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Large), FontAttributes.Bold, Color.White);
        }
    }
}
