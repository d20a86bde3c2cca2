/*
 * Sets the dark column chooser's label font to medium HelveticaNeue in light gray, built directly
 * rather than through ThemeBase's default font helper.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkColumnChooserCustomizer : IColumnChooserCustomizer {
        public ThemeFontAttributes LabelFont {
            get;
            set;
        }
        public DarkColumnChooserCustomizer() {
            LabelFont = new ThemeFontAttributes("HelveticaNeue",  ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Medium), FontAttributes.None, new Color(0.78, 0.78, 0.8));
        }
    }
}
