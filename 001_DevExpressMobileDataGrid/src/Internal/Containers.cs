/*
 * Provides rows with their cells and lays those cells out. BaseContentProvider draws cell count,
 * widths, pinning and editors from its visible columns, and turns data or column changes into a
 * hard invalidation sent to its single registered delegate. RowContainerBase builds one view per
 * cell through GetCellView, then ArrangeChildren places them left to right at the provider's sizes
 * and records each cell's bounds for hit testing. UpdateLayout rebinds the existing views, or
 * rebuilds them all when the cell count changed. RowContainer binds a CellData per cell and passes
 * taps to the enclosing GridControl, while the group and edit rows change what a cell is and how
 * data reaches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Theme;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
	/// <summary>
	/// Gives the rows' cells: views, data, widths and pinning of the visible columns, and tells its
	/// delegate (the virtualizer or a panel) when the content changes.
	/// </summary>
	public abstract class BaseContentProvider : IRowContentProvider {
		readonly IGridDataController dataController;
		readonly IHorizontalScrollingData horizontalScrollingData;
		IRowContentProviderDelegate providerDelegate;
		IReadOnlyList<GridColumn> visibleColumns = new GridColumn[0];
		double rowHeight;
		protected BaseContentProvider(IGridDataController dataController, double rowHeight, IHorizontalScrollingData horizontalScrollingData) {
			this.dataController = dataController;
			this.rowHeight = rowHeight;
			this.horizontalScrollingData = horizontalScrollingData;
			GridDataController controller = dataController as GridDataController;
			if(controller != null)
				controller.DataChanged += (s, e) => HandleDataChanged(s, e);
		}
		protected IGridDataController DataController { get { return dataController; } }
		protected IHorizontalScrollingData HorizontalScrollingData { get { return horizontalScrollingData; } }
		protected IRowContentProviderDelegate ProviderDelegate { get { return providerDelegate; } }
		protected ThemeBase CurrentTheme { get { return ThemeManager.Theme; } }
		protected IReadOnlyList<GridColumn> VisibleColumns { get { return visibleColumns; } }
		protected abstract int RowCount { get; }
		protected abstract int GroupCount { get; }
		protected abstract BaseCellView CreateView(int cellHandle);
		protected abstract void RestoreCellSettings(BaseCellView cellView, int cellHandle);
		protected virtual CellData GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) { return null; }
		/// <summary>
		/// By default any data change is reported as a hard invalidation with no soft one.
		/// </summary>
		protected virtual void HandleDataChanged(object sender, GridDataControllerDataChangedEventArgs args) {
			DelegateInvalidateContent(true, false);
		}
		protected void DelegateInvalidateContent(bool hard, bool soft) {
			// With no delegate registered the call is dropped, and nothing is replayed when one
			// registers later.
			if(providerDelegate != null)
				providerDelegate.ContentInvalidated(hard, soft);
		}
		public virtual void SetRowHeight(double rowHeight) { this.rowHeight = rowHeight; }
		/// <summary>
		/// Every row gets the same height; the row handle is not used.
		/// </summary>
		public double GetRowHeight(int rowHandle) { return rowHeight; }
		protected virtual int GetCellsCount() { return visibleColumns.Count; }
		protected virtual double GetHorizontalOffset() { return 0; }
		/// <summary>
		/// Cell width is the column's ActualWidth, not its requested Width.
		/// </summary>
		protected virtual double GetCellWidth(int cellHandle) { return visibleColumns[cellHandle].ActualWidth; }
		protected virtual FixedStyle GetFixedStyle(int cellHandle) { return visibleColumns[cellHandle].FixedStyle; }
		protected virtual bool SupportsFontConditionalFormatting(CellView cell) { return false; }
		protected virtual bool ApplyConditionalFormatting(CellView cell) { return false; }
		public virtual void ResetConditionalFormatting() { }
		public virtual void SetVisibleColumns(IReadOnlyList<GridColumn> columns) {
			// The list is kept by reference, and a hard invalidation follows so the delegate
			// rebuilds against the new columns.
			visibleColumns = columns;
			DelegateInvalidateContent(true, false);
		}
		/// <summary>
		/// Cells whose columns share a runtime type get equal identifiers.
		/// </summary>
		protected virtual object GetCellIdentifier(int cellHandle) { return visibleColumns[cellHandle].GetType(); }
		/// <summary>
		/// The editor comes from ColumnEditorFactory. A bindable one binds to the container: for
		/// column "Price" the path is "Values[Price]", so typed values land in the container, not
		/// in the row. Any other editor gets a CellData from GetCellData, which is null unless a
		/// subclass overrides it.
		/// </summary>
		protected BaseCellView CreateEditViewCore(int cellHandle, int rowHandle, EditValuesContainer valuesContainer) {
			GridColumn column = visibleColumns[cellHandle];
			CellView view = new CellView { Editor = ColumnEditorFactory.Create(column, false) };
			IBindableEditValue bindable = view.Editor as IBindableEditValue;
			if(bindable != null)
				bindable.CreateEditValueBinding(EditValuesContainer.GetBindingPath(column.FieldName), valuesContainer);
			else
				view.BindingContext = GetCellData(rowHandle, cellHandle, null);
			return view;
		}
		/// <summary>
		/// Only one delegate is held; a later registration replaces the earlier one.
		/// </summary>
		void IRowContentProvider.RegisterDelegate(IRowContentProviderDelegate d) { providerDelegate = d; }
		int IRowContentProvider.GroupCount { get { return GroupCount; } }
		int IRowContentProvider.RowCount { get { return RowCount; } }
		double IRowContentProvider.RowWidth {
			get {
				// Recomputed on each read as the sum of all cell widths: columns 80, 120 and 100
				// give 300.
				double width = 0;
				for(int i = 0; i < GetCellsCount(); i++)
					width += GetCellWidth(i);
				return width;
			}
		}
		IGroupInfo IRowContentProvider.GetGroup(int rowHandle) {
			GridDataController controller = dataController as GridDataController;
			return controller == null ? null : controller.GetGroup(rowHandle);
		}
		int IRowContentProvider.CellsCount { get { return GetCellsCount(); } }
		BaseCellView IRowContentProvider.CreateView(int cellHandle) { return CreateView(cellHandle); }
		CellData IRowContentProvider.GetCellData(int rowHandle, int cellHandle, CellData reuseCellData) { return GetCellData(rowHandle, cellHandle, reuseCellData); }
		double IRowContentProvider.GetCellWidth(int cellHandle) { return GetCellWidth(cellHandle); }
		FixedStyle IRowContentProvider.GetFixedStyle(int cellHandle) { return GetFixedStyle(cellHandle); }
		/// <summary>
		/// An out-of-range handle gives null instead of throwing.
		/// </summary>
		GridColumn IRowContentProvider.GetColumn(int cellHandle) { return cellHandle >= 0 && cellHandle < visibleColumns.Count ? visibleColumns[cellHandle] : null; }
		IGridDataController IRowContentProvider.DataController { get { return dataController; } }
	}

	/// <summary>
	/// A row of cells laid out side by side, as wide as their columns, left-pinned cells first.
	/// </summary>
	public abstract class RowContainerBase : Layout<View> {
		readonly IRowContentProvider rowContentProvider;
		readonly ScrollAreaView scrollView = new ScrollAreaView();
		/// <summary>
		/// cells and cellBounds are parallel lists indexed by cell index; a null view keeps its
		/// slot in cells so the indexes stay aligned.
		/// </summary>
		readonly List<BaseCellView> cells = new List<BaseCellView>();
		readonly List<Rectangle> cellBounds = new List<Rectangle>();
		protected RowContainerBase(IRowContentProvider rowContentProvider) {
			this.rowContentProvider = rowContentProvider;
		}
		protected IRowContentProvider RowContentProvider { get { return rowContentProvider; } }
		protected ThemeBase CurrentTheme { get { return ThemeManager.Theme; } }
		protected ScrollAreaView ScrollView { get { return scrollView; } }
		public IReadOnlyList<BaseCellView> CellViews { get { return cells; } }
		protected abstract int ViewsCount { get; }
		protected virtual void CustomizeAndLocateItem(View item, Rectangle itemRect, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
			item.Layout(itemRect);
		}
		protected virtual Size GetCellSize(int cellIndex) {
			// The height is that of row 0, which BaseContentProvider reports for every row.
			return new Size(rowContentProvider.GetCellWidth(cellIndex), rowContentProvider.GetRowHeight(0));
		}
		protected virtual BaseCellView GetCellView(int cellIndex) {
			BaseCellView view = rowContentProvider.CreateView(cellIndex);
			UpdateCellData(view, cellIndex);
			return view;
		}
		protected virtual void UpdateCellData(BaseCellView cellView, int cellIndex) { }
		internal virtual void UpdateTheme() {
			RecreateLayout();
		}
		/// <summary>
		/// Drops every view and builds ViewsCount new ones; a null view keeps its slot in the list
		/// but is not added as a child.
		/// </summary>
		protected void RecreateLayout() {
			cells.Clear();
			ClearChildren();
			for(int i = 0; i < ViewsCount; i++) {
				BaseCellView view = GetCellView(i);
				cells.Add(view);
				if(view != null)
					AddChildToContent(view);
			}
			ArrangeChildren();
		}
		protected void ArrangeChildren() {
			cellBounds.Clear();
			// Each cell starts where the last ended: widths 80 and 120 give bounds from 0 to 80
			// and from 80 to 200. Null cells still advance x, so the cells after them stay in
			// line.
			double x = 0;
			for(int i = 0; i < cells.Count; i++) {
				Size size = GetCellSize(i);
				Rectangle rect = new Rectangle(x, 0, size.Width, size.Height);
				cellBounds.Add(rect);
				x += size.Width;
				if(cells[i] == null)
					continue;
				FixedStyle style = rowContentProvider.GetFixedStyle(i);
				// leftBorder marks the last cell of a run of left-pinned cells and rightBorder the
				// first of a run of right-pinned ones: styles Left, Left, None, Right mark cell 1
				// and cell 3.
				bool leftBorder = style == FixedStyle.Left && (i == cells.Count - 1 || rowContentProvider.GetFixedStyle(i + 1) != FixedStyle.Left);
				bool rightBorder = style == FixedStyle.Right && (i == 0 || rowContentProvider.GetFixedStyle(i - 1) != FixedStyle.Right);
				CustomizeAndLocateItem(cells[i], rect, i == 0, i == cells.Count - 1, leftBorder, rightBorder);
			}
		}
		protected void UpdateLayout() {
			// A changed cell count forces a full rebuild; otherwise the views are kept, rebound
			// and placed again.
			if(cells.Count != ViewsCount) {
				RecreateLayout();
				return;
			}
			for(int i = 0; i < cells.Count; i++)
				UpdateCellData(cells[i], i);
			ArrangeChildren();
		}
		public GridCellInfo GetCellInfoByPosition(double x) {
			return GetCellInfoByPositionCore(x);
		}
		protected virtual GridCellInfo GetCellInfoByPositionCore(double x) {
			// Bounds come from the last ArrangeChildren. A position outside every cell gives index
			// -1 with a null view and column and Rectangle.Zero.
			for(int i = 0; i < cellBounds.Count && i < cells.Count; i++)
				if(x >= cellBounds[i].X && x < cellBounds[i].Right)
					return new GridCellInfo(i, cells[i], rowContentProvider.GetColumn(i), cellBounds[i]);
			return new GridCellInfo(-1, null, null, Rectangle.Zero);
		}
		protected virtual void AddChildToContent(View item) { Children.Add(item); }
		protected virtual void RemoveChildFromContent(View item) { Children.Remove(item); }
		protected virtual void ClearChildren() { Children.Clear(); }
		/// <summary>
		/// The given rectangle is not used; cells are always placed from x = 0 at the provider's
		/// sizes.
		/// </summary>
		protected override void LayoutChildren(double x, double y, double width, double height) {
			ArrangeChildren();
		}
	}

	/// <summary>
	/// A data row: its cells show the row's values; a tap on it selects the row through the grid's command.
	/// </summary>
	public class RowContainer : VirtualRowContainer {
		public RowContainer(IRowContentProvider p, int rowHandle, ISelectedRowHandleProvider s) : base(p, rowHandle, s) {
			// A single tap reports false and a double tap reports true as the menu flag of
			// OnRowContainerTapped.
			GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OnTapped(false)) });
			GestureRecognizers.Add(new TapGestureRecognizer { NumberOfTapsRequired = 2, Command = new Command(() => OnTapped(true)) });
		}
		protected override int ViewsCount { get { return RowContentProvider.CellsCount; } }
		protected override void UpdateCellData(BaseCellView cellView, int cellIndex) {
			// Each rebind asks for a new CellData, passing no instance to reuse.
			if(cellView != null)
				cellView.BindingContext = RowContentProvider.GetCellData(RowHandle, cellIndex, null);
		}
		protected override void AwakeForReuse() { UpdateLayout(); }
		protected override void OnRowIndexChanged() {
			// Until the first layout has built views there is nothing to rebind, so the update
			// waits for RecreateLayout.
			if(CellViews.Count > 0)
				UpdateLayout();
		}
		public override void UpdateRowSelection() { UpdateLayout(); }
		internal void Recreate() { RecreateLayout(); }
		void OnTapped(bool menu) {
			GridControl grid = FindGrid(this);
			// A negative handle is accepted only from a group row; a plain row with a negative
			// handle ignores taps.
			if(grid != null && (RowHandle >= 0 || this is GroupRowContainer))
				grid.OnRowContainerTapped(this, menu);
		}
		/// <summary>
		/// The walk starts at the parent, so the element itself is never returned; null means no
		/// GridControl encloses it.
		/// </summary>
		internal static GridControl FindGrid(VisualElement element) {
			VisualElement parent = element.GetParentView();
			while(parent != null && !(parent is GridControl))
				parent = parent.GetParentView();
			return parent as GridControl;
		}
	}
	/// <summary>
	/// A group row: the group's value, its row count and group summaries, with an arrow that shows
	/// whether it is collapsed.
	/// </summary>
	public class GroupRowContainer : RowContainer {
		bool allowCollapse, isCollapsed;
		public GroupRowContainer(IRowContentProvider p, int rowHandle, ISelectedRowHandleProvider s, bool allowCollapse, bool isCollapsed) : base(p, rowHandle, s) {
			UpdateContent(allowCollapse, isCollapsed);
		}
		/// <summary>
		/// A group row is one cell spanning the whole row.
		/// </summary>
		protected override int ViewsCount { get { return 1; } }
		public void UpdateContent(bool allowCollapse, bool isCollapsed) {
			this.allowCollapse = allowCollapse;
			this.isCollapsed = isCollapsed;
			UpdateLayout();
		}
		protected override void OnParentSet() {
			base.OnParentSet();
			// The text needs FindGrid for the column caption, so it is rebuilt once the row is
			// attached; before that the caption part is empty.
			UpdateLayout();
		}
		protected override Size GetCellSize(int cellIndex) {
			// The cell is at least as wide as the row itself: a RowWidth of 300 in a 400-wide row
			// gives 400.
			return new Size(Math.Max(RowContentProvider.RowWidth, Width), RowContentProvider.GetRowHeight(0));
		}
		protected override BaseCellView GetCellView(int cellIndex) {
			// The theme's font, background and padding are read when the view is built;
			// UpdateTheme rebuilds the view to pick up a new theme.
			IGroupCustomizer customizer = CurrentTheme.GroupCustomizer;
			Label label = new Label { VerticalTextAlignment = TextAlignment.Center };
			customizer.Font.ApplyToLabel(label);
			SimplyCellView view = new SimplyCellView { Content = label, BackgroundColor = customizer.BackgroundColor, Padding = customizer.Padding };
			UpdateCellData(view, cellIndex);
			return view;
		}
		protected override void UpdateCellData(BaseCellView cellView, int cellIndex) {
			SimplyCellView view = cellView as SimplyCellView;
			GridDataController controller = RowContentProvider.DataController as GridDataController;
			if(view == null || controller == null)
				return;
			IGroupInfo group = controller.GetGroup(RowHandle);
			if(group == null)
				return;
			GridControl grid = FindGrid(this);
			// The caption and format come from the grid column named by the group field; with no
			// grid or no GroupBy, both are left out.
			GridColumn column = grid == null || controller.GroupBy == null ? null : grid.Columns[controller.GroupBy.FieldName];
			// The arrow differs between collapsed and expanded. For caption "City", value "Rome"
			// and 12 rows the text is the arrow followed by "City: Rome (12)", then each group
			// summary as its type name, "=" and its formatted value.
			string text = (isCollapsed ? "\u25B6 " : "\u25BC ") + (column == null ? string.Empty : column.ActualCaption + ": ")
				+ DisplayTextHelper.Instance.GetDisplayText(column == null ? null : column.DisplayFormat, group.GroupValue) + " (" + group.RowCount + ")";
			GroupedGridDataSource grouped = controller.GroupedDataSource;
			if(grouped != null)
				foreach(KeyValuePair<GridColumnSummary, object> summary in grouped.GetGroupSummaryValues(controller, RowHandle))
					text += " " + summary.Key.Type + "=" + DisplayTextHelper.Instance.GetDisplayText(summary.Key.DisplayFormat, summary.Value);
			((Label)view.Content).Text = text;
		}
	}
	/// <summary>
	/// The row being edited in place: its cells are editors; TakeInput focuses the edited cell.
	/// </summary>
	public class EditRowContainer : RowContainer {
		/// <summary>
		/// Index of the cell whose editor TakeInput focuses; an index out of range focuses nothing.
		/// </summary>
		readonly int cellIndex;
		public EditRowContainer(EditRowContentProvider p, int rowHandle, ISelectedRowHandleProvider s, int cellIndex) : base(p, rowHandle, s) {
			this.cellIndex = cellIndex;
		}
		/// <summary>
		/// Rebinding is turned off here, so UpdateLayout only places the editor cells again and
		/// leaves their bindings as CreateEditViewCore made them.
		/// </summary>
		protected override void UpdateCellData(BaseCellView cellView, int cellIndex) { }
		public void TakeInput() {
			// Focus is set only when that cell is a CellView that has an editor.
			CellView view = cellIndex >= 0 && cellIndex < CellViews.Count ? CellViews[cellIndex] as CellView : null;
			if(view != null && view.Editor != null)
				view.Editor.IsFocused = true;
		}
	}
}
