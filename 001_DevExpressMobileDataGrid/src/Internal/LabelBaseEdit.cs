/*
 * Shows a grid cell value as read-only text in a lazily created LabelControl. The value arrives
 * either through IBaseEdit.EditValue or through a one-way binding on LabelTextProperty, whose
 * change callback forwards the new value to EditValue, so both paths end in the same string
 * conversion. The first read of Editor builds the label and applies the theme font and column
 * alignment, so Column and UseFormEditorsFont must be set before that.
 */
using System;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
    public class LabelBaseEdit : BindableObject, IBaseEdit, IBindableEditValue {
        LabelControl editor;
        public static readonly BindableProperty LabelTextProperty = BindingUtils.CreateProperty<LabelBaseEdit, object>(o => ((IBaseEdit)o).EditValue, null, OnLabelTextChanged);
        public LabelControl Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
		}
        public GridColumn Column { get; set; }
        public LineBreakMode LineBreakMode {
            get { return Editor.LineBreakMode; }
            set { Editor.LineBreakMode = value; }
		}
		System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set {} }
        Color IBaseEdit.FontColor { get { return Editor.TextColor; } set { Editor.TextColor = value; } }
		Color IBaseEdit.BackgroundColor { get { return Editor.BackgroundColor; } set { Editor.BackgroundColor = value; } }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		/// <summary>
		/// Strings are stored as is, other values as their ToString text and null as null; e.g. 42
		/// becomes "42", and the getter then returns that string, not the number.
		/// </summary>
		object IBaseEdit.EditValue {
			get { return Editor.LabelText; }
			set {
                if (value is string) {
                    Editor.LabelText = value as string;
                    return;
                }
                Editor.LabelText = value != null ? value.ToString() : null;
			}
		}
		bool IBaseEdit.IsFocused {
            get { return Editor.IsFocused; }
			set {
				if(value)
					Editor.Focus();
				else
					Editor.Unfocus();
			}
		}
        public LabelBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
        }
        LabelControl CreateEditor() {
			LabelControl result = new LabelControl();
            result.Text = new string('W', 10);
            if (!((IBaseEdit)this).UseFormEditorsFont)
                ThemeManager.Theme.CellCustomizer.Font.ApplyToLabel(result);
            else
                ThemeManager.Theme.EditorCustomizer.FormEditorsFont.ApplyToLabel(result);
			// Virtual so a derived editor can change the alignment; this base version reads
			// Column, so Column must be set by now.
			SetCellLayoutOptions(Column, result);
			return result;
        }
        protected virtual void SetCellLayoutOptions(GridColumn column, Label label) {
            label.HorizontalTextAlignment = column.GetTextContentAlignment();
			label.VerticalTextAlignment = TextAlignment.Center;
            label.HorizontalOptions = LayoutOptions.FillAndExpand;
            label.VerticalOptions = LayoutOptions.FillAndExpand;
        }
        /// <summary>
        /// Reapplies the theme's cell font whatever UseFormEditorsFont holds, creating the label if
        /// it does not exist yet.
        /// </summary>
        internal void SetDefaultFontAttributes() {
			ThemeManager.Theme.CellCustomizer.Font.ApplyToLabel(Editor);
        }
        public event EventHandler IsFocusedChanged;
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
        private static void OnLabelTextChanged(BindableObject obj, object oldValue, object newValue) {
            ((LabelBaseEdit)obj).OnLabelTextChanged(oldValue, newValue);
        }
        void OnLabelTextChanged(object oldValue, object newValue) {
            ((IBaseEdit)this).EditValue = newValue;
        }
        /// <summary>
        /// OneWay: changes in the source object at bindingPath update the label, but nothing flows
        /// back.
        /// </summary>
        public void CreateEditValueBinding(string bindingPath, object bindingContext) {
            BindingContext = bindingContext;
            SetBinding(LabelTextProperty, new Binding(bindingPath, BindingMode.OneWay));
        }
    }
}
