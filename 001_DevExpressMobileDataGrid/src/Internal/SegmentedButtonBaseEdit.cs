/*
 * Edits a three-state boolean cell with a row of three segmented buttons for off, undefined and
 * on, whose captions come from the switch column. EditValue maps between the checked button index
 * and false, null or true, and the control's focus events are passed on through IsFocusedChanged.
 * The control is created on first read of Editor, and a Column set after that does not change its
 * captions.
 */
using System;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class SegmentedButtonBaseEdit : IBaseEdit {
        SegmentedButtonControl editor;
        public SegmentedButtonControl Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
		}
		/// <summary>
		/// This interface Column reads and writes the public SwitchColumn Column; a column
		/// of another type is stored as null.
		/// </summary>
		GridColumn IBaseEdit.Column { get { return Column; } set { Column = value as SwitchColumn; } }
		System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set {} }
        public SwitchColumn Column { get; set; }
		Color IBaseEdit.FontColor { get { return Color.Default; } set {} }
		Color IBaseEdit.BackgroundColor { get { return Color.Default; } set {} }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		object IBaseEdit.EditValue {
			get { 
                // Index 0 reads as false and 1 as null; any other index, including 2, reads as
                // true.
                if(Editor.CheckedButtonIndex == 0)
                    return false;
                else if(Editor.CheckedButtonIndex == 1)
                    return null;
                return true;
            }
            set {
                if (value == null)
                    Editor.CheckedButtonIndex = 1;
                else {
                    // Non-null values go through Convert.ToBoolean, so 0 gives index 0 and any
                    // other number index 2; a value that cannot be converted throws.
                    bool val = Convert.ToBoolean(value);
                    Editor.CheckedButtonIndex = val ? 2 : 0;
                }
            }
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
		public SegmentedButtonBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
        SegmentedButtonControl CreateEditor() {
			SegmentedButtonControl result = new SegmentedButtonControl();
			result.Focused += (sender, e) => { RaiseIsFocusedChanged(); };
			result.Unfocused += (sender, e) => { RaiseIsFocusedChanged(); };
            result.Buttons.Add(new SegmentedButton() { Text = Column != null ? Column.TextOff : string.Empty });
            result.Buttons.Add(new SegmentedButton() { Text = Column != null ? Column.TextUndefined : string.Empty } );
            result.Buttons.Add(new SegmentedButton() { Text = Column != null ? Column.TextOn : string.Empty });
            // Starts on the undefined button, so an editor whose value is never set reads back
            // null.
            result.CheckedButtonIndex = 1;
            result.HorizontalOptions = LayoutOptions.Center;
            result.VerticalOptions = LayoutOptions.Center;
            return result;
        }
        public event EventHandler IsFocusedChanged;
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
	}
}
