/*
 * A dialog that lists each grid column as a caption label beside a two-state check box. OK writes
 * the check states back to column visibility in one batch, and Cancel discards them. The dialog is
 * created on first access to Dialog. Show rebuilds the content while needRecreate is set,
 * otherwise it re-syncs the existing rows. A theme update that arrives while the view is hidden is
 * applied at the next Show. While the dialog is shown the grid adorner accepts input, and Hide
 * makes it input-transparent again.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    class GridColumnChooser : ContentView {
        DialogForm dialog;
        GridControl gridControl;
        Grid dialogContent;
        /// <summary>
        /// Both flags start true, so the first Show builds the content and styles it.
        /// </summary>
        bool needApplyTheme = true;
        bool needRecreate = true;

        ThemeBase CurrentTheme { get { return ThemeManager.Theme; } }
        IColumnChooserCustomizer ColumnChooserCustomizer { get { return CurrentTheme.ColumnChooserCustomizer; } }
        IDialogFormCustomizer DialogCustomizer { get { return CurrentTheme.DialogFormCustomizer; } }

        /// <summary>
        /// Every access goes through InitDialog. The first access creates the dialog, makes it this
        /// view's content and subscribes OK and Cancel exactly once.
        /// </summary>
        DialogForm Dialog {
            get {
                InitDialog();
                return dialog;
            }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old grid to the new one, so edits to
        /// the old grid's columns no longer mark this chooser.
        /// </summary>
        public GridControl GridControl {
            get { return gridControl; }
            set {
                if(gridControl == value)
                    return;

                if(gridControl != null) {
                    gridControl.Columns.CollectionChanged -= Columns_CollectionChanged;
                }

                gridControl = value;

                if(gridControl != null) {
                    gridControl.Columns.CollectionChanged += Columns_CollectionChanged;
                }
                OnPropertyChanged("GridControl");
            }
        }

        /// <summary>
        /// This dereferences gridControl, so GridControl must be set before content is generated.
        /// </summary>
        public IList<GridColumn> Columns {
            get { return gridControl.Columns; }
        }

        /// <summary>
        /// Applies the theme now when visible, otherwise sets the flag so the next Show applies it.
        /// ApplyTheme walks dialogContent, so content must already exist.
        /// </summary>
        public void UpdateTheme() {
            if(IsVisible)
                ApplyTheme();
            else
                needApplyTheme = true;
        }
        /// <summary>
        /// Content is built or synced before ApplyTheme, which restyles the existing children.
        /// Localize acts only once the dialog exists. RecreateContent, or an earlier Show, has
        /// already touched Dialog by that point.
        /// </summary>
        public void Show() {
            if(needRecreate)
                RecreateContent();
            else
                RelayoutContent();
            if(needApplyTheme)
                ApplyTheme();
            Localize();
            GridControl.Adorner.SetInputTransparent(false);
            Dialog.Show();
            IsVisible = true;
        }
        /// <summary>
        /// OK passes true and Cancel passes false. Only true copies the check states into the
        /// columns.
        /// </summary>
        public void Hide(bool ApplyChanges) {
            if(ApplyChanges)
                HideGridColumns();
            GridControl.Adorner.SetInputTransparent(true);
            Dialog.Hide();
            IsVisible = false;
        }

        /// <summary>
        /// Localize runs before the rebuild. If the dialog has not been created yet it does
        /// nothing, and RecreateContent then creates the dialog without a caption.
        /// </summary>
        public void UpdateContent() {
            Localize();
            RecreateContent();
        }

        void InitDialog() {
            if(dialog == null) {
                dialog = new DialogForm();
                Content = dialog;

                dialog.OnDonePressed += OnOK;
                dialog.OnCancelPressed += OnCancel;
            }
        }
        void OnCancel(object sender, EventArgs e) {
            Hide(false);
        }
        void OnOK(object sender, EventArgs e) {
            Hide(true);
        }

        /// <summary>
        /// Only CheckEdit children carry state, and each finds its column through BindingContext. A
        /// null state counts as hidden. Example: with three columns and the second one unchecked,
        /// only that column's IsVisible becomes false, and BatchBegin/BatchCommit apply all the
        /// changes as one batch.
        /// </summary>
        void HideGridColumns() {
            GridControl.BatchBegin();
            foreach(View child in dialogContent.Children) {
                if(child is CheckEdit) {
                    GridColumn column = child.BindingContext as GridColumn;
                    bool? v = ((CheckEdit)child).IsChecked;
                    column.IsVisible = v.HasValue ? v.Value : false;
                }
            }
            GridControl.BatchCommit();
        }

        /// <summary>
        /// Replaces dialogContent with a fresh grid, so rows for removed columns disappear and new
        /// columns gain rows.
        /// </summary>
        void RecreateContent() {
            GenerateContent();
            Dialog.DialogContent = dialogContent;
        }
        /// <summary>
        /// Each property is assigned only when it differs. This avoids needless label updates and
        /// avoids CheckedChanged on boxes that are already correct.
        /// </summary>
        void RelayoutContent() {
            foreach(View child in dialogContent.Children) {
                GridColumn column = child.BindingContext as GridColumn;
                if(column != null) {
                    Xamarin.Forms.Label label = child as Xamarin.Forms.Label;
                    if(label != null && label.Text != column.ActualCaption) {
                        label.Text = column.ActualCaption;
                    }
                    CheckEdit checkEdit = child as CheckEdit;
                    if(checkEdit != null) {
                        if(checkEdit.IsChecked != column.IsVisible)
                            checkEdit.IsChecked = column.IsVisible;
                    }
                }
            }
        }
        /// <summary>
        /// Uses two equal star-sized columns and adds one auto-height row per grid column, with the
        /// label in column 0 and the check box in column 1. The row index is the count after the
        /// row is added, minus one, so the third column lands in row 2.
        /// </summary>
        void GenerateContent() {
            dialogContent = new Grid();
            dialogContent.ColumnSpacing = 10;
            dialogContent.ColumnDefinitions.Add(new ColumnDefinition(){ Width = new GridLength(1, GridUnitType.Star) });
            dialogContent.ColumnDefinitions.Add(new ColumnDefinition(){ Width = new GridLength(1, GridUnitType.Star) });
            foreach(GridColumn column in Columns) {
                Xamarin.Forms.Label label = new Xamarin.Forms.Label() {
                    VerticalOptions = LayoutOptions.Center,
                    Text = column.ActualCaption,
                    FontSize = ColumnChooserCustomizer.LabelFont.Size,
                    TextColor = ColumnChooserCustomizer.LabelFont.Color,
                    FontAttributes = ColumnChooserCustomizer.LabelFont.Attributes
                };
                // Each box carries its GridColumn as BindingContext. HideGridColumns and
                // RelayoutContent rely on this to map boxes back to columns.
                CheckEdit checkEdit = new CheckEdit() {
                    IsThreeState = false,
                    IsChecked = column.IsVisible,
                    BindingContext = column,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    BackgroundColor = DialogCustomizer.BackgroundColor 
                };
                RowDefinition rowDefinition = new RowDefinition() { Height = GridLength.Auto };
                dialogContent.RowDefinitions.Add(rowDefinition);
                dialogContent.Children.Add(label, 0, dialogContent.RowDefinitions.Count - 1);
                dialogContent.Children.Add(checkEdit, 1, dialogContent.RowDefinitions.Count - 1);
            }
        }

        /// <summary>
        /// Restyles the children already built, using the same customizer values GenerateContent
        /// uses, so rebuilt and restyled rows look the same.
        /// </summary>
        void ApplyTheme() {
            Dialog.ApplyTheme();
            foreach(View child in dialogContent.Children) {
                if(child.BindingContext is GridColumn) {
                    Xamarin.Forms.Label label = child as Xamarin.Forms.Label;
                    if(label != null) {
                        label.FontSize = ColumnChooserCustomizer.LabelFont.Size;
                        label.TextColor = ColumnChooserCustomizer.LabelFont.Color;
                        label.FontAttributes = ColumnChooserCustomizer.LabelFont.Attributes;
                    }
                    CheckEdit checkEdit = child as CheckEdit;
                    if(checkEdit != null)
                        checkEdit.BackgroundColor = DialogCustomizer.BackgroundColor; 
                }
            }
            needApplyTheme = false;
        }
        void Localize() {
            if(dialog != null) {
                Dialog.Caption = GridLocalizer.GetString(GridStringId.ColumnChooserDlg_LabelCaption);
                Dialog.Localize();
            }
        }

        /// <summary>
        /// Any change to the column collection only marks the content for rebuilding at the next
        /// Show.
        /// </summary>
        void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            needRecreate = true;
        }
    }
}
