/*
 * Menu command that sorts the current column descending. The base assigns this order on execution
 * and checks the item when the column already has it.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Data;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	
	public class ColumnSortDescendingCommand : ColumnSortCommandBase {
		public ColumnSortDescendingCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnSortDescending; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnSortDescending; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnSortDescendingDescription; } }
		/// <summary>
		/// Read by both ExecuteCore and the checked test in the base.
		/// </summary>
		protected override ColumnSortOrder SortOrder { get { return ColumnSortOrder.Descending; } }
	}
}
