/*
 * Draws the Cancel and Save captions for the editing row. Touches do not reach the labels; the
 * owner passes tap points to TapInsideControl, which compares them with each label's bounds and
 * raises CancelClicked or SaveClicked. Colors and fonts come from the theme's
 * SaveCancelButtonsPanelCustomizer and are reapplied on every theme change through the
 * ThemeManager registration. Each reapply also re-reads the localized captions.
 */
using System;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	public class SaveCancelEditingRowControl : ContentView, IHitTestAccess, IThemeChangingHandler {
		Label saveText;
		Label cancelText;
		Grid innerGrid;
		public event EventHandler SaveClicked;
		public event EventHandler CancelClicked;
		public SaveCancelEditingRowControl() {
			VerticalOptions = LayoutOptions.FillAndExpand;
			HorizontalOptions = LayoutOptions.FillAndExpand;
			// The grid is input transparent, so taps are handled only by hit testing in
			// TapInsideControl, not by the labels.
			innerGrid = new Grid(){InputTransparent = true, VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand};
			// The star column takes the spare width and pushes both captions to the right. Column
			// 1 holds Cancel, column 2 is a 20-unit gap, column 3 holds Save, and column 4 is a
			// 20-unit right margin.
			innerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
			innerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			innerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Absolute) });
			innerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
			innerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(20, GridUnitType.Absolute) });
			innerGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
			// The one-unit bottom padding lets this control's own background, set to the border
			// color in UpdateTheme, show below the inner grid as a bottom line.
			Padding = new Thickness(0, 0, 0, 1);
			this.Content = innerGrid;
			// CreateContent must run before UpdateTheme, because UpdateTheme sets fonts on both
			// labels.
			CreateContent();
			UpdateTheme();
			ThemeManager.AddThemeChangedHandler(this);
		}
		void CreateContent() {
			cancelText = new Label();
			cancelText.Text = GridLocalizer.GetString(GridStringId.EditingRow_ButtonCancel);
			cancelText.VerticalOptions = LayoutOptions.FillAndExpand;
			cancelText.HorizontalOptions = LayoutOptions.FillAndExpand;
			cancelText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			cancelText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			innerGrid.Children.Add(cancelText, 1, 0);
			saveText = new Label();
			saveText.Text = GridLocalizer.GetString(GridStringId.EditingRow_ButtonApply);
			saveText.VerticalOptions = LayoutOptions.FillAndExpand;
			saveText.HorizontalOptions = LayoutOptions.FillAndExpand;
			saveText.HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			saveText.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
			innerGrid.Children.Add(saveText, 3, 0);
		}
		internal void UpdateContent() {
			cancelText.Text = GridLocalizer.GetString(GridStringId.EditingRow_ButtonCancel);
			saveText.Text = GridLocalizer.GetString(GridStringId.EditingRow_ButtonApply);
		}
		internal void UpdateTheme() {
			this.BackgroundColor = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.BorderColor;
			innerGrid.BackgroundColor = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.BackgroundColor;
			saveText.FontSize = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Size;
			saveText.TextColor = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Color;
			saveText.FontAttributes = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Attributes;
			cancelText.FontSize = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Size;
			cancelText.TextColor = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Color;
			cancelText.FontAttributes = ThemeManager.Theme.SaveCancelButtonsPanelCustomizer.Font.Attributes;
			// Refreshing the captions here means a theme change also picks up the current
			// localized strings.
			UpdateContent();
		}
		public void TapInsideControl(Point tapLocation) {
			// Label bounds are in inner-grid coordinates. With no left or top padding, those match
			// this control's coordinates, so a tap at (x, y) in the control can be tested
			// directly. The columns keep the labels apart, and a tap outside both raises nothing.
			if (saveText.Bounds.Contains(tapLocation)) {
				RaiseSaveClicked();
			} else if (cancelText.Bounds.Contains(tapLocation)) {
				RaiseCancelClicked();
			}
		}
		void RaiseSaveClicked() {
			if (SaveClicked != null)
				SaveClicked(this, EventArgs.Empty);
		} 
		void RaiseCancelClicked() {
			if (CancelClicked != null)
				CancelClicked(this, EventArgs.Empty);
		}
		void IThemeChangingHandler.OnThemeChanged() {
			UpdateTheme();
		}
		GridHitInfo IHitTestAccess.HitTest(Point location) {
			// The whole control reports one element type, SaveCancelButtonsPanel, wherever it is
			// hit.
			return new GridHitInfo(this, location, int.MinValue, null, null, GridElementType.SaveCancelButtonsPanel);
		}
	}
}
