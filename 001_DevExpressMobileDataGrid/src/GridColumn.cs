/*
 * Models the grid's columns, their collections and per-field summaries. GridColumn keeps its
 * settings in plain fields behind Set, which raises PropertyChanged and then AfterPropertyChanged
 * only when a value actually changes; the concrete column kinds differ in text alignment, extra
 * display settings and the visitor overload they call. PickerColumn turns its items source into a
 * value-to-text lookup that is built lazily and dropped when the source changes. GridColumnSummary
 * computes Count, Sum, Average, Min, Max or a sorted list of one field over all rows of its owning
 * data controller, caches it until a setting changes or Reset is called, and the summary
 * collection attaches each added summary to that controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DevExpress.Data;
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
	/// <summary>
	/// A grid column: which field it shows, how (caption, width, pinning, format) and its sort,
	/// group and auto-filter state. Each change raises PropertyChanged and AfterPropertyChanged.
	/// </summary>
	public abstract class GridColumn : BindableObject, ILayoutCalculatorItem {
		public interface IColumnComparer {
			bool UseGenericMethods { get; set; }
		}
		string fieldName, caption, displayFormat;
		/// <summary>
		/// Width starts as NaN rather than 0, and MinWidth at 20.
		/// </summary>
		double width = double.NaN, actualWidth, minWidth = 20;
		bool isVisible = true, isGrouped, isReadOnly, allowAutoFilter = true, allowSort = true;
		ColumnSortOrder sortOrder;
		FixedStyle fixedStyle;
		AutoFilterCondition autoFilterCondition;
		ColumnFilterMode columnFilterMode;
		ColumnGroupInterval groupInterval;
		object autoFilterValue;
		UnboundColumnType unboundType;
		PropertyAccessor propertyAccessor;
		/// <summary>
		/// Compares through object.Equals, so assigning an equal value, e.g. an equal string,
		/// raises no events; CallerMemberName supplies the property name.
		/// </summary>
		protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null) {
			if(Equals(field, value))
				return;
			field = value;
			OnPropertyChanged(name);
		}
		/// <summary>
		/// Every property notification, bindable ones included, also raises AfterPropertyChanged
		/// right after the base PropertyChanged, so its handlers run after ordinary listeners.
		/// </summary>
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			if(AfterPropertyChanged != null)
				AfterPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		public event PropertyChangedEventHandler AfterPropertyChanged;
		public string FieldName { get { return fieldName; } set { Set(ref fieldName, value); } }
		public string Caption { get { return caption; } set { Set(ref caption, value); } }
		/// <summary>
		/// Falls back to FieldName when Caption is null or empty; no notification is raised for
		/// ActualCaption itself.
		/// </summary>
		public string ActualCaption { get { return string.IsNullOrEmpty(Caption) ? FieldName : Caption; } }
		public string DisplayFormat { get { return displayFormat; } set { Set(ref displayFormat, value); } }
		public double Width { get { return width; } set { Set(ref width, value); } }
		public double MinWidth { get { return minWidth; } set { Set(ref minWidth, value); } }
		public double ActualWidth { get { return actualWidth; } set { Set(ref actualWidth, value); } }
		public bool IsVisible { get { return isVisible; } set { Set(ref isVisible, value); } }
		public bool IsGrouped { get { return isGrouped; } set { Set(ref isGrouped, value); } }
		public ColumnGroupInterval GroupInterval { get { return groupInterval; } set { Set(ref groupInterval, value); } }
		public bool IsReadOnly { get { return isReadOnly; } set { Set(ref isReadOnly, value); } }
		/// <summary>
		/// Read-only when marked so, when no accessor is bound, or when the accessor cannot write,
		/// e.g. for a getter-only property.
		/// </summary>
		public bool ActualIsReadOnly { get { return IsReadOnly || PropertyAccessor == null || !PropertyAccessor.CanWrite; } }
		public ColumnSortOrder SortOrder { get { return sortOrder; } set { Set(ref sortOrder, value); } }
		public bool AllowSort { get { return allowSort; } set { Set(ref allowSort, value); } }
		public FixedStyle FixedStyle { get { return fixedStyle; } set { Set(ref fixedStyle, value); } }
		public AutoFilterCondition AutoFilterCondition { get { return autoFilterCondition; } set { Set(ref autoFilterCondition, value); } }
		public ColumnFilterMode ColumnFilterMode { get { return columnFilterMode; } set { Set(ref columnFilterMode, value); } }
		public object AutoFilterValue { get { return autoFilterValue; } set { Set(ref autoFilterValue, value); } }
		public bool AllowAutoFilter { get { return allowAutoFilter; } set { Set(ref allowAutoFilter, value); } }
		public UnboundColumnType UnboundType { get { return unboundType; } set { Set(ref unboundType, value); } }
		/// <summary>
		/// Settable only from inside the assembly.
		/// </summary>
		public PropertyAccessor PropertyAccessor { get { return propertyAccessor; } internal set { Set(ref propertyAccessor, value); } }
		public bool CalculateActualAllowSort(bool gridAllowSort) {
			// Sorting needs both the grid and the column to allow it.
			return gridAllowSort && AllowSort;
		}
		/// <summary>
		/// None and Descending go to Ascending, Ascending to Descending.
		/// </summary>
		public void ChangeSortOrder() {
			SortOrder = SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
		}
		public virtual TextAlignment GetTextContentAlignment() {
			return TextAlignment.Start;
		}
		public LayoutOptions GetControlContentAlignment(bool fill) {
			// Fill wins; otherwise the text alignment maps End to End, Center to Center and
			// anything else to Start.
			if(fill)
				return LayoutOptions.FillAndExpand;
			switch(GetTextContentAlignment()) {
				case TextAlignment.End: return LayoutOptions.End;
				case TextAlignment.Center: return LayoutOptions.Center;
				default: return LayoutOptions.Start;
			}
		}
		public static LayoutOptions GetIconContentAlignment(LayoutOptions alignment) {
			// A filled alignment becomes Start for icons; any other alignment passes through
			// unchanged.
			return alignment.Alignment == LayoutAlignment.Fill ? LayoutOptions.Start : alignment;
		}
		public Type GetPreferredDataType() {
			// object when no accessor is bound yet.
			return PropertyAccessor != null ? PropertyAccessor.PropertyType : typeof(object);
		}
		public abstract void Visit(IGridColumnVisitor visitor);
		public View CreateTotalSummaryLabel() {
			// Expects a binding context with a Text property; the font comes from the current
			// theme's total-summary settings.
			Label label = new Label { VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = GetTextContentAlignment() };
			Theme.ThemeManager.Theme.TotalSummaryCustomizer.Font.ApplyToLabel(label);
			label.SetBinding(Label.TextProperty, "Text");
			return label;
		}
	}
	public class TextColumn : GridColumn {
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	public class NumberColumn : GridColumn {
		/// <summary>
		/// Numbers align to the end.
		/// </summary>
		public override TextAlignment GetTextContentAlignment() { return TextAlignment.End; }
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	public class DateColumn : GridColumn {
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	public class SwitchColumn : GridColumn {
		public string TextOn { get; set; }
		public string TextOff { get; set; }
		public string TextUndefined { get; set; }
		/// <summary>
		/// Switches are centered.
		/// </summary>
		public override TextAlignment GetTextContentAlignment() { return TextAlignment.Center; }
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	public class ImageColumn : GridColumn {
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	public class TemplateColumn : GridColumn {
		public DataTemplate DisplayTemplate { get; set; }
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}
	/// <summary>
	/// A column whose values are shown by the text the items source gives them
	/// (items are value/text pairs: KeyValuePair or DictionaryEntry; any other item is its own text).
	/// </summary>
	public class PickerColumn : GridColumn {
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource", typeof(IEnumerable), typeof(PickerColumn), null,
			propertyChanged: (b, o, n) => ((PickerColumn)b).formattedDisplayTexts = null);
		Dictionary<object, string> formattedDisplayTexts;
		public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
		public Dictionary<object, string> FormattedDisplayTexts {
			get {
				if(formattedDisplayTexts == null) {
					formattedDisplayTexts = new Dictionary<object, string>();
					if(ItemsSource != null)
						foreach(object item in ItemsSource) {
							object key = item, text = item;
							if(item is DictionaryEntry) {
								key = ((DictionaryEntry)item).Key;
								text = ((DictionaryEntry)item).Value;
							}
							else if(item != null && item.GetType().Name.StartsWith("KeyValuePair")) {
								key = item.GetType().GetProperty("Key").GetValue(item);
								text = item.GetType().GetProperty("Value").GetValue(item);
							}
							// Null keys are skipped and a duplicate key keeps its first text; e.g.
							// pairs (1, "a") and (1, "b") map 1 to "a".
							if(key != null && !formattedDisplayTexts.ContainsKey(key))
								formattedDisplayTexts.Add(key, DisplayTextHelper.Instance.GetDisplayText(DisplayFormat, text));
						}
				}
				return formattedDisplayTexts;
			}
		}
		public string GetActualDisplayText(object value) {
			string text;
			// A known value shows its item's text; an unknown value is formatted directly and null
			// gives an empty string.
			if(value != null && FormattedDisplayTexts.TryGetValue(value, out text))
				return text;
			return DisplayTextHelper.Instance.GetDisplayText(DisplayFormat, value);
		}
		public override void Visit(IGridColumnVisitor visitor) { visitor.Visit(this); }
	}

	public class GridColumnCollection : ObservableCollection<GridColumn> {
		public GridColumn this[string fieldName] {
			get {
				// Linear search by exact, case-sensitive match; the first matching column wins and
				// no match gives null.
				foreach(GridColumn column in this)
					if(column.FieldName == fieldName)
						return column;
				return null;
			}
		}
	}

	/// <summary>
	/// A summary of one field over the grid's rows; its value is computed on first read after a reset.
	/// </summary>
	public class GridColumnSummary : INotifyPropertyChanged {
		string fieldName, displayFormat;
		SummaryType type;
		bool ignoreNullValues;
		object summaryValue;
		/// <summary>
		/// False means summaryValue is stale and is recalculated on the next read.
		/// </summary>
		bool calculated;
		public GridColumnSummary() { }
		public GridColumnSummary(string fieldName) { this.fieldName = fieldName; }
		internal GridDataController Owner { get; set; }
		/// <summary>
		/// Every setter resets the cached value, even when the new value equals the old one.
		/// </summary>
		public string FieldName { get { return fieldName; } set { fieldName = value; Changed("FieldName"); } }
		public SummaryType Type { get { return type; } set { type = value; Changed("Type"); } }
		public string DisplayFormat { get { return displayFormat; } set { displayFormat = value; Changed("DisplayFormat"); } }
		public bool IgnoreNullValues { get { return ignoreNullValues; } set { ignoreNullValues = value; Changed("IgnoreNullValues"); } }
		public object SummaryValue {
			get {
				// Computed over rows 0 to RowCount - 1 of the owner; without an owner the stored
				// value, null at first, is returned.
				if(!calculated && Owner != null) {
					summaryValue = Calculate(Owner, 0, Owner.RowCount - 1);
					calculated = true;
				}
				return summaryValue;
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		void Changed(string name) {
			Reset();
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		internal void Reset() {
			// Marks the value stale and notifies SummaryValue listeners, whose next read
			// recalculates.
			calculated = false;
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs("SummaryValue"));
		}
		/// <summary>
		/// The summary over rows first..last of the data controller (nulls are skipped when IgnoreNullValues,
		/// else they count and add nothing).
		/// </summary>
		internal object Calculate(GridDataController controller, int first, int last) {
			List<object> values = new List<object>();
			int rows = 0;
			// Both bounds are inclusive; rows the controller returns as null are not counted at
			// all.
			for(int i = first; i <= last; i++) {
				IRowData row = controller.GetRow(i, null);
				if(row == null)
					continue;
				rows++;
				object value = row.GetFieldValue(FieldName);
				if(value != null)
					values.Add(value);
			}
			// Example: 5 rows with values 10, 20, 30 and two nulls give count 3 when
			// IgnoreNullValues, else 5; Sum is 60 and Average 20 or 12.
			int count = IgnoreNullValues ? values.Count : rows;
			switch(Type) {
				case SummaryType.Count:
					return count;
				case SummaryType.Sum:
				case SummaryType.Average:
					decimal sum = 0;
					foreach(object value in values)
						sum += Convert.ToDecimal(value);
					if(Type == SummaryType.Sum)
						return sum;
					// Average is null when the count is zero.
					return count == 0 ? (object)null : sum / count;
				case SummaryType.Min:
				case SummaryType.Max:
				case SummaryType.SortedList:
					// Sorts through each value's IComparable, so the values must be comparable
					// with one another.
					values.Sort(Comparer<object>.Default);
					if(Type == SummaryType.SortedList)
						return values;
					if(values.Count == 0)
						return null;
					return Type == SummaryType.Min ? values[0] : values[values.Count - 1];
			}
			return null;
		}
	}
	public class GridColumnSummaryCollection : ObservableCollection<GridColumnSummary> {
		readonly GridDataController owner;
		public GridColumnSummaryCollection(object owner) {
			// Any owner that is not a GridDataController leaves summaries without an owner, so
			// their values are never computed.
			this.owner = owner as GridDataController;
		}
		protected override void InsertItem(int index, GridColumnSummary item) {
			// Adding or replacing attaches the item to this collection's controller; a removed
			// item keeps its owner.
			item.Owner = owner;
			base.InsertItem(index, item);
		}
		protected override void SetItem(int index, GridColumnSummary item) {
			item.Owner = owner;
			base.SetItem(index, item);
		}
		public void Reset() {
			foreach(GridColumnSummary summary in this)
				summary.Reset();
		}
		public void ResetSortedIndicesSummaries() {
			// Only SortedList summaries are reset here.
			foreach(GridColumnSummary summary in this)
				if(summary.Type == SummaryType.SortedList)
					summary.Reset();
		}
	}
}
