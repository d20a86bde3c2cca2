/*
 * Gesture command that flips the current column's sort order. It does nothing when no column is
 * targeted, or when the column does not allow sorting given the grid's AllowSort setting.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;

	public class ColumnToggleSortCommand : GridGestureCommand {
		public ColumnToggleSortCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnToggleSort; } }
		protected internal override void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state) {
			if(Column != null && Column.CalculateActualAllowSort(Control.AllowSort)) {
				Column.ChangeSortOrder();
			}
		}
	}
}
