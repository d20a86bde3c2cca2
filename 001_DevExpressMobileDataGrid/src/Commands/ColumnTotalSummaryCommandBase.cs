/*
 * Points the shared summary logic at TotalSummaries and keeps the base append behavior, so each
 * column can hold its own total summary alongside the others.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	using System.Collections.Generic;

	public abstract class ColumnTotalSummaryCommandBase : ColumnSummaryCommandBase {
		protected ColumnTotalSummaryCommandBase(GridControl control) : base(control) { }
		protected override IList<GridColumnSummary> Summaries { get { return Control.TotalSummaries; } }
	}
}
