/*
 * Drives the single new-item row, which has two states switched by ActivateRow and CloseRow; each
 * switch is followed by a content invalidation. While inactive, the row is one caption cell
 * spanning VisibleRowWidth, with no horizontal offset, no fixed style and no cell data. While
 * active, each cell is an editor from CreateEditViewCore for NewItemRowHandle, and its cell data
 * is read from ValuesContainer. Edited values flow back to ValuesContainer, either through an
 * editor binding or through a PropertyChanged handler that UpdateCellData attaches to the cell
 * data. On Windows Phone the caption label is hidden while the row's height is zero.
 */
using System.ComponentModel;
using DevExpress.Mobile.DataGrid.Localization;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class NewItemRowContentProvider : BaseContentProvider {
        private bool isActive = false;
        /// <summary>
        /// Holds the label of the most recently created caption cell. It stays null until
        /// CreateRowCaptionControl runs, so visibility updates do nothing before then.
        /// </summary>
        private LabelControl tapToAddNewRowLabel;
        public EditValuesContainer ValuesContainer { get; set; }
        internal bool IsActive { get { return isActive; } }
        public NewItemRowContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData) : base(dataController, rowHeight, horizontalScrollingData) {
        }
        public void ActivateRow() {
            isActive = true;
            DelegateInvalidateContent(true, false);
        }
        public void CloseRow() {
            isActive = false;
            DelegateInvalidateContent(true, false);
        }
        protected override int GetCellsCount() {
            // The inactive row shows only the caption cell, whatever the number of visible
            // columns.
            if(!isActive)
                return 1;
            return base.GetCellsCount();
        }
        public override void SetRowHeight(double rowHeight) {
            base.SetRowHeight(rowHeight);
            // Label visibility depends on the new height, so it is updated before the delegate is
            // told that content was arranged.
            UpdateTapToAddNewRowLabelVisibility();
            if(ProviderDelegate != null)
                ProviderDelegate.ContentArranged();
        }
        protected override double GetHorizontalOffset() {
            if(isActive)
                return base.GetHorizontalOffset();
            return 0d;
        }
        protected override BaseCellView CreateView(int cellHandle) {
            if(isActive)
                return CreateEditor(cellHandle);
            else if(cellHandle == 0)
                return CreateRowCaptionControl();
            else
                return null; 
        }
        protected override void RestoreCellSettings(BaseCellView cellView, int cellHandle) {
            var view = ((CellView)cellView);
            var column = VisibleColumns[cellHandle];
            ColumnEditorFactory.ResetCellSettings(view.Editor, column);
            // Content is reset between the editor reset and the new layout settings.
            view.ResetContent();
            SetCellSettingsCore(view, cellHandle, column);
        }
        private BaseCellView CreateEditor(int cellHandle) {
            return CreateEditViewCore(cellHandle, GridDataController.NewItemRowHandle, ValuesContainer);
        }
        internal void UpdateCellData(CellView cellView, int cellHandle) {
            if(cellView == null)
                return;
            GridColumn column = VisibleColumns[cellHandle];
            // Bindable editors are bound straight to the container under the field's binding path;
            // every other editor goes through CellData below.
            if(cellView.Editor is IBindableEditValue) {
                ((IBindableEditValue)cellView.Editor).CreateEditValueBinding(EditValuesContainer.GetBindingPath(column.FieldName), ValuesContainer);
            }
            else {
                CellData cellData = GetCellData(GridDataController.NewItemRowHandle, cellHandle, null);
                cellView.BindingContext = cellData;
                // GetCellData yields null while the row is inactive, so no handler is attached
                // then. Each call creates a new CellData with its own handler. That handler copies
                // Value into ValuesContainer.Values under the cell's field name whenever any
                // property of that CellData changes.
                if(cellData != null)
                    cellData.PropertyChanged += (s, e) => {
                        CellData currentCell = s as CellData;
                        if(currentCell != null)
                            ValuesContainer.Values[currentCell.Index.FieldName] = currentCell.Value;
                    };
            }
        }
        private void SetCellSettingsCore(CellView cellView, int cellHandle, GridColumn column) {
            cellView.BackgroundColor = CurrentTheme.NewItemRowCustomizer.BackgroundColor;
            cellView.HorizontalOptions = VisibleColumns[cellHandle].GetControlContentAlignment(true);
            cellView.VerticalOptions = LayoutOptions.FillAndExpand;
            cellView.Padding = CurrentTheme.CellCustomizer.Padding;
        }
        private BaseCellView CreateRowCaptionControl() {
            SimplyCellView formLayout = new SimplyCellView() {
                BackgroundColor = CurrentTheme.NewItemRowCustomizer.BackgroundColor,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            tapToAddNewRowLabel = new LabelControl();
            tapToAddNewRowLabel.LabelText = GridLocalizer.GetString(GridStringId.NewItemRowCaption);
            CurrentTheme.NewItemRowCustomizer.Font.ApplyToLabel(tapToAddNewRowLabel);
            tapToAddNewRowLabel.VerticalOptions = LayoutOptions.Center;
            tapToAddNewRowLabel.HorizontalOptions = LayoutOptions.Center;
            UpdateTapToAddNewRowLabelVisibility();
            formLayout.Content = tapToAddNewRowLabel;
            return formLayout;
        }
        protected override CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) {
            // Always builds a new CellData and ignores reuseCellData. A pending value in the
            // container wins over RowData: if Values holds "A" for "Name", the cell shows "A"
            // whatever RowData holds.
            if(isActive) {
                CellData cellData = new CellData();
                string fieldName = VisibleColumns[cellHandle].FieldName;
                cellData.Index = new CellIndex(GridDataController.NewItemRowHandle, fieldName);
                if(ValuesContainer.ContainsValueForField(fieldName)) {
                    cellData.Value = ValuesContainer.Values[fieldName];
                }
                else {
                    cellData.Value = ValuesContainer.RowData.GetFieldValue(fieldName);
                }
                return cellData;
            }
            return null;
        }
        protected override int RowCount {
            get { return 1; }
        }
        protected override int GroupCount {
            get { return 0; }
        }
        protected override double GetCellWidth(int cellHandle) {
            if(isActive)
                return base.GetCellWidth(cellHandle);
            // The caption cell is as wide as the visible row area.
            return HorizontalScrollingData.VisibleRowWidth;
        }
        protected override FixedStyle GetFixedStyle(int cellHandle) {
            if(isActive)
                return base.GetFixedStyle(cellHandle);
            return FixedStyle.None;
        }
        protected void UpdateTapToAddNewRowLabelVisibility() {
            // Acts only on Windows Phone and only once a caption label exists. The label is hidden
            // exactly when GetRowHeight(0) returns 0.
            if(PlatformHelper.Platform == PlatformHelper.Platforms.WinPhone && tapToAddNewRowLabel != null) {
                double realRowHeight = GetRowHeight(0);
                tapToAddNewRowLabel.IsVisible = realRowHeight == 0 ? false : true;
            }
        }
    }
}
