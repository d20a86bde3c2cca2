// Stand-in for the grid's outside library (DevExpress.Export / DevExpress.XtraExport), written from its
// callers in 001. Only the shapes that the grid's export wrappers implement or name; there is no export
// engine (nothing in the program exports).
using System;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraExport.Xl;
using Xamarin.Forms;

namespace DevExpress.Export {
    /// <summary>
    /// This stub has only three targets, while DevExpress's ExportTarget also has others such as
    /// Html, Pdf and Text.
    /// </summary>
    public enum ExportTarget { Xls, Xlsx, Csv }
}

namespace DevExpress.XtraExport.Helpers {
    public enum ColumnEditTypes { Default, LookUp, Image }
    public enum FormatConditions { Expression }
    public class FormatSettings {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
        public Type ActualDataType { get; set; }
    }
    public class FormatConditionObject { }
    public interface IRowBase {
        int LogicalPosition { get; }
        int RowHandle { get; }
        int DataSourceRowIndex { get; }
        int GetRowLevel();
        bool IsGroupRow { get; }
        FormatSettings FormatSettings { get; }
    }
    public interface IObjectInfo {
        XlCellFormatting Appearance { get; }
        bool IsFixedLeft { get; }
    }
    public interface IColumn : IObjectInfo {
        IEnumerable<IColumn> GetAllColumns();
        int GetColumnGroupLevel();
        string GetGroupColumnHeader();
        bool IsGroupColumn { get; }
        bool IsCollapsed { get; }
        string Header { get; }
        string Name { get; }
        string FieldName { get; }
        string HyperlinkEditorCaption { get; }
        int LogicalPosition { get; }
        int Width { get; }
        int VisibleIndex { get; }
        int GroupIndex { get; }
        Type ColumnType { get; }
        FormatSettings FormatSettings { get; }
        ColumnEditTypes ColEditType { get; }
        bool IsVisible { get; }
        bool HasGroupIndex { get; }
        IEnumerable<object> DataValidationItems { get; }
    }
    public interface IFormatRuleBase { }
    public interface ISummaryItemEx { }
    public interface IGridView<TCol, TRow> where TCol : class, IColumn where TRow : class, IRowBase {
        bool GetAllowMerge(IColumn col);
        int RaiseMergeEvent(int row1, int row2, IColumn col);
        long RowCount { get; }
        object GetRowCellValue(IRowBase row, IColumn col);
    }
    public interface IFormatConditionRuleBase {
        bool IsValid { get; }
    }
    public interface IFormatConditionRuleValue : IFormatConditionRuleBase {
        XlDifferentialFormatting Appearance { get; }
        FormatConditions Condition { get; }
        string Expression { get; }
        object Value1 { get; }
        object Value2 { get; }
    }
    public interface IFormatConditionRuleAboveBelowAverage : IFormatConditionRuleBase {
        XlCondFmtAverageCondition Condition { get; }
        XlDifferentialFormatting Formatting { get; }
    }
    public interface IFormatConditionRule2ColorScale : IFormatConditionRuleBase { }
    public interface IFormatConditionRule3ColorScale : IFormatConditionRule2ColorScale {
        Color MidpointColor { get; }
        object MidpointValue { get; }
        XlCondFmtValueObjectType MidpointType { get; }
    }
}

namespace DevExpress.XtraExport.Xl {
    public enum XlCondFmtAverageCondition { Above, Below }
    /// <summary>
    /// This stub has only Number, while the library also offers kinds such as Percent, Min, Max and
    /// Formula.
    /// </summary>
    public enum XlCondFmtValueObjectType { Number }
    public enum XlCondFmtIconSetType {
        Arrows3Colored, Arrows3Gray, Arrows4Colored, Arrows4Gray, Arrows5Colored, Arrows5Gray, Triangles3,
        TrafficLights3Unrimmed, TrafficLights3Rimmed, Signs3, TrafficLights4, RedToBlack4, Symbols3Circled,
        Symbols3Uncircled, Flags3, Stars3, Ratings4, Quarters5, Ratings5, Boxes5
    }
    /// <summary>
    /// Empty in this stub, unlike DevExpress, where XlFont carries the font's name, size, colour
    /// and style and XlFill the pattern and colours.
    /// </summary>
    public class XlFont { }
    public class XlFill { }
    public class XlDifferentialFormatting {
        public XlFont Font { get; set; }
        public XlFill Fill { get; set; }
    }
    public class XlCellFormatting : XlDifferentialFormatting { }
}
