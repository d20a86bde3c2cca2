/*
 * Defines the grid's commands and a factory that builds them by id. A caller either asks
 * CanExecute, or calls Execute, which fills a fresh default UI state through UpdateUIState and
 * runs ForceExecute only when that state came back enabled. Each concrete command names its id and
 * the localizer string ids for its menu caption and description. The group commands set a column's
 * IsGrouped, the expand commands expand or collapse all groups and refresh rows, and the chooser
 * command opens the column chooser. The factory finds constructible commands by reflection over
 * the assembly on first use, caches one constructor per id in a static table, and invokes the
 * matching constructor for each request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Services;
using DevExpress.Mobile.DataGrid.Services.Implementation;
using DevExpress.Utils.Commands;

namespace DevExpress.Mobile.DataGrid.Commands {
	/// <summary>
	/// Ids the factory keys commands by; None marks a command the factory does not register.
	/// </summary>
	public enum GridCommandId {
		None, ColumnSortAscending, ColumnSortDescending, ColumnSortNone, ColumnToggleSort, ColumnGroup, ColumnGroupNone,
		ColumnGroupSummaryNone, ColumnGroupSummarySum, ColumnGroupSummaryMin, ColumnGroupSummaryMax, ColumnGroupSummaryCount, ColumnGroupSummaryAverage,
		ColumnTotalSummaryNone, ColumnTotalSummarySum, ColumnTotalSummaryMin, ColumnTotalSummaryMax, ColumnTotalSummaryCount, ColumnTotalSummaryAverage,
		ColumnShowPopupMenu, DataRowShowPopupMenu, DataRowSelect, DataRowEdit, DataRowDelete, DataRowActivateInplaceEditor,
		GroupsExpandAll, GroupsCollapseAll, ShowColumnChooser
	}
	/// <summary>
	/// An action on the grid: its UI state says whether it is enabled, visible and checked, Execute runs it when enabled.
	/// </summary>
	public abstract class GridCommand {
		readonly GridControl control;
		protected GridCommand(GridControl control) {
			this.control = control;
		}
		public GridControl Control { get { return control; } }
		/// <summary>
		/// Defaults to None, which keeps a command out of the factory's table; each concrete
		/// command overrides it.
		/// </summary>
		public virtual GridCommandId Id { get { return GridCommandId.None; } }
		public abstract GridStringId MenuCaptionStringId { get; }
		public abstract GridStringId DescriptionStringId { get; }
		/// <summary>
		/// Looked up through the localizer on every read, so it follows the current localization.
		/// </summary>
		public string MenuCaption { get { return GridLocalizer.GetString(MenuCaptionStringId); } }
		public abstract void ForceExecute(ICommandUIState state);
		protected abstract void UpdateUIStateCore(ICommandUIState state);
		/// <summary>
		/// Subclasses fill the state in UpdateUIStateCore; this virtual wrapper is what CanExecute
		/// and Execute call.
		/// </summary>
		public virtual void UpdateUIState(ICommandUIState state) {
			UpdateUIStateCore(state);
		}
		public virtual ICommandUIState CreateDefaultCommandUIState() {
			return new DefaultValueBasedCommandUIState<object>();
		}
		/// <summary>
		/// Evaluates against a throwaway state, so asking changes no UI state the caller holds.
		/// </summary>
		public bool CanExecute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			return state.Enabled;
		}
		/// <summary>
		/// Checks Enabled right before running; ForceExecute itself does no check, so calling it
		/// directly runs the action even when the command is disabled.
		/// </summary>
		public void Execute() {
			ICommandUIState state = CreateDefaultCommandUIState();
			UpdateUIState(state);
			if(state.Enabled)
				ForceExecute(state);
		}
		protected void CheckExecutedAtUIThread() { }
		/// <summary>
		/// Opens a batch on the control that NotifyEndCommandExecution commits with BatchCommit;
		/// the two calls are meant to be paired around the work.
		/// </summary>
		protected void NotifyBeginCommandExecution(ICommandUIState state) {
			Control.BatchBegin();
		}
		protected void NotifyEndCommandExecution(ICommandUIState state) {
			Control.BatchCommit();
		}
	}
	public abstract class GroupCommandBase : GridColumnCommand {
		protected GroupCommandBase(GridControl control) : base(control) { }
		protected abstract bool IsGrouped { get; }
		/// <summary>
		/// Moves the column to the grouping the subclass targets.
		/// </summary>
		protected internal override void ExecuteCore(ICommandUIState state) {
			Column.IsGrouped = IsGrouped;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Enabled only when the column is valid and not already in the target grouping, e.g.
			// ColumnGroupCommand on an already grouped column is disabled; always visible and
			// never checked.
			state.Enabled = IsColumnValid && Column.IsGrouped != IsGrouped;
			state.Visible = true;
			state.Checked = false;
		}
	}
	public class ColumnGroupCommand : GroupCommandBase {
		public ColumnGroupCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ColumnGroup; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ColumnGroup; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ColumnGroupDescription; } }
		protected override bool IsGrouped { get { return true; } }
	}
	public abstract class GroupsExpandCommandBase : GridCommand {
		protected GroupsExpandCommandBase(GridControl control) : base(control) { }
		protected abstract bool Collapse { get; }
		/// <summary>
		/// Collapse true collapses all groups and false expands them; the rows are refreshed after
		/// the data controller changes.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
			Control.DataController.CollapseAllGroups(Collapse);
			Control.RefreshRows();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Both expand commands are enabled and shown only while the grid is grouped, and
			// hidden otherwise.
			state.Enabled = Control.IsGrouped;
			state.Visible = state.Enabled;
		}
	}
	public class GroupsExpandAllCommand : GroupsExpandCommandBase {
		public GroupsExpandAllCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.GroupsExpandAll; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_GroupsExpandAll; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_GroupsExpandAllDescription; } }
		protected override bool Collapse { get { return false; } }
	}
	public class GroupsCollapseAllCommand : GroupsExpandCommandBase {
		public GroupsCollapseAllCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.GroupsCollapseAll; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_GroupsCollapseAll; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_GroupsCollapseAllDescription; } }
		protected override bool Collapse { get { return true; } }
	}
	public class ShowColumnChooserCommand : GridCommand {
		public ShowColumnChooserCommand(GridControl control) : base(control) { }
		public override GridCommandId Id { get { return GridCommandId.ShowColumnChooser; } }
		public override GridStringId MenuCaptionStringId { get { return GridStringId.MenuCmd_ShowColumnChooser; } }
		public override GridStringId DescriptionStringId { get { return GridStringId.MenuCmd_ShowColumnChooserDescription; } }
		public override void ForceExecute(ICommandUIState state) {
			Control.ShowColumnChooser();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Hidden whenever the column chooser is disabled on the control.
			state.Enabled = Control.IsColumnChooserEnabled;
			state.Visible = state.Enabled;
		}
	}
}
namespace DevExpress.Mobile.DataGrid.Services {
	using DevExpress.Mobile.DataGrid.Commands;
	public interface IGridCommandFactoryService {
		GridCommand CreateCommand(GridCommandId id);
	}
}
namespace DevExpress.Mobile.DataGrid.Services.Implementation {
	using DevExpress.Mobile.DataGrid.Commands;
	/// <summary>
	/// Creates the grid's commands by id, from the command classes of this assembly.
	/// </summary>
	public class GridCommandFactoryService : IGridCommandFactoryService {
		/// <summary>
		/// Shared by every factory instance: filled on the first CreateCommand and kept for later
		/// calls, mapping each command id to a constructor that takes a GridControl.
		/// </summary>
		static GridCommandConstructorTable table;
		readonly GridControl control;
		public GridCommandFactoryService(GridControl control) {
			this.control = control;
		}
		static GridCommandConstructorTable CreateTable(GridControl control) {
			GridCommandConstructorTable result = new GridCommandConstructorTable();
			// Scans all types defined in the assembly that declares GridCommand, keeping only
			// concrete GridCommand subclasses.
			foreach(TypeInfo type in typeof(GridCommand).GetTypeInfo().Assembly.DefinedTypes) {
				if(type.IsAbstract || !typeof(GridCommand).GetTypeInfo().IsAssignableFrom(type))
					continue;
				// Only a public constructor with exactly one GridControl parameter qualifies; a
				// type without one is skipped.
				ConstructorInfo constructor = type.DeclaredConstructors.FirstOrDefault(c => c.IsPublic && c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType == typeof(GridControl));
				if(constructor == null)
					continue;
				// The id is only known from an instance, so one throwaway command is built per
				// type against the given control.
				GridCommandId id = ((GridCommand)constructor.Invoke(new object[] { control })).Id;
				// Commands with id None are left out, and when two types report the same id the
				// first one found is kept.
				if(id != GridCommandId.None && !result.ContainsKey(id))
					result.Add(id, constructor);
			}
			return result;
		}
		public GridCommand CreateCommand(GridCommandId id) {
			if(table == null)
				table = CreateTable(control);
			ConstructorInfo constructor;
			// Each call returns a new command bound to this factory's control; an id with no entry
			// gives null.
			return table.TryGetValue(id, out constructor) ? (GridCommand)constructor.Invoke(new object[] { control }) : null;
		}
	}
}
