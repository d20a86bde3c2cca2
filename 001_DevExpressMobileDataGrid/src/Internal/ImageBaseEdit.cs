/*
 * Shows a grid cell value as a picture through a lazily created Xamarin.Forms Image. IBaseEdit
 * callers write the value, which is turned into an ImageSource on the way in, and focus requests
 * go straight to the Image; the color and command setters do nothing.
 */
using System;
using DevExpress.Mobile.Core;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class ImageBaseEdit : IBaseEdit {
		Image editor;
		/// <summary>
		/// Creates the Image on first read and returns that same instance afterwards; Aspect,
		/// EditValue and IsFocused all go through it, so touching any of them builds the view.
		/// </summary>
		public Image Editor {
            get {
                if (editor == null) {
                    editor = CreateEditor();
                }
                return editor;
            }
		}
		public GridColumn Column { get; set; }
		public Aspect Aspect {
            get { return Editor.Aspect; }
            set { Editor.Aspect = value; }
		}
		/// <summary>
		/// Passes an ImageSource through unchanged and wraps a Stream or byte array; anything else,
		/// null included, gives null, which clears the picture. A byte array gets a new
		/// MemoryStream each time the source opens it.
		/// </summary>
		ImageSource TryConvertToImageSource(object value) {
            ImageSource imageSource = value as ImageSource;
            if (imageSource != null)
                return imageSource;
            System.IO.Stream stream = value as System.IO.Stream;
            if (stream != null)
                return ImageSource.FromStream(() => stream);
            byte[] bytes = value as byte[];
            if (bytes != null)
                return ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
            return null;
		}
		System.Windows.Input.ICommand IBaseEdit.EditValueChangedCommand { get { return null; } set {} }
		Color IBaseEdit.FontColor { get { return Color.Default; } set {} }
		Color IBaseEdit.BackgroundColor { get { return Color.Default; } set {} }
		View IBaseEdit.Editor { get { return Editor; } }
		bool IBaseEdit.UseFormEditorsFont { get; set; }
		object IBaseEdit.EditValue { get { return Editor.Source; } set { Editor.Source = TryConvertToImageSource(value); } }
		bool IBaseEdit.IsFocused {
			get { return Editor.IsFocused; }
			set {
				if (value)
					Editor.Focus();
				else
					Editor.Unfocus();
			}
		}
		public ImageBaseEdit() {
			((IBaseEdit)this).UseFormEditorsFont = false;
		}
        Image CreateEditor() {
            return new Image();
        }
		protected virtual void SetCellLayoutOptions(GridColumn column, Label label) {
        }
        public event EventHandler IsFocusedChanged;
        protected void RaiseIsFocusedChanged() {
            if (IsFocusedChanged != null)
                IsFocusedChanged(this, EventArgs.Empty);
        }
    }
}
