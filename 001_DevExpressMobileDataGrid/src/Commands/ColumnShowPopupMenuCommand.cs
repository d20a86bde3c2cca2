/*
 * Gesture command that opens the column header's context menu. It fills an empty popup with sort
 * and group commands and adds the column chooser only when that feature is on. The menu is
 * anchored to the tapped header, with bounds taken from the hit info.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;
	using Xamarin.Forms;
	
	public class ColumnShowPopupMenuCommand : GridGestureCommand {
		public ColumnShowPopupMenuCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnShowPopupMenu; } }
		protected internal override void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state) {
			this.ShowColumnPopupMenu(state.Value);
		}
		void ShowColumnPopupMenu(GridHitInfo hitInfo) {
			GridPopupMenuView popupMenu = Control.GetEmptyPopupMenu();
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortAscending);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortDescending);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnSortNone);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnGroup);
			Control.AddButtonItem(popupMenu, GridCommandId.ColumnGroupNone);
			if(Control.IsColumnChooserEnabled)
				Control.AddButtonItem(popupMenu, GridCommandId.ShowColumnChooser);
			Control.ShowPopupMenu(hitInfo, GridPopupMenuType.Header, CalculateContextBounds(hitInfo));
		}
		/// <summary>
		/// Uses the header cell's X, Y and width but the control's full height. For example, a cell
		/// at X 120, Y 0, width 80 in a 600-high grid gives (120, 0, 80, 600).
		/// </summary>
		Rectangle CalculateContextBounds(GridHitInfo hitInfo) {
			return new Rectangle(hitInfo.CellInfo.RealCellPosition.X, hitInfo.CellInfo.RealCellPosition.Y, hitInfo.CellInfo.RealCellPosition.Width, Control.Height);
		}
		/// <summary>
		/// Enablement follows IsColumnMenuEnabled, while the item is always visible and never
		/// checked.
		/// </summary>
		protected override void UpdateUIStateCore(DevExpress.Utils.Commands.ICommandUIState state) {
			state.Enabled = Control.IsColumnMenuEnabled;
			state.Visible = true;
			state.Checked = false;
		}
	}
}
