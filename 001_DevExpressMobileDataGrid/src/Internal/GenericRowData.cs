/*
 * Presents one data object as a grid row, reading and writing its properties by field name.
 * Property accessors are looked up by the object's runtime type. A field with no accessor reads as
 * null or default and ignores writes.
 */
namespace DevExpress.Mobile.DataGrid.Internal {
	public class GenericRowData<T> : IEditableRowData {
		readonly PropertyAccessorCache cache = new PropertyAccessorCache();
		T obj;
		int rowHandle;
		public static GenericRowData<T> Create(T obj, int rowHandle, PropertyAccessorCache cache) {
			return new GenericRowData<T>(obj, rowHandle, cache);
		}
		GenericRowData(T obj, int rowHandle, PropertyAccessorCache cache) {
			this.obj = obj;
			this.rowHandle = rowHandle;
		}
		#region IRowData
		public object GetFieldValue(string fieldName) {
			// The object must be non-null, because its runtime type is the key for the accessor
			// lookup.
			PropertyAccessor accessor = cache.GetAccessor(obj.GetType(), fieldName);
			return accessor != null ? accessor.GetValue(obj) : null;
		}
		public TValue GetFieldValueGeneric<TValue>(string fieldName) {
			PropertyAccessor accessor = cache.GetAccessor(obj.GetType(), fieldName);
			return accessor != null ? accessor.GetValueGeneric<TValue>(obj) : default(TValue);
		}
		public void SetFieldValue(string fieldName, object value) {
			PropertyAccessor accessor = cache.GetAccessor(obj.GetType(), fieldName);
			if(accessor != null) {
				accessor.SetValue(obj, value);
			}
		}
		public int RowHandle {
			get { return rowHandle; }
			set { rowHandle = value; }
		}
		public object DataObject {
			get { return obj; }
			// Assigning a value that is not of type T throws InvalidCastException.
			internal set { obj = (T)value; }
		}
		#endregion
	}
}
