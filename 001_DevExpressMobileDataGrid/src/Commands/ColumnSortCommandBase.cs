/*
 * Shared base for sort menu commands. Execution writes the subclass's SortOrder to the current
 * column, and the item is visible only when that column may be sorted.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Data;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Utils.Commands;
	
	public abstract class ColumnSortCommandBase : GridColumnCommand {
		protected abstract ColumnSortOrder SortOrder { get; }
		protected ColumnSortCommandBase(GridControl control) : base(control) { }
		protected internal override void ExecuteCore(DevExpress.Utils.Commands.ICommandUIState state) {
			Column.SortOrder = SortOrder;
		}
		protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state) {
			state.Enabled = Column.CalculateActualAllowSort(Control.AllowSort);
			state.Visible = state.Enabled;
			// Checked only for a valid column whose order equals this command's. For example, a
			// column sorted Descending checks only the Descending item.
			state.Checked = IsColumnValid && Column.SortOrder == SortOrder;
		}
	}
}
