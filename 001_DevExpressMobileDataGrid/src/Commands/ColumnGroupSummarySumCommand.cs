/*
 * Menu command that makes the current column's group summary a sum, replacing any group summary
 * already set.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnGroupSummarySumCommand : ColumnGroupSummaryCommandBase {
		public ColumnGroupSummarySumCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupSummarySum; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummarySum; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummarySumDescription; } }
		/// <summary>
		/// Any type other than None sends the base ExecuteCore down the append path rather than the
		/// removal path.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Sum; } }
	}
}
