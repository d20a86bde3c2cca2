/*
 * Base for grid commands that act on one column. The target column is kept on the grid control,
 * and ForceExecute runs the subclass's ExecuteCore only while that column is still among the
 * grid's columns, wrapped in begin and end notifications.
 */
using DevExpress.Utils.Commands;
using System;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Commands {
	public abstract class GridColumnCommand : GridCommand {
		protected GridColumnCommand(GridControl control) : base(control) {}
		/// <summary>
		/// Backed by the control's CommandColumn, so column commands on the same control read and
		/// write one shared value.
		/// </summary>
		public GridColumn Column {
			get { return Control.CommandColumn; }
			set { Control.CommandColumn = value; }
		}
		public bool IsColumnValid { get { return Column != null && Control.Columns.Contains(Column); } }
		protected internal abstract void ExecuteCore(ICommandUIState state);
		public override void ForceExecute(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// An unset column, or one no longer in the grid, makes the call return without raising
			// the begin or end notification.
			if(!IsColumnValid) return;
			NotifyBeginCommandExecution(state);
			try {
				ExecuteCore(state);
			} finally { NotifyEndCommandExecution(state); }
		}
	}
}
