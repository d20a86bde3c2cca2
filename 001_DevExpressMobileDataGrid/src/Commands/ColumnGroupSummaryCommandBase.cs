/*
 * Shared base for group-summary commands that points the common summary logic at the grid's
 * GroupSummaries list.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	using System;
	using System.Collections.Generic;
	
	public abstract class ColumnGroupSummaryCommandBase : ColumnSummaryCommandBase {
		protected ColumnGroupSummaryCommandBase(GridControl control) : base(control) { }
		protected override IList<GridColumnSummary> Summaries { get { return Control.GroupSummaries; } }
		/// <summary>
		/// Unlike the total-summary path, this clears the list before adding. For example,
		/// switching from Sum on Price to Count on Qty leaves only Count on Qty.
		/// </summary>
		protected override void AppendOrChangeSummary() {
			if(!IsColumnValid)
				return;
			var summary = new GridColumnSummary();
			summary.FieldName = Column.FieldName;
			summary.Type = SummaryType;
			Summaries.Clear();
			Summaries.Add(summary);
		}
	}
}
