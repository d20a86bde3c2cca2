/*
 * Menu command that makes the current column's group summary a count, replacing any group summary
 * already set.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnGroupSummaryCountCommand : ColumnGroupSummaryCommandBase {
		public ColumnGroupSummaryCountCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupSummaryCount; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryCount; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryCountDescription; } }
		/// <summary>
		/// Any type other than None sends the base ExecuteCore down the append path rather than the
		/// removal path.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Count; } }
	}
}
