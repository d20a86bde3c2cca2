/*
 * Holds the result of a hit test on the grid: the tested point, the view whose coordinates it is
 * in, and what lies there (row handle, cell, row container and element kind). Row handle,
 * container and element type can still be changed after construction, while location, relative
 * view and cell are fixed. LocationInView re-expresses the stored point in another view's
 * coordinates.
 */
using DevExpress.Mobile.Core;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class GridHitInfo {
        int rowHandle;
        GridCellInfo cellInfo;
        RowContainerBase rowContainer;
        GridElementType gridElementType;
        Point location;
        View relativeView;

        public int RowHandle {
            get { return rowHandle; }
            set { rowHandle = value; }
        }

        public GridCellInfo CellInfo {
            get { return cellInfo; }
        }

        public RowContainerBase RowContainer {
            get { return rowContainer; }
            set { rowContainer = value; }
        }

        public GridElementType GridElementType {
            get { return gridElementType; }
            set { gridElementType = value; }
        }

        public Point Location {
            get { return location; }
        }

        public View RelativeView {
            get { return relativeView; }
        }

        public GridHitInfo(View relativeView, Point location, int rowHandle, GridCellInfo cellInfo, RowContainerBase rowContainer, GridElementType gridElementType) {
            this.relativeView = relativeView;
            this.location = location;
            this.rowHandle = rowHandle;
            this.cellInfo = cellInfo;
            this.rowContainer = rowContainer;
            this.gridElementType = gridElementType;
        }

        /// <summary>
        /// With no relative view recorded, the point is returned unchanged, taken as already being
        /// in the target view's coordinates.
        /// </summary>
        public Point LocationInView(View view) {
            if(RelativeView != null)
                return RelativeView.ProjectToView(Location, view);
            return Location;
        }
    }
}
