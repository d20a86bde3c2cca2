/*
 * Sorts and groups rows by one field after passing its value through a transform chosen by
 * GroupInterval. RowDataGroupDescriptor keeps two TransformedRowData wrappers and points them at
 * the rows being compared or grouped. The comparer or the group lookup then reads through those
 * wrappers. Changing GroupInterval or DisplayFormat rebuilds both wrappers. The wrappers hold the
 * current rows as shared state, so they are only used under lock(this).
 */
using System;
using System.Collections.Generic;
using DevExpress.Data;

namespace DevExpress.Mobile.DataGrid.Internal {
	public abstract class GroupDescriptor<T> : SortDescriptor<T> {
		public abstract object GetGroupValue(IRowData rowData);
	}
	public class RowDataGroupDescriptor : GroupDescriptor<IRowData> {
		ColumnGroupInterval groupInterval;
		TransformedRowData firstRowData;
		TransformedRowData secondRowData;
		public RowDataGroupDescriptor() {
			UpdateRowDatas();
		}
		string displayFormat;
		public string DisplayFormat {
			get { return displayFormat; }
			set {
				if(displayFormat == value) return;
				displayFormat = value;
				UpdateRowDatas();
			}
		}
		public ColumnGroupInterval GroupInterval {
			get { return groupInterval; }
			set {
				if(groupInterval == value) return;
				groupInterval = value;
				UpdateRowDatas();
			}
		}
		public override bool Equals(object obj) {
			if(!base.Equals(obj)) return false;
			RowDataGroupDescriptor descriptor = obj as RowDataGroupDescriptor;
			if(descriptor == null) return false;
			return GroupInterval == descriptor.GroupInterval && DisplayFormat == descriptor.DisplayFormat;
		}
		public override int GetHashCode() {
			// A null DisplayFormat and an empty one both hash to 0, even though Equals tells them
			// apart.
			return base.GetHashCode() ^ GroupInterval.GetHashCode() ^ (string.IsNullOrEmpty(DisplayFormat) ? 0 : DisplayFormat.GetHashCode());
		}
		protected override IComparer<IRowData> CreateComparer() {
			var comparer = base.CreateComparer();
			var descriptor = AscendingComparer as GridColumn.IColumnComparer;
			// Generic comparison is switched on only when CanChangeDataType is false, for example
			// for Value or DateYear.
			if(descriptor != null) descriptor.UseGenericMethods = !CanChangeDataType();
			return comparer;
		}
		void UpdateRowDatas() {
			firstRowData = CreateRowData();
			secondRowData = CreateRowData();
		}
		public bool CanChangeDataType() {
			return
				(GroupInterval == ColumnGroupInterval.Default) ||
				(GroupInterval == ColumnGroupInterval.Alphabetical) ||
				(GroupInterval == ColumnGroupInterval.DisplayText) ||
				(GroupInterval == ColumnGroupInterval.DateRange);
		}
		TransformedRowData CreateRowData() {
			switch(GroupInterval) {
				case (ColumnGroupInterval.Default):
				case (ColumnGroupInterval.Value): return new ValueRowData();
				case (ColumnGroupInterval.Date): return new DateRowData();
				case (ColumnGroupInterval.DateMonth): return new DateMonthRowData();
				case (ColumnGroupInterval.DateQuarter): return new DateQuarterRowData();
				case (ColumnGroupInterval.DateYear): return new DateYearRowData();
				case (ColumnGroupInterval.DateRange): return new DateRangeRowData();
				case (ColumnGroupInterval.Alphabetical): return new AlphabeticalRowData();
				// The format is captured at creation. Changing DisplayFormat rebuilds the
				// wrappers.
				case (ColumnGroupInterval.DisplayText): return new DisplayTextRowData(DisplayFormat);
			}
			// Interval values without a case fall back to passing the value through unchanged.
			return new ValueRowData();
		}
		public override object GetGroupValue(IRowData rowData) {
			// In DisplayText sort mode, a non-null formatted value from FieldValueVisitor becomes
			// the group value. A null one falls through to the transformed field value.
			if(SortMode == ColumnSortMode.DisplayText && FieldValueVisitor != null) {
				object formattedValue = FieldValueVisitor.GetFormattedFieldValue(rowData);
				if(formattedValue != null) return formattedValue;
			}
			lock(this) {
				firstRowData.RowData = rowData;
				return firstRowData.GetGroupValue(firstRowData.GetFieldValue(FieldName));
			}
		}
		public override int Compare(IRowData firstValue, IRowData secondValue) {
			// Both wrappers are repointed inside the lock so that concurrent comparisons cannot
			// mix rows.
			if(Comparer == null) throw new InvalidOperationException();
			lock(this) {
				firstRowData.RowData = firstValue;
				secondRowData.RowData = secondValue;
				return Comparer.Compare(firstRowData, secondRowData);
			}
		}
	}
	/// <summary>
	/// Forwards IRowData calls to the wrapped RowData and applies TransformValue to field values.
	/// RowData must be set before any member is used.
	/// </summary>
	public abstract class TransformedRowData : IRowData {
		protected abstract object TransformValue(object value);
		public IRowData RowData { get; set; }
		#region IRowData
		public int RowHandle {
			get { return RowData.RowHandle; }
			set { RowData.RowHandle = value; }
		}
		public object DataObject { get { return RowData.DataObject; } }
		public object GetFieldValue(string fieldName) {
			object value = RowData.GetFieldValue(fieldName);
			return TransformValue(value);
		}
		public T GetFieldValueGeneric<T>(string fieldName) {
			T value = RowData.GetFieldValueGeneric<T>(fieldName);
			// The transformed value is cast back to T, so a transform that changes the type throws
			// InvalidCastException here.
			return (T)TransformValue(value);
		}
		#endregion
		/// <summary>
		/// By default the group value is the transformed value itself; subclasses can map it
		/// further.
		/// </summary>
		public virtual object GetGroupValue(object transformedValue) {
			return transformedValue;
		}
	}
	public class ValueRowData : TransformedRowData {
		protected override object TransformValue(object value) {
			return value;
		}
	}
}
