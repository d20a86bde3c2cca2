/*
 * Menu command that gives the current column a count total summary, changing the type of its
 * existing entry or adding one.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnTotalSummaryCountCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummaryCountCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummaryCount; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryCount; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryCountDescription; } }
		/// <summary>
		/// Any value but None takes the append path in ExecuteCore.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Count; } }
	}
}
