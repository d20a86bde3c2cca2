/*
 * Adapts a column's DisplayTemplate to the IBaseEdit editor contract. The template's view is
 * created lazily on the first Editor access, which requires Column to be set. Edit value and focus
 * are read and written through the enclosing CellView, found by walking up the visual tree. They
 * only take effect once the view sits inside a cell.
 */
using System;

using Xamarin.Forms;

using DevExpress.Mobile.DataGrid.Theme;
using DevExpress.Mobile.Core;
using System.Windows.Input;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class TemplateBaseEdit : IBaseEdit {
		View editor;
		TemplateColumn column;
		public View Editor {
			get {
				if(editor == null) editor = CreateEditor();
				return editor;
			}
		}
		CellView Parent {
			get {
				// The walk returns null when it reaches the GridControl, so no CellView above the
				// grid is ever returned.
				VisualElement parent = Editor.GetParentView();
				while(true) {
					if(parent == null) return null;
					if(parent is GridControl) return null;
					CellView cell = parent as CellView;
					if(cell != null) return cell;
					parent = parent.GetParentView();
				}
			}
		}
		public TemplateColumn Column {
			get { return column; }
			set {
				GridColumn oldColumn = column;
				column = value;
				OnColumnChanged(oldColumn);
			}
		}
		GridColumn IBaseEdit.Column {
			get { return Column; }
			set { Column = (TemplateColumn)value; }
		}
		/// <summary>
		/// The next Editor read rebuilds the view from the template.
		/// </summary>
		protected void ResetEditor() {
			editor = null;
		}
		protected virtual void OnColumnChanged(GridColumn oldColumn) {
		}
		#region IBaseEdit
		ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set { } }
		Color IBaseEdit.FontColor { get { return Color.Default; } set { } }
		Color IBaseEdit.BackgroundColor { get { return Color.Default; } set { } }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		#endregion
		#region IEditor
		object IBaseEdit.EditValue {
			get {
				if(Parent == null) return null;
				// The value lives in the cell's CellData binding context. Any other context reads
				// as null and ignores writes.
				CellData data = Parent.BindingContext as CellData;
				return data != null ? data.Value : null;
			}
			set {
				if(Parent != null) {
					CellData data = Parent.BindingContext as CellData;
					if(data != null) data.Value = value;
				}
			}
		}
		bool IBaseEdit.IsFocused {
			get {
				if(Parent == null) return false;
				return Parent.IsFocused;
			}
			set {
				if(Parent != null) {
					if(value) Parent.Focus();
					else Parent.Unfocus();
				}
			}
		}
		#endregion
		public TemplateBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
		protected virtual View CreateEditor() {
			// The template must produce a View. Its focus changes are relayed through
			// IsFocusedChanged.
			View content = Column.DisplayTemplate.CreateContent() as View;
			content.Focused += (sender, e) => RaiseIsFocusedChanged();
			content.Unfocused += (sender, e) => RaiseIsFocusedChanged();
			return content;
		}
		public event EventHandler IsFocusedChanged;
		protected void RaiseIsFocusedChanged() {
			if(IsFocusedChanged != null) IsFocusedChanged(this, EventArgs.Empty);
		}
	}
}
