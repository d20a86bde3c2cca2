/*
 * Shows a picker column's cell as read-only text: the raw value written to EditValue is turned
 * into its display text by the column, and the label keeps only that text. The label is created on
 * first read of Editor, with the theme font and the column's alignment, so Column must be assigned
 * before then.
 */
using System;
using DevExpress.Data;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class LookupLabelBaseEdit : IBaseEdit {
		LabelControl editor;
        public LabelControl Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
		}
        public PickerColumn Column { get; set; }
        public LineBreakMode LineBreakMode {
            get { return Editor.LineBreakMode; }
            set { Editor.LineBreakMode = value; }
		}
        /// <summary>
        /// The cast needs a PickerColumn; any other GridColumn throws InvalidCastException, and
        /// null passes through.
        /// </summary>
        GridColumn IBaseEdit.Column { get { return Column; } set { Column = (PickerColumn)value; } }
		System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set {} }
		Color IBaseEdit.FontColor { get { return Editor.TextColor; } set { Editor.TextColor = value; } }
		Color IBaseEdit.BackgroundColor { get { return Editor.BackgroundColor; } set { Editor.BackgroundColor = value; } }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		object IBaseEdit.EditValue {
			get { return Editor.LabelText; }
            // Reading EditValue back yields the display text, not the key that was set, so the raw
            // value cannot be recovered from this editor.
            set { Editor.LabelText = Column.GetActualDisplayText(value); }
		}
		bool IBaseEdit.IsFocused {
			get { return Editor.IsFocused; }
			set {
				if (value)
					Editor.Focus();
				else
					Editor.Unfocus();
			}
		}
		public LookupLabelBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
        /// <summary>
        /// The font choice is read only here, so changing UseFormEditorsFont after the label exists
        /// does not restyle it.
        /// </summary>
        LabelControl CreateEditor() {
			LabelControl result = new LabelControl();
            result.Text = new string('W', 10);
            if (!((IBaseEdit)this).UseFormEditorsFont)
                ThemeManager.Theme.CellCustomizer.Font.ApplyToLabel(result);
            else
                ThemeManager.Theme.EditorCustomizer.FormEditorsFont.ApplyToLabel(result);
			SetCellLayoutOptions(Column, result);
			return result;
        }
        /// <summary>
        /// Applies the cell font even when UseFormEditorsFont is true, building the label first if
        /// needed.
        /// </summary>
        internal void SetDefaultFontAttributes() {
			ThemeManager.Theme.CellCustomizer.Font.ApplyToLabel(Editor);
		}
        protected virtual void SetCellLayoutOptions(GridColumn column, Label label) {
            label.HorizontalTextAlignment = column.GetTextContentAlignment();
			label.VerticalTextAlignment = TextAlignment.Center;
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.FillAndExpand;
        }
        public event EventHandler IsFocusedChanged;
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
	}
}
