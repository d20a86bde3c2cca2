/*
 * Defines an abstract conditional-formatting rule for the data grid that carries three bindable,
 * serializable settings: a Format, an ApplyToRow flag and an Expression string. Each setting's
 * change callback notifies the base class in its own way: Format through OnFormatChanged,
 * ApplyToRow as a Format-type change, and Expression as an info change. The Expression text is
 * copied into the shared Info object during property sync.
 */
using DevExpress.Mobile.Core.ConditionalFormatting;
using DevExpress.Mobile.Core;
using System.Linq.Expressions;
using DevExpress.Mobile.Core.ConditionalFormatting.Native;
using DevExpress.Utils.Serializing;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid {
    public abstract class ExpressionConditionBase : FormatConditionBase {
        /// <summary>
        /// The property itself is passed to OnFormatChanged along with the old and new values.
        /// </summary>
        public static readonly BindableProperty FormatProperty = BindingUtils.CreateProperty<ExpressionConditionBase, Format>(o => o.Format, null,	(d, o, n) => OnFormatChanged(d, FormatProperty, o, n));
        /// <summary>
        /// A toggle is reported as a Format-type change rather than an info change.
        /// </summary>
        public static readonly BindableProperty ApplyToRowProperty = BindingUtils.CreateProperty<ExpressionConditionBase, bool>(o => o.ApplyToRow, false,
            (d, o, n) => ((ExpressionConditionBase)d).OnChanged(ApplyToRowProperty, o, n, FormatConditionChangeType.Format));
        [XtraSerializableProperty(XtraSerializationVisibility.Content)]
        public Format Format { get { return (Format)GetValue(FormatProperty); } set { SetValue(FormatProperty, value); } }
        [XtraSerializableProperty]
        public bool ApplyToRow { get { return (bool)GetValue(ApplyToRowProperty); } set { SetValue(ApplyToRowProperty, value); } }
        protected internal override BindableProperty FormatPropertyForBinding { get { return FormatProperty; } }

        protected internal override string GetApplyToFieldName() {
            // When ApplyToRow is true, the base field name is replaced by null.
            if(!ApplyToRow)
                return base.GetApplyToFieldName();
            return null;
        }
        /// <summary>
        /// Unlike Format and ApplyToRow, edits here go through OnInfoPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ExpressionProperty = BindingUtils.CreateProperty<ExpressionConditionBase, string>(o => o.Expression, null,
            (d, o, n) => ((FormatConditionBase)d).OnInfoPropertyChanged(ExpressionProperty, o, n));
        [XtraSerializableProperty]
        public string Expression { get { return (string)GetValue(ExpressionProperty); } set { SetValue(ExpressionProperty, value); } }

        protected override void SyncProperty(BindableProperty property) {
            base.SyncProperty(property);
            // Runs after the base sync, and copies Expression into Info only through SyncIfNeeded
            // for ExpressionProperty.
            SyncIfNeeded(property, ExpressionProperty, () => Info.Expression = Expression);
        }
    }
}
