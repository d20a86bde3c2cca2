/*
 * Supplies cell views and cell data for the row being edited, on top of the ordinary row provider.
 * Views come from CreateEditViewCore, tied to ValuesContainer and to the row EdititngRowHandle.
 * Cell data shows the pending edited value from ValuesContainer in place of the stored one
 * whenever the container holds a value for that field. Conditional formatting is off: the base
 * gets no formatting engine or custom text provider, and each formatting override does nothing or
 * returns false.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class EditRowContentProvider : RowContentProvider {
        public EditRowContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData)
            : base(dataController, rowHeight, horizontalScrollingData, null, null) {
        }
        public EditValuesContainer ValuesContainer { get; set; }
        public int EdititngRowHandle { get; set; }
        protected override BaseCellView CreateView(int cellHandle) {
            return CreateEditViewCore(cellHandle, EdititngRowHandle, ValuesContainer);
        }
        protected override void RestoreCellSettings(BaseCellView cellView, int cellHandle) {
            var view = ((CellView)cellView);
            var editor = view.Editor;
            ColumnEditorFactory.ResetCellSettings(editor, VisibleColumns[cellHandle]);
            var field = VisibleColumns[cellHandle].FieldName;
            // Every bindable editor is rebound to the values container after the reset. Other
            // editors keep the state ResetCellSettings left them in.
            if (editor is IBindableEditValue) {
                ((IBindableEditValue)editor).CreateEditValueBinding(EditValuesContainer.GetBindingPath(field),
                    ValuesContainer);
            }
            // Layout settings are applied only after the editor has been reset and rebound.
            SetCellSettingsCore(cellView, cellHandle);
        }
        protected override CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) {
            // Passes null instead of reuseCellData, so each call gets a fresh CellData from the
            // base. Only Value is replaced afterwards, and DisplayText keeps what the base
            // formatted from the stored row value.
            CellData result = base.GetCellData(rowHandle, cellHandle, null);
            if(result != null && ValuesContainer.ContainsValueForField(VisibleColumns[cellHandle].FieldName)) {
                result.Value = ValuesContainer.Values[VisibleColumns[cellHandle].FieldName];
            }
            return result;
        }
        protected override bool SupportsFontConditionalFormatting(CellView cell) {
            return false;
        }
        protected override bool ApplyConditionalFormatting(CellView cell) {
            return false;
        }
        public override void ResetConditionalFormatting() {
        }
    }
}
