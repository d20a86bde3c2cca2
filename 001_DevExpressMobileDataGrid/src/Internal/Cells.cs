/*
 * Declares the interfaces that the grid's rows, layouts, scrolling and filter panel use to talk to
 * each other, and builds the cell-level views on top of them. A column factory picks an IBaseEdit
 * by the column's runtime type. A CellView hosts that editor's view and, whenever its editor or
 * binding context changes, pushes the CellData's display text or formatted value into the editor
 * and colours the cell by selection from the current theme. Editors that bind their own value
 * through IBindableEditValue are left to that binding, except labels and auto-filter cells.
 * Summary, auto-filter and segmented-button views reuse the same ContentView base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// Cells write into EditValue and show the Editor view; the factories below set Column right
	/// after creating an editor, so Column is in place before the editor is first used.
	/// </summary>
	public interface IBaseEdit {
		GridColumn Column { get; set; }
		ICommand EditValueChangedCommand { get; set; }
		Color FontColor { get; set; }
		Color BackgroundColor { get; set; }
		View Editor { get; }
		bool UseFormEditorsFont { get; set; }
		object EditValue { get; set; }
		bool IsFocused { get; set; }
		event EventHandler IsFocusedChanged;
	}
	public interface IBindableEditValue {
		void CreateEditValueBinding(string bindingPath, object bindingContext);
	}
	public interface ICustomCellTextProvider { }
	public interface IHorizontalScrollingData {
		double VisibleRowWidth { get; }
	}
	public interface ILayoutAccess {
		Rectangle Bounds { get; set; }
	}
	public interface ILayoutCalculatorItem {
		double Width { get; set; }
		double MinWidth { get; }
		double ActualWidth { get; set; }
	}
	public interface ISelectedRowHandleProvider {
		int SelectedRowHandle { get; }
	}
	public interface IHitTestAccess {
		GridHitInfo HitTest(Point location);
	}
	public interface IVirtualizerAccess {
		bool IsDisposed { get; set; }
		void DisposeForReuse();
		void AwakeForReuse();
		void UpdateLayout();
	}
	public interface IVirtualRowContainerNativeElement {
		bool IsHidden { get; set; }
	}
	public interface IVirtualRowContainerNativeAccess {
		IVirtualRowContainerNativeElement NativeElement { get; set; }
	}
	public interface IRowsLayout {
		View ContentView { get; }
		Size ContentSize { get; set; }
		void OpenBatch();
		void CommitBatch();
		void LayoutRow(VirtualRowContainer row, Rectangle rect);
		void RemoveRow(VirtualRowContainer row);
		void Clear();
		bool IsLocked { get; }
	}
	public interface INativeScrollView {
		void ScrollTo(Point offset, bool animated);
	}
	public interface IExtendedScrollView {
		void RegisterNativeScrollView(INativeScrollView nativeScrollView);
		void SetOffset(Point offset);
	}
	public interface IScrollAccess {
		Task ScrollToAsync(double x, double y, bool animated);
	}
	public interface IScrollViewDelegate {
		event EventHandler<ScrolledToEventArgs> ScrolledTo;
		void SetOffset(Point offset);
		void SetSize(Size size);
	}
	public interface IFilterPanelContentProviderDelegate {
		void RearrangeContent();
		void UpdateContent();
	}
	public interface IFilterPanelContentProvider {
		double RowHeight { get; }
		bool IsFilterActive { get; set; }
		string GetFilterText();
		void RegisterDelegate(IFilterPanelContentProviderDelegate d);
		void ClearFilter();
	}
	public interface IRowContentProviderDelegate {
		void ContentInvalidated(bool hardDropCaches, bool softDropCaches);
		void ContentArranged();
		void ContentUpdated();
	}
	/// <summary>
	/// In BaseContentProvider a cell handle is an index into the visible columns, so CellsCount,
	/// GetCellWidth, GetFixedStyle and GetColumn all address the same list by the same index.
	/// </summary>
	public interface IRowContentProvider {
		void RegisterDelegate(IRowContentProviderDelegate d);
		int GroupCount { get; }
		int RowCount { get; }
		double GetRowHeight(int rowHandle);
		double RowWidth { get; }
		IGroupInfo GetGroup(int rowHandle);
		int CellsCount { get; }
		BaseCellView CreateView(int cellHandle);
		CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData);
		double GetCellWidth(int cellHandle);
		FixedStyle GetFixedStyle(int cellHandle);
		GridColumn GetColumn(int cellHandle);
		IGridDataController DataController { get; }
	}

	/// <summary>
	/// One cell's data: its index, value, display text, source object and selection.
	/// </summary>
	public class CellData : INotifyPropertyChanged {
		CellIndex index;
		object value, source;
		string displayText;
		bool isSelected;
		/// <summary>
		/// Equals skips the event when nothing changed, including null replaced by null;
		/// CallerMemberName gives the calling property's name, so setting IsSelected raises
		/// "IsSelected".
		/// </summary>
		void Set<T>(ref T field, T newValue, [CallerMemberName] string name = null) {
			if(Equals(field, newValue))
				return;
			field = newValue;
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		public CellIndex Index { get { return index; } set { Set(ref index, value); } }
		/// <summary>
		/// The setter's parameter is named value, so this.value is needed to reach the field rather
		/// than the parameter.
		/// </summary>
		public object Value { get { return value; } set { Set(ref this.value, value); } }
		public object Source { get { return source; } set { Set(ref source, value); } }
		public string DisplayText { get { return displayText; } set { Set(ref displayText, value); } }
		public bool IsSelected { get { return isSelected; } set { Set(ref isSelected, value); } }
		public event PropertyChangedEventHandler PropertyChanged;
	}
	public class GridCellInfo {
		public GridCellInfo(int cellIndex, View cellView, GridColumn column, Rectangle realCellPosition) {
			CellIndex = cellIndex;
			CellView = cellView;
			Column = column;
			RealCellPosition = realCellPosition;
		}
		public int CellIndex { get; private set; }
		public View CellView { get; private set; }
		public GridColumn Column { get; private set; }
		public Rectangle RealCellPosition { get; private set; }
	}
	public static class CellInfoHelper {
		public static bool CheckPositionInChild(double x, View child, double childX, double childWidth) {
			// The range is half-open: for childX 100 and width 50, x = 100 is inside and x = 150
			// is not, so two touching children never both claim their shared edge; a null or
			// hidden child never matches.
			return child != null && child.IsVisible && x >= childX && x < childX + childWidth;
		}
	}
	public static class CustomizeCellTextHelper {
		public static object Format(object value, string displayFormat, int rowHandle, string fieldName, ICustomCellTextProvider provider) {
			// The result comes from the shared DisplayTextHelper using the format and the value
			// alone.
			return DisplayTextHelper.Instance.GetDisplayText(displayFormat, value);
		}
	}
	/// <summary>
	/// The values typed into an edited row, by field; bound through "Values[field]".
	/// </summary>
	public class EditValuesContainer {
		public EditValuesContainer(IRowData rowData) {
			RowData = rowData;
			Values = new Dictionary<string, object>();
		}
		public IRowData RowData { get; private set; }
		public IDictionary<string, object> Values { get; private set; }
		public static string GetBindingPath(string fieldName) {
			// For the field "Price" the path is "Values[Price]", an indexer path into the Values
			// dictionary; CreateEditViewCore binds bindable editors with this path and the
			// container as source.
			return "Values[" + fieldName + "]";
		}
		public bool ContainsValueForField(string fieldName) {
			// True only once a value has been stored under that key, so a field set to null is
			// told apart from one never touched.
			return Values.ContainsKey(fieldName);
		}
	}

	public class BaseCellView : ContentView { }
	public class SimplyCellView : BaseCellView { }
	/// <summary>
	/// A data cell: shows its editor's view and puts the bound CellData into it (the display text,
	/// or the value formatted as the column says), coloured as selected or not.
	/// </summary>
	public class CellView : BaseCellView {
		IBaseEdit editor;
		public IBaseEdit Editor {
			get { return editor; }
			// A new editor's view replaces the cell content at once and the current CellData is
			// applied to it; a null editor leaves the cell empty.
			set {
				editor = value;
				Content = editor == null ? null : editor.Editor;
				ApplyCellData();
			}
		}
		/// <summary>
		/// Null whenever the binding context is anything other than a CellData, and ApplyCellData
		/// then does nothing.
		/// </summary>
		public CellData CellData { get { return BindingContext as CellData; } }
		protected override void OnBindingContextChanged() {
			base.OnBindingContextChanged();
			ApplyCellData();
		}
		/// <summary>
		/// Puts the bare editor view back as content, undoing any wrapping Grid added by
		/// AddToConditionalFormattingLayer.
		/// </summary>
		public void ResetContent() {
			Content = editor == null ? null : editor.Editor;
		}
		void ApplyCellData() {
			CellData data = CellData;
			bool autoFilter = this is AutoFilterCellView;
			// Bindable editors get their value from their own binding, so only label editors,
			// editors without IBindableEditValue, or any auto-filter cell get the value pushed in
			// here.
			if(editor == null || data == null || editor is IBindableEditValue && !(editor is LabelBaseEdit) && !autoFilter)
				return;
			// DisplayText wins when set; otherwise a label whose column has a DisplayFormat shows
			// the formatted value, and every other editor gets the raw value.
			object shown = data.DisplayText;
			if(shown == null) {
				GridColumn column = editor.Column;
				shown = editor is LabelBaseEdit && column != null && !string.IsNullOrEmpty(column.DisplayFormat)
					? DisplayTextHelper.Instance.GetDisplayText(column.DisplayFormat, data.Value) : data.Value;
			}
			editor.EditValue = shown;
			// Auto-filter cells keep their own colours; only data cells take the selection
			// colouring below.
			if(autoFilter)
				return;
			// The theme is read on every apply, so a theme change shows the next time data or
			// editor is reapplied.
			ICellCustomizer customizer = ThemeManager.Theme.CellCustomizer;
			BackgroundColor = data.IsSelected ? customizer.SelectionColor : customizer.BackgroundColor;
			editor.FontColor = data.IsSelected ? customizer.SelectionFontColor : customizer.Font.Color;
		}
		public T AddToConditionalFormattingLayer<T>() where T : View, new() {
			// The new view is added to the Grid before the old content, so the old content is laid
			// over it in the same cell. Each call nests another Grid around whatever the content
			// is.
			T view = new T();
			Grid layer = new Grid();
			View content = Content;
			Content = layer;
			layer.Children.Add(view);
			if(content != null)
				layer.Children.Add(content);
			return view;
		}
		public void SetFontColorToInternalText(Color color) {
			if(editor != null)
				editor.FontColor = color;
		}
	}
	/// <summary>
	/// A cell of the auto-filter row: what is typed into its editor becomes the column's AutoFilterValue.
	/// </summary>
	public class AutoFilterCellView : CellView {
		public AutoFilterCellView(GridColumn column) {
			Column = column;
			// An empty string is stored as null; any other value, whitespace included, is stored
			// as the column's AutoFilterValue unchanged.
			ApplyAutoFilterCommand = new Command<object>(value => Column.AutoFilterValue = string.Empty.Equals(value) ? null : value);
		}
		public GridColumn Column { get; set; }
		public ICommand ApplyAutoFilterCommand { get; private set; }
	}
	public class TotalSummaryView : BaseCellView {
		public TotalSummaryView(View content) {
			Content = content;
			// Only a double tap reports; FindGrid walks the parents, and a view that is not under
			// a GridControl ignores the tap.
			GestureRecognizers.Add(new TapGestureRecognizer { NumberOfTapsRequired = 2, Command = new Command(() => {
				GridControl grid = RowContainer.FindGrid(this);
				if(grid != null)
					grid.OnTotalSummaryCellTapped(this);
			}) });
		}
	}
	/// <summary>
	/// What a total-summary cell shows: the summary's value formatted by the summary's format, else the column's.
	/// </summary>
	public class TotalSummaryItemData {
		public TotalSummaryItemData(GridColumnSummary summary, string displayFormat) {
			Summary = summary;
			// The summary's own format is used when set. Without one, a Count summary still keeps
			// its own format while any other type takes the column's: a Sum with no format on a
			// column formatted "c2" shows with "c2".
			DisplayFormat = string.IsNullOrEmpty(summary.DisplayFormat) && summary.Type != SummaryType.Count ? displayFormat : summary.DisplayFormat;
		}
		public GridColumnSummary Summary { get; private set; }
		public string DisplayFormat { get; private set; }
		/// <summary>
		/// Computed on each read, so it follows the current SummaryValue without rebuilding this
		/// object.
		/// </summary>
		public string Text { get { return DisplayTextHelper.Instance.GetDisplayText(DisplayFormat, Summary.SummaryValue); } }
	}
	public class SwipeButton : ContentView {
		public double ActualWidth { get { return Width; } }
	}
	public class SegmentedButton {
		public string Text { get; set; }
	}
	/// <summary>
	/// A row of buttons of which one is checked.
	/// </summary>
	public class SegmentedButtonControl : ContentView {
		readonly StackLayout panel = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
		readonly System.Collections.ObjectModel.ObservableCollection<SegmentedButton> buttons = new System.Collections.ObjectModel.ObservableCollection<SegmentedButton>();
		/// <summary>
		/// -1 means no button is checked, so every button starts enabled.
		/// </summary>
		int checkedButtonIndex = -1;
		public SegmentedButtonControl() {
			Content = panel;
			// Any add, remove or replace in Buttons rebuilds the whole panel.
			buttons.CollectionChanged += (s, e) => Update();
		}
		public IList<SegmentedButton> Buttons { get { return buttons; } }
		public int CheckedButtonIndex {
			get { return checkedButtonIndex; }
			// Setting rebuilds the panel and raises PropertyChanged even when the index is
			// unchanged.
			set { checkedButtonIndex = value; Update(); OnPropertyChanged(); }
		}
		void Update() {
			panel.Children.Clear();
			for(int i = 0; i < buttons.Count; i++) {
				// The copy gives each click handler its own index; the for variable is shared by
				// every closure, so all handlers would otherwise see its final value.
				int index = i;
				// The checked button is disabled, so it cannot be clicked again; clicking another
				// one checks it and rebuilds the row.
				Button button = new Button { Text = buttons[i].Text, IsEnabled = i != checkedButtonIndex };
				button.Clicked += (s, e) => CheckedButtonIndex = index;
				panel.Children.Add(button);
			}
		}
	}

	/// <summary>
	/// The editors shown in data cells: labels (lookup labels for picker columns), check marks, images, templates.
	/// </summary>
	public static class ColumnCellFactory {
		/// <summary>
		/// The first matching type wins, so a column deriving from two of these classes gets the
		/// earlier editor; anything unmatched becomes a LabelBaseEdit.
		/// </summary>
		public static IBaseEdit Create(GridColumn column) {
			IBaseEdit edit;
			if(column is SwitchColumn)
				edit = new SwitchBaseEdit();
			else if(column is ImageColumn)
				edit = new ImageBaseEdit();
			else if(column is TemplateColumn)
				edit = new TemplateBaseEdit();
			else if(column is PickerColumn)
				edit = new LookupLabelBaseEdit();
			else
				edit = new LabelBaseEdit();
			edit.Column = column;
			return edit;
		}
		public static IBaseEdit ResetCellSettings(IBaseEdit edit, GridColumn column) {
			// An editor is reused only when its column has exactly the same runtime type, so even
			// a subclass of the old column type gets a fresh editor.
			if(edit == null || edit.Column == null || edit.Column.GetType() != column.GetType())
				return Create(column);
			edit.Column = column;
			return edit;
		}
	}
	/// <summary>
	/// The editors of an edited row or edit form: number, switch, picker, image, template, else text.
	/// </summary>
	public static class ColumnEditorFactory {
		public static IBaseEdit Create(GridColumn column, bool useFormEditorsFont) {
			IBaseEdit edit;
			// NumberColumn is tested first, so any type deriving from it gets a number editor
			// before the other checks.
			if(column is NumberColumn)
				edit = new NumberBaseEdit();
			else if(column is SwitchColumn)
				edit = new SwitchBaseEdit();
			else if(column is PickerColumn)
				edit = new PickerBaseEdit();
			else if(column is ImageColumn)
				edit = new ImageBaseEdit();
			else if(column is TemplateColumn)
				edit = new TemplateBaseEdit();
			else
				edit = new TextBaseEdit();
			edit.Column = column;
			edit.UseFormEditorsFont = useFormEditorsFont;
			return edit;
		}
		public static IBaseEdit ResetCellSettings(IBaseEdit edit, GridColumn column) {
			if(edit == null || edit.Column == null || edit.Column.GetType() != column.GetType())
				return Create(column, false);
			edit.Column = column;
			return edit;
		}
	}
	/// <summary>
	/// The auto-filter row's editors: a text editor for every column.
	/// </summary>
	public static class ColumnAutoFilterEditorFactory {
		public static IBaseEdit Create(GridColumn column) {
			IBaseEdit edit = new TextBaseEdit();
			edit.Column = column;
			return edit;
		}
		public static IBaseEdit ResetCellSettings(IBaseEdit edit, GridColumn column) {
			// Any existing editor is reused whatever column it had, because every auto-filter
			// editor is a TextBaseEdit.
			if(edit == null)
				return Create(column);
			edit.Column = column;
			return edit;
		}
	}
}
