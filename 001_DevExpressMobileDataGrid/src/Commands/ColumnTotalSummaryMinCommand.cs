/*
 * Menu command that gives the current column a minimum total summary, changing the type of its
 * existing entry or adding one.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;

	public class ColumnTotalSummaryMinCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummaryMinCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummaryMin; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryMin; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryMinDescription; } }
		/// <summary>
		/// Any value but None takes the append path in ExecuteCore.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Min; } }
	}
}
