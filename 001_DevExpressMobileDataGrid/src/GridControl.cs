/*
 * Hosts a data grid in Xamarin.Forms. A four-row layout Grid stacks the column headers, an
 * auto-filter row, a scrollable virtualized rows area and a total-summary panel, and an adorner
 * layer spans all four for dialogs and menus. Column property changes flow into OnColumnsChanged,
 * which rebuilds the visible columns, their widths and the data controller's grouping, sorting and
 * filter, then pushes the column list to the three content providers and redraws the headers.
 * BatchBegin and BatchCommit defer that rebuild. Taps become GridGestureData that
 * GridGestureHandler maps to commands, and a popup menu must be built with GetEmptyPopupMenu and
 * AddButtonItem before ShowPopupMenu displays it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid.Commands;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.Mobile.DataGrid.Services;
using DevExpress.Mobile.DataGrid.Services.Implementation;
using DevExpress.Mobile.DataGrid.Theme;
using DevExpress.Utils.Commands;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// The data grid: a header panel, the auto-filter row, the virtualized rows and the total-summary
	/// panel, over a data controller that filters, sorts and groups the ItemsSource rows. The columns'
	/// sort, group, pin, width and auto-filter state drive it; its own commands change that state.
	/// </summary>
	public class GridControl : ContentView, IHorizontalScrollingData, ISelectedRowHandleProvider, IThemeChangingHandler, IRowContentProviderDelegate {
		/// <summary>
		/// Only the new value is passed on; OnItemsSourceChanged replaces the data source outright.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(object), typeof(GridControl), null,
			propertyChanged: (b, o, n) => ((GridControl)b).OnItemsSourceChanged(n));
		/// <summary>
		/// One controller is shared by the row, auto-filter and total-summary providers, which
		/// receive it in the constructor, so they all see the same filtered, sorted and grouped
		/// rows.
		/// </summary>
		readonly GridDataController dataController = new GridDataController();
		readonly GridColumnCollection columns = new GridColumnCollection();
		readonly ObservableCollection<FormatConditionBase> formatConditions = new ObservableCollection<FormatConditionBase>();
		readonly ActionDispatcher dispatcher = new ActionDispatcher();
		readonly GridFilter filter;
		readonly Grid root = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
		readonly StackLayout headerPanel = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
		readonly RowContentProvider rowProvider;
		readonly AutoFilterContentProvider autoFilterProvider;
		readonly TotalSummaryContentProvider totalSummaryProvider;
		readonly RowsLayout rowsLayout;
		readonly RowVirtualizer virtualizer;
		readonly ExtendedScrollView scrollView;
		readonly RowContainer autoFilterRow;
		readonly TotalSummaryContainer totalSummaryPanel;
		readonly AdornerLayer adorner = new AdornerLayer();
		readonly IGridCommandFactoryService commandFactory;
		readonly ControlGestureHandler<GridControl> gestureHandler;
		/// <summary>
		/// Empty until the first OnColumnsChanged. Each rebuild assigns a fresh list rather than
		/// editing this one.
		/// </summary>
		IReadOnlyList<GridColumn> visibleColumns = new GridColumn[0];
		GridColumnChooser columnChooser;
		/// <summary>
		/// batchCount is the nesting depth of BatchBegin calls. columnsChanged remembers that a
		/// rebuild was requested while a batch was open.
		/// </summary>
		int batchCount;
		bool columnsChanged;
		/// <summary>
		/// All three heights start at 40. rowHeight sizes both the data rows and the auto-filter
		/// row.
		/// </summary>
		double rowHeight = 40, columnHeadersHeight = 40, totalSummaryHeight = 40;
		bool autoFilterPanelVisibility;
		GridElementVisibility totalSummaryVisibility;

		/// <summary>
		/// The providers are created first because the virtualizer and the row containers take them
		/// as arguments. The four row definitions are added in a fixed order that UpdatePanels
		/// relies on by index.
		/// </summary>
		public GridControl() {
			rowProvider = new RowContentProvider(dataController, rowHeight, this, null, null);
			autoFilterProvider = new AutoFilterContentProvider(dataController, rowHeight, this);
			totalSummaryProvider = new TotalSummaryContentProvider(dataController, totalSummaryHeight, this);
			rowsLayout = new RowsLayout(dispatcher);
			virtualizer = new RowVirtualizer(dispatcher, rowProvider, rowsLayout, this, 2);
			scrollView = new ExtendedScrollView { Orientation = ScrollOrientation.Both, Content = rowsLayout, Delegate = virtualizer };
			autoFilterRow = new RowContainer(autoFilterProvider, -1, this);
			totalSummaryPanel = new TotalSummaryContainer(totalSummaryProvider);
			((IRowContentProvider)autoFilterProvider).RegisterDelegate(this);
			commandFactory = new GridCommandFactoryService(this);
			filter = new GridFilter(this);
			gestureHandler = new GridGestureHandler(this);
			AllowSort = true;
			IsColumnMenuEnabled = true;
			IsRowCellMenuEnabled = true;
			IsColumnChooserEnabled = true;
			// Gives the controller a source before any ItemsSource is set, so row and summary
			// queries have something to read.
			dataController.DataSource = new EmptyGridDataSource();
			dataController.DataChanged += OnDataChanged;
			columns.CollectionChanged += OnColumnsCollectionChanged;
			TotalSummaries.CollectionChanged += OnTotalSummariesChanged;
			// A group summary change only affects group rows, so it is handled by rebuilding the
			// rows and not the columns.
			GroupSummaries.CollectionChanged += (s, e) => RefreshRows();
			totalSummaryProvider.SetTotalSummariesCollection(TotalSummaries);
			root.RowDefinitions.Add(new RowDefinition { Height = columnHeadersHeight });
			// The auto-filter row (1) and the total-summary row (3) start at zero height, so they
			// take no space until UpdatePanels sizes them.
			root.RowDefinitions.Add(new RowDefinition { Height = 0 });
			root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
			root.RowDefinitions.Add(new RowDefinition { Height = 0 });
			root.Children.Add(headerPanel, 0, 0);
			root.Children.Add(autoFilterRow, 0, 1);
			root.Children.Add(scrollView, 0, 2);
			root.Children.Add(totalSummaryPanel, 0, 3);
			// The adorner goes into row 0 and then spans all four rows, covering the whole
			// control. It is added last, so it sits above the other children.
			root.Children.Add(adorner, 0, 0);
			Grid.SetRowSpan(adorner, 4);
			Content = root;
			// Registers the grid so that theme switches call IThemeChangingHandler.OnThemeChanged.
			ThemeManager.AddThemeChangedHandler(this);
			// visibleColumns is still empty at this point, so UpdateHeaders only sets the header
			// panel's colour here.
			ApplyTheme();
		}

		public GridDataController DataController { get { return dataController; } }
		public GridColumnCollection Columns { get { return columns; } }
		public IReadOnlyList<GridColumn> VisibleColumns { get { return visibleColumns; } }
		/// <summary>
		/// Returns a copy, so a caller that edits the list does not change the grid's own list.
		/// </summary>
		public IList<GridColumn> GetVisibleColumns() { return visibleColumns.ToList(); }
		/// <summary>
		/// Both summary collections belong to the data controller; the grid only exposes them.
		/// </summary>
		public GridColumnSummaryCollection TotalSummaries { get { return dataController.TotalSummaries; } }
		public GridColumnSummaryCollection GroupSummaries { get { return dataController.GroupSummaries; } }
		public IList<FormatConditionBase> FormatConditions { get { return formatConditions; } }
		public AdornerLayer Adorner { get { return adorner; } }
		public ControlGestureHandler<GridControl> GestureHandler { get { return gestureHandler; } }
		public GridFilter Filter { get { return filter; } }
		internal RowVirtualizer RowVirtualizer { get { return virtualizer; } }
		internal View HeaderPanel { get { return headerPanel; } }
		internal RowContainer AutoFilterRow { get { return autoFilterRow; } }
		internal TotalSummaryContainer TotalSummaryPanel { get { return totalSummaryPanel; } }
		public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public GridColumn CommandColumn { get; set; }
		/// <summary>
		/// Set by the gesture handler from the hit row handle. Header and summary hits carry -1.
		/// </summary>
		public int CommandRowIndex { get; set; }
		public bool IsReadOnly { get; set; }
		public bool AllowSort { get; set; }
		public bool AllowEditRows { get; set; }
		public bool AllowDeleteRows { get; set; }
		public bool AllowResizeColumns { get; set; }
		public bool AllowHorizontalScrollingVirtualization { get; set; }
		/// <summary>
		/// True from OpenEditor until CloseDialog runs on either Done or Cancel.
		/// </summary>
		public bool IsEditingRowOpened { get; private set; }
		public bool IsColumnChooserEnabled { get; set; }
		public bool IsColumnMenuEnabled { get; set; }
		public bool IsRowCellMenuEnabled { get; set; }
		public bool IsTotalSummaryMenuEnabled { get; set; }
		public bool ColumnsAutoWidth { get; set; }
		public bool IsGrouped { get { return dataController.IsGrouped; } }
		public int RowCount { get { return dataController.RowCount; } }
		/// <summary>
		/// Both the row provider and the auto-filter provider use this height. UpdatePanels then
		/// resizes layout row 1 while the auto-filter row is shown.
		/// </summary>
		public double RowHeight {
			get { return rowHeight; }
			set {
				rowHeight = value;
				rowProvider.SetRowHeight(value);
				autoFilterProvider.SetRowHeight(value);
				UpdatePanels();
			}
		}
		public double ColumnHeadersHeight { get { return columnHeadersHeight; } set { columnHeadersHeight = value; UpdatePanels(); } }
		public double TotalSummaryHeight {
			get { return totalSummaryHeight; }
			set { totalSummaryHeight = value; totalSummaryProvider.SetRowHeight(value); UpdatePanels(); }
		}
		public bool AutoFilterPanelVisibility { get { return autoFilterPanelVisibility; } set { autoFilterPanelVisibility = value; UpdatePanels(); } }
		public GridElementVisibility TotalSummaryVisibility { get { return totalSummaryVisibility; } set { totalSummaryVisibility = value; UpdatePanels(); } }
		public event RowTapEventHandler RowTap;
		public event PopupMenuEventHandler PopupMenuCustomization;

		/// <summary>
		/// The total-summary panel gets height only for GridElementVisibility.Always; every other
		/// value collapses it to zero and hides it.
		/// </summary>
		void UpdatePanels() {
			root.RowDefinitions[0].Height = columnHeadersHeight;
			root.RowDefinitions[1].Height = AutoFilterPanelVisibility ? rowHeight : 0;
			root.RowDefinitions[3].Height = TotalSummaryVisibility == GridElementVisibility.Always ? totalSummaryHeight : 0;
			autoFilterRow.IsVisible = AutoFilterPanelVisibility;
			totalSummaryPanel.IsVisible = TotalSummaryVisibility == GridElementVisibility.Always;
		}
		/// <summary>
		/// A value that is not IEnumerable, null included, gets the empty source. Each column's
		/// accessor is resolved again because the fields it reads depend on the new items.
		/// </summary>
		void OnItemsSourceChanged(object items) {
			IEnumerable list = items as IEnumerable;
			dataController.DataSource = list == null ? new EmptyGridDataSource() : GenericListGridDataSource<object>.Create(list);
			foreach(GridColumn column in columns)
				column.PropertyAccessor = dataController.GetPropertyAccessor(column.FieldName);
		}

		#region columns
		/// <summary>
		/// Removed columns lose the handler and added ones gain it, so only columns in the
		/// collection drive rebuilds.
		/// </summary>
		void OnColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
			if(e.OldItems != null)
				foreach(GridColumn column in e.OldItems)
					column.PropertyChanged -= OnColumnPropertyChanged;
			if(e.NewItems != null)
				foreach(GridColumn column in e.NewItems) {
					column.PropertyChanged += OnColumnPropertyChanged;
					// The accessor is resolved against the current data source at the moment the
					// column is added.
					column.PropertyAccessor = dataController.GetPropertyAccessor(column.FieldName);
				}
			OnColumnsChanged();
		}
		/// <summary>
		/// Keeps one sort column outside the grouped column, and at most one grouped column.
		/// Example: B is Descending and A becomes Ascending, so B is set to None; that re-enters
		/// this handler for B with None, which cascades nothing.
		/// </summary>
		void OnColumnPropertyChanged(object sender, PropertyChangedEventArgs e) {
			GridColumn column = (GridColumn)sender;
			if(e.PropertyName == "SortOrder" && column.SortOrder != ColumnSortOrder.None && !column.IsGrouped)
				foreach(GridColumn other in columns)
					if(other != column && !other.IsGrouped)
						other.SortOrder = ColumnSortOrder.None;
			if(e.PropertyName == "IsGrouped" && column.IsGrouped)
				foreach(GridColumn other in columns)
					if(other != column)
						other.IsGrouped = false;
			// Changes to ActualWidth and PropertyAccessor do not start a rebuild. Without this
			// check, the grid's own per-column accessor assignments would each rebuild everything.
			if(e.PropertyName != "ActualWidth" && e.PropertyName != "PropertyAccessor")
				OnColumnsChanged();
		}
		/// <summary>
		/// Calls may nest, and each one must be paired with a BatchCommit.
		/// </summary>
		public void BatchBegin() {
			batchCount++;
		}
		public void BatchCommit() {
			// Only the outermost commit rebuilds, and only if a change came in. Example: Begin,
			// Begin, change, Commit leaves the count at 1 and does nothing; the second Commit
			// reaches 0 and rebuilds once.
			if(--batchCount == 0 && columnsChanged)
				OnColumnsChanged();
		}
		void OnColumnsChanged() {
			// The flag is set before the batch check so that a deferred change is remembered for
			// BatchCommit.
			columnsChanged = true;
			if(batchCount > 0)
				return;
			columnsChanged = false;
			// Keeps visible, non-grouped columns and orders them by pin: Left 0, none 1, Right 2.
			// OrderBy is stable, so collection order holds within each group. Example: [A Right,
			// B, C Left] gives [C, B, A].
			visibleColumns = columns.Where(c => c.IsVisible && !c.IsGrouped).OrderBy(c => c.FixedStyle == FixedStyle.Left ? 0 : c.FixedStyle == FixedStyle.Right ? 2 : 1).ToList();
			// Widths are settled before the providers and the headers receive the list.
			UpdateColumnWidths();
			UpdateDataSettings();
			rowProvider.SetVisibleColumns(visibleColumns);
			autoFilterProvider.SetVisibleColumns(visibleColumns);
			totalSummaryProvider.SetVisibleColumns(visibleColumns);
			UpdateHeaders();
		}
		void UpdateColumnWidths() {
			// Auto-width needs a laid-out scroll view; before layout its Width is not positive, so
			// columns fall back to a default width of 100.
			if(ColumnsAutoWidth && scrollView.Width > 0)
				ColumnsLayoutCalculator.CalculateColumnsWidth(visibleColumns.ToList(), scrollView.Width);
			else
				ColumnsLayoutCalculator.SetDefaultWidthToColumnsAndReturnTotalWidth(visibleColumns.ToList(), 100);
		}
		double IHorizontalScrollingData.VisibleRowWidth { get { return scrollView.Width; } }
		int ISelectedRowHandleProvider.SelectedRowHandle { get { return dataController.SelectedRow; } }
		/// <summary>
		/// The grouped column gives GroupBy, the sorted column the Comparer, the auto-filter values the Predicate.
		/// </summary>
		void UpdateDataSettings() {
			// Only the first grouped column counts. The IsGrouped rule in OnColumnPropertyChanged
			// normally leaves at most one.
			GridColumn grouped = columns.FirstOrDefault(c => c.IsGrouped);
			dataController.GroupBy = grouped == null ? null : new RowDataGroupDescriptor {
				FieldName = grouped.FieldName, GroupInterval = grouped.GroupInterval, DisplayFormat = grouped.DisplayFormat,
				SortOrder = grouped.SortOrder == ColumnSortOrder.Descending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending
			};
			// The grouped column is skipped, so its SortOrder orders the groups and never the
			// rows.
			GridColumn sorted = columns.FirstOrDefault(c => !c.IsGrouped && c.SortOrder != ColumnSortOrder.None);
			dataController.Comparer = sorted == null ? null : new RowDataSortDescriptor { FieldName = sorted.FieldName, SortOrder = sorted.SortOrder };
			Predicate<IRowData> predicate = filter.CreatePredicate();
			// When there is no filter now and there was none before, the predicate is left
			// untouched instead of being reassigned.
			if(predicate != null || dataController.Predicate != null)
				dataController.Predicate = predicate;
		}
		/// <summary>
		/// A filter change re-derives grouping and sorting as well as the predicate.
		/// </summary>
		internal void OnFilterChanged() {
			UpdateDataSettings();
		}
		#endregion

		#region panels
		void UpdateHeaders() {
			// Headers are rebuilt from scratch, so header index i always matches
			// visibleColumns[i]; HeaderHitInfo depends on this.
			headerPanel.Children.Clear();
			IHeaderCustomizer customizer = ThemeManager.Theme.HeaderCustomizer;
			headerPanel.BackgroundColor = customizer.BorderColor;
			foreach(GridColumn column in visibleColumns) {
				// current is the column captured by this header's two tap commands.
				GridColumn current = column;
				// An ascending column gets ▲, a descending one ▼, and an unsorted one no arrow.
				string arrow = column.SortOrder == ColumnSortOrder.Ascending ? " \u25B2" : column.SortOrder == ColumnSortOrder.Descending ? " \u25BC" : string.Empty;
				// The 1-unit right and bottom margins let the panel's BorderColor background show
				// through as grid lines.
				Label header = new Label { Text = column.ActualCaption + arrow, WidthRequest = column.ActualWidth, BackgroundColor = customizer.BackgroundColor,
					VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = column.GetTextContentAlignment(), Margin = new Thickness(0, 0, 1, 1), BindingContext = column };
				customizer.Font.ApplyToLabel(header);
				header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => HandleHeaderGesture(current, Gesture.SingleTap)) });
				// A double tap is sent as LongTap, so it takes the menu path in
				// GridGestureHandler.
				header.GestureRecognizers.Add(new TapGestureRecognizer { NumberOfTapsRequired = 2, Command = new Command(() => HandleHeaderGesture(current, Gesture.LongTap)) });
				headerPanel.Children.Add(header);
			}
		}
		void HandleHeaderGesture(GridColumn column, Gesture gesture) {
			// There is no real touch point, so the location is Point.Zero and the hit info carries
			// the column.
			gestureHandler.HandleGesture(gesture, new GridGestureData { Location = Point.Zero, HitInfo = HeaderHitInfo(column) });
		}
		internal GridHitInfo HeaderHitInfo(GridColumn column) {
			// A column that is not visible gives index -1, a null view and zero bounds.
			int index = visibleColumns.ToList().IndexOf(column);
			View view = index >= 0 && index < headerPanel.Children.Count ? headerPanel.Children[index] : null;
			// Row handle -1 marks a header hit. The gesture handler copies it into
			// CommandRowIndex.
			return new GridHitInfo(headerPanel, Point.Zero, -1, new GridCellInfo(index, view, column, view == null ? Rectangle.Zero : view.Bounds), null, GridElementType.Header);
		}
		void IRowContentProviderDelegate.ContentInvalidated(bool hardDropCaches, bool softDropCaches) {
			// Both cache flags are ignored; any invalidation recreates the whole auto-filter row.
			autoFilterRow.Recreate();
		}
		void IRowContentProviderDelegate.ContentArranged() {
			((IVirtualizerAccess)autoFilterRow).UpdateLayout();
		}
		void IRowContentProviderDelegate.ContentUpdated() {
			((IVirtualizerAccess)autoFilterRow).UpdateLayout();
		}
		/// <summary>
		/// A double tap on a total-summary cell opens the summary menu of its column, wherever the cell lies
		/// in the row (past the panel's width too).
		/// </summary>
		internal void OnTotalSummaryCellTapped(View cell) {
			// Hits the horizontal centre of the cell, one unit down. Example: a cell at X 200 with
			// Width 100 gives x 250, which GetCellInfoByPosition maps back to that cell's column.
			Point location = new Point(cell.X + cell.Width / 2, 1);
			GridHitInfo hitInfo = new GridHitInfo(totalSummaryPanel, location, -1, totalSummaryPanel.GetCellInfoByPosition(location.X), totalSummaryPanel, GridElementType.TotalSummary);
			// LongTap routes to the TotalSummary branch of the gesture handler, which builds the
			// summary menu.
			gestureHandler.HandleGesture(Gesture.LongTap, new GridGestureData { HitInfo = hitInfo });
		}
		void OnTotalSummariesChanged(object sender, NotifyCollectionChangedEventArgs e) {
			// Only added summaries are subscribed; the provider is then handed the whole
			// collection again.
			if(e.NewItems != null)
				foreach(GridColumnSummary summary in e.NewItems)
					summary.PropertyChanged += OnTotalSummaryChanged;
			totalSummaryProvider.SetTotalSummariesCollection(TotalSummaries);
		}
		void OnTotalSummaryChanged(object sender, PropertyChangedEventArgs e) {
			// SummaryValue changes are skipped here; data changes already refresh the panel
			// through OnDataChanged.
			if(e.PropertyName != "SummaryValue")
				((IRowContentProviderDelegate)totalSummaryPanel).ContentUpdated();
		}
		/// <summary>
		/// Every data change, whether from filtering, sorting or edits, refreshes the total-summary
		/// panel so its values follow the rows.
		/// </summary>
		void OnDataChanged(object sender, GridDataControllerDataChangedEventArgs e) {
			((IRowContentProviderDelegate)totalSummaryPanel).ContentUpdated();
		}
		/// <summary>
		/// Rebuilds the visible rows (after groups are expanded or collapsed).
		/// </summary>
		public void RefreshRows() {
			// Both cache flags are true, so a full rebuild; selection changes use the lighter
			// Invalidate(false, false).
			virtualizer.Invalidate(true, true);
		}
		void ApplyTheme() {
			ThemeBase theme = ThemeManager.Theme;
			BackgroundColor = theme.GridControlCustomizer.BackgroundColor;
			UpdateHeaders();
		}
		/// <summary>
		/// The grid colours and headers come first, then each part re-themes, and finally the rows
		/// are rebuilt with the new theme.
		/// </summary>
		void IThemeChangingHandler.OnThemeChanged() {
			ApplyTheme();
			rowsLayout.UpdateTheme();
			totalSummaryPanel.UpdateTheme();
			autoFilterRow.UpdateTheme();
			RefreshRows();
		}
		/// <summary>
		/// With auto-width, every resize reruns the full OnColumnsChanged, which also reapplies the
		/// data settings and rebuilds the headers.
		/// </summary>
		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);
			if(ColumnsAutoWidth)
				OnColumnsChanged();
		}
		#endregion

		#region rows
		public IRowData GetRow(int rowHandle) { return dataController.GetRow(rowHandle, null); }
		public bool IsGroupRow(int rowHandle) { return dataController.IsGroupRow(rowHandle); }
		public IGroupInfo GetGroupInfo(int groupIndex) { return dataController.GetGroup(groupIndex); }
		public int GetSourceRowIndex(int rowHandle) { return dataController.GetSourceRowIndex(rowHandle); }
		public void DeleteRow(int rowHandle) { dataController.DeleteRow(rowHandle); }
		/// <summary>
		/// A tap on a data row selects it and raises RowTap; on a group row it expands or collapses the group.
		/// </summary>
		public void TapIntoRowToSelect(int rowHandle, string fieldName) {
			// Passes the inverse of the current state, so each tap toggles the group. The rebuild
			// then shows or hides its child rows.
			if(dataController.IsGroupRow(rowHandle)) {
				dataController.CollapseGroup(rowHandle, !dataController.IsGroupCollapsed(rowHandle));
				RefreshRows();
				return;
			}
			dataController.SelectedRow = rowHandle;
			// After the selected row changes, each visible row container refreshes its own
			// selection look.
			virtualizer.Invalidate(false, false);
			foreach(VirtualRowContainer row in virtualizer.VisibleRows)
				row.UpdateRowSelection();
			if(RowTap != null)
				RowTap(this, new RowTapEventArgs(rowHandle, columns[fieldName]));
		}
		/// <summary>
		/// A tap (or, for the row menu, a double tap) on a row, at its first cell.
		/// </summary>
		internal void OnRowContainerTapped(VirtualRowContainer row, bool menu) {
			// Position 0 selects the first cell. A GroupRowContainer reports GroupRow and any
			// other container reports Data.
			GridHitInfo hitInfo = new GridHitInfo(row, Point.Zero, row.RowHandle, row.GetCellInfoByPosition(0), row, row is GroupRowContainer ? GridElementType.GroupRow : GridElementType.Data);
			gestureHandler.HandleGesture(menu ? Gesture.LongTap : Gesture.SingleTap, new GridGestureData { HitInfo = hitInfo });
		}
		public void OpenEditor(CellIndex index) {
			// Editing needs IsReadOnly false and AllowEditRows true; otherwise nothing opens and
			// IsEditingRowOpened stays false.
			if(IsReadOnly || !AllowEditRows)
				return;
			IsEditingRowOpened = true;
			// Edited values are collected in the container. Only Done writes them to the row and
			// calls EndEditRow; Cancel just closes the dialog.
			IEditableRowData row = dataController.BeginEditRow(index.RowHandle);
			EditValuesContainer values = new EditValuesContainer(row);
			// The form lists only visible columns whose ActualIsReadOnly is false.
			ShowDialog(new DefaultEditFormContent(this, visibleColumns.Where(c => !c.ActualIsReadOnly).ToList(), values), () => {
				foreach(KeyValuePair<string, object> value in values.Values)
					row.SetFieldValue(value.Key, value.Value);
				dataController.EndEditRow(row);
			});
		}
		public void OpenEditorCommandExecuted(CellIndex index) {
			OpenEditor(index);
		}
		/// <summary>
		/// The proportional rectangle (0,0,1,1) with AbsoluteLayoutFlags.All fills the adorner. The
		/// adorner stops being input transparent while the dialog is open, so touches don't reach
		/// the grid underneath.
		/// </summary>
		void ShowDialog(View content, Action done) {
			DialogForm dialog = new DialogForm { DialogContent = content };
			// The done action runs before the dialog closes, so values are committed while the row
			// is still in edit.
			dialog.OnDonePressed += (s, e) => { done(); CloseDialog(dialog); };
			dialog.OnCancelPressed += (s, e) => CloseDialog(dialog);
			adorner.Children.Add(dialog, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
			adorner.SetInputTransparent(false);
			dialog.Show();
		}
		void CloseDialog(DialogForm dialog) {
			IsEditingRowOpened = false;
			dialog.Hide();
			adorner.Children.Remove(dialog);
			adorner.SetInputTransparent(true);
		}
		#endregion

		#region commands and menus
		public GridCommand CreateCommand(GridCommandId id) {
			return commandFactory.CreateCommand(id);
		}
		/// <summary>
		/// Runs a command on the given column (and hit info for gesture commands), if it is enabled.
		/// </summary>
		public void ExecuteCommand(GridColumn column, GridCommandId id, GridHitInfo hitInfo = null) {
			// The factory may return null for an id; nothing runs then.
			GridCommand command = CreateCommand(id);
			if(command == null)
				return;
			// CommandColumn is set before UpdateUIState so the command can read the column it
			// targets.
			CommandColumn = column;
			ICommandUIState state = command.CreateDefaultCommandUIState();
			// Only gesture-driven commands use a value-based state; they get the hit info, and
			// other states are left as they are.
			DefaultValueBasedCommandUIState<GridHitInfo> hitState = state as DefaultValueBasedCommandUIState<GridHitInfo>;
			if(hitState != null)
				hitState.Value = hitInfo;
			command.UpdateUIState(state);
			// The command runs only if UpdateUIState left it enabled.
			if(state.Enabled)
				command.ForceExecute(state);
		}
		/// <summary>
		/// A new menu, which becomes the one ShowPopupMenu shows.
		/// </summary>
		public GridPopupMenuView GetEmptyPopupMenu() {
			// The new menu replaces OpenMenu, which ShowPopupMenu reads.
			GridPopupMenuView menu = new GridPopupMenuView();
			OpenMenu = menu;
			return menu;
		}
		/// <summary>
		/// An item is added only when the command exists and its UI state is Visible.
		/// </summary>
		public void AddButtonItem(GridPopupMenuView menu, GridCommandId id) {
			GridCommand command = CreateCommand(id);
			if(command == null)
				return;
			ICommandUIState state = command.CreateDefaultCommandUIState();
			command.UpdateUIState(state);
			if(!state.Visible)
				return;
			// The column is captured when the item is added, so a click targets that column even
			// if CommandColumn changes before the tap.
			GridColumn column = CommandColumn;
			GridPopupMenuItem item = new GridPopupMenuItem { CommandId = id, Caption = command.MenuCaption };
			item.Click += (s, e) => ExecuteCommand(column, id);
			menu.Items.Add(item);
		}
		public void ShowPopupMenu(GridHitInfo hitInfo, GridPopupMenuType type) {
			ShowPopupMenu(hitInfo, type, new Rectangle[0]);
		}
		public void ShowPopupMenu(GridHitInfo hitInfo, GridPopupMenuType type, Rectangle bounds) {
			ShowPopupMenu(hitInfo, type, new Rectangle[] { bounds });
		}
		/// <summary>
		/// Lets PopupMenuCustomization add its items, then shows the menu on the adorner layer until an item is chosen.
		/// </summary>
		public void ShowPopupMenu(GridHitInfo hitInfo, GridPopupMenuType type, Rectangle[] bounds) {
			// Does nothing unless GetEmptyPopupMenu ran first and the menu has not closed yet.
			GridPopupMenuView menu = (GridPopupMenuView)OpenMenu;
			if(menu == null)
				return;
			if(PopupMenuCustomization != null)
				PopupMenuCustomization(this, new PopupMenuEventArgs(type, hitInfo != null && hitInfo.CellInfo != null ? hitInfo.CellInfo.Column : CommandColumn, menu));
			menu.BackgroundColor = ThemeManager.Theme.GridControlCustomizer.BackgroundColor;
			// Only the first rectangle is used; with none, the menu is placed against the whole
			// control.
			Rectangle area = bounds.Length > 0 ? bounds[0] : new Rectangle(0, 0, Width, Height);
			// Closing removes the menu, makes the adorner pass touches through again and clears
			// OpenMenu.
			menu.Closed += (s, e) => { adorner.Children.Remove(menu); adorner.SetInputTransparent(true); OpenMenu = null; };
			// The menu is at least 200 wide, and its height sizes to its items.
			adorner.Children.Add(menu, new Rectangle(area.X, area.Y, Math.Max(area.Width, 200), AbsoluteLayout.AutoSize));
			adorner.SetInputTransparent(false);
		}
		/// <summary>
		/// The menu being built or shown.
		/// </summary>
		public Core.PopupMenuView OpenMenu { get; private set; }
		internal void ShowColumnChooser() {
			// The chooser is created and added to the adorner once; later calls only show it
			// again.
			if(columnChooser == null) {
				columnChooser = new GridColumnChooser { GridControl = this };
				adorner.Children.Add(columnChooser, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
			}
			columnChooser.Show();
		}
		#endregion

		#region layout
		/// <summary>
		/// The columns in their order with caption, width, pin, visibility, sort and group, and the total summaries.
		/// </summary>
		public string SaveLayoutToXml() {
			// Writes a Column element for each column in collection order and a TotalSummary
			// element for each summary. Enum values are written as their names, and null strings
			// become empty.
			XElement layout = new XElement("GridLayout",
				columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName ?? string.Empty), new XAttribute("Width", c.Width),
					new XAttribute("FixedStyle", c.FixedStyle), new XAttribute("IsVisible", c.IsVisible), new XAttribute("SortOrder", c.SortOrder), new XAttribute("IsGrouped", c.IsGrouped))),
				TotalSummaries.Select(s => new XElement("TotalSummary", new XAttribute("FieldName", s.FieldName ?? string.Empty), new XAttribute("Type", s.Type),
					new XAttribute("DisplayFormat", s.DisplayFormat ?? string.Empty), new XAttribute("IgnoreNullValues", s.IgnoreNullValues))));
			return layout.ToString();
		}
		public void RestoreLayoutFromXml(string xml) {
			// A null or empty string leaves the layout unchanged.
			if(string.IsNullOrEmpty(xml))
				return;
			XElement layout = XElement.Parse(xml);
			// The batch turns every column change below into one rebuild at BatchCommit. The sort
			// and group cascades in OnColumnPropertyChanged still run at once, because only
			// OnColumnsChanged is deferred.
			BatchBegin();
			int index = 0;
			foreach(XElement element in layout.Elements("Column")) {
				// Saved columns with no match are skipped and do not advance index, so matched
				// columns move to the front in saved order. Example: saved [B, X, A] over [A, B,
				// C] gives [B, A, C].
				GridColumn column = columns[(string)element.Attribute("FieldName")];
				if(column == null)
					continue;
				// The explicit XAttribute casts to double and bool, and Enum.Parse, throw when an
				// attribute is missing or malformed.
				column.Width = (double)element.Attribute("Width");
				column.FixedStyle = (FixedStyle)Enum.Parse(typeof(FixedStyle), (string)element.Attribute("FixedStyle"));
				column.IsVisible = (bool)element.Attribute("IsVisible");
				column.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)element.Attribute("SortOrder"));
				column.IsGrouped = (bool)element.Attribute("IsGrouped");
				columns.Move(columns.IndexOf(column), index++);
			}
			// Summaries are replaced only when the XML holds at least one; otherwise the current
			// ones stay.
			if(layout.Elements("TotalSummary").Any()) {
				TotalSummaries.Clear();
				foreach(XElement element in layout.Elements("TotalSummary"))
					TotalSummaries.Add(new GridColumnSummary((string)element.Attribute("FieldName")) {
						Type = (SummaryType)Enum.Parse(typeof(SummaryType), (string)element.Attribute("Type")),
						DisplayFormat = (string)element.Attribute("DisplayFormat"), IgnoreNullValues = (bool)element.Attribute("IgnoreNullValues")
					});
			}
			BatchCommit();
		}
		#endregion
	}

	/// <summary>
	/// Tap data that also carries a hit info, which is how the grid tells the handler what was
	/// touched.
	/// </summary>
	public class GridGestureData : TapGestureData {
		public GridHitInfo HitInfo { get; set; }
	}
	/// <summary>
	/// Turns gestures on the grid into its commands: a tap on a header sorts, on a row selects (a group row
	/// expands or collapses); a long tap opens the header, row or total-summary menu.
	/// </summary>
	public class GridGestureHandler : ControlGestureHandler<GridControl> {
		public GridGestureHandler(GridControl control) : base(control) { }
		protected override ControlGestureHandlerState<GridControl> CreateDefaultState() {
			return new DefaultState(this);
		}
		class DefaultState : ControlGestureHandlerState<GridControl> {
			public DefaultState(ControlGestureHandler<GridControl> handler) : base(handler) { }
			/// <summary>
			/// Gesture data that isn't GridGestureData yields null, and the gesture is reported as
			/// unhandled.
			/// </summary>
			GridHitInfo HitInfo(GestureData data) {
				GridGestureData gridData = data as GridGestureData;
				return gridData == null ? null : gridData.HitInfo;
			}
			public override bool OnSingleTap(TapGestureData data) { return Handle(data, false); }
			public override bool OnLongTap(TapGestureData data) { return Handle(data, true); }
			bool Handle(GestureData data, bool menu) {
				GridHitInfo hitInfo = HitInfo(data);
				if(hitInfo == null)
					return false;
				// The row handle is stored before any command runs, so commands can read the
				// targeted row.
				Control.CommandRowIndex = hitInfo.RowHandle;
				GridColumn column = hitInfo.CellInfo == null ? null : hitInfo.CellInfo.Column;
				switch(hitInfo.GridElementType) {
					case GridElementType.Header:
						// A tap on a header toggles sort; a long or double tap opens the column
						// menu.
						Control.ExecuteCommand(column, menu ? GridCommandId.ColumnShowPopupMenu : GridCommandId.ColumnToggleSort, hitInfo);
						return true;
					case GridElementType.TotalSummary:
						// A summary cell reacts only to a long tap, only when the summary menu is
						// enabled, and only with a column to target.
						if(!menu || !Control.IsTotalSummaryMenuEnabled || column == null)
							return false;
						// Set before the menu is built so that AddButtonItem captures this column
						// for each item.
						Control.CommandColumn = column;
						GridPopupMenuView summaryMenu = Control.GetEmptyPopupMenu();
						// Offers six summary kinds, each shown only when its command's state is
						// visible.
						foreach(GridCommandId id in new[] { GridCommandId.ColumnTotalSummarySum, GridCommandId.ColumnTotalSummaryMin, GridCommandId.ColumnTotalSummaryMax,
							GridCommandId.ColumnTotalSummaryCount, GridCommandId.ColumnTotalSummaryAverage, GridCommandId.ColumnTotalSummaryNone })
							Control.AddButtonItem(summaryMenu, id);
						Control.ShowPopupMenu(hitInfo, GridPopupMenuType.TotalSummary);
						return true;
					default:
						// Every other element, group rows included, maps to the row commands: tap
						// selects, long tap opens the row menu.
						Control.ExecuteCommand(column, menu ? GridCommandId.DataRowShowPopupMenu : GridCommandId.DataRowSelect, hitInfo);
						return true;
				}
			}
		}
	}
}
