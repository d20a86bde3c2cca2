/*
 * Maps a nullable check state to an image from the current theme's cell customizer. Null gives the
 * unassigned image, true the checked one and false the unchecked one.
 */
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    class CheckEditIconHelper {
        public static ImageSource GetImageSource(bool? value) {
            if (value == null)
                return ThemeManager.Theme.CellCustomizer.CreateUnassignedImageSource();
            else if (value.Value)
                return ThemeManager.Theme.CellCustomizer.CreateCheckedImageSource();
            else
                return ThemeManager.Theme.CellCustomizer.CreateUncheckedImageSource();
        }
    }
}
