/*
 * Layers optional filter, sort and group views over a wrapped grid data source, and serves rows,
 * selection, editing and group operations from the topmost layer. Assigning DataSource, Predicate,
 * Comparer or GroupBy raises BeforeDataChanged, rebuilds the layers through UpdateFilter,
 * UpdateSorter and UpdateGrouper, resets the affected summaries and ends with DataChanged. Row
 * collection notifications from the wrapped source are forwarded after summaries are reset. Three
 * summary collections, a lock-guarded list of cancellable readers, and lazy detection of the row
 * object type for property accessors are also kept here.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mobile.Core.ConditionalFormatting.Native;
using DevExpress.Mobile.DataGrid.Internal;
namespace DevExpress.Mobile.DataGrid {
	public class GridDataController : IGridDataController, IReadWriteDataProcessingLocker, IGridDataSource, ISortGroupDataSettings, IPropertyTypeProvider {
		/// <summary>
		/// One above int.MinValue, which FindRow, EndEditNewRow and DeleteRow use to mean no row.
		/// </summary>
		public const int NewItemRowHandle = int.MinValue + 1;
		/// <summary>
		/// Bottom of the layer chain; a fresh wrapper is created on every DataSource assignment.
		/// </summary>
		InnerGridDataSource dataSource;
		/// <summary>
		/// Cached by GetPropertyAccessor and cleared whenever DataSource is replaced, so detection
		/// runs again against the new source.
		/// </summary>
		Type dataObjectType;
		SortDescriptor<IRowData> comparer;
		GroupDescriptor<IRowData> groupBy;
		Predicate<IRowData> predicate;
		/// <summary>
		/// Each layer field is null while not needed; SortedDataSource picks grouped first, then
		/// sorted, then filtered, then the inner wrapper.
		/// </summary>
		FilteredGridDataSource filteredDataSource;
		SortedGridDataSource sortedDataSource;
		GroupedGridDataSource groupedDataSource;
		readonly GridColumnSummaryCollection totalSummaries;
		readonly GridColumnSummaryCollection groupSummaries;
		readonly GridColumnSummaryCollection conditionalFormatSummaries;
		bool areGroupsInitiallyCollapsed;
		/// <summary>
		/// Accessed only under lock(readers), so readers can register and cancel from different
		/// threads.
		/// </summary>
		List<ICancellableReader> readers = new List<ICancellableReader>();
		/// <summary>
		/// No layers exist yet, so ActualDataSource starts as the empty inner wrapper.
		/// </summary>
		public GridDataController() {
			this.dataSource = new InnerGridDataSource();
			this.totalSummaries = new GridColumnSummaryCollection(this);
			this.groupSummaries = new GridColumnSummaryCollection(this);
			this.conditionalFormatSummaries = new GridColumnSummaryCollection(this);
			UpdateActualDataSource();
		}
		public GridColumnSummaryCollection TotalSummaries { get { return totalSummaries; } }
		public GridColumnSummaryCollection GroupSummaries { get { return groupSummaries; } }
		public GridColumnSummaryCollection ConditionalFormatSummaries { get { return conditionalFormatSummaries; } }
		/// <summary>
		/// True whenever a grouped layer exists, because SortedDataSource returns it ahead of every
		/// other layer.
		/// </summary>
		public bool IsGrouped {
			get {
				return ActualDataSource == groupedDataSource;
			}
		}
		/// <summary>
		/// Reads and writes go to the top layer, so the value is a handle in the current filtered,
		/// sorted or grouped view.
		/// </summary>
		public int SelectedRow {
			get {
				UnsubscribeActualDataSourceEvents();
				try {
					return ActualDataSource.SelectedRow;
				}
				finally {
					SubscribeActualDataSourceEvents();
				}
			}
			set {
				// Assigning the current value returns early and raises no SelectionChanged.
				if(SelectedRow == value)
					return;
				UnsubscribeActualDataSourceEvents();
				try {
					ActualDataSource.ForceSetSelectedRow(value);
				}
				finally {
					SubscribeActualDataSourceEvents();
				}
				RaiseSelectionChanged();
			}
		}
		/// <summary>
		/// Order matters: the filter is rebuilt first because UpdateSorter and UpdateGrouper wire
		/// their layers to FilteredDataSource; both run with force so their index maps are rebuilt
		/// for the new rows.
		/// </summary>
		public IGridDataSource DataSource {
			get { return dataSource.DataSource; }
			set {
				// Reassigning the same instance does nothing, so a source whose contents changed
				// must report it through RowCollectionChanged instead.
				if(dataSource.DataSource == value)
					return;
				RaiseBeforeDataChanged(GridDataControllerDataChangedType.DataSourceChanged);
				UnsubscribeActualDataSourceEvents();
				// Detaching from the old source before replacing it keeps its row notifications
				// from reaching this controller.
				UnsubscribeDataSourceEvents();
				this.dataObjectType = null;
				this.dataSource = new InnerGridDataSource();
				this.dataSource.DataSource = value;
				UpdateFilter();
				UpdateSorter(true);
				UpdateGrouper(true);
				UpdateActualDataSource();
				ResetSummaries();
				SubscribeDataSourceEvents();
				// Selection restarts at the first row; SelectionChanged is raised only if the
				// previous selection was different.
				SelectedRow = 0;
				RaiseDataChanged(GridDataControllerDataChangedType.DataSourceChanged);
			}
		}
		public Type ActualDataSourceType {
			// With no data source assigned, the controller's own type is reported.
			get { return DataSource == null ? GetType() : DataSource.ActualDataSourceType; }
		}
		IInnerGridDataSource ActualDataSource { get { return SortedDataSource; } }
		IInnerGridDataSource FilteredDataSource {
			get {
				if(filteredDataSource != null)
					return filteredDataSource;
				return dataSource;
			}
		}
		/// <summary>
		/// Example: with a Predicate the source cannot apply and a GroupBy, rows come from the
		/// grouped layer reading the filtered layer reading the inner wrapper.
		/// </summary>
		IInnerGridDataSource SortedDataSource {
			get {
				if (groupedDataSource != null)
					return groupedDataSource;
				if (sortedDataSource != null)
					return sortedDataSource;
				return FilteredDataSource;
			}
		}
		internal GroupedGridDataSource GroupedDataSource { get { return groupedDataSource; } }
		public SortDescriptor<IRowData> Comparer {
			get { return comparer; }
			set {
				// Uses object.Equals, so descriptors that override Equals count as unchanged.
				if(Equals(comparer, value))
					return;
				OnSortParametersChanging();
				comparer = value;
				OnSortParametersChanged();
			}
		}
		void OnSortParametersChanging() {
			RaiseBeforeDataChanged(GridDataControllerDataChangedType.SortingChanged);
			UnsubscribeActualDataSourceEvents();
		}
		/// <summary>
		/// The grouper runs first because the grouped layer also holds Comparer and, when grouping,
		/// clears the sort layer; only sorted-index summaries are reset since sorting does not
		/// change values.
		/// </summary>
		void OnSortParametersChanged() {
			UpdateGrouper(false);
			UpdateSorter(false);
			ResetSortedIndicesSummaries();
			UpdateActualDataSource();
			RaiseSelectionChanged();
			RaiseDataChanged(GridDataControllerDataChangedType.SortingChanged);
		}
		public GroupDescriptor<IRowData> GroupBy {
			get { return groupBy; }
			set {
				if(Equals(groupBy, value))
					return;
				RaiseBeforeDataChanged(GridDataControllerDataChangedType.GroupingChanged);
				UnsubscribeActualDataSourceEvents();
				groupBy = value;
				// Regrouping is forced here, while the sorter only adapts, since UpdateSorter
				// drops its layer whenever GroupBy is set.
				UpdateGrouper(true);
				UpdateSorter(false);
				ResetSortedIndicesSummaries();
				UpdateActualDataSource();
				RaiseSelectionChanged();
				RaiseDataChanged(GridDataControllerDataChangedType.GroupingChanged);
			}
		}
		public Predicate<IRowData> Predicate {
			get { return predicate; }
			set {
				if(predicate == value)
					return;
				RaiseBeforeDataChanged(GridDataControllerDataChangedType.FilterChanged);
				UnsubscribeActualDataSourceEvents();
				predicate = value;
				// Grouper and sorter are forced to rebuild and all summaries reset only when the
				// filter layer was created, removed or retargeted; otherwise the existing views
				// are kept.
				if(UpdateFilter()) {
					UpdateGrouper(true);
					UpdateSorter(true);
					ResetSummaries();
				}
				UpdateActualDataSource();
				RaiseSelectionChanged();
				RaiseDataChanged(GridDataControllerDataChangedType.FilterChanged);
			}
		}
		/// <summary>
		/// Pushed to the grouped layer immediately if one exists; otherwise UpdateGrouper applies
		/// it when the layer is built.
		/// </summary>
		public bool AreGroupsInitiallyCollapsed {
			get { return areGroupsInitiallyCollapsed; }
			set {
				if(AreGroupsInitiallyCollapsed == value)
					return;
				areGroupsInitiallyCollapsed = value;
				if(GroupedDataSource != null)
					GroupedDataSource.AreGroupsInitiallyCollapsed = AreGroupsInitiallyCollapsed;
			}
		}
		GridDataControllerDataChangedEventHandler onBeforeDataChanged;
		public event GridDataControllerDataChangedEventHandler BeforeDataChanged {
			add { this.onBeforeDataChanged += value; }
			remove { this.onBeforeDataChanged -= value; }
		}
		protected internal virtual void RaiseBeforeDataChanged(GridDataControllerDataChangedType type) {
			if(this.onBeforeDataChanged != null) {
				GridDataControllerDataChangedEventArgs args = new GridDataControllerDataChangedEventArgs();
				args.ChangeType = type;
				this.onBeforeDataChanged(this, args);
			}
		}
		GridDataControllerDataChangedEventHandler onDataChanged;
		public event GridDataControllerDataChangedEventHandler DataChanged {
			add {
				// A handler already in the invocation list is not added twice, so each delegate
				// receives DataChanged once; BeforeDataChanged has no such check.
				if (this.onDataChanged == null || !this.onDataChanged.GetInvocationList().Contains(value))
					this.onDataChanged += value;
			}
			remove { this.onDataChanged -= value; }
		}
		protected internal virtual void RaiseDataChanged(GridDataControllerDataChangedType type) {
			if(this.onDataChanged != null) {
				GridDataControllerDataChangedEventArgs args = new GridDataControllerDataChangedEventArgs();
				args.ChangeType = type;
				this.onDataChanged(this, args);
			}
		}
		CustomSummaryEventHandler onCalculateCustomSummary;
		public event CustomSummaryEventHandler CalculateCustomSummary {
			add { this.onCalculateCustomSummary += value; }
			remove { this.onCalculateCustomSummary -= value; }
		}
		void IGridDataController.RaiseCalculateCustomSummary(CustomSummaryEventArgs args) {
			RaiseCalculateCustomSummary(args);
		}
		protected internal virtual void RaiseCalculateCustomSummary(CustomSummaryEventArgs args) {
			if(this.onCalculateCustomSummary != null)
				this.onCalculateCustomSummary(this, args);
		}
		EventHandler onSelectionChanged;
		public event EventHandler SelectionChanged {
			add { this.onSelectionChanged += value; }
			remove { this.onSelectionChanged -= value; }
		}
		/// <summary>
		/// RaiseSelectionChangedCore is handed to ActionDispatcher.BackgroudDispatcher rather than
		/// called here, so handlers run after the caller's change completes.
		/// </summary>
		protected virtual void RaiseSelectionChanged() {
			ActionDispatcher.BackgroudDispatcher.Equeue(RaiseSelectionChangedCore);
		}
		protected virtual void RaiseSelectionChangedCore() {
			if(this.onSelectionChanged != null)
				this.onSelectionChanged(this, EventArgs.Empty);
		}
		public event RowAllowEventHandler GroupRowCollapsing;
		/// <summary>
		/// With no handler attached the collapse is allowed; otherwise the handler's Allow value
		/// decides.
		/// </summary>
		protected virtual bool RaiseGroupRowCollapsing(RowAllowEventArgs args) {
			if(GroupRowCollapsing != null) {
				GroupRowCollapsing(this, args);
				return args.Allow;
			}
			return true;
		}
		public event RowAllowEventHandler GroupRowExpanding;
		protected virtual bool RaiseGroupRowExpanding(RowAllowEventArgs args) {
			if(GroupRowExpanding != null) {
				GroupRowExpanding(this, args);
				return args.Allow;
			}
			return true;
		}
		public event RowEventHandler GroupRowCollapsed;
		protected virtual void RaiseGroupRowCollapsed(RowEventArgs args) {
			if(GroupRowCollapsed != null)
				GroupRowCollapsed(this, args);
		}
		public event RowEventHandler GroupRowExpanded;
		protected virtual void RaiseGroupRowExpanded(RowEventArgs args) {
			if(GroupRowExpanded != null)
				GroupRowExpanded(this, args);
		}
		/// <summary>
		/// Reported as supported whatever the wrapped source can do, because the controller adds
		/// its own layers when the source cannot.
		/// </summary>
		public bool SupportsSorting {
			get { return true; }
		}
		public bool SupportsGrouping {
			get { return true; }
		}
		public bool SupportsFiltering {
			get { return true; }
		}
		public int RowCount {
			get { return ActualDataSource.RowCount; }
		}
		public IRowData GetRow(int rowHandle, IRowData reuseRow) {
			return ActualDataSource.GetRow(rowHandle, reuseRow);
		}
		NotifyCollectionChangedEventHandler onRowCollectionChanged;
		event NotifyCollectionChangedEventHandler IGridDataSource.RowCollectionChanged {
			add { this.onRowCollectionChanged += value; }
			remove { this.onRowCollectionChanged -= value; }
		}
		protected virtual void RaiseRowCollectionChanged(NotifyCollectionChangedEventArgs e) {
			if(this.onRowCollectionChanged != null)
				this.onRowCollectionChanged(this, e);
		}
		/// <summary>
		/// Shared by GetRowCountAsync and GetRowAsync, so any new background request of either kind
		/// cancels the one before it.
		/// </summary>
		CancellationTokenSource cancellation;
		/// <summary>
		/// When the top layer reports the count ready, a completed task is returned and no earlier
		/// request is cancelled.
		/// </summary>
		public Task<int> GetRowCountAsync() {
			if(ActualDataSource.IsRowCountReady)
				return Task.FromResult<int>(RowCount);
			CancellationTokenSource oldTokenSource = cancellation;
			if(oldTokenSource != null)
				oldTokenSource.Cancel();
			CancellationTokenSource newTokenSource = new CancellationTokenSource();
			CancellationToken newToken = newTokenSource.Token;
			cancellation = newTokenSource;
			return Task.Run(() => GetRowCountCore(newToken), newToken);
		}
		/// <summary>
		/// The count is computed first and the token checked afterwards, so a superseded request
		/// still does the work but ends as cancelled instead of returning its result.
		/// </summary>
		int GetRowCountCore(CancellationToken cancel) {
			int result = RowCount;
			cancel.ThrowIfCancellationRequested();
			return result;
		}
		public Task<IRowData> GetRowAsync(int rowHandle) {
			if(ActualDataSource.IsGetRowReady)
				return Task.FromResult<IRowData>(GetRow(rowHandle, null));
			CancellationTokenSource oldTokenSource = cancellation;
			if(oldTokenSource != null)
				oldTokenSource.Cancel();
			CancellationTokenSource newTokenSource = new CancellationTokenSource();
			CancellationToken newToken = newTokenSource.Token;
			cancellation = newTokenSource;
			return Task.Run(() => GetRowCore(rowHandle, newToken), newToken);
		}
		/// <summary>
		/// Same pattern as GetRowCountCore: the row is fetched, then a cancelled token discards it
		/// by throwing.
		/// </summary>
		IRowData GetRowCore(int rowHandle, CancellationToken cancel) {
			IRowData result = GetRow(rowHandle, null);
			cancel.ThrowIfCancellationRequested();
			return result;
		}
		bool IsEmptyDataSource(IGridDataSource dataSource) {
			return dataSource is EmptyGridDataSource;
		}
		/// <summary>
		/// A filter layer exists only for a non-empty source that cannot filter itself and a
		/// non-null Predicate; returns true when the layer was created, retargeted, given a new
		/// predicate or removed.
		/// </summary>
		bool UpdateFilter() {
			if(!IsEmptyDataSource(DataSource) && Predicate != null && !DataSource.SupportsFiltering) {
				bool result = false;
				if(filteredDataSource == null) {
					filteredDataSource = new FilteredGridDataSource();
					filteredDataSource.Locker = this;
					result = true;
				}
				if(filteredDataSource.DataSource != DataSource) {
					filteredDataSource.DataSource = this.dataSource;
					result = true;
				}
				if(filteredDataSource.Predicate != Predicate) {
					filteredDataSource.Predicate = Predicate;
					result = true;
				}
				return result;
			}
			else {
				if(filteredDataSource != null) {
					filteredDataSource = null;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// A sort layer exists only when Comparer is set, the source cannot sort and no grouping is
		/// active; forceSort resets the index map so the rows are sorted again. Returns true when
		/// anything changed.
		/// </summary>
		bool UpdateSorter(bool forceSort) {
			if(Comparer != null && !DataSource.SupportsSorting && GroupBy == null) {
				bool result = false;
				if(sortedDataSource == null) {
					sortedDataSource = new SortedGridDataSource();
					sortedDataSource.Locker = this;
					result = true;
				}
				if(!Equals(sortedDataSource.Comparer, Comparer)) {
					sortedDataSource.Comparer = Comparer;
					result = true;
				}
				if(sortedDataSource.DataSource != FilteredDataSource) {
					sortedDataSource.DataSource = FilteredDataSource;
					result = true;
				}
				if(forceSort) {
					sortedDataSource.ResetIndexMap();
					result = true;
				}
				return result;
			}
			else {
				// When the sort layer is dropped, its selected row is mapped back through IndexMap
				// so the same item stays selected. Example: IndexMap [2, 0, 1] with row 0 selected
				// selects row 2 of the unsorted view.
				if(sortedDataSource != null) {
					IList<int> sortingIndexMap = sortedDataSource.IndexMap;
					int selectedRow = sortingIndexMap == null ? -1 : sortedDataSource.SelectedRow;
					sortedDataSource = null;
					if(selectedRow >= 0 && selectedRow < sortingIndexMap.Count) {
						ActualDataSource.SelectedRow = sortingIndexMap[selectedRow];
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Grouping replaces the sort layer because the grouped layer applies Comparer itself;
		/// returns true when the layer was created, retargeted, given a new GroupBy or Comparer, or
		/// forced to regroup.
		/// </summary>
		bool UpdateGrouper(bool forceRegroup) {
			if(GroupBy != null) {
				bool dataSourceChanged = false;
				sortedDataSource = null;
				if(groupedDataSource == null) {
					groupedDataSource = new GroupedGridDataSource();
					SubscribeGroupedDataSourceEvents();
					// A new grouped layer receives the current group summary definitions before it
					// is used.
					this.groupedDataSource.OnGroupSummariesChanged(GroupSummaries);
					groupedDataSource.Locker = this;
					dataSourceChanged = true;
				}
				groupedDataSource.AreGroupsInitiallyCollapsed = AreGroupsInitiallyCollapsed;
				if(groupedDataSource.DataSource != FilteredDataSource) {
					groupedDataSource.DataSource = FilteredDataSource;
					dataSourceChanged = true;
				}
				if(groupedDataSource.GroupBy != GroupBy) {
					groupedDataSource.GroupBy = GroupBy;
					dataSourceChanged = true;
				}
				if(!Equals(groupedDataSource.Comparer, Comparer)) {
					groupedDataSource.Comparer = Comparer;
					dataSourceChanged = true;
				}
				if(forceRegroup) {
					groupedDataSource.ResetIndexMap();
					dataSourceChanged = true;
				}
				return dataSourceChanged || forceRegroup;
			}
			else {
				if(groupedDataSource != null) {
					// A selected group row has no counterpart once groups are gone, so the
					// selection moves to the next handle before the layer is dropped.
					if(groupedDataSource.IsGroupRow(groupedDataSource.SelectedRow))
						SelectedRow = groupedDataSource.SelectedRow + 1;
					UnsubscribeGroupedDataSourceEvents();
					groupedDataSource = null;
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Call after changing GroupSummaries so an existing grouped layer recalculates; without
		/// grouping this does nothing.
		/// </summary>
		public void UpdateGroupSummaries() {
			if(groupedDataSource != null)
				groupedDataSource.OnGroupSummariesChanged(GroupSummaries);
		}
		void UpdateActualDataSource() {
			UnsubscribeActualDataSourceEvents();
			SubscribeActualDataSourceEvents();
		}
		void SubscribeActualDataSourceEvents() {
			IInnerGridDataSource dataSource = this.ActualDataSource;
			}
		void UnsubscribeActualDataSourceEvents() {
			IInnerGridDataSource dataSource = this.ActualDataSource;
		}
		void OnActualDataSourceSelectionChanged(object sender, EventArgs e) {
			RaiseSelectionChanged();
		}
		void SubscribeGroupedDataSourceEvents() {
			if(GroupedDataSource == null)
				return;
			GroupedDataSource.GroupRowCollapsing += OnGroupRowCollapsing;
			GroupedDataSource.GroupRowCollapsed += OnGroupRowCollapsed;
			GroupedDataSource.GroupRowExpanding += OnGroupRowExpanding;
			GroupedDataSource.GroupRowExpanded += OnGroupRowExpanded;
		}
		void UnsubscribeGroupedDataSourceEvents() {
			if(GroupedDataSource == null)
				return;
			GroupedDataSource.GroupRowCollapsing -= OnGroupRowCollapsing;
			GroupedDataSource.GroupRowCollapsed -= OnGroupRowCollapsed;
			GroupedDataSource.GroupRowExpanding -= OnGroupRowExpanding;
			GroupedDataSource.GroupRowExpanded -= OnGroupRowExpanded;
		}
		void OnGroupRowCollapsing(object sender, RowAllowEventArgs e) {
			RaiseGroupRowCollapsing(e);
		}
		void OnGroupRowCollapsed(object sender, RowEventArgs e) {
			RaiseGroupRowCollapsed(e);
		}
		void OnGroupRowExpanding(object sender, RowAllowEventArgs e) {
			RaiseGroupRowExpanding(e);
		}
		void OnGroupRowExpanded(object sender, RowEventArgs e) {
			RaiseGroupRowExpanded(e);
		}
		/// <summary>
		/// Without grouping, handles already match visible rows and are returned unchanged.
		/// </summary>
		public int RevealRowHandle(int rowHandle) {
			return IsGrouped ? groupedDataSource.RevealRowHandle(rowHandle) : rowHandle;
		}
		public bool IsGroupRow(int rowHandle) {
			return IsGrouped && groupedDataSource.IsGroupRow(rowHandle);
		}
		public bool IsGroupCollapsed(int rowHandle) {
			return IsGrouped && groupedDataSource.IsGroupRowCollapsed(rowHandle);
		}
		public int GetGroupedRowCount(int rowHandle) {
			return IsGrouped ? groupedDataSource.GetGroupedRowCount(rowHandle) : 0;
		}
		public object GetGroupValue(int rowHandle) {
			return IsGrouped ? groupedDataSource.GetGroupValue(rowHandle) : null;
		}
		public IGroupInfo GetGroupInfo(int rowHandle) {
			return IsGrouped ? groupedDataSource.GetGroupInfo(rowHandle) : null;
		}
		/// <summary>
		/// The flag picks collapse or expand; nothing happens when the data is not grouped.
		/// </summary>
		public void CollapseGroup(int rowHandle, bool collapse) {
			if(IsGrouped) {
				if(collapse)
					groupedDataSource.CollapseGroup(rowHandle);
				else
					groupedDataSource.ExpandGroup(rowHandle);
			}
		}
		public void CollapseAllGroups(bool collapse) {
			if(IsGrouped) {
				if(collapse)
					groupedDataSource.CollapseAllGroups();
				else
					groupedDataSource.ExpandAllGroups();
			}
		}
		public int GroupCount {
			get {
				if(!IsGrouped)
					return 0;
				return GroupedDataSource.GroupCount;
			}
		}
		public IGroupInfo GetGroup(int groupHandle) {
			if(IsGrouped)
				return GroupedDataSource.GetGroup(groupHandle);
			return null;
		}
		NotifyCollectionChangedEventHandler onGroupCollectionChanged;
		event NotifyCollectionChangedEventHandler IGridDataSource.GroupCollectionChanged {
			add { this.onGroupCollectionChanged += value; }
			remove { this.onGroupCollectionChanged -= value; }
		}
		/// <summary>
		/// Group summaries are reset only when a grouped layer exists.
		/// </summary>
		void ResetSummaries() {
			TotalSummaries.Reset();
			if(GroupedDataSource != null)
				GroupedDataSource.ResetGroupSummaries();
			ConditionalFormatSummaries.Reset();
		}
		void ResetSortedIndicesSummaries() {
			ConditionalFormatSummaries.ResetSortedIndicesSummaries();
		}
		void SubscribeDataSourceEvents() {
			if(DataSource != null)
				DataSource.RowCollectionChanged += OnDataSourceRowCollectionChanged;
		}
		void UnsubscribeDataSourceEvents() {
			if(DataSource != null)
				DataSource.RowCollectionChanged -= OnDataSourceRowCollectionChanged;
		}
		/// <summary>
		/// Add, Remove, Replace and Reset change row values, so each resets summaries, forwards the
		/// notification and raises DataChanged with the matching type; Move only forwards the
		/// notification.
		/// </summary>
		void OnDataSourceRowCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {			switch(e.Action) {				case NotifyCollectionChangedAction.Add:					ResetSummaries();					RaiseRowCollectionChanged(e);					RaiseDataChanged(GridDataControllerDataChangedType.DataSourceRowInserted);					break;				case NotifyCollectionChangedAction.Remove:					ResetSummaries();					RaiseRowCollectionChanged(e);					RaiseDataChanged(GridDataControllerDataChangedType.DataSourceRowDeleted);					break;				case NotifyCollectionChangedAction.Reset:					ResetSummaries();					RaiseRowCollectionChanged(e);					RaiseDataChanged(GridDataControllerDataChangedType.DataSourceChanged);					break;				case NotifyCollectionChangedAction.Move:					RaiseRowCollectionChanged(e);					break;				case NotifyCollectionChangedAction.Replace:					ResetSummaries();					RaiseRowCollectionChanged(e);					RaiseDataChanged(GridDataControllerDataChangedType.DataSourceRowChanged);					break;			}		}
		/// <summary>
		/// Infers the type from the first source row's field value; falls back to string when there
		/// are no rows, the row has no data object, or the value is null.
		/// </summary>
		public Type GetPropertyType(string propertyName) {
			Type defaultType = typeof(string);
			IRowData firstRow = TryGetFirstRowData();
			if(firstRow == null || firstRow.DataObject == null)
				return defaultType;
			object fieldValue = firstRow.GetFieldValue(propertyName);
			if(fieldValue == null)
				return defaultType;
			return fieldValue.GetType();
		}
		/// <summary>
		/// The row object type is detected on first use and cached; returns null when no type can
		/// be detected.
		/// </summary>
		public PropertyAccessor GetPropertyAccessor(string name) {
			if(dataObjectType == null)
				dataObjectType = DetectDataObjectType();
			if(dataObjectType == null) return null;
			return PropertyAccessor.Create(dataObjectType, name, this);
		}
		/// <summary>
		/// Prefers the runtime type of the first row's data object and falls back to inspecting the
		/// data source's type.
		/// </summary>
		internal Type DetectDataObjectType() {
			IRowData firstRow  = TryGetFirstRowData();
			if(firstRow == null || firstRow.DataObject == null)
				return TryDetectDataObjectTypeByDataSource(DataSource.ActualDataSourceType);
			return firstRow.DataObject.GetType();
		}
		/// <summary>
		/// Reads the wrapped DataSource directly, not the filtered or sorted view, so row 0 is the
		/// first source row.
		/// </summary>
		internal IRowData TryGetFirstRowData() {
			IGridDataSource dataSource = this.DataSource;
			if(dataSource.RowCount <= 0) return null;
			return dataSource.GetRow(0, null);
		}
		/// <summary>
		/// Walks up the type hierarchy until object. Example: a class derived from
		/// GenericListGridDataSource&lt;Person&gt; is not generic itself, so its base is tried;
		/// that has one argument, Person, and the source type is assignable to
		/// GenericListGridDataSource&lt;Person&gt;, so Person is returned.
		/// </summary>
		Type TryDetectDataObjectTypeByDataSource(Type type) {
			TypeInfo typeInfo = type.GetTypeInfo();
			if(typeInfo.IsGenericType) {
				Type[] genericArgs = typeInfo.GenericTypeArguments;
				if(genericArgs != null && genericArgs.Length == 1) {
					Type genericType = typeof(GenericListGridDataSource<>).MakeGenericType(genericArgs);
					if(genericType.GetTypeInfo().IsAssignableFrom(DataSource.ActualDataSourceType.GetTypeInfo())) 
						return genericArgs[0];
				}
			}
			if(typeInfo.BaseType != null && typeInfo.BaseType != typeof(object))
				return TryDetectDataObjectTypeByDataSource(typeInfo.BaseType);
			return null;
		}
		/// <summary>
		/// Registered readers stay until EndCancellableRead removes them or CancelReaders cancels
		/// them all.
		/// </summary>
		public void BeginCancellableRead(ICancellableReader reader) {
			lock(readers)
				readers.Add(reader);
		}
		/// <summary>
		/// Removes one occurrence; a reader that is not registered is ignored.
		/// </summary>
		public void EndCancellableRead(ICancellableReader reader) {
			lock(readers) {
				int index = readers.IndexOf(reader);
				if(index >= 0)
					readers.RemoveAt(index);
			}
		}
		/// <summary>
		/// Every registered reader is cancelled and the list emptied in one locked step, so none is
		/// cancelled twice.
		/// </summary>
		public void CancelReaders() {
			lock(readers) {
				int count = readers.Count;
				for(int i = 0; i < count; i++)
					readers[i].Cancel();
				readers.Clear();
			}
		}
		public void ResetSelection() {
			ActualDataSource.ResetSelection();
		}
		/// <summary>
		/// Returns null when the row does not support editing.
		/// </summary>
		public IEditableRowData BeginEditRow(int rowHandle) {
			return GetRow(rowHandle, null) as IEditableRowData;
		}
		/// <summary>
		/// Null is ignored; otherwise the top layer is told the row was replaced, summaries are
		/// reset and DataChanged is raised.
		/// </summary>
		public void EndEditRow(IEditableRowData rowData) {
			if(rowData == null)
				return;
			ActualDataSource.NotifyRowReplaced(rowData.RowHandle);
			ResetSummaries();
			RaiseDataChanged(GridDataControllerDataChangedType.DataSourceRowChanged);
		}
		IEditableRowData IGridDataSource.CreateNewRow() {
			return ActualDataSource.CreateNewRow();
		}
		int IGridDataSource.AddNewRow(IEditableRowData rowData) {
			return ActualDataSource.AddNewRow(rowData);
		}
		/// <summary>
		/// The source is detached during the delete so its own notification is not handled; the
		/// controller then raises a single Remove carrying the view handle. The finally block
		/// reattaches even if the delete throws.
		/// </summary>
		public void DeleteRow(int rowHandle) {
			UnsubscribeDataSourceEvents();
			int sourceIndex; try {
				sourceIndex = ActualDataSource.DeleteRow(rowHandle);
			}
			finally {
				SubscribeDataSourceEvents();
			}
			// int.MinValue from the layer means nothing was deleted, so no notification is raised.
			if(sourceIndex != int.MinValue) {
				CustomNotifyCollectionChangedEventArgs e = new CustomNotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new object[] { rowHandle }, rowHandle);
				OnDataSourceRowCollectionChanged(this, e);
			}
		}
		/// <summary>
		/// Unlike the public DeleteRow, this path raises no notification or DataChanged.
		/// </summary>
		int IGridDataSource.DeleteRow(int rowHandle) {
			return ActualDataSource.DeleteRow(rowHandle);
		}
		public IEditableRowData AddNewRow() {
			return ActualDataSource.CreateNewRow();
		}
		/// <summary>
		/// A null row returns int.MinValue without touching the data source.
		/// </summary>
		public int EndEditNewRow(IEditableRowData rowData) {
			if(rowData == null)
				return int.MinValue;
			return ActualDataSource.AddNewRow(rowData);
		}
		public void RefreshData() {
			ActualDataSource.RefreshData();
		}
		public IList<GridColumn> GenerateColumns() {
			return this.ActualDataSource.GenerateColumns();
		}
		/// <summary>
		/// Linear scan in view order; returns the first matching handle, or int.MinValue when the
		/// predicate is null or nothing matches.
		/// </summary>
		public int FindRow(Predicate<IRowData> predicate) {
			if(predicate == null)
				return int.MinValue;
			IRowData row = null;
			int rowCount = RowCount;
			for(int i = 0; i < rowCount; i++) {
				// The previous row object is passed back as reuseRow so the data source can fill
				// it again.
				row = GetRow(i, row);
				if(predicate(row)) return i;
			}
			return int.MinValue;
		}
		/// <summary>
		/// Converts a handle in the current view to the row's index in the wrapped source;
		/// GetRowHandle goes the other way.
		/// </summary>
		public int GetSourceRowIndex(int rowHandle) {
			return ActualDataSource.GetSourceRowHandle(rowHandle);
		}
		public int GetRowHandle(int sourceRowIndex) {
			return ActualDataSource.GetRowHandle(sourceRowIndex);
		}
		/// <summary>
		/// A matching total summary is used if one exists; otherwise a conditional-format summary
		/// is found or created, so repeated calls reuse the same entry.
		/// </summary>
		public object GetTotalSummaryValue(string fieldName, ConditionalFormatSummaryType summaryType) {
			SummaryType type = ConvertSummaryType(summaryType);
			GridColumnSummary summary = TryGetSummary(TotalSummaries, fieldName, type);
			if(summary != null)
				return summary.SummaryValue;
			summary = TryGetSummary(ConditionalFormatSummaries, fieldName, type);
			if(summary == null) {
				summary = new GridColumnSummary(fieldName) { Type = type };
				ConditionalFormatSummaries.Add(summary);
			}
			return summary.SummaryValue;
		}
		GridColumnSummary TryGetSummary(GridColumnSummaryCollection summaries, string fieldName, SummaryType type) {
			foreach(GridColumnSummary summary in summaries)
				if(summary.Type == type && summary.FieldName == fieldName)
					return summary;
			return null;
		}
		/// <summary>
		/// Any value not listed falls back to SummaryType.Min.
		/// </summary>
		SummaryType ConvertSummaryType(ConditionalFormatSummaryType summaryType) {
			switch(summaryType) {
				case ConditionalFormatSummaryType.Max:
					return SummaryType.Max;
				case ConditionalFormatSummaryType.Min:
					return SummaryType.Min;
				case ConditionalFormatSummaryType.Average:
					return SummaryType.Average;
				case ConditionalFormatSummaryType.SortedList:
					return SummaryType.SortedList;
			}
			return SummaryType.Min;
		}
	}
}
