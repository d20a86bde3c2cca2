/*
 * Supplies the total summary row: one TotalSummaryView per visible column, built from that
 * column's summary label. Each cell's data wraps the first summary whose FieldName matches the
 * column. The row reports no data rows or groups, ignores data-changed notifications and has
 * nothing to restore on reused views. Summaries arrive through SetTotalSummariesCollection, which
 * stores the list and invalidates content; until then, every cell's data is null.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class TotalSummaryContentProvider : BaseContentProvider {
        IList<GridColumnSummary> TotalSummaries { get; set; }
        public TotalSummaryContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData) : base(dataController, rowHeight, horizontalScrollingData) {
        }
        protected override BaseCellView CreateView(int cellHandle) {
            return new TotalSummaryView( VisibleColumns[cellHandle].CreateTotalSummaryLabel()) {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = CurrentTheme.CellCustomizer.Padding
            };
        }
        protected override void RestoreCellSettings(BaseCellView cellView, int cellHandle) {
        }
        protected override void HandleDataChanged(object sender, GridDataControllerDataChangedEventArgs args) {
        }
        protected override CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) {
            // A column without a matching summary gets null data. When several summaries share one
            // field, the first in the list is used.
            GridColumnSummary summary = GetSummaryForColumn(VisibleColumns[cellHandle].FieldName);
            if(summary != null) {
                CellData cellData = reuseCellData != null ? reuseCellData : new CellData();
                // The cell's Value pairs the summary with the column's DisplayFormat.
                cellData.Value = new TotalSummaryItemData(summary, VisibleColumns[cellHandle].DisplayFormat);
                return cellData;
            }
            return null;
        }
        protected override int RowCount {
            get { return 0; }
        }
        protected override int GroupCount {
            get { return 0; }
        }
        GridColumnSummary GetSummaryForColumn(string fieldName) {
            if(TotalSummaries == null)
                return null;
            foreach(var summary in TotalSummaries)
                if(summary.FieldName == fieldName)
                    return summary;
            return null;
        }
        bool IsColumnHasSummary(string fieldName) {
            if(TotalSummaries == null)
                return false;
            return GetSummaryForColumn(fieldName) != null;
        }
        public void SetTotalSummariesCollection(IList<GridColumnSummary> totalSummaries) {
            TotalSummaries = totalSummaries;
            DelegateInvalidateContent(true, false);
        }
    }
}
