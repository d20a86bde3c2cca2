/*
 * Provides cell views and cell data for the grid's ordinary data rows. Each cell's editor comes
 * from ColumnCellFactory for its visible column. GetCellData reads the row from DataController,
 * reusing one cached row object between calls, and fills in the value, source, formatted text and
 * selection state. Conditional formatting is handed to an optional engine, and each formatting
 * query returns false when no engine was supplied.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	public class RowContentProvider : BaseContentProvider {
		/// <summary>
		/// Handed back to DataController.GetRow as the object to reuse. ResetCachedRow drops it, so
		/// the next fetch starts fresh.
		/// </summary>
		private IRowData cachedRowData;
		private readonly ConditionalFormattingEngine conditionalFormatEngine;
		private readonly ICustomCellTextProvider customCellTextProvider;
		protected override int RowCount { get { return DataController.RowCount; } }
		protected override int GroupCount { get { return DataController.GroupCount; } }
		public RowContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData,
			ConditionalFormattingEngine conditionalFormatEngine, ICustomCellTextProvider customCellTextProvider) :
			base(dataController, rowHeight, horizontalScrollingData) {
			this.conditionalFormatEngine = conditionalFormatEngine;
			this.customCellTextProvider = customCellTextProvider;
		}
		protected override BaseCellView CreateView(int cellHandle) {
			CellView cellView = new CellView();
			cellView.Editor = ColumnCellFactory.Create(VisibleColumns[cellHandle]);
			SetCellSettingsCore(cellView, cellHandle);
			return cellView;
		}
		protected override void RestoreCellSettings(BaseCellView cellView, int cellHandle) {
			ColumnCellFactory.ResetCellSettings(((CellView)cellView).Editor, VisibleColumns[cellHandle]);
			SetCellSettingsCore(cellView, cellHandle);
		}
		protected void SetCellSettingsCore(BaseCellView cellView, int cellHandle) {
			cellView.HorizontalOptions = VisibleColumns[cellHandle].GetControlContentAlignment(true);
			cellView.VerticalOptions = LayoutOptions.FillAndExpand;
			cellView.Padding = CurrentTheme.CellCustomizer.Padding;
		}
		protected override CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) {
			// A handle past the visible columns yields null, as does a row the controller cannot
			// supply.
			if(cellHandle >= VisibleColumns.Count)
				return null;
			cachedRowData = DataController.GetRow(rowHandle, cachedRowData);
			if (cachedRowData != null) {
				string fieldName = VisibleColumns[cellHandle].FieldName;
				object value = cachedRowData.GetFieldValue(fieldName);
				CellData cellData = reuseCellData != null ? reuseCellData : new CellData();
				cellData.Index = new CellIndex(rowHandle, fieldName);
				cellData.Source = cachedRowData.DataObject;
				cellData.Value = value;
				cellData.DisplayText = GetFormattedCellValue(value, rowHandle, cellHandle);
                // The cell counts as selected only when a data source exists and its SelectedRow
                // equals this row handle.
                cellData.IsSelected = DataController.DataSource != null && DataController.DataSource.SelectedRow == rowHandle;
				return cellData;
			}
			return null;
		}
		public override void SetRowHeight(double rowHeight) {
			base.SetRowHeight(rowHeight);
			if(ProviderDelegate != null)
				ProviderDelegate.ContentArranged();
		}
		public void ResetCachedRow() {
			cachedRowData = null;
		}
		public override void SetVisibleColumns(System.Collections.Generic.IReadOnlyList<GridColumn> columns) {
			// Formatting state is reset before the new columns take effect.
			ResetConditionalFormatting();
			base.SetVisibleColumns(columns);
		}
		protected override bool SupportsFontConditionalFormatting(CellView cell) {
			return conditionalFormatEngine != null && conditionalFormatEngine.SupportsFontConditionalFormatting(cell);
		}
		protected override bool ApplyConditionalFormatting(CellView cell) {
			return conditionalFormatEngine != null && conditionalFormatEngine.ApplyConditionalFormatting(cell);
		}
		public override void ResetConditionalFormatting() {
			if(conditionalFormatEngine != null)
				conditionalFormatEngine.Reset();
		}
		protected override object GetCellIdentifier(int cellHandle) {
			GridColumn column = VisibleColumns[cellHandle];
			// A template column gets an identifier tied to its own column instance. Every other
			// column shares one identifier per column type, so two TextColumns give the same Type
			// value.
			if(column is TemplateColumn)
				return column.GetHashCode();
			return column.GetType();
		}
		private string GetFormattedCellValue(object value, int rowHandle, int cellHandle) {
			try {
				GridColumn column = VisibleColumns[cellHandle];
				// Only TextColumn values are formatted. For other columns, and whenever formatting
				// throws, the value is returned only if it is already a string, so an int 5 gives
				// null.
				if(!(column is TextColumn))
					return value as string;
				return CustomizeCellTextHelper.Format(value, column.DisplayFormat, rowHandle, column.FieldName, customCellTextProvider) as string;
			} catch {
				return value as string;
			}
		} 
	}
}
