/*
 * Clears all grouping in the grid as a menu command. Executing sets IsGrouped to false on every
 * column. The UI state enables and shows the item only while at least one column is grouped.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	using DevExpress.Utils.Commands;
	
	public class ColumnGroupNoneCommand : GroupCommandBase {
		public ColumnGroupNoneCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroupNone; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroupNone; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupNoneDescription; } }
		protected override bool IsGrouped { get { return false; } }
		protected internal override void ExecuteCore(ICommandUIState state) {
			foreach(var column in this.Control.Columns) {
				column.IsGrouped = false;
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = HasGrouping(Control);
			state.Visible = state.Enabled;
		}
		/// <summary>
		/// Stops at the first grouped column. With no columns, or none grouped, it returns false.
		/// </summary>
		internal static bool HasGrouping(GridControl control) {
			foreach(var column in control.Columns) {
				if(column.IsGrouped)
					return true;
			}
			return false;
		}
	}
}
