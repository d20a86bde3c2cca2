/*
 * Lets a user choose a cell value from a picker column's list. The values list runs parallel to
 * the picker's Items: index i of one holds the value whose display text is at index i of the
 * other, with an optional leading null for the localized "All" entry. UpdateEditorValues rebuilds
 * both whenever ShowAllItem, Column or the column's accessor or items source changes. A selection
 * in the picker runs SelectedIndexChangedCommand and then writes SelectedValue, whose two-way
 * binding carries it back to the bound source; a change from the source comes in through
 * OnSelectedValueChanged and is mapped to an index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class PickerBaseEdit : BindableObject, IBaseEdit, IBindableEditValue {
        List<object> values = new List<object>();
        PickerColumn column;
        PickerControl editor;
        bool showAllItem;
        public static readonly BindableProperty SelectedValueProperty = BindingUtils.CreateProperty<PickerBaseEdit, object>(o => o.SelectedValue, null, OnSelectedValueChanged);
        public PickerControl Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
        }
        /// <summary>
        /// Takes effect at once on an existing picker; before the picker exists, UpdateEditorValues
        /// returns on the null field and CreateEditor builds the list later.
        /// </summary>
        public bool ShowAllItem {
            get { return showAllItem; }
            set {
                if (ShowAllItem == value)
                    return;
                showAllItem = value;
                UpdateEditorValues(editor);
            }
        }
        public PickerColumn Column {
            get { return column; }
            // Moves the AfterPropertyChanged handler from the old column to the new one, so only
            // the current column can trigger a rebuild.
            set {
                if (column == value)
                    return;
                if (column != null)
                    column.AfterPropertyChanged -= OnColumnAfterPropertyChanged;
                column = value;
                if (column != null)
                    column.AfterPropertyChanged += OnColumnAfterPropertyChanged;
				UpdateEditorValues(editor);
			}
        }
        GridColumn IBaseEdit.Column { get { return Column; } set { Column = (PickerColumn)value; } }
		Color IBaseEdit.FontColor { get { return Color.Default; } set {} }
        Color IBaseEdit.BackgroundColor { get { return Editor.BackgroundColor; } set { Editor.BackgroundColor = value; } }
        View IBaseEdit.Editor { get { return Editor; } }
        bool IBaseEdit.UseFormEditorsFont { get; set; }
        /// <summary>
        /// A value not in the list clears the selection. Reading with SelectedIndex -1 gives null.
        /// </summary>
        object IBaseEdit.EditValue { get { return Editor.SelectedIndex >= 0 ? values[Editor.SelectedIndex] : null; } set { Editor.SelectedIndex = values.IndexOf(value); } }
		/// <summary>
		/// The setter selects the matching entry first and then stores the value in the bindable
		/// property, which raises OnSelectedValueChanged and, with a two-way binding, updates the
		/// source.
		/// </summary>
		object SelectedValue { 
			get { return GetValue(SelectedValueProperty); } 
			set { 
				((IBaseEdit)this).EditValue = value;
				SetValue(SelectedValueProperty, value); 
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
        public PickerBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
        }
        static void OnSelectedValueChanged(BindableObject obj, object oldValue, object newValue) {
            ((PickerBaseEdit)obj).OnSelectedValueChanged(oldValue, newValue);
        }
        void OnSelectedValueChanged(object oldValue, object newValue) {
            ((IBaseEdit)this).EditValue = newValue;
        }
        PickerControl CreateEditor() {
            values.Clear();
            PickerControl result = new PickerControl();
            result.UseFormEditorsFont = ((IBaseEdit)this).UseFormEditorsFont;
            result.Focused += (sender, e) => { RaiseIsFocusedChanged(); };
            result.Unfocused += (sender, e) => { RaiseIsFocusedChanged(); };
            // Reads Column.ActualCaption, so Column must be set before Editor is first read.
            result.Title = Column.ActualCaption;
            result.FontColor = ThemeManager.Theme.EditorCustomizer.Font.Color;
            if (((IBaseEdit)this).UseFormEditorsFont)
                result.Font = ThemeManager.Theme.EditorCustomizer.FormEditorsFont.FontObject;
			else
                result.Font = ThemeManager.Theme.EditorCustomizer.Font.FontObject;
            result.BackgroundColor = ThemeManager.Theme.EditorCustomizer.EditorBackgroundColor;
            result.ShowHint = false;
            result.HorizontalOptions = LayoutOptions.FillAndExpand;
            result.VerticalOptions = LayoutOptions.FillAndExpand;
            UpdateEditorValues(result);
            return result;
        }
        void UpdateEditorValues(Picker result) {
            if (result == null) return;
            // The handler is detached during the rebuild so clearing and refilling Items does not
            // count as a user selection and run the command or write SelectedValue.
            result.PropertyChanged -= OnEditorPropertyChanged;
            // For example, values [A, B, C] with B selected at index 1 become [null, A, B, C]
            // after ShowAllItem is turned on, and B is reselected at index 2; if B is no longer
            // listed, the index becomes -1.
            int index = result.SelectedIndex;
            object selected = index >= 0 && index < values.Count ? values[index] : null;
            values.Clear();
            result.Items.Clear();
            if (ShowAllItem) {
                values.Add(null);
                result.Items.Add(GridLocalizer.GetString(GridStringId.Caption_All));
            }
            if (Column != null)
                foreach (object obj in Column.FormattedDisplayTexts.Keys) {
                    values.Add(obj);
                    result.Items.Add(Column.FormattedDisplayTexts[obj]);
                }
            // The old selection is restored by value, so it stays on the same entry after the
            // items change.
            result.SelectedIndex = index < 0 ? -1 : values.IndexOf(selected);
            result.PropertyChanged += OnEditorPropertyChanged;
        }
        void OnColumnAfterPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "PropertyAccessor" || e.PropertyName == DevExpress.Mobile.DataGrid.PickerColumn.ItemsSourceProperty.PropertyName)
                UpdateEditorValues(editor);
        }
        public System.Windows.Input.ICommand SelectedIndexChangedCommand { get; set; }
        void OnEditorPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(e.PropertyName == "SelectedIndex") {
                // The command gets the selected value, or null for the "All" entry or no
                // selection; CanExecute is asked with true, not with that value.
                if (SelectedIndexChangedCommand != null && SelectedIndexChangedCommand.CanExecute(true))
                    SelectedIndexChangedCommand.Execute(Editor.SelectedIndex >= 0 ? values[Editor.SelectedIndex] : null);
                // A cleared selection (-1) is not written to SelectedValue, so the bound source
                // keeps its last value.
                if (Editor.SelectedIndex >= 0)
                    SelectedValue = ((IBaseEdit)this).EditValue;
            }
        }
        System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return SelectedIndexChangedCommand; } set { SelectedIndexChangedCommand = value; } }
        public event EventHandler IsFocusedChanged;
		void IBindableEditValue.CreateEditValueBinding(string bindingPath, object bindingContext) {
			// TwoWay: picks in the editor reach the source through the SelectedValue setter, and
			// source changes reach the picker through the property's change callback.
			SetBinding(SelectedValueProperty, new Binding(bindingPath, BindingMode.TwoWay));
			BindingContext = bindingContext;
        }
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
    }
}
