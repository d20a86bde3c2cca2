/*
 * Menu command that deletes the row the grid recorded as the command target, CommandRowIndex.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Localization;
	using DevExpress.Utils.Commands;

	
	public class DataRowDeleteCommand : GridColumnCommand  {
		public DataRowDeleteCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.DataRowDelete; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_DataRowDelete; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_DataRowDeleteDescription; } }
		protected internal override void ExecuteCore(ICommandUIState state) {
			Control.DeleteRow(Control.CommandRowIndex);
		}
		/// <summary>
		/// The item is hidden as well as disabled unless the grid is writable and row deletion is
		/// allowed, so it disappears rather than greying out.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = !Control.IsReadOnly && Control.AllowDeleteRows;
			state.Visible = state.Enabled;
			state.Checked = false;
		}
	}
}
