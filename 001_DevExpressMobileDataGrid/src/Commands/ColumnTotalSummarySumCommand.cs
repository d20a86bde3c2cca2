/*
 * Menu command that gives the current column a sum total summary, changing the type of its
 * existing entry or adding one.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;

	public class ColumnTotalSummarySumCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummarySumCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummarySum; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummarySum; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummarySumDescription; } }
		/// <summary>
		/// Any value but None takes the append path in ExecuteCore.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Sum; } }
	}
}
