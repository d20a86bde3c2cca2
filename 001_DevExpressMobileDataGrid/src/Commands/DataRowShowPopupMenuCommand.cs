/*
 * Gesture command that builds and shows the context menu for a data row cell. A tap with no cell
 * view can offer only the column chooser. A cell tap lists edit, delete, sort, group and
 * expand/collapse items, and anchors the menu to both the cell's column and its row.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;

	using Xamarin.Forms;

	public class DataRowShowPopupMenuCommand : GridGestureCommand {
		public DataRowShowPopupMenuCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.DataRowShowPopupMenu; } }
		protected internal override void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state) {
			ShowDataRowPopupMenu(state.Value);
		}
		/// <summary>
		/// True only when no columns are visible and the column chooser is enabled.
		/// </summary>
		bool CheckShowColumnChooserItemPossibility() {
			return Control.VisibleColumns.Count == 0 && Control.IsColumnChooserEnabled;
		}
		void ShowDataRowPopupMenu(GridHitInfo hitInfo) {
			GridPopupMenuView popupMenu = Control.GetEmptyPopupMenu();
			// Without a cell view, nothing is shown unless the chooser check passes, and this
			// branch passes no anchor bounds.
			if(hitInfo.CellInfo.CellView == null) {
				if(CheckShowColumnChooserItemPossibility()) {
					Control.AddButtonItem(popupMenu, GridCommandId.ShowColumnChooser);
					Control.ShowPopupMenu(hitInfo, GridPopupMenuType.DataRow);
				}
				return;
			}
			// Holds the column's ActualIsReadOnly, so Edit is added only for writable columns.
			// Likewise, Delete is added only when the grid is not read-only.
			bool editColumnAllowed = hitInfo.CellInfo.Column.ActualIsReadOnly;
			bool editRowAllowed = Control.IsReadOnly;
			if(!editColumnAllowed)
				Control.AddButtonItem(popupMenu, GridCommandId.DataRowEdit);
			if(!editRowAllowed)
				Control.AddButtonItem(popupMenu, GridCommandId.DataRowDelete);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortAscending);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortDescending);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortNone);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnGroup);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnGroupNone);
			Control.AddButtonItem(popupMenu, GridCommandId.GroupsExpandAll);
			Control.AddButtonItem(popupMenu, GridCommandId.GroupsCollapseAll);
			// Column bounds span the full control height at the cell's X. Row bounds span the full
			// width at the cell's Y projected into Adorner coordinates. For example, X 100, width
			// 50, height 40 and projected Y 200 in a 320 by 600 grid give (100, 0, 50, 600) and
			// (0, 200, 320, 40).
			Rectangle columnBounds = new Rectangle(hitInfo.CellInfo.RealCellPosition.X, 0, hitInfo.CellInfo.RealCellPosition.Width, Control.Height);
			var rowCellY = hitInfo.CellInfo.CellView.ProjectToView(new Point(0, hitInfo.CellInfo.CellView.Y), Control.Adorner).Y;
			Rectangle rowBounds = new Rectangle(0, rowCellY, Control.Width, hitInfo.CellInfo.RealCellPosition.Height);
			Control.ShowPopupMenu(hitInfo, GridPopupMenuType.DataRow, new Rectangle[] { columnBounds, rowBounds });
		}
		/// <summary>
		/// Enablement follows IsRowCellMenuEnabled.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = Control.IsRowCellMenuEnabled;
			state.Visible = true;
			state.Checked = false;
		}
	}
}
