/*
 * Edits a cell as text and converts it to and from the column's value type. The editor's Text is
 * bound two-way with this object as the value converter: Convert formats the source value for
 * display, and ConvertBack turns typed text into the bound property type or, for unbound columns,
 * into the type named by UnboundType.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
namespace DevExpress.Mobile.DataGrid.Internal {
	public class NumberBaseEdit : TextBaseEdit, IValueConverter {
        protected override TextEditor CreateEditor() {
            TextEditor result = CreateTextEditor();
            SetEditorLayoutOptions(result);
            return result;
        }
        bool IsNullabeProperty() {
            return Column.PropertyAccessor.PropertyType.GetTypeInfo().IsGenericType && Column.PropertyAccessor.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
		}
		/// <summary>
		/// Any conversion failure returns null; e.g. "abc" for an int property throws inside
		/// ChangeType and yields null. For an int? property, "" gives null and "12" is converted to
		/// the underlying int, 12. Convert.ChangeType here uses the current culture, not the
		/// binding's.
		/// </summary>
		protected override object ConvertValue(string editorText) {
			try {
				if (Column.PropertyAccessor != null) {
					Type convertType = Column.PropertyAccessor.PropertyType;
					if (IsNullabeProperty()) {
						if (string.IsNullOrEmpty(editorText))
							return null;
						convertType = Nullable.GetUnderlyingType(convertType);
					}
					return Convert.ChangeType(editorText, convertType);
				} else {
					switch(Column.UnboundType) {
						case DevExpress.Data.UnboundColumnType.Object:
							return editorText;
						case DevExpress.Data.UnboundColumnType.Boolean:
							return Convert.ChangeType(editorText, typeof(bool));
						case DevExpress.Data.UnboundColumnType.Integer:
							return Convert.ChangeType(editorText, typeof(int));
						case DevExpress.Data.UnboundColumnType.Decimal:
							return Convert.ChangeType(editorText, typeof(decimal));
						case DevExpress.Data.UnboundColumnType.DateTime:
							return Convert.ChangeType(editorText, typeof(DateTime));
						case DevExpress.Data.UnboundColumnType.Bound:
							return editorText;
						default:
							return editorText;
					}
				}
			} catch {
				return null;
			}
        }
        protected override void CreateEditValueBinding(string bindingPath, object bindingContext) {
        	Editor.SetBinding(Xamarin.Forms.Editor.TextProperty, new Binding(bindingPath, BindingMode.TwoWay, this));
        	Editor.BindingContext = bindingContext;
        }
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // A null source value formats as an empty string.
            return string.Format(culture, "{0}", value);
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Empty text for a bound, non-nullable property returns the boxed int 0 whatever the
            // property type, instead of going through ConvertValue.
            if(((string)value).Length == 0 && Column.PropertyAccessor != null && !IsNullabeProperty())
                return 0;
            else
                return ConvertValue((string)value);
        }
	}
}
