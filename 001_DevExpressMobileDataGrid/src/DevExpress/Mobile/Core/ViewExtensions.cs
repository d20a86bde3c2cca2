/*
 * Maps a point or rectangle from one view's coordinates into another's by summing each view's
 * position up its parent chain to a common root.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.Core {
    public static class ViewExtensions {
        /// <summary>
        /// Adds the X and Y of every element that has a parent and subtracts the scroll offset of
        /// ExtendedScrollView elements on the way. The root's own position is not added, and the
        /// root is returned through the out parameter.
        /// </summary>
        static Point FullViewOffset(VisualElement view, out VisualElement root) {
            Point result = Point.Zero;
            VisualElement current = view;
            while (VisualElementHelper.GetParentView(current) != null) {
                result = result.Offset(current.X, current.Y);
                ExtendedScrollView sv = current as ExtendedScrollView;
                if (sv != null)
                    result = result.Offset(-sv.Offset.X, -sv.Offset.Y);
                current = VisualElementHelper.GetParentView(current);
            }
            root = current;
            return result;
        }
        public static Point ProjectToView(this View view, Point location, View target) {
            if (target == null) return Point.Zero;
            VisualElement vRoot, tRoot;
            var vOffset = FullViewOffset(view, out vRoot);
            var tOffset = FullViewOffset(target, out tRoot);
            // Views under different roots share no common origin, so the location is returned
            // unprojected.
            if (vRoot != tRoot) return location; //you cannot use full offset
            // For example, a view offset of (10,50) and a target offset of (0,20) move the point
            // (5,5) to (15,35).
            return location.Offset(vOffset.X - tOffset.X, vOffset.Y - tOffset.Y);
        }
        /// <summary>
        /// Only the location is projected; the size is kept as given.
        /// </summary>
        public static Rectangle ProjectToView(this View view, Rectangle bounds, View target) {
            return new Rectangle(view.ProjectToView(bounds.Location, target), bounds.Size);
        }
    }
}
