/*
 * Menu command that opens an editor on the target row's cell in the command column.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Localization;
	using DevExpress.Utils.Commands;
	
	public class DataRowEditCommand : GridColumnCommand  {
		public DataRowEditCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.DataRowEdit; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_DataRowEdit; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_DataRowEditDescription; } }
		protected internal override void ExecuteCore(ICommandUIState state) {
			Control.OpenEditor(new CellIndex(Control.CommandRowIndex, Control.CommandColumn.FieldName));
		}
		/// <summary>
		/// Requires a writable grid, row editing allowed, and a non-null, writable column; failing
		/// any of these hides the item. ExecuteCore reads Control.CommandColumn directly, so that
		/// column must be set.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = !Control.IsReadOnly && Control.AllowEditRows && Column != null && !Column.IsReadOnly;
			state.Visible = state.Enabled;
			state.Checked = false;
		}
	}
}
