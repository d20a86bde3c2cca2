/*
 * Text-box editor for grid cells that implements IBaseEdit over a lazily created TextEditor. Edit
 * values travel as text: writes store ToString or null, and reads go through ConvertValue, which
 * subclasses can override to parse. When first built, the editor takes its colors and font from
 * the current theme and its alignment from Column. CreateEditValueBinding instead binds Text
 * two-way to a data path.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using DevExpress.Mobile.DataGrid.Theme;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class TextBaseEdit : IBaseEdit, IBindableEditValue {
		TextEditor editor;
		#region IEditor
		ICommand IBaseEdit.EditValueChangedCommand {
			// Reading or writing the command creates the editor if it does not exist yet.
			get { return Editor.TextChangedCommand; }
			set { Editor.TextChangedCommand = value;  }
		}
		Color IBaseEdit.FontColor {
			// The editor's font color is set from the theme when it is created. This getter still
			// reports Default, and the setter does nothing.
			get { return Color.Default; }
			set { }
		}
		Color IBaseEdit.BackgroundColor {
			get { return Editor.BackgroundColor; }
			set { Editor.BackgroundColor = value; }
		}
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		#endregion
		#region IEditor
		object IBaseEdit.EditValue {
			get {
				return ConvertValue(Editor.Text);
			}
			set {
				Editor.Text = value != null ? value.ToString() : null;
			}
		}
		bool IBaseEdit.IsFocused {
			get { return Editor.IsFocused; }
			set {
				if(value) Editor.Focus();
				else Editor.Unfocus();
			}
		}
		#endregion
		public TextEditor Editor {
			get {
				if(editor == null) editor = CreateEditor();
				return editor;
			}
		}
		public GridColumn Column { get; set; }
		public TextBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
		protected virtual object ConvertValue(string text) {
			return text;
		}
		protected virtual TextEditor CreateEditor() {
			TextEditor editor = CreateTextEditor();
			editor.Keyboard = Keyboard.Text;
			SetEditorLayoutOptions(editor);
			return editor;
		}
		protected TextEditor CreateTextEditor() {
			TextEditor editor = new TextEditor();
			editor.Focused += (sender, e) => RaiseIsFocusedChanged();
			editor.Unfocused += (sender, e) => RaiseIsFocusedChanged();
			var editorCustomizer = ThemeManager.Theme.EditorCustomizer;
			editor.BackgroundColor = editorCustomizer.EditorBackgroundColor;
			editor.FontColor = editorCustomizer.Font.Color;
			// The flag is read only here, so it must be set before the editor is first created to
			// have any effect.
			if(((IBaseEdit)this).UseFormEditorsFont)
				editor.Font = editorCustomizer.FormEditorsFont.FontObject;
			else
				editor.Font = editorCustomizer.Font.FontObject;
			// Alignment follows Column only if Column is assigned before the editor is created.
			if(Column != null) {
				editor.HorizontalTextAlignment = Column.GetTextContentAlignment();
			}
			editor.VerticalTextAlignment = TextAlignment.Center;
			return editor;
		}
		internal static void SetEditorLayoutOptions(View editor) {
			editor.HorizontalOptions = LayoutOptions.FillAndExpand;
			editor.VerticalOptions = LayoutOptions.FillAndExpand;
		}
		public event EventHandler IsFocusedChanged;
		void IBindableEditValue.CreateEditValueBinding(string bindingPath, object bindingContext) {
			CreateEditValueBinding(bindingPath, bindingContext);
		}
		protected virtual void CreateEditValueBinding(string bindingPath, object bindingContext) {  
			// The binding is two-way: typing writes back to bindingPath on bindingContext, and
			// changes there update the text.
			Editor.SetBinding(Xamarin.Forms.Editor.TextProperty, new Binding(bindingPath, BindingMode.TwoWay, null, null, null, null));
			Editor.BindingContext = bindingContext;
		}
		protected void RaiseIsFocusedChanged() {
			if(IsFocusedChanged != null) IsFocusedChanged(this, EventArgs.Empty);
		}
	}
}
