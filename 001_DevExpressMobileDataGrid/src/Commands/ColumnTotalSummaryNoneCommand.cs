/*
 * Menu command that clears the current column's total summary. With type None, the base removes
 * only entries whose field name matches that column, unlike the group variant, which removes all
 * of them.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnTotalSummaryNoneCommand : ColumnTotalSummaryCommandBase {
		public ColumnTotalSummaryNoneCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnTotalSummaryNone; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryNone; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnTotalSummaryNoneDescription; } }
		protected override SummaryType SummaryType { get { return SummaryType.None; } }
	}
}
