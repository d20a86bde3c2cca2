/*
 * Builds the grid's auto-filter row, a single row in which each visible column that allows
 * auto-filtering gets a cell holding an editor bound to that column's AutoFilterValue. CreateView
 * makes new cells and RestoreCellSettings refits reused ones, and both finish in
 * SetCellSettingsCore, which wires the editor to the cell's apply-filter command and binds the
 * cell to data from GetCellData. Columns that disallow auto-filtering get no view and no cell
 * data. The row's content is invalidated only on refresh or grouping changes, and conditional
 * formatting is switched off for it.
 */
using DevExpress.Data;
using System;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class AutoFilterContentProvider : RowContentProvider {
        /// <summary>
        /// Always one row, because the filter editors are the row's whole content.
        /// </summary>
        protected override int RowCount { get { return 1; } }
        public AutoFilterContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData)
            : base(dataController, rowHeight, horizontalScrollingData, null, null) { }

        /// <summary>
        /// Produces text such as Equals '5' from the condition name and the filter value. Only the
        /// Equals condition runs the value through the column's display format, and only when the
        /// column filters by display text; other conditions use the value's ToString.
        /// </summary>
        string GetDisplayExpression(GridColumn column) {
            object item = column.AutoFilterValue;
            if(column.AutoFilterCondition == AutoFilterCondition.Equals) {
                if(column.ColumnFilterMode == ColumnFilterMode.DisplayText)
                    item = DisplayTextHelper.Instance.GetDisplayText(column.DisplayFormat, item);
                return string.Format("{0} '{1}'", column.AutoFilterCondition, item);
            }
            string itemString = item.ToString();
            return string.Format("{0} '{1}'", column.AutoFilterCondition, itemString);
        }
        protected override BaseCellView CreateView(int cellHandle) {
            // A column without auto-filtering yields null, so that position gets no cell view.
            if(VisibleColumns[cellHandle].AllowAutoFilter) {
                AutoFilterCellView cell = new AutoFilterCellView(VisibleColumns[cellHandle]);
                cell.Editor = ColumnAutoFilterEditorFactory.Create(VisibleColumns[cellHandle]);
                SetCellSettingsCore(cell, cellHandle);
                return cell;
            }
            return null;
        }
        protected override void RestoreCellSettings(BaseCellView cellView, int cellHandle) {
            if(!VisibleColumns[cellHandle].AllowAutoFilter) return;
            AutoFilterCellView editCell = cellView as AutoFilterCellView;
            editCell.Column = VisibleColumns[cellHandle];
            editCell.Editor = ColumnAutoFilterEditorFactory.ResetCellSettings(editCell.Editor, VisibleColumns[cellHandle]);
            SetCellSettingsCore(editCell, cellHandle);
        }
        void SetCellSettingsCore(AutoFilterCellView editCell, int cellHandle) {
            // Each change to the editor's value runs the cell's ApplyAutoFilterCommand, so every
            // edit applies the filter at once.
            editCell.Editor.EditValueChangedCommand = editCell.ApplyAutoFilterCommand;
            editCell.HorizontalOptions = LayoutOptions.FillAndExpand;
            editCell.VerticalOptions = LayoutOptions.FillAndExpand;
            editCell.Padding = CurrentTheme.CellCustomizer.Padding;
            editCell.BackgroundColor = CurrentTheme.AutoFilterPanelCustomizer.BackgroundColor;
            // -1 stands for no data row; GetCellData here ignores the row handle and reads the
            // column's AutoFilterValue.
            editCell.BindingContext = GetCellData(-1, cellHandle, null);
        }
        protected override CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) {
            if(VisibleColumns[cellHandle].AllowAutoFilter)
                return new CellData() { Index = new CellIndex(cellHandle, VisibleColumns[cellHandle].FieldName), Value = VisibleColumns[cellHandle].AutoFilterValue };
            return null;
        }
        protected override void HandleDataChanged(object sender, GridDataControllerDataChangedEventArgs args) {
            // Any other change type leaves the editors and their current values untouched.
            bool invalidateContent = args.ChangeType == GridDataControllerDataChangedType.Refresh || args.ChangeType == GridDataControllerDataChangedType.GroupingChanged;
            if(invalidateContent)
                DelegateInvalidateContent(invalidateContent, false);
        }
        protected override bool SupportsFontConditionalFormatting(CellView cell) {
            return false;
        }
        protected override bool ApplyConditionalFormatting(CellView cell) {
            return false;
        }
        public override void ResetConditionalFormatting() { }
    }
}
