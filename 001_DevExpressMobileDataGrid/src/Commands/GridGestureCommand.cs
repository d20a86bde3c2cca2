/*
 * Base for commands driven by a touch on the grid, whose UI state carries the GridHitInfo of the
 * touch. ForceExecute checks the UI thread, signals the start, and runs ExecuteCore with that
 * state. It signals the end in a finally block, so the end notification still happens when
 * ExecuteCore throws. The state must be of the type built by CreateDefaultCommandUIState, or the
 * cast throws InvalidCastException.
 */
using DevExpress.Mobile.DataGrid;
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.Core;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Mobile.DataGrid.Localization;
	using DevExpress.Utils.Commands;
	using System;
	using System.Linq;
	
	public abstract class GridGestureCommand : GridCommand {
		protected internal abstract void ExecuteCore(DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo> state);
		protected GridGestureCommand(GridControl control) : base(control) { }
		protected int RowHandle { get { return Control.CommandRowIndex; } }
		protected GridColumn Column { get { return Control.CommandColumn; } }
		/// <summary>
		/// A column counts as valid only when it is set and still present in the grid's Columns.
		/// </summary>
		protected bool IsColumnValid { get { return Column != null && Control.Columns.Contains(Column); } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_None; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_None; } }
		public override void ForceExecute(ICommandUIState state) {
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				ExecuteCore((DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo>)state);
			} finally {
				NotifyEndCommandExecution(state);
			}
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = true;
			state.Visible = true;
			state.Checked = false;
		}
		public override ICommandUIState CreateDefaultCommandUIState() { return new DefaultValueBasedCommandUIState<DevExpress.Mobile.DataGrid.Internal.GridHitInfo>() { }; }
	}
}
