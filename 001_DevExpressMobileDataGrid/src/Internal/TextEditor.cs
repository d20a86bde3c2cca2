/*
 * An Editor with extra appearance state and a hook that runs TextChangedCommand. The constructor
 * sets vertical alignment to Center, and a change to it is announced under the name in
 * VerticalAlignmentProperty. BackgroundColor and SingleLine raise their own events on every set,
 * even when the value is unchanged. Font, FontColor and HorizontalTextAlignment are plain
 * properties without notification.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class TextEditor : Editor {
        public static string VerticalAlignmentProperty = "VerticalAlignment";

        Xamarin.Forms.TextAlignment verticalAlignment;
        bool singleLine;
        Color backgroundColor;

        public TextEditor() {
            VerticalTextAlignment = TextAlignment.Center;
        }

        /// <summary>
        /// This hides the inherited bindable BackgroundColor with a plain field. Assigning it
        /// through this type raises OnBackgroundChanged instead of a bindable-property change.
        /// </summary>
        public Color BackgroundColor {
            get { return backgroundColor; }
            set {
                backgroundColor = value;
                RaiseOnBackgroundChanged();
            }
        }
        public Font Font { get; set; }
        public Color FontColor { get; set; }
        public TextAlignment HorizontalTextAlignment { get; set; }
        public TextAlignment VerticalTextAlignment {
            get { return verticalAlignment; }
            set {
                if (verticalAlignment != value) {
                    verticalAlignment = value;
                    OnPropertyChanged(VerticalAlignmentProperty);
                }
            }
        }
        public bool SingleLine {
            get { return singleLine; }
            set {
                singleLine = value;
                RaiseOnSingleLineChanged();
            }
        }

        public event EventHandler OnBackgroundChanged;
        public event EventHandler OnSingleLineChanged;

        public ICommand TextChangedCommand { get; set; }

        /// <summary>
        /// The command runs with the current Text in two cases. A Text change runs it when
        /// CanExecute(false) allows. An IsFocused change, on either gaining or losing focus, runs
        /// it when CanExecute(true) allows. The argument is how the command tells typing apart from
        /// a focus change.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            if (TextChangedCommand != null) {
                if (propertyName == "Text" && TextChangedCommand.CanExecute(false))
                    TextChangedCommand.Execute(Text);
                else if (propertyName == "IsFocused" && TextChangedCommand.CanExecute(true))
                    TextChangedCommand.Execute(Text);
            }
        }

        void RaiseOnBackgroundChanged() {
            if (OnBackgroundChanged != null) OnBackgroundChanged(this, EventArgs.Empty);
        }
        void RaiseOnSingleLineChanged() {
            if (OnSingleLineChanged != null) OnSingleLineChanged(this, EventArgs.Empty);
        }
    }
}
