/*
 * Common logic for column summary menu commands over whichever summary list a subclass supplies.
 * With type None, execution removes the current column's summaries. Otherwise it adds a summary or
 * changes the type of an existing one. The checked state compares the stored type with this
 * command's type.
 */
namespace DevExpress.Mobile.DataGrid.Commands {
	using DevExpress.Mobile.DataGrid;
	using DevExpress.Mobile.DataGrid.Internal;
	using DevExpress.Utils.Commands;
	using System;
	using System.Collections.Generic;

	public abstract class ColumnSummaryCommandBase : GridColumnCommand {
		protected abstract SummaryType SummaryType { get; }
		protected abstract IList<GridColumnSummary> Summaries { get; }
		protected ColumnSummaryCommandBase(GridControl control) : base(control) { }
		protected internal override void ExecuteCore(ICommandUIState state) {
			if(SummaryType == SummaryType.None) {
				RemoveSummary();
				return;
			}
			AppendOrChangeSummary();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Enabled = true;
			state.Visible = true;
			state.Checked = ObtainColumnSummaryType() == this.SummaryType;
		}
		/// <summary>
		/// Walks backward so that removing an entry does not shift entries not yet visited. With
		/// [A, B, A] and column A, it removes index 2 and then index 0, leaving [B]. The result is
		/// null on every path.
		/// </summary>
		GridColumnSummary RemoveSummary() {
			if(!IsColumnValid)
				return null;
			for(int i = Summaries.Count - 1; i >= 0; i--) {
				RemoveSummary(Summaries[i]);
			}
			return null;
		}
		protected virtual void RemoveSummary(GridColumnSummary summary) {
			if(summary.FieldName == Column.FieldName) {
				Summaries.Remove(summary);
			}
		}
		/// <summary>
		/// Changes the type of the last entry matching the column's field and stops. A new summary
		/// is added only when no entry matches.
		/// </summary>
		protected virtual void AppendOrChangeSummary() {
			if(!IsColumnValid)
				return;
			for(int i = Summaries.Count - 1; i >= 0; i--) {
				if(Summaries[i].FieldName == Column.FieldName) {
					Summaries[i].Type = SummaryType;
					return;
				} 
			}
			var summary = new GridColumnSummary(Column.FieldName);
			summary.Type = SummaryType;
			Summaries.Add(summary);
		}
		/// <summary>
		/// Returns the type of the first matching entry, so a None command shows as checked for a
		/// column that has no summary.
		/// </summary>
		SummaryType ObtainColumnSummaryType() {
			if(!IsColumnValid)
				return SummaryType.None;
			foreach(GridColumnSummary summary in Summaries) {
				if(summary.FieldName == Column.FieldName)
					return summary.Type;
			}
			return SummaryType.None;
		}
	}
}
