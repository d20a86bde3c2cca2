/*
 * Gesture command that selects the tapped row. It is ignored while a row editor is open.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;
	using System;
	
	public class DataRowSelectCommand : GridGestureCommand {
		public DataRowSelectCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.DataRowSelect; } }
		
		protected internal override void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state) {
			if(Control.IsEditingRowOpened) return;
			// Falls back to an empty field name when the hit info, its cell info or its column is
			// missing. TapIntoRowToSelect is still called with RowHandle in that case.
			string fieldName = String.Empty;
			if(state.Value != null && state.Value.CellInfo != null && state.Value.CellInfo.Column != null)
				fieldName = state.Value.CellInfo.Column.FieldName;
			Control.TapIntoRowToSelect(RowHandle, fieldName);
		}
	}
}
