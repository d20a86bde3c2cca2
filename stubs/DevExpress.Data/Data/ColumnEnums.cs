// Stand-in for the grid's outside library (DevExpress.Data), written from its callers in 001.
namespace DevExpress.Data {
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum ColumnSortMode { Default, Value, DisplayText }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, Boolean, Object }
}
