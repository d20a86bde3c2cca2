/*
 * Declares the grid's shared vocabulary: enums for pinning, summaries, filtering, group intervals
 * and element kinds, the row and data-source contracts through which the grid reads, adds, deletes
 * and selects rows by row handle, and the column visitor. Also holds the event argument and
 * handler types the grid raises, and the adorner layer on which menus and dialogs are placed. Most
 * of it is declarations; the little behavior lies in the event argument defaults and the adorner
 * layer's input handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// Undefined and Near are aliases: Undefined has the value of None and Near the value of Left,
	/// so each compares equal to its partner.
	/// </summary>
	public enum FixedStyle { None, Left, Right, Undefined = None, Near = Left }
	/// <summary>
	/// Undefined is an alias of None.
	/// </summary>
	public enum SummaryType { None, Sum, Min, Max, Count, Average, SortedList, Undefined = None }
	public enum AutoFilterCondition { Contains, Equals }
	public enum ColumnFilterMode { Value, DisplayText }
	public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateQuarter, DateYear, DateRange, Alphabetical, DisplayText }
	public enum DialogFormStyle { Popup, FullScreen }
	public enum GridElementType { Row, Data, GroupRow, TotalSummary, SaveCancelButtonsPanel, Header, AutoFilter }
	public enum GridElementVisibility { Never, Always }
	/// <summary>
	/// ColumnHeader is an alias of Header.
	/// </summary>
	public enum GridPopupMenuType { Header, DataRow, TotalSummary, ColumnHeader = Header }
	public enum GridDataControllerDataChangedType { DataSourceChanged, SortingChanged, GroupingChanged, FilterChanged, DataSourceRowInserted, DataSourceRowDeleted, DataSourceRowChanged, Refresh }

	/// <summary>
	/// Identifies one cell by a row handle and a field name; the default value has handle 0 and a
	/// null field name.
	/// </summary>
	public struct CellIndex {
		readonly int rowHandle;
		readonly string fieldName;
		public CellIndex(int rowHandle, string fieldName) {
			this.rowHandle = rowHandle;
			this.fieldName = fieldName;
		}
		public int RowHandle { get { return rowHandle; } }
		public string FieldName { get { return fieldName; } }
	}
	public interface IRowData {
		/// <summary>
		/// Settable, so one row object can be pointed at another handle and reused.
		/// </summary>
		int RowHandle { get; set; }
		object DataObject { get; }
		object GetFieldValue(string fieldName);
		T GetFieldValueGeneric<T>(string fieldName);
	}
	public interface IEditableRowData : IRowData {
		void SetFieldValue(string fieldName, object value);
	}
	public interface IGroupInfo {
		int GroupRowHandle { get; }
		bool IsCollapsed { get; }
		int FirstRowHandle { get; }
		int LastRowHandle { get; }
		int RowCount { get; }
		object GroupValue { get; }
	}
	public interface IGridDataSource {
		int RowCount { get; }
		/// <summary>
		/// reuseRow is an existing row object the source may refill instead of allocating a new
		/// one.
		/// </summary>
		IRowData GetRow(int rowHandle, IRowData reuseRow);
		event NotifyCollectionChangedEventHandler RowCollectionChanged;
		event NotifyCollectionChangedEventHandler GroupCollectionChanged;
		IEditableRowData CreateNewRow();
		int AddNewRow(IEditableRowData rowData);
		int DeleteRow(int rowHandle);
		int SelectedRow { get; set; }
		bool SupportsFiltering { get; }
		bool SupportsSorting { get; }
		Type ActualDataSourceType { get; }
	}
	public interface IInnerGridDataSource {
		int SelectedRow { get; set; }
		void ForceSetSelectedRow(int value);
		int RowCount { get; }
		IRowData GetRow(int rowHandle, IRowData reuseRow);
		/// <summary>
		/// Tell callers whether RowCount and GetRow can be used yet.
		/// </summary>
		bool IsRowCountReady { get; }
		bool IsGetRowReady { get; }
		void ResetSelection();
		void NotifyRowReplaced(int rowHandle);
		IEditableRowData CreateNewRow();
		int AddNewRow(IEditableRowData rowData);
		int DeleteRow(int rowHandle);
		void RefreshData();
		IList<GridColumn> GenerateColumns();
		/// <summary>
		/// Convert between grid row handles and indices in the underlying source, in opposite
		/// directions.
		/// </summary>
		int GetSourceRowHandle(int rowHandle);
		int GetRowHandle(int sourceRowIndex);
	}
	public interface IGridDataController {
		int RowCount { get; }
		int GroupCount { get; }
		IRowData GetRow(int rowHandle, IRowData reuseRow);
		IGridDataSource DataSource { get; }
		void RaiseCalculateCustomSummary(CustomSummaryEventArgs args);
	}
	/// <summary>
	/// Double dispatch over the column kinds: each column's Visit calls the overload for its own
	/// type, so a new column kind needs a new overload here.
	/// </summary>
	public interface IGridColumnVisitor {
		void Visit(SwitchColumn c);
		void Visit(TextColumn c);
		void Visit(NumberColumn c);
		void Visit(TemplateColumn c);
		void Visit(DateColumn c);
		void Visit(PickerColumn c);
		void Visit(ImageColumn c);
	}
	public interface IDXDateEditor {
		View LabelDate { get; }
		DateTime? Date { get; set; }
		string DateFormat { get; set; }
		ICommand DateChangedCommand { get; set; }
		Font Font { get; }
		Color TextColor { get; }
		void ApplyFontAttributes(ThemeFontAttributes attributes);
		event PropertyChangedEventHandler PropertyChanged;
	}

	/// <summary>
	/// Adds no members; it only gives the grid its own subtype of the collection-change arguments.
	/// </summary>
	public class CustomNotifyCollectionChangedEventArgs : NotifyCollectionChangedEventArgs {
		public CustomNotifyCollectionChangedEventArgs(NotifyCollectionChangedAction action, IList items, int index) : base(action, items, index) { }
	}
	/// <summary>
	/// TotalValue is settable so a handler of the custom-summary event can supply the value.
	/// </summary>
	public class CustomSummaryEventArgs : EventArgs {
		public GridColumnSummary Summary { get; set; }
		public object TotalValue { get; set; }
	}
	public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
	public delegate void GridDataControllerDataChangedEventHandler(object sender, GridDataControllerDataChangedEventArgs e);
	public class RowEventArgs : EventArgs {
		public RowEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
	}
	public class RowAllowEventArgs : RowEventArgs {
		/// <summary>
		/// Allow starts true; a handler refuses by setting it to false.
		/// </summary>
		public RowAllowEventArgs(int rowHandle) : base(rowHandle) { Allow = true; }
		public bool Allow { get; set; }
	}
	public delegate void RowEventHandler(object sender, RowEventArgs e);
	public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
	public class RowTapEventArgs : EventArgs {
		public RowTapEventArgs(int rowHandle, GridColumn column) {
			RowHandle = rowHandle;
			Column = column;
		}
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
	}
	public delegate void RowTapEventHandler(object sender, RowTapEventArgs e);
	public class PopupMenuEventArgs : EventArgs {
		public PopupMenuEventArgs(GridPopupMenuType menuType, GridColumn column, GridPopupMenuView menu) {
			MenuType = menuType;
			Column = column;
			Menu = menu;
		}
		public GridPopupMenuType MenuType { get; private set; }
		public GridColumn Column { get; private set; }
		public GridPopupMenuView Menu { get; private set; }
	}
	public delegate void PopupMenuEventHandler(object sender, PopupMenuEventArgs e);

	/// <summary>
	/// The layer over the grid's panels where popup menus and dialogs are shown.
	/// </summary>
	public class AdornerLayer : AbsoluteLayout {
		public AdornerLayer() {
			// Starts input-transparent, so touches pass through to the grid beneath;
			// SetInputTransparent(false) makes the layer receive input.
			InputTransparent = true;
		}
		public void SetInputTransparent(bool value) {
			InputTransparent = value;
		}
	}
}
