/*
 * Menu command that makes the current column's group summary a maximum, replacing any group
 * summary already set.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;

	public class ColumnGroupSummaryMaxCommand : ColumnGroupSummaryCommandBase {
		public ColumnGroupSummaryMaxCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupSummaryMax; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryMax; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupSummaryMaxDescription; } }
		/// <summary>
		/// Any type other than None sends the base ExecuteCore down the append path rather than the
		/// removal path.
		/// </summary>
		protected override SummaryType SummaryType { get { return SummaryType.Max; } }
	}
}
