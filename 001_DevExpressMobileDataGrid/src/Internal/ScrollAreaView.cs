/*
 * A Xamarin.Forms layout whose child layout and invalidation overrides do nothing, so children
 * keep the bounds callers give them.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class ScrollAreaView : Layout<View> {
        protected override void LayoutChildren(double x, double y, double width, double height) {
            
        }
        protected override void InvalidateLayout() { }
        protected override void InvalidateMeasure() {}
    }
}
