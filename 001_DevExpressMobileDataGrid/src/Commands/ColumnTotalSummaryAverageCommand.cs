/*
 * Menu command that gives the current column an average total summary. The base changes the type
 * of an existing entry for that field or adds a new one, leaving other columns' totals untouched.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnTotalSummaryAverageCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummaryAverageCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummaryAverage; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryAverage; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryAverageDescription; } }
		/// <summary>
		/// Any value but None takes the append path in ExecuteCore.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Average; } }
	}
}
