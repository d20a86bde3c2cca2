/*
 * Turns an item list into the grid's rows through stacked layers. GenericListGridDataSource wraps
 * the list and reads properties by reflection through a cache, and InnerGridDataSource exposes it
 * with row handles equal to list indexes. Each MappedGridDataSource (filter, sort, group) holds an
 * index map into the layer below, built on first use from one full read of that layer and dropped
 * whenever its settings, source or rows change. Handles are translated back down the stack through
 * GetSourceRowHandle. SortDescriptor supplies the comparers, and the TransformedRowData subclasses
 * reduce a value to a coarser key such as its day, month, quarter, year, first letter or display
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using DevExpress.Data;

namespace DevExpress.Mobile.DataGrid.Internal {
	public interface IPropertyTypeProvider {
		Type GetPropertyType(string propertyName);
	}
	public interface ICancellableReader {
		void Cancel();
	}
	public interface IReadWriteDataProcessingLocker {
		void BeginCancellableRead(ICancellableReader reader);
		void EndCancellableRead(ICancellableReader reader);
	}
	public interface ISortGroupDataSettings { }
	public interface IFieldValueVisitor {
		object GetFormattedFieldValue(IRowData rowData);
	}
	/// <summary>
	/// Reads and writes one property of a row type by reflection.
	/// </summary>
	public class PropertyAccessor {
		readonly PropertyInfo property;
		PropertyAccessor(PropertyInfo property) { this.property = property; }
		public static PropertyAccessor Create(Type type, string name, IPropertyTypeProvider provider) {
			// A null name or a missing property gives null, and so does an indexer, which has
			// index parameters and cannot be read with a plain GetValue.
			PropertyInfo property = name == null ? null : type.GetRuntimeProperty(name);
			return property == null || property.GetIndexParameters().Length > 0 ? null : new PropertyAccessor(property);
		}
		public Type PropertyType { get { return property.PropertyType; } }
		public bool CanWrite { get { return property.CanWrite; } }
		public object GetValue(object obj) { return property.GetValue(obj); }
		/// <summary>
		/// The cast unboxes, so a value type must match T exactly: an int property read as long
		/// throws InvalidCastException.
		/// </summary>
		public T GetValueGeneric<T>(object obj) { return (T)property.GetValue(obj); }
		public void SetValue(object obj, object value) { property.SetValue(obj, value); }
	}
	public class PropertyAccessorCache {
		readonly Dictionary<Tuple<Type, string>, PropertyAccessor> accessors = new Dictionary<Tuple<Type, string>, PropertyAccessor>();
		public PropertyAccessor GetAccessor(Type type, string name) {
			var key = Tuple.Create(type, name);
			PropertyAccessor accessor;
			// A miss is stored even when the accessor is null, so each type and name pair is
			// looked up by reflection once.
			if(!accessors.TryGetValue(key, out accessor))
				accessors[key] = accessor = PropertyAccessor.Create(type, name, null);
			return accessor;
		}
	}

	/// <summary>
	/// Orders rows by one field; Comparer compares rows, AscendingComparer is the same comparison ascending.
	/// </summary>
	public abstract class SortDescriptor<T> : IComparer<T> {
		IComparer<T> comparer;
		public string FieldName { get; set; }
		public ColumnSortOrder SortOrder { get; set; }
		public ColumnSortMode SortMode { get; set; }
		public IFieldValueVisitor FieldValueVisitor { get; set; }
		/// <summary>
		/// Null until Comparer is first read, because CreateComparer is what sets it.
		/// </summary>
		public object AscendingComparer { get; private set; }
		public IComparer<IRowData> Comparer {
			get {
				// Built on first read and kept, so later changes to FieldName, SortOrder or
				// SortMode do not change the comparer already made.
				if(comparer == null)
					comparer = CreateComparer();
				return (IComparer<IRowData>)comparer;
			}
		}
		protected virtual IComparer<T> CreateComparer() {
			FieldComparer ascending = new FieldComparer(this);
			AscendingComparer = ascending;
			// Descending order reuses the ascending comparer with its arguments swapped.
			IComparer<IRowData> result = SortOrder == ColumnSortOrder.Descending ? (IComparer<IRowData>)new DescendingComparer(ascending) : ascending;
			return (IComparer<T>)result;
		}
		public virtual int Compare(T x, T y) {
			return Comparer.Compare((IRowData)x, (IRowData)y);
		}
		public override bool Equals(object obj) {
			SortDescriptor<T> other = obj as SortDescriptor<T>;
			// Two descriptors are equal when type, field, order and mode match; FieldValueVisitor
			// is not compared, and GetHashCode uses the same fields.
			return other != null && other.GetType() == GetType() && other.FieldName == FieldName && other.SortOrder == SortOrder && other.SortMode == SortMode;
		}
		public override int GetHashCode() {
			// A null FieldName hashes like an empty one.
			return (FieldName ?? string.Empty).GetHashCode() ^ SortOrder.GetHashCode() ^ SortMode.GetHashCode();
		}
		class FieldComparer : IComparer<IRowData>, GridColumn.IColumnComparer {
			readonly SortDescriptor<T> owner;
			public FieldComparer(SortDescriptor<T> owner) { this.owner = owner; }
			public bool UseGenericMethods { get; set; }
			object GetValue(IRowData row) {
				// DisplayText mode compares the formatted value only when a visitor is set;
				// otherwise the raw field value is used.
				if(owner.SortMode == ColumnSortMode.DisplayText && owner.FieldValueVisitor != null)
					return owner.FieldValueVisitor.GetFormattedFieldValue(row);
				return row.GetFieldValue(owner.FieldName);
			}
			public int Compare(IRowData x, IRowData y) {
				object a = GetValue(x), b = GetValue(y);
				// Nulls sort first: null against 5 gives -1 and two nulls give 0.
				if(a == null || b == null)
					return a == null ? (b == null ? 0 : -1) : 1;
				if(a is string && b is string)
					return string.Compare((string)a, (string)b, StringComparison.CurrentCulture);
				// Values of different non-string IConvertible types compare as decimals: int 3
				// against double 2.5 gives 1.
				if(a.GetType() != b.GetType() && a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
					return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
				// Values of the same type fall back to Comparer.Default, which needs them to
				// implement IComparable.
				return System.Collections.Comparer.Default.Compare(a, b);
			}
		}
		class DescendingComparer : IComparer<IRowData> {
			readonly IComparer<IRowData> ascending;
			public DescendingComparer(IComparer<IRowData> ascending) { this.ascending = ascending; }
			public int Compare(IRowData x, IRowData y) { return ascending.Compare(y, x); }
		}
	}
	public class RowDataSortDescriptor : SortDescriptor<IRowData> { }

	public class DateRowData : TransformedRowData {
		/// <summary>
		/// Keeps only the date part, so times on the same day share one key.
		/// </summary>
		protected override object TransformValue(object value) { return value is DateTime ? (object)((DateTime)value).Date : value; }
	}
	public class DateRangeRowData : DateRowData { }
	public class DateMonthRowData : TransformedRowData {
		/// <summary>
		/// Every date in a month maps to the first day of that month.
		/// </summary>
		protected override object TransformValue(object value) { return value is DateTime ? (object)new DateTime(((DateTime)value).Year, ((DateTime)value).Month, 1) : value; }
	}
	public class DateQuarterRowData : TransformedRowData {
		/// <summary>
		/// The month moves to the first month of its quarter: May gives (5 - 1) / 3 * 3 + 1 = 4, so
		/// April 1; November gives October 1.
		/// </summary>
		protected override object TransformValue(object value) { return value is DateTime ? (object)new DateTime(((DateTime)value).Year, (((DateTime)value).Month - 1) / 3 * 3 + 1, 1) : value; }
	}
	public class DateYearRowData : TransformedRowData {
		protected override object TransformValue(object value) { return value is DateTime ? (object)new DateTime(((DateTime)value).Year, 1, 1) : value; }
	}
	public class AlphabeticalRowData : TransformedRowData {
		protected override object TransformValue(object value) {
			string text = value == null ? null : value.ToString();
			// The first character in upper case: "apple" gives "A", the number 42 gives "4", and
			// null or empty text passes through.
			return string.IsNullOrEmpty(text) ? text : text.Substring(0, 1).ToUpper();
		}
	}
	public class DisplayTextRowData : TransformedRowData {
		readonly string displayFormat;
		public DisplayTextRowData(string displayFormat) { this.displayFormat = displayFormat; }
		/// <summary>
		/// Every value is replaced by its text under the stored format.
		/// </summary>
		protected override object TransformValue(object value) { return DisplayTextHelper.Instance.GetDisplayText(displayFormat, value); }
	}

	/// <summary>
	/// Adapts a list of T (ItemsSource) to the grid: rows are read through GenericRowData.
	/// </summary>
	public class GenericListGridDataSource<T> : IGridDataSource {
		readonly IList list;
		readonly PropertyAccessorCache cache = new PropertyAccessorCache();
		public GenericListGridDataSource(IList list) {
			this.list = list;
			INotifyCollectionChanged notify = list as INotifyCollectionChanged;
			if(notify != null)
				notify.CollectionChanged += (s, e) => { if(RowCollectionChanged != null) RowCollectionChanged(this, e); };
		}
		public int RowCount { get { return list.Count; } }
		public IRowData GetRow(int rowHandle, IRowData reuseRow) {
			// A new row object is built on each call; the cast throws when an item is not a T.
			return GenericRowData<T>.Create((T)list[rowHandle], rowHandle, cache);
		}
		public event NotifyCollectionChangedEventHandler RowCollectionChanged;
		/// <summary>
		/// The event never fires: handlers are discarded.
		/// </summary>
		public event NotifyCollectionChangedEventHandler GroupCollectionChanged { add { } remove { } }
		public IEditableRowData CreateNewRow() {
			// The new item is made with T's parameterless constructor, and int.MinValue as its
			// handle stands for a row not yet in the list.
			return GenericRowData<T>.Create(Activator.CreateInstance<T>(), int.MinValue, cache);
		}
		public int AddNewRow(IEditableRowData rowData) {
			// IList.Add returns the new item's index, which the layers above use as its handle.
			return list.Add(rowData.DataObject);
		}
		public int DeleteRow(int rowHandle) {
			list.RemoveAt(rowHandle);
			// Returns the handle it was given.
			return rowHandle;
		}
		public int SelectedRow { get; set; }
		public bool SupportsFiltering { get { return false; } }
		public bool SupportsSorting { get { return false; } }
		public Type ActualDataSourceType { get { return GetType(); } }
		/// <summary>
		/// The source for any list: typed by the list's IList&lt;T&gt; element type, else object.
		/// </summary>
		public static IGridDataSource Create(IEnumerable items) {
			// A non-list sequence is copied once into a List<object>, so later changes to that
			// sequence are not seen, and its element type is object.
			IList list = items as IList ?? items.Cast<object>().ToList();
			Type itemType = typeof(object);
			// The last IList<> interface found sets the element type: a List<Person> gives Person.
			foreach(Type type in list.GetType().GetTypeInfo().ImplementedInterfaces)
				if(type.GetTypeInfo().IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
					itemType = type.GenericTypeArguments[0];
			return (IGridDataSource)Activator.CreateInstance(typeof(GenericListGridDataSource<>).MakeGenericType(itemType), list);
		}
	}
	public class EmptyGridDataSource : GenericListGridDataSource<object> {
		public EmptyGridDataSource() : base(new object[0]) { }
	}

	/// <summary>
	/// The innermost layer: the row source as it is, in its own order.
	/// </summary>
	public class InnerGridDataSource : IInnerGridDataSource {
		int selectedRow;
		public IGridDataSource DataSource { get; set; }
		public int SelectedRow { get { return selectedRow; } set { selectedRow = value; } }
		public void ForceSetSelectedRow(int value) { selectedRow = value; }
		/// <summary>
		/// Without a source there are no rows.
		/// </summary>
		public int RowCount { get { return DataSource == null ? 0 : DataSource.RowCount; } }
		public IRowData GetRow(int rowHandle, IRowData reuseRow) {
			// An out-of-range handle gives null instead of throwing.
			return DataSource == null || rowHandle < 0 || rowHandle >= DataSource.RowCount ? null : DataSource.GetRow(rowHandle, reuseRow);
		}
		public bool IsRowCountReady { get { return true; } }
		public bool IsGetRowReady { get { return true; } }
		public void ResetSelection() { selectedRow = -1; }
		public void NotifyRowReplaced(int rowHandle) { }
		public IEditableRowData CreateNewRow() { return DataSource.CreateNewRow(); }
		public int AddNewRow(IEditableRowData rowData) { return DataSource.AddNewRow(rowData); }
		public int DeleteRow(int rowHandle) { return DataSource.DeleteRow(rowHandle); }
		public void RefreshData() { }
		public IList<GridColumn> GenerateColumns() {
			List<GridColumn> columns = new List<GridColumn>();
			// Columns follow the public properties of the first row's object, so an empty source
			// gives no columns.
			IRowData row = GetRow(0, null);
			if(row == null || row.DataObject == null)
				return columns;
			foreach(PropertyInfo property in row.DataObject.GetType().GetRuntimeProperties()) {
				Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				// Nullable types are unwrapped first, so int? becomes a NumberColumn; char, being
				// primitive, does too; types that match none of these get no column.
				GridColumn column = type == typeof(string) ? new TextColumn() : type == typeof(DateTime) ? new DateColumn()
					: type == typeof(bool) ? new SwitchColumn() : type.GetTypeInfo().IsPrimitive || type == typeof(decimal) ? (GridColumn)new NumberColumn() : null;
				if(column != null) {
					column.FieldName = property.Name;
					columns.Add(column);
				}
			}
			return columns;
		}
		/// <summary>
		/// At the bottom of the stack a handle is the list index.
		/// </summary>
		public int GetSourceRowHandle(int rowHandle) { return rowHandle; }
		public int GetRowHandle(int sourceRowIndex) { return sourceRowIndex; }
	}

	/// <summary>
	/// A layer that shows the rows of the layer below through an index map (built on first use).
	/// </summary>
	public abstract class MappedGridDataSource : IInnerGridDataSource {
		IInnerGridDataSource dataSource;
		List<int> indexMap;
		public IReadWriteDataProcessingLocker Locker { get; set; }
		/// <summary>
		/// A new source drops the map, which is rebuilt against it on next use.
		/// </summary>
		public IInnerGridDataSource DataSource { get { return dataSource; } set { dataSource = value; ResetIndexMap(); } }
		public IList<int> IndexMap { get { return indexMap; } }
		protected List<int> Map {
			get {
				EnsureMap();
				return indexMap;
			}
		}
		protected void EnsureMap() {
			if(indexMap == null)
				indexMap = BuildMap();
		}
		protected abstract List<int> BuildMap();
		public virtual void ResetIndexMap() { indexMap = null; }
		/// <summary>
		/// Reads every row of the layer below, so building a map costs one pass over all its rows.
		/// </summary>
		protected List<IRowData> ReadSourceRows() {
			List<IRowData> rows = new List<IRowData>();
			int count = DataSource == null ? 0 : DataSource.RowCount;
			for(int i = 0; i < count; i++)
				rows.Add(DataSource.GetRow(i, null));
			return rows;
		}
		public int SelectedRow { get; set; }
		public void ForceSetSelectedRow(int value) { SelectedRow = value; }
		public int RowCount { get { return Map.Count; } }
		public IRowData GetRow(int rowHandle, IRowData reuseRow) {
			if(rowHandle < 0 || rowHandle >= Map.Count)
				return null;
			// The row gets this layer's handle, overwriting the one the lower layer gave it.
			IRowData row = DataSource.GetRow(Map[rowHandle], null);
			if(row != null)
				row.RowHandle = rowHandle;
			return row;
		}
		public bool IsRowCountReady { get { return true; } }
		public bool IsGetRowReady { get { return true; } }
		public void ResetSelection() { SelectedRow = -1; }
		/// <summary>
		/// A replaced row may now filter or sort differently, so the whole map is rebuilt on next
		/// use.
		/// </summary>
		public void NotifyRowReplaced(int rowHandle) { ResetIndexMap(); }
		public IEditableRowData CreateNewRow() { return DataSource.CreateNewRow(); }
		/// <summary>
		/// The row is added below and the map rebuilt. The lower layer's index is then looked up
		/// here through GetRowHandle, which gives int.MinValue when the new row is filtered out of
		/// this layer.
		/// </summary>
		public int AddNewRow(IEditableRowData rowData) {
			int index = DataSource.AddNewRow(rowData);
			ResetIndexMap();
			return GetRowHandle(index);
		}
		/// <summary>
		/// An out-of-range handle gives int.MinValue; otherwise the lower layer's result is
		/// returned as it is, not a handle of this layer.
		/// </summary>
		public int DeleteRow(int rowHandle) {
			if(rowHandle < 0 || rowHandle >= Map.Count)
				return int.MinValue;
			int index = DataSource.DeleteRow(Map[rowHandle]);
			ResetIndexMap();
			return index;
		}
		public void RefreshData() { ResetIndexMap(); DataSource.RefreshData(); }
		public IList<GridColumn> GenerateColumns() { return DataSource.GenerateColumns(); }
		public int GetSourceRowHandle(int rowHandle) {
			// Out-of-range handles, group handles included, pass through unchanged; others are
			// mapped and translated by the layer below.
			return rowHandle < 0 || rowHandle >= Map.Count ? rowHandle : DataSource.GetSourceRowHandle(Map[rowHandle]);
		}
		public int GetRowHandle(int sourceRowIndex) {
			// A linear search through the map; int.MinValue when the source row is not shown by
			// this layer.
			for(int i = 0; i < Map.Count; i++)
				if(DataSource.GetSourceRowHandle(Map[i]) == sourceRowIndex)
					return i;
			return int.MinValue;
		}
	}
	public class FilteredGridDataSource : MappedGridDataSource {
		Predicate<IRowData> predicate;
		public Predicate<IRowData> Predicate { get { return predicate; } set { predicate = value; ResetIndexMap(); } }
		/// <summary>
		/// Kept rows stay in source order, and a null Predicate keeps them all.
		/// </summary>
		protected override List<int> BuildMap() {
			List<IRowData> rows = ReadSourceRows();
			List<int> map = new List<int>();
			for(int i = 0; i < rows.Count; i++)
				if(Predicate == null || Predicate(rows[i]))
					map.Add(i);
			return map;
		}
	}
	public class SortedGridDataSource : MappedGridDataSource {
		SortDescriptor<IRowData> comparer;
		public SortDescriptor<IRowData> Comparer { get { return comparer; } set { comparer = value; ResetIndexMap(); } }
		protected override List<int> BuildMap() {
			List<IRowData> rows = ReadSourceRows();
			IEnumerable<int> map = Enumerable.Range(0, rows.Count);
			if(Comparer != null)
				map = map.OrderBy(i => rows[i], Comparer);
			return map.ToList();
		}
	}

	/// <summary>
	/// Rows ordered by group value (then by the sort comparer) and cut into groups; group row i has
	/// the handle ~i, its data rows the handles FirstRowHandle..LastRowHandle.
	/// </summary>
	public class GroupedGridDataSource : MappedGridDataSource {
		class GroupInfo : IGroupInfo {
			public int GroupRowHandle { get; set; }
			public bool IsCollapsed { get; set; }
			public int FirstRowHandle { get; set; }
			public int LastRowHandle { get; set; }
			/// <summary>
			/// The range is inclusive: rows 3 to 7 count 5.
			/// </summary>
			public int RowCount { get { return LastRowHandle - FirstRowHandle + 1; } }
			public object GroupValue { get; set; }
		}
		GroupDescriptor<IRowData> groupBy;
		SortDescriptor<IRowData> comparer;
		List<GroupInfo> groups;
		GridColumnSummaryCollection groupSummaries;
		public GroupDescriptor<IRowData> GroupBy { get { return groupBy; } set { groupBy = value; ResetIndexMap(); } }
		public SortDescriptor<IRowData> Comparer { get { return comparer; } set { comparer = value; ResetIndexMap(); } }
		public bool AreGroupsInitiallyCollapsed { get; set; }
		public event RowAllowEventHandler GroupRowCollapsing;
		public event RowEventHandler GroupRowCollapsed;
		public event RowAllowEventHandler GroupRowExpanding;
		public event RowEventHandler GroupRowExpanded;
		/// <summary>
		/// Groups are dropped together with the map, since BuildMap builds both.
		/// </summary>
		public override void ResetIndexMap() {
			base.ResetIndexMap();
			groups = null;
		}
		protected override List<int> BuildMap() {
			List<IRowData> rows = ReadSourceRows();
			IEnumerable<int> order = Enumerable.Range(0, rows.Count);
			// GroupBy serves as the comparer that orders rows by group, and must be set before the
			// map is built; the sort comparer then orders rows within each group.
			IOrderedEnumerable<int> ordered = order.OrderBy(i => rows[i], GroupBy);
			if(Comparer != null)
				ordered = ordered.ThenBy(i => rows[i], Comparer);
			List<int> map = ordered.ToList();
			groups = new List<GroupInfo>();
			for(int i = 0; i < map.Count; i++) {
				object value = GroupBy.GetGroupValue(rows[map[i]]);
				GroupInfo last = groups.Count == 0 ? null : groups[groups.Count - 1];
				// Groups are runs of consecutive equal values under Equals: values A, A, B give
				// group ~0 (handle -1) over rows 0 to 1 and group ~1 (handle -2) over row 2.
				if(last != null && Equals(last.GroupValue, value))
					last.LastRowHandle = i;
				else
					groups.Add(new GroupInfo { GroupRowHandle = ~groups.Count, FirstRowHandle = i, LastRowHandle = i, GroupValue = value, IsCollapsed = AreGroupsInitiallyCollapsed });
			}
			return map;
		}
		List<GroupInfo> Groups {
			get {
				if(groups == null) {
					// Groups are made only by BuildMap, so the base map is cleared to force a
					// rebuild even when a map already exists.
					base.ResetIndexMap();
					EnsureMap();
				}
				return groups;
			}
		}
		public int GroupCount { get { return Groups.Count; } }
		public IGroupInfo GetGroup(int groupHandle) {
			// ~ turns -1 into 0 and -3 into 2; a non-negative handle gives a negative index and so
			// null.
			int index = ~groupHandle;
			return index >= 0 && index < Groups.Count ? Groups[index] : null;
		}
		public bool IsGroupRow(int rowHandle) { return rowHandle < 0 && GetGroup(rowHandle) != null; }
		/// <summary>
		/// The group of a group row handle, or the group holding a data row handle.
		/// </summary>
		public IGroupInfo GetGroupInfo(int rowHandle) {
			if(rowHandle < 0)
				return GetGroup(rowHandle);
			// A linear search for the group whose row range holds the data row.
			return Groups.FirstOrDefault(g => g.FirstRowHandle <= rowHandle && rowHandle <= g.LastRowHandle);
		}
		public int RevealRowHandle(int rowHandle) {
			IGroupInfo group = GetGroupInfo(rowHandle);
			// A data row inside a collapsed group expands that group, which a GroupRowExpanding
			// handler can still prevent; the handle itself comes back unchanged.
			if(rowHandle >= 0 && group != null && group.IsCollapsed)
				ExpandGroup(group.GroupRowHandle);
			return rowHandle;
		}
		public bool IsGroupRowCollapsed(int rowHandle) {
			IGroupInfo group = GetGroup(rowHandle);
			return group != null && group.IsCollapsed;
		}
		public int GetGroupedRowCount(int rowHandle) {
			IGroupInfo group = GetGroupInfo(rowHandle);
			return group == null ? 0 : group.RowCount;
		}
		public object GetGroupValue(int rowHandle) {
			IGroupInfo group = GetGroupInfo(rowHandle);
			return group == null ? null : group.GroupValue;
		}
		public void CollapseGroup(int rowHandle) { SetCollapsed(rowHandle, true); }
		public void ExpandGroup(int rowHandle) { SetCollapsed(rowHandle, false); }
		void SetCollapsed(int rowHandle, bool collapsed) {
			GroupInfo group = GetGroup(rowHandle) as GroupInfo;
			// Nothing happens when the group is missing or already in the requested state.
			if(group == null || group.IsCollapsed == collapsed)
				return;
			RowAllowEventArgs allow = new RowAllowEventArgs(rowHandle);
			RowAllowEventHandler before = collapsed ? GroupRowCollapsing : GroupRowExpanding;
			// The before-event can stop the change by leaving Allow false; the after-event fires
			// only once the state has changed.
			if(before != null)
				before(this, allow);
			if(!allow.Allow)
				return;
			group.IsCollapsed = collapsed;
			RowEventHandler after = collapsed ? GroupRowCollapsed : GroupRowExpanded;
			if(after != null)
				after(this, new RowEventArgs(rowHandle));
		}
		public void CollapseAllGroups() {
			for(int i = 0; i < GroupCount; i++)
				CollapseGroup(~i);
		}
		public void ExpandAllGroups() {
			for(int i = 0; i < GroupCount; i++)
				ExpandGroup(~i);
		}
		public void OnGroupSummariesChanged(GridColumnSummaryCollection summaries) {
			// The summaries are only stored here; GetGroupSummaryValues computes them when asked.
			groupSummaries = summaries;
		}
		public void ResetGroupSummaries() { }
		/// <summary>
		/// The group summaries of a group, computed over its rows.
		/// </summary>
		public IEnumerable<KeyValuePair<GridColumnSummary, object>> GetGroupSummaryValues(GridDataController controller, int groupHandle) {
			// The iterator runs lazily: nothing is computed until it is enumerated, and then each
			// summary is computed over the group's first to last row handle.
			IGroupInfo group = GetGroup(groupHandle);
			if(group == null || groupSummaries == null)
				yield break;
			foreach(GridColumnSummary summary in groupSummaries)
				yield return new KeyValuePair<GridColumnSummary, object>(summary, summary.Calculate(controller, group.FirstRowHandle, group.LastRowHandle));
		}
	}
}
