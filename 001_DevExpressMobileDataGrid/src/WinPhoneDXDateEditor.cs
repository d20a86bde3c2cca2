/*
 * A date editor built on an internal DateEdit picker. A null date is shown by setting the picker
 * to DateTime.MinValue with transparent text and background, and a real date restores the theme's
 * editor colors. Picker changes come back through WinPhonePickerDateChangedCommand, which calls
 * ObtainPickerDate to copy the picker value into Date. Date changes then raise "Date" and run
 * DateChangedCommand in the same way as the label editor.
 */
using System;
using System.Windows.Input;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public class DXDateEditorWinPhone : ContentView, IDXDateEditor {
		Internal.DateEdit picker = new Internal.DateEdit();
		DateTime? date;
		View IDXDateEditor.LabelDate { get { return picker; } }
		public DateTime? Date {
			get {
				return date;
			}
			set {
				// This equality check also ends the round trip: when the picker's value comes back
				// through ObtainPickerDate unchanged, the same value is assigned and nothing more
				// happens.
				if (date != value) {
					date = value;
					if (value.HasValue) {
						picker.Date = value.Value;
						picker.FontColor = ThemeManager.Theme.EditorCustomizer.Font.Color;
						picker.BackgroundColor = ThemeManager.Theme.EditorCustomizer.EditorBackgroundColor;
					} else {
						// MinValue falls below the cutoff in ObtainPickerDate, so reading this
						// placeholder back yields null rather than a date.
						picker.Date = DateTime.MinValue;
						picker.BackgroundColor = Color.Transparent;
						picker.FontColor = Color.Transparent;
					}
					this.OnPropertyChanged("Date");
				}
			}
		}
		public string DateFormat { get; set; }
		public ICommand DateChangedCommand { get; set; }
		public Font Font { get { return picker.Font; } }
		public Color TextColor { get { return picker.FontColor; } }
		public DXDateEditorWinPhone() {
			DateFormat = "d";
			picker.BackgroundColor = Color.Transparent;
			picker.FontColor = Color.Transparent;
			picker.Font = ThemeManager.Theme.EditorCustomizer.Font.FontObject;
			picker.Date = DateTime.MinValue;
			// The command links picker edits back to this editor's Date.
			picker.DateChangedCommand = new WinPhonePickerDateChangedCommand(this);
			this.Content = picker;
		}
		protected override void OnPropertyChanged(string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			if (DateChangedCommand != null && propertyName == "Date" && DateChangedCommand.CanExecute(true))
				DateChangedCommand.Execute(Date);
			if (propertyName == "BackgroundColor")
				picker.BackgroundColor = this.BackgroundColor;
		}
		public void ApplyFontAttributes(ThemeFontAttributes attributes) {
			if (attributes != null)
				picker.Font = attributes.FontObject;
			this.OnPropertyChanged("Font");
		}
		internal void ObtainPickerDate() {
			// Any picker date on or before 1900-01-01 counts as no date. For example, 1900-01-01
			// gives null and 1900-01-02 gives that date.
			if (picker.Date <= new DateTime(1900, 1, 1))
				Date = null;
			else
				Date = picker.Date;
		}
	}
	class WinPhonePickerDateChangedCommand: ICommand {
		readonly DXDateEditorWinPhone editor;
		EventHandler onCanExecuteChanged;
		public event EventHandler CanExecuteChanged { add { onCanExecuteChanged += value; } remove { onCanExecuteChanged -= value; } }
		public WinPhonePickerDateChangedCommand(DXDateEditorWinPhone editor) {
			this.editor = editor;
		}
		/// <summary>
		/// The command is always executable, so each picker change reaches ObtainPickerDate.
		/// </summary>
		public bool CanExecute(object parameter) {
			return true;
		}
		public void Execute(object parameter) {
			editor.ObtainPickerDate();
		}
	}
}
