/*
 * Builds the body of the edit form as a two-column Grid with one row per editable column: a
 * caption label in column 0 and that column's editor in column 1. The constructor calls
 * GenerateContent once, which adds the two equal columns and the rows. Localize clears and
 * rebuilds the rows and children but keeps the column definitions, so it can run again and again.
 * Editors that support binding are bound to the shared EditValuesContainer by field path; other
 * editors receive the row's current value once.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using DevExpress.Mobile.DataGrid.Theme;

namespace DevExpress.Mobile.DataGrid.Internal {
    internal class DefaultEditFormContent : Grid
    {
        IReadOnlyList<GridColumn> editableColumns;
        GridControl grid;
        IRowData rowData;
        EditValuesContainer editFormValues;

        ThemeBase CurrentTheme { get { return ThemeManager.Theme; } }

        public DefaultEditFormContent(GridControl grid, IReadOnlyList<GridColumn> editableColumns, EditValuesContainer editFormValues)
        {
            this.rowData = editFormValues.RowData;
            this.grid = grid;
            this.editableColumns = editableColumns;
            this.editFormValues = editFormValues;
            Padding = new Thickness(0, 0, 0, 0);
            GenerateContent();
        }

        public void Localize()
        {
            Children.Clear();
            RowDefinitions.Clear();
            foreach (var column in editableColumns) {
                AppendColumnControls(column);
            }
        }

        /// <summary>
        /// Each run adds two column definitions. Localize rebuilds the rows without calling this
        /// method.
        /// </summary>
        internal void GenerateContent()
        {
            RowSpacing = 25;
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            foreach (var column in editableColumns) {
                AppendColumnControls(column);
            }
        }

        internal void AppendColumnControls(GridColumn column)
        {
            var columnChooserCustomizer = CurrentTheme.ColumnChooserCustomizer;
            var captionLabel = new Label() {
                VerticalOptions = LayoutOptions.Center,
                Text = string.Format("{0}:", column.ActualCaption),
                FontSize = CurrentTheme.EditorCustomizer.FormEditorsFont.Size,
                TextColor = columnChooserCustomizer.LabelFont.Color,
                FontAttributes = columnChooserCustomizer.LabelFont.Attributes
            };
            string path = EditValuesContainer.GetBindingPath(column.FieldName);
            var editor = ColumnEditorFactory.Create(column, true);

            // Bound editors read and write editFormValues through the field's binding path. The
            // fallback only copies the field's current value into the editor.
            if (editor is IBindableEditValue)
                (editor as IBindableEditValue).CreateEditValueBinding(path, editFormValues);
            else
                editor.EditValue = rowData.GetFieldValue(column.FieldName);

            // Image editors get a fixed height equal to the grid's row height; every other row
            // sizes to its content.
            if (editor is ImageBaseEdit)
                RowDefinitions.Add(new RowDefinition() 
                {
                    Height = new GridLength(grid.RowHeight, GridUnitType.Absolute),
                });
            else
                RowDefinitions.Add(new RowDefinition() {Height = GridLength.Auto});
            var layoutHorOptions = LayoutOptions.EndAndExpand;
            if (PlatformHelper.Platform == PlatformHelper.Platforms.WinPhone && editor is PickerBaseEdit)
                layoutHorOptions = LayoutOptions.FillAndExpand;

            // Text editors stretch across the column, with their text aligned to the end edge.
            if (editor is TextBaseEdit) {
                editor.Editor.HorizontalOptions = LayoutOptions.FillAndExpand;
                (editor.Editor as TextEditor).HorizontalTextAlignment = TextAlignment.End;
                layoutHorOptions = LayoutOptions.FillAndExpand;
            }
            var editorContainer = new ContentView() {
                Content = editor.Editor,
                HorizontalOptions = layoutHorOptions,
                Margin = new Thickness(12, 0, 0, 0)
            };
            // The row just added is the last one, so the row definition must be appended before
            // these Add calls.
            Children.Add(editorContainer, 1, RowDefinitions.Count - 1);
            Children.Add(captionLabel, 0, RowDefinitions.Count - 1);
            IsClippedToBounds = true;
        }
    }
}
