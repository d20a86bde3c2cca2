/*
 * Adapts the grid control to the export engine's view, column and row interfaces.
 * GridViewImplementer gives the exporter columns, rows, summaries and format rules, wrapping
 * columns in ColumnImplementer and data rows in DataRowImplementer. Cell values are read back by
 * using a row's LogicalPosition as the grid row handle and the column's field name. In a grouped
 * grid, each group becomes one GroupRowImplementer holding its data rows.
 * GridColumnFormatTypeCalculator maps a column's kind and display format to an export format type.
 * Merging, group headers and the view caption return fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Export;
using DevExpress.XtraExport.Helpers;
using Xl = DevExpress.XtraExport.Xl;

namespace DevExpress.Mobile.DataGrid.Internal {
    /// <summary>
    /// Both LogicalPosition and RowHandle return the handle given at construction. The row level is
    /// 1 in a grouped grid, placing data rows under group rows, and 0 otherwise.
    /// </summary>
    public class DataRowImplementer : IRowBase {
        readonly protected GridControl grid;
        readonly protected int rowCore;
        readonly int dataSourceRowIndexCore;

        public DataRowImplementer(GridControl grid, int rowHandle, int dataSourceRowIndex) {
            this.grid = grid;
            this.rowCore = rowHandle;
            this.dataSourceRowIndexCore = dataSourceRowIndex;
        }
        #region IRow Members
        public int LogicalPosition {
            get { return rowCore; }
        }
        public int RowHandle {
            get { return rowCore; }
        }
        public int DataSourceRowIndex {
            get { return dataSourceRowIndexCore; }
        }
        public virtual int GetRowLevel() {
            return grid.IsGrouped ? 1 : 0;
        }
        public virtual bool IsGroupRow {
            get { return false; }
        }
        /// <summary>
        /// Rows carry no format settings of their own.
        /// </summary>
        public FormatSettings FormatSettings {
            get {
                return null;
            }
        }
        #endregion
    }
    /// <summary>
    /// Equality and hashing go by the wrapped GridColumn only. Two wrappers of the same column at
    /// different indexes are therefore equal.
    /// </summary>
    public class ColumnImplementer : IColumn {
        /// <summary>
        /// Each instance builds its own formatting object with an empty font and fill, and
        /// Appearance returns it.
        /// </summary>
        Xl.XlCellFormatting defaultColumnCellFormatting = CreateDefaultColumnCellFormatting(); 
        readonly GridControl grid;
        readonly GridColumn columnCore;
        readonly int indexCore;

        public ColumnImplementer(GridControl grid, GridColumn column, int index) {
            this.grid = grid;
            this.columnCore = column;
            this.indexCore = index;
        }

        static Xl.XlCellFormatting CreateDefaultColumnCellFormatting() {
            Xl.XlCellFormatting result = new Xl.XlCellFormatting();
            result.Font = new Xl.XlFont();
            result.Fill = new Xl.XlFill();
            return result;
        }

        /// <summary>
        /// The group-related members return fixed values: no nested columns, group level 0, no
        /// group header, not a group column and not collapsed.
        /// </summary>
        public IEnumerable<IColumn> GetAllColumns() {
            return null;
        }
        public int GetColumnGroupLevel() {
            return 0;
        }
        public string GetGroupColumnHeader() {
            return null;
        }
        public bool IsGroupColumn {
            get { return false; }
        }
        public bool IsCollapsed {
            get { return false; }
        }
        #region IColumn Members
        public GridColumn GridColumn { get { return this.columnCore; } }
        public string Header {
            get { return columnCore.ActualCaption; }
        }
        /// <summary>
        /// Name returns the caption as well, not the field name.
        /// </summary>
        public string Name {
            get { return columnCore.ActualCaption; }
        }
        public string FieldName {
            get { return columnCore.FieldName; }
        }
        string GetFormatString() {
            return columnCore.DisplayFormat;
        }
        public string HyperlinkEditorCaption {
            get { return columnCore.ActualCaption; }
        }
        public int LogicalPosition {
            get { return indexCore; }
        }
        public override bool Equals(object obj) {
            ColumnImplementer other = obj as ColumnImplementer;
            return other != null && other.columnCore == this.columnCore;
        }
        public override int GetHashCode() {
            return columnCore.GetHashCode();
        }
        /// <summary>
        /// Math.Round uses banker's rounding by default, so an ActualWidth of 120.5 gives 120 and
        /// 121.5 gives 122.
        /// </summary>
        public int Width {
            get { return (int)Math.Round(columnCore.ActualWidth); }
        }
        /// <summary>
        /// Found by searching the grid's visible columns on each access; a hidden column gives -1.
        /// This index can differ from LogicalPosition, which is fixed at construction.
        /// </summary>
        public int VisibleIndex {
            get { return this.grid.GetVisibleColumns().IndexOf(columnCore); }
        }
        public int GroupIndex {
            get { return -1; }
        }
        public Type ColumnType {
            get { return columnCore.GetPreferredDataType(); }
        }
        /// <summary>
        /// Builds a new settings object on each access from the column's display format and
        /// preferred data type.
        /// </summary>
        public FormatSettings FormatSettings {
            get {
                FormatSettings formatSettings = new FormatSettings();
                formatSettings.FormatType = GridColumnFormatTypeCalculator.Calculate(columnCore);
                formatSettings.FormatString = GetFormatString();
                formatSettings.ActualDataType = columnCore.GetPreferredDataType();
                return formatSettings;
            }
        }
        public ColumnEditTypes ColEditType {
            get {
                if (columnCore is PickerColumn) return ColumnEditTypes.LookUp;
                if (columnCore is ImageColumn) return ColumnEditTypes.Image;
                return ColumnEditTypes.Default;
            }
        }
        public bool IsVisible {
            get { return columnCore.IsVisible; }
        }
        public bool HasGroupIndex {
            get { return GroupIndex != -1; }
        }
        /// <summary>
        /// For picker columns, returns the display texts in the dictionary's key order. Other
        /// column kinds return null.
        /// </summary>
        public IEnumerable<object> DataValidationItems {
            get {
                PickerColumn pickerColumn = columnCore as PickerColumn;
                if (pickerColumn == null)
                    return null;
                var lookupExportInfo = new List<object>();
                Dictionary<object, string> origKeys = pickerColumn.FormattedDisplayTexts;
                foreach (object origKey in origKeys.Keys)
                    lookupExportInfo.Add(origKeys[origKey]);
                return lookupExportInfo;
            
            }
        }
        #endregion
        #region IObjectInfo Members
        public Xl.XlCellFormatting Appearance {
            get { return defaultColumnCellFormatting; }
        }
        public bool IsFixedLeft {
            get { return false; }
        }
        #endregion
    }
    /// <summary>
    /// Calculate checks in order. An empty display format gives None. A format containing both "{"
    /// and "}", such as "{0:n2}", gives Custom. Otherwise the column kind decides through Visit:
    /// number columns give Numeric, date columns DateTime, picker columns DateTime only when their
    /// preferred type is DateTime, and all others None.
    /// </summary>
    class GridColumnFormatTypeCalculator : IGridColumnVisitor {
        static readonly GridColumnFormatTypeCalculator instance = new GridColumnFormatTypeCalculator();
        DevExpress.Utils.FormatType result;

        public static DevExpress.Utils.FormatType Calculate(GridColumn column) {
            if (string.IsNullOrEmpty(column.DisplayFormat))
                return DevExpress.Utils.FormatType.None;
            if (column.DisplayFormat.Contains("{") && column.DisplayFormat.Contains("}"))
                return DevExpress.Utils.FormatType.Custom;
            // The single static instance carries result from the Visit overload back to Calculate.
            // It is reset first so any overload's value starts from None.
            instance.result = DevExpress.Utils.FormatType.None;
            column.Visit(instance);
            return instance.result;
        }
        #region IGridColumnVisitor Members
        public void Visit(SwitchColumn column) {
            this.result = DevExpress.Utils.FormatType.None;
        }
        public void Visit(TextColumn column) {
            this.result = DevExpress.Utils.FormatType.None;
        }
        public void Visit(NumberColumn column) {
            this.result = DevExpress.Utils.FormatType.Numeric;
        }
        public void Visit(TemplateColumn column) {
            this.result = DevExpress.Utils.FormatType.None;
        }
        public void Visit(DateColumn column) {
            this.result = DevExpress.Utils.FormatType.DateTime;
        }
        public void Visit(PickerColumn column) {
            if (column.GetPreferredDataType() == typeof(DateTime))
                this.result = DevExpress.Utils.FormatType.DateTime;
            else
                this.result = DevExpress.Utils.FormatType.None;
        }
        public void Visit(ImageColumn column) {
            this.result = DevExpress.Utils.FormatType.None;
        }
        #endregion
    }
    /// <summary>
    /// The exportTarget argument is not stored. Merging is off, because GetAllowMerge returns false
    /// and RaiseMergeEvent returns -1.
    /// </summary>
    public class GridViewImplementer<TCol, TRow> : IGridView<TCol, TRow>
        where TCol : ColumnImplementer
        where TRow : DataRowImplementer {
        GridControl viewCore;

        public GridViewImplementer(GridControl view, ExportTarget exportTarget) {
            this.viewCore = view;
        }
        #region IGridView<TCol, TRow> Members
        public bool GetAllowMerge(TCol col) {
            return false;
        }
        public int RaiseMergeEvent(int row1, int row2, TCol col) {
            return -1;
        }
        #region IGridView<TCol,TRow> Members
        /// <summary>
        /// These explicit interface members cast IColumn to TCol, so any other IColumn type throws
        /// InvalidCastException.
        /// </summary>
        bool IGridView<TCol, TRow>.GetAllowMerge(IColumn col) {
            return GetAllowMerge((TCol)col);
        }
        int IGridView<TCol, TRow>.RaiseMergeEvent(int row1, int row2, IColumn col) {
            return RaiseMergeEvent(row1, row2, (TCol)col);
        }
        #endregion
        public bool IsCancelPending { get { return false; } }
        /// <summary>
        /// A condition is exported only when its FieldName names a column in the visible list. The
        /// column index is the column's position among the visible columns.
        /// </summary>
        public IEnumerable<IFormatRuleBase> FormatRulesCollection {
            get {
                List<IFormatRuleBase> conditions = new List<IFormatRuleBase>();
                var visibleColumns = viewCore.GetVisibleColumns();
                foreach (FormatConditionBase c in viewCore.FormatConditions) {
                    GridColumn column = viewCore.Columns[c.FieldName];
                    if (column != null) {
                        int index = visibleColumns.IndexOf(column);
                        if (index >= 0)
                            conditions.Add(new DevExpress.Mobile.Core.ConditionalFormatting.Printing.FormatRuleExportWrapper(c, new ColumnImplementer(viewCore, column, index)));
                    }
                }
                return conditions;
            }
        }
        public IEnumerable<FormatConditionObject> FormatConditionsCollection {
            get { return new List<FormatConditionObject>(); }
        }
        public bool ReadOnly { get { return viewCore.IsReadOnly; } }
        public bool ShowGroupFooter { get { return true; } }
        public bool ShowFooter { get { return true; } }
        public bool ShowGroupedColumns { get { return false; } }
        public int GetRowLevel(int lPosRow) {
            return 0;
        }
        /// <summary>
        /// Counts group rows plus data rows: 3 groups over 20 rows gives 23.
        /// </summary>
        long IGridView<TCol, TRow>.RowCount {
            get { return viewCore.DataController.GroupCount + viewCore.RowCount; }
        }
        public int RowHeight { get { return (int)Math.Round(viewCore.RowHeight); } }
        public bool IsGroupRow(int lPosRow) { return viewCore.IsGroupRow(lPosRow); }
        /// <summary>
        /// index advances only for added columns, so positions run 0 to n-1 in collection order.
        /// When condition is true, every column is added.
        /// </summary>
        public List<TCol> GetColumns(IEnumerable<GridColumn> collection, bool condition) {
            List<TCol> exportCollection = new List<TCol>();
            int index = 0;
            foreach (GridColumn column in collection)
                if (CanAddColumn(column) || condition)
                    exportCollection.Add((TCol)new ColumnImplementer(viewCore, column, index++));
            return exportCollection;
        }
        private bool CanAddColumn(GridColumn gridColumn) {
            return true;
        }
        public IEnumerable<TCol> GetAllColumns() {
            return GetColumns(viewCore.VisibleColumns, false);
        }
        /// <summary>
        /// Grouped columns come back in the order of the Columns collection.
        /// </summary>
        public IEnumerable<TCol> GetGroupedColumns() {
            List<GridColumn> list = new List<GridColumn>();
            foreach (var c in viewCore.Columns)
                if(c.IsGrouped)
                    list.Add(c);
            return GetColumns(list, true);
        }
        public IEnumerable<ISummaryItemEx> GridGroupSummaryItemCollection {
            get {
                List<ISummaryItemEx> coll = new List<ISummaryItemEx>();
                coll.AddRange(CreateColumnSummaryCollection(viewCore.GroupSummaries));
                return coll;
            }
        }
        public IEnumerable<ISummaryItemEx> GridTotalSummaryItemCollection {
            get {
                List<ISummaryItemEx> coll = new List<ISummaryItemEx>();
                coll.AddRange(CreateColumnSummaryCollection(viewCore.TotalSummaries));
                return coll;
            }
        }
        /// <summary>
        /// Yielded lazily. The caption falls back to the summary's field name when no column has
        /// that name.
        /// </summary>
        private IEnumerable<ISummaryItemEx> CreateColumnSummaryCollection(IList<GridColumnSummary> gridColumnSummaryItemCollection) {
            foreach(GridColumnSummary item in gridColumnSummaryItemCollection) {
                GridColumn column = viewCore.Columns[item.FieldName];
                yield return new SummaryItemExportImplementer(item, column != null ? column.ActualCaption : item.FieldName, viewCore);
            }
        }
        public IEnumerable<TRow> GetAllRows() {
            if (viewCore.IsGrouped)
                return GetAllRowsGrouped();
            else
                return GetAllRowsNonGrouped();
        }
        IEnumerable<TRow> GetAllRowsNonGrouped() {
            List<TRow> rowHandles = new List<TRow>();
            // Row handles run 0 to RowCount-1. Each row's source index comes from the grid.
            for(int i = 0, count = viewCore.RowCount; i < count; i++)
                rowHandles.Add((TRow)new DataRowImplementer(viewCore, i, viewCore.GetSourceRowIndex(i)));
            return rowHandles;
        }
        /// <summary>
        /// A group's children are the consecutive handles FirstRowHandle through LastRowHandle
        /// inclusive, so handles 0 to 4 give five children.
        /// </summary>
        IEnumerable<TRow> GetAllRowsGrouped() {
            List<TRow> rows = new List<TRow>();
            for(int i = 0, count = viewCore.DataController.GroupCount; i < count; i++) {
                IGroupInfo group = viewCore.GetGroupInfo(i);
                GroupRowImplementer row = new GroupRowImplementer(viewCore, i);
                for(int iCh = group.FirstRowHandle; iCh <= group.LastRowHandle; iCh++) {
                    row.AddChild(new DataRowImplementer(viewCore, iCh, viewCore.GetSourceRowIndex(iCh)));
                }
                rows.Add(row as TRow);
            }
            return rows;
        }
        object IGridView<TCol, TRow>.GetRowCellValue(IRowBase row, IColumn col) {
            return this.GetRowCellValue((TRow)row, (TCol)col);
        }
        /// <summary>
        /// LogicalPosition is the row handle for data rows, so GetRow fetches that row. The value
        /// is then read by the column's field name.
        /// </summary>
        public object GetRowCellValue(TRow row, TCol col) {
            return this.viewCore.GetRow(row.LogicalPosition).GetFieldValue(col.GridColumn.FieldName);
        }
        public string GetGroupRowHeader(int lPosRow) {
            return "Group Hdr2";
        }
        public string GetViewCaption { get { return string.Empty; } }
        #endregion
    }
}
