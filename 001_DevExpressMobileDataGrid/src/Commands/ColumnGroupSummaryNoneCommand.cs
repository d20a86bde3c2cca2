/*
 * Menu command that removes group summaries. With type None, the base ExecuteCore takes its
 * removal path instead of appending.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	using System.Collections.Generic;
	
	public class ColumnGroupSummaryNoneCommand : ColumnGroupSummaryCommandBase {
		public ColumnGroupSummaryNoneCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupSummaryNone; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryNone; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryNoneDescription; } }
		protected override SummaryType SummaryType { get { return SummaryType.None; } }
		/// <summary>
		/// Skips the field-name check of the base version. As a result, the base's backward loop
		/// removes every group summary, not only the current column's.
		/// </summary>
		protected override void RemoveSummary(GridColumnSummary summary) {
			Summaries.Remove(summary);
		}
	}
}
