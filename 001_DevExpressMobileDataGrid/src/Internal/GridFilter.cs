/*
 * Builds a filter criteria tree from the columns' auto-filter values and turns it into a row
 * predicate. ActualFilterExpression reads every column each time it is asked. CreatePredicate
 * hands the result to an ExpressionEvaluator whose CustomEvaluatorContextDescriptor pulls field
 * values out of IRowData rows, swapping in display text where needed. Setting IsActive tells the
 * grid through OnFilterChanged, and ClearFilter blanks every column's value inside one
 * BatchBegin/BatchCommit pair. The remaining classes are small holders for grouping and export: a
 * group row with its child rows, a summary item, a color-scale rule, a format converter and a
 * format rule wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// The grid's filter: the criteria its columns' auto-filter values make (all must match) and the
	/// row predicate that evaluates them.
	/// </summary>
	public class GridFilter {
		readonly GridControl grid;
		/// <summary>
		/// Starts true, so a new filter takes effect as soon as any column has a value.
		/// </summary>
		bool isActive = true;
		public GridFilter(GridControl grid) {
			this.grid = grid;
		}
		public bool IsActive {
			get { return isActive; }
			// The grid is notified on every set, even when the value does not change.
			set { isActive = value; grid.OnFilterChanged(); }
		}
		/// <summary>
		/// Equals: the field is the typed value (as a number for number fields); Contains: the field holds the typed text.
		/// </summary>
		public CriteriaOperator ActualFilterExpression {
			get {
				List<CriteriaOperator> operands = new List<CriteriaOperator>();
				foreach(GridColumn column in grid.Columns) {
					// A value is compared by its ToString() text. Columns without auto-filter,
					// with a null value or with empty text add nothing, while a value of 0 gives
					// "0" and still filters.
					string typed = column.AllowAutoFilter && column.AutoFilterValue != null ? column.AutoFilterValue.ToString() : null;
					if(string.IsNullOrEmpty(typed))
						continue;
					if(column.AutoFilterCondition == AutoFilterCondition.Equals)
						operands.Add(new BinaryOperator(new OperandProperty(column.FieldName), new OperandValue(ToFieldType(column, typed)), BinaryOperatorType.Equal));
					else
						operands.Add(new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty(column.FieldName), new OperandValue(typed)));
				}
				// No operands gives null, which makes CreatePredicate return null. One operand is
				// returned alone, and two or more are joined with And.
				return operands.Count == 0 ? null : operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands);
			}
		}
		static object ToFieldType(GridColumn column, string typed) {
			// Nullable types are unwrapped, so an int? column is treated as int. Without a
			// property accessor the type stays null and the text is kept.
			Type type = column.PropertyAccessor == null ? null : Nullable.GetUnderlyingType(column.PropertyAccessor.PropertyType) ?? column.PropertyAccessor.PropertyType;
			decimal number;
			// A decimal is produced only for a Value-mode column of decimal or of a primitive type
			// other than bool, and only if the text parses. For example, "12" on an int column
			// gives 12m, while "abc" stays "abc".
			if(type != null && column.ColumnFilterMode == ColumnFilterMode.Value && (type.GetTypeInfo().IsPrimitive || type == typeof(decimal)) && type != typeof(bool) && decimal.TryParse(typed, out number))
				return number;
			return typed;
		}
		public void ClearFilter() {
			grid.BatchBegin();
			foreach(GridColumn column in grid.Columns)
				column.AutoFilterValue = null;
			grid.BatchCommit();
		}
		public Predicate<IRowData> CreatePredicate() {
			CriteriaOperator criteria = ActualFilterExpression;
			// Null when the filter is inactive or no column holds a value.
			if(!IsActive || ReferenceEquals(criteria, null))
				return null;
			// The criteria are read once here, so column edits made later need a new predicate.
			ExpressionEvaluator evaluator = new ExpressionEvaluator(new CustomEvaluatorContextDescriptor(grid.Columns, grid), criteria, false);
			return row => evaluator.Fit(row);
		}
	}
	public class CustomEvaluatorContextDescriptor : EvaluatorContextDescriptor {
		readonly GridColumnCollection columns;
		public CustomEvaluatorContextDescriptor(GridColumnCollection columns, GridControl control) {
			this.columns = columns;
		}
		/// <summary>
		/// A row's field value; its display text where the column filters by display text, and for dates.
		/// </summary>
		public override object GetPropertyValue(object source, string propertyName) {
			IRowData row = source as IRowData;
			if(row == null)
				return null;
			object value = row.GetFieldValue(propertyName);
			GridColumn column = columns[propertyName];
			if(column != null && (column.ColumnFilterMode == ColumnFilterMode.DisplayText || value is DateTime))
				return DisplayTextHelper.Instance.GetDisplayText(column.DisplayFormat, value);
			return value;
		}
	}
	public class GroupRowImplementer : DataRowImplementer {
		readonly List<DataRowImplementer> children = new List<DataRowImplementer>();
		/// <summary>
		/// A group row passes -1 as the base row's third argument.
		/// </summary>
		public GroupRowImplementer(GridControl grid, int groupIndex) : base(grid, groupIndex, -1) { }
		public IList<DataRowImplementer> Children { get { return children; } }
		public override int GetRowLevel() { return 0; }
		public override bool IsGroupRow { get { return true; } }
		public void AddChild(DataRowImplementer row) { children.Add(row); }
	}
	public class SummaryItemExportImplementer : DevExpress.XtraExport.Helpers.ISummaryItemEx {
		public SummaryItemExportImplementer(GridColumnSummary summary, string caption, GridControl grid) {
			Summary = summary;
			Caption = caption;
		}
		public GridColumnSummary Summary { get; private set; }
		public string Caption { get; private set; }
	}
}
namespace DevExpress.Mobile.Core.ConditionalFormatting.Printing {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.XtraExport.Helpers;
	using DevExpress.XtraExport.Xl;
	public class FormatConditionRuleColorScale2ExportWrapper : FormatConditionRuleBase, IFormatConditionRule2ColorScale {
		public FormatConditionRuleColorScale2ExportWrapper(ColorScaleFormatCondition formatCondition) {
			FormatCondition = formatCondition;
		}
		public ColorScaleFormatCondition FormatCondition { get; private set; }
		public decimal? ActualMinValue { get { return null; } }
		public decimal? ActualMaxValue { get { return null; } }
	}
	public class FormatConverter {
		readonly Format format;
		public FormatConverter(Format format) { this.format = format; }
		public XlDifferentialFormatting GetXlDifferentialFormatting() {
			return new XlDifferentialFormatting { Font = new XlFont(), Fill = new XlFill() };
		}
	}
	public class FormatRuleExportWrapper : IFormatRuleBase {
		public FormatRuleExportWrapper(FormatConditionBase condition, ColumnImplementer column) {
			Condition = condition;
			Column = column;
		}
		public FormatConditionBase Condition { get; private set; }
		public ColumnImplementer Column { get; private set; }
	}
}
