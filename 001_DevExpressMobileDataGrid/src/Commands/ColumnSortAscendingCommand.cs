/*
 * Menu command that sorts the current column ascending. The base assigns this order on execution
 * and checks the item when the column already has it.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Data;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnSortAscendingCommand : ColumnSortCommandBase {
		public ColumnSortAscendingCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnSortAscending; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnSortAscending; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnSortAscendingDescription; } }
		/// <summary>
		/// Read by both ExecuteCore and the checked test in the base.
		/// </summary>
		protected override ColumnSortOrder SortOrder { get { return ColumnSortOrder.Ascending; } }
	}
}
