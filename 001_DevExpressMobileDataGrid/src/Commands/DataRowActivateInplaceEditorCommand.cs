/*
 * Gesture command that opens an in-place editor for a tapped data row. It is skipped while a row
 * editor is already open.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;
	using System;
	using Xamarin.Forms;

	public class DataRowActivateInplaceEditorCommand : GridGestureCommand {
		public DataRowActivateInplaceEditorCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.DataRowActivateInplaceEditor; } }
		protected internal override void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state) {
			if(Control.IsEditingRowOpened) return;
			ActivateInplaceEditor(state.Value);
		}
		/// <summary>
		/// Acts only on Row hits whose cell view is a CellView bound to CellData, and passes that
		/// data's Index to the control. ExecuteCore ignores the returned flag.
		/// </summary>
		bool ActivateInplaceEditor(GridHitInfo hitInfo) {
			if(hitInfo.GridElementType == GridElementType.Row) {
				if(!(hitInfo.CellInfo.CellView is CellView)) return false;
				CellData data = (hitInfo.CellInfo.CellView as CellView).BindingContext as CellData;
				if(data != null) {
					Control.OpenEditorCommandExecuted(data.Index);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Enabled only when the grid is not read-only and row editing is allowed. The item stays
		/// visible and is never checked.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = !Control.IsReadOnly && Control.AllowEditRows;
			state.Visible = true;
			state.Checked = false;
		}
	}
}
