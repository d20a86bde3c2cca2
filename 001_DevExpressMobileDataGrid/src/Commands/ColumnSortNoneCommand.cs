/*
 * Menu command that removes sorting from the current column by assigning ColumnSortOrder.None
 * through the base.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Data;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;

	public class ColumnSortNoneCommand : ColumnSortCommandBase {
		public ColumnSortNoneCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnSortNone; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnSortNone; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnSortNoneDescription; } }
		/// <summary>
		/// Also drives the checked state, so this item is checked while the column is unsorted.
		/// </summary>
		protected override ColumnSortOrder SortOrder { get { return ColumnSortOrder.None; } }
	}
}
