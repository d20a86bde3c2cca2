/*
 * Shows the grid's total summary as one row of cells that a row content provider supplies. The
 * constructor registers the container as the provider's delegate, so the provider's invalidate,
 * arrange and update notifications map to the base class's RecreateLayout, ArrangeChildren and
 * UpdateLayout. Each cell is sized and filled from row 0 of the provider, and hit tests outside
 * the container's bounds return null.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class TotalSummaryContainer : RowContainerBase, IRowContentProviderDelegate, IHitTestAccess {
        protected override int ViewsCount { get { return RowContentProvider.CellsCount; } }

        public TotalSummaryContainer(IRowContentProvider rowContentProvider) : base(rowContentProvider) {
            this.RowContentProvider.RegisterDelegate(this);
            // The container takes the border color, while CustomizeAndLocateItem paints each cell
            // with the summary background color.
            BackgroundColor = CurrentTheme.TotalSummaryCustomizer.BorderColor;
        }

        protected override void CustomizeAndLocateItem(View item, Rectangle itemRect, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            item.BackgroundColor = CurrentTheme.TotalSummaryCustomizer.BackgroundColor;
            CurrentTheme.TotalSummaryCustomizer.LocateSummaryViewInPanel(item, itemRect, isFirst, isLast, isLeftFixedColumnBorder, isRightFixedColumnBorder);
        }

        protected override Size GetCellSize(int cellIndex) {
            // Width comes from the cell's column, and height is always row 0's height, so all
            // summary cells are the same height.
            return new Size(RowContentProvider.GetCellWidth(cellIndex), RowContentProvider.GetRowHeight(0));
        }

        protected override BaseCellView GetCellView(int cellIndex) {
            BaseCellView cellView = RowContentProvider.CreateView(cellIndex);
            UpdateCellData(cellView, cellIndex);
            return cellView;
        }

        protected override void UpdateCellData(BaseCellView cellView, int cellIndex) {
            if (cellView != null) {
                // Summary values are read for row 0. A null result leaves the view's current
                // binding context unchanged.
                CellData data = RowContentProvider.GetCellData(0, cellIndex, null);
                if (data != null)
                    cellView.BindingContext = data.Value;
            }
        }
        internal override void UpdateTheme() {
            // Resets the background and rebuilds every cell so CustomizeAndLocateItem applies the
            // current theme again.
            BackgroundColor = CurrentTheme.HeaderCustomizer.BorderColor;
            RecreateLayout();
        }

        void IRowContentProviderDelegate.ContentInvalidated(bool hardDropCaches, bool softDropCaches) {
            RecreateLayout();
        }

        void IRowContentProviderDelegate.ContentArranged() {
            ArrangeChildren();
        }

        void IRowContentProviderDelegate.ContentUpdated() {
            UpdateLayout();
        }

        GridHitInfo IHitTestAccess.HitTest(Point location) {
            // A point counts as a hit only if it lies from 0 up to but not including Width and
            // Height. With Width 300, X 299.9 hits and X 300 returns null.
            if ((location.Y < 0) || (location.X < 0) || (location.X >= Width) || (location.Y >= Height))
                return null;
            return new GridHitInfo(this, location, -1,
                    GetCellInfoByPosition(location.X), this, GridElementType.TotalSummary);
        }
    }
}
