/*
 * Menu command that gives the current column a maximum total summary, changing the type of its
 * existing entry or adding one.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;

	public class ColumnTotalSummaryMaxCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummaryMaxCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummaryMax; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryMax; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryMaxDescription; } }
		/// <summary>
		/// Any value but None takes the append path in ExecuteCore.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Max; } }
	}
}
