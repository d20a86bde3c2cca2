/*
 * Menu command that sets the current column's group summary to an average. The base class replaces
 * every group summary with a single entry for that column.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnGroupSummaryAverageCommand : ColumnGroupSummaryCommandBase {
		public ColumnGroupSummaryAverageCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupSummaryAverage; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryAverage; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryAverageDescription; } }
		/// <summary>
		/// The base ExecuteCore reads this value, and any value other than None takes the append
		/// path.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Average; } }
	}
}
