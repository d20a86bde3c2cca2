/*
 * Edits a boolean cell with a Switch, created on first read of Editor as a SwitchControl that
 * carries the column's on and off captions and horizontal alignment. EditValue reads and writes
 * IsToggled, and the control's focus events are forwarded through IsFocusedChanged.
 */
using System;
using DevExpress.Mobile.Core;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class SwitchBaseEdit : IBaseEdit {
        Switch editor;
        public Switch Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
		}
		public SwitchColumn Column { get; set; }
        /// <summary>
        /// The cast needs a SwitchColumn; another GridColumn throws InvalidCastException.
        /// </summary>
        GridColumn IBaseEdit.Column { get { return Column; } set { Column = (SwitchColumn)value; } }
		System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set {} }
		Color IBaseEdit.FontColor { get { return Color.Default; } set {} }
		Color IBaseEdit.BackgroundColor { get { return Color.Default; } set {} }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		object IBaseEdit.EditValue {
			get { return Editor.IsToggled; }
			// Convert.ToBoolean turns null into false, so a null cell shows the switch off and
			// reads back false; a value it cannot convert throws.
			set { Editor.IsToggled = Convert.ToBoolean(value); }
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
		public SwitchBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
        Switch CreateEditor() {
			SwitchControl result = new SwitchControl();
			result.Focused += (sender, e) => { RaiseIsFocusedChanged(); };
			result.Unfocused += (sender, e) => { RaiseIsFocusedChanged(); };
			// Column may not be set yet when Editor is first read.
			if (Column != null)
				result.HorizontalOptions = Column.GetControlContentAlignment(false);
            result.VerticalOptions = LayoutOptions.CenterAndExpand;
            if(Column != null) {
                result.TextOn = Column.TextOn;
                result.TextOff = Column.TextOff;
            } else {
                // Without a column the captions are empty strings, and they are not refreshed if
                // Column is set later.
                result.TextOn = string.Empty;
                result.TextOff = string.Empty;
            }
            return result;
        }
        public event EventHandler IsFocusedChanged;
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
	}
}
