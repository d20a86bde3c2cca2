/*
 * A DatePicker with bindable font and font colour, a plain UseFormEditorsFont flag, and a command
 * hook. Each time the Date property reports a change, DateChangedCommand runs with the new date.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mobile.Core;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class DateEdit : DatePicker {
        public static readonly BindableProperty FontColorProperty =
            BindingUtils.CreateProperty<DateEdit, Color>(o => o.FontColor, Color.Default);

        public static readonly BindableProperty FontProperty =
            BindingUtils.CreateProperty<DateEdit, Font>(o => o.Font, default(Font));

        public Color FontColor {
            get { return (Color)GetValue(FontColorProperty); }
            set { SetValue(FontColorProperty, value); }
        }

        public Font Font {
            get { return (Font)GetValue(FontProperty); }
            set { SetValue(FontProperty, value); }
        }

        public ICommand DateChangedCommand { get; set; }

        public bool UseFormEditorsFont { get; set; }

        protected override void OnPropertyChanged(string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            // This runs after the base call, so bindings have already seen the new Date.
            // CanExecute is asked with true, while Execute receives the Date value itself.
            if (DateChangedCommand != null && propertyName == "Date" && DateChangedCommand.CanExecute(true))
                DateChangedCommand.Execute(Date);
        }
    }
}
