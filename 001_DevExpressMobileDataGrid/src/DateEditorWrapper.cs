/*
 * Hosts a platform-chosen date editor and a clear-date image in a one-row grid. The editor fills
 * the star column and the image sits in the auto-width column. Date, format and command properties
 * pass straight through to the editor. The image is visible only while the editor holds a date,
 * which is tracked through the editor's "Date" change. Tapping the image sets Date to null, and
 * that same change then hides the image again.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public class DateEditorWrapper : ContentView {
		readonly Image imageClearDate;
		readonly IDXDateEditor editor;
		internal View LabelDate { get { return editor.LabelDate; } }
		public DateTime? Date { get { return editor.Date; } set { editor.Date = value; } }
		public string DateFormat { get { return editor.DateFormat; } set { editor.DateFormat = value; } }
		public ICommand DateChangedCommand { get { return editor.DateChangedCommand; } set { editor.DateChangedCommand = value; } }
		public Font Font { get { return editor.Font; } }
		public Color TextColor { get { return editor.TextColor; } }
		public DateEditorWrapper() {
			HorizontalOptions = LayoutOptions.FillAndExpand;
			Grid main = new Grid() { ColumnSpacing = 0, Padding = 0, HorizontalOptions = LayoutOptions.FillAndExpand };
			main.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
			main.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			main.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			// The WinPhone editor uses a picker control, while every other platform uses the
			// label-based editor; both expose the same IDXDateEditor members.
			if (PlatformHelper.Platform == PlatformHelper.Platforms.WinPhone)
				editor = new DevExpress.Mobile.DataGrid.DXDateEditorWinPhone() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			else
				editor = new DevExpress.Mobile.DataGrid.DXDateEditor() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
			// The editors' date field already starts as null, so this assignment raises no change
			// and matches the image starting hidden.
			editor.Date = null;
			editor.PropertyChanged += editorPropertyChanged;
			imageClearDate = new Image() { Source = ThemeManager.Theme.FilterPanelCustomizer.CreateClearFilterImageSource(), IsVisible = false, VerticalOptions = LayoutOptions.Center };
			TapGestureRecognizer recognizer = new TapGestureRecognizer();
			recognizer.Tapped += recognizer_Tapped;
			imageClearDate.GestureRecognizers.Add(recognizer); 
			// Both editor classes derive from ContentView, so the cast yields the editor view
			// itself to place in the grid.
			main.Children.Add(editor as ContentView, 0, 0);
			main.Children.Add(imageClearDate, 1, 0);
			this.Content = main;
		}
		/// <summary>
		/// Reading this.Date goes back to the editor, so visibility follows the value just stored
		/// there.
		/// </summary>
		void editorPropertyChanged(object sender, PropertyChangedEventArgs e) {
			if (e.PropertyName == "Date")
				imageClearDate.IsVisible = this.Date.HasValue;
		}
		void recognizer_Tapped(object sender, EventArgs e) {
			this.Date = null;
		}
		public void ApplyFontAttributes(ThemeFontAttributes attributes) {
			editor.ApplyFontAttributes(attributes);
		}
	}
}
