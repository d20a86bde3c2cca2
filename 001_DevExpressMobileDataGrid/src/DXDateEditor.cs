/*
 * A date editor that shows its value in a label. Setting Date formats the text with DateFormat
 * ("d" by default) and raises a "Date" change. The OnPropertyChanged override turns that change
 * into a DateChangedCommand call carrying the new date. BackgroundColor changes are copied to the
 * label, and applied font attributes are announced as "Font".
 */
using System;
using System.Windows.Input;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public class DXDateEditor : ContentView, IDXDateEditor {
		Label labelDate = new Label() {
			HorizontalOptions = LayoutOptions.FillAndExpand,
			VerticalOptions = LayoutOptions.FillAndExpand
		};
		DateTime? date;
		View IDXDateEditor.LabelDate { get { return labelDate; } }
		public DateTime? Date {
			get {
				return date;
			}
			set {
				if (date != value) {
					date = value;
					// The text is formatted only when the date changes, so changing DateFormat
					// later leaves the shown text as it is until the next new date.
					labelDate.Text = date.HasValue ? date.Value.ToString(DateFormat) : null;
					this.OnPropertyChanged("Date");
				}
			}
		}
		public string DateFormat { get; set; }
		public ICommand DateChangedCommand { get; set; }
		/// <summary>
		/// A new Font is built on each read from the label's current family, size, attributes and
		/// color.
		/// </summary>
		public Font Font { get { return new ThemeFontAttributes(labelDate.FontFamily, labelDate.FontSize, labelDate.FontAttributes, this.labelDate.TextColor).FontObject; } }
		public Color TextColor { get { return labelDate.TextColor; } }
		public DXDateEditor() {
			DateFormat = "d";
			labelDate.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start;
			labelDate.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			labelDate.LineBreakMode = LineBreakMode.NoWrap;
			this.Content = labelDate;
		}
		protected override void OnPropertyChanged(string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			// CanExecute is asked with true, but Execute gets the current Date, which may be null
			// when the date was cleared.
			if (DateChangedCommand != null && propertyName == "Date" && DateChangedCommand.CanExecute(true))
				DateChangedCommand.Execute(Date);
			if (propertyName == "BackgroundColor")
				labelDate.BackgroundColor = this.BackgroundColor;
		}
		public void ApplyFontAttributes(ThemeFontAttributes attributes) {
			if (attributes != null)
				attributes.ApplyToLabel(labelDate);
			this.OnPropertyChanged("Font");
		}
	}
}
