// Stand-in for the grid's outside library (DevExpress.Utils.Serializing), written from its callers in 001.
using System;

namespace DevExpress.Utils.Serializing {
    public enum XtraSerializationVisibility { Visible, Content }
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute {
        public XtraSerializablePropertyAttribute() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializablePropertyAttribute(XtraSerializationVisibility visibility) {
            Visibility = visibility;
        }
        public XtraSerializationVisibility Visibility { get; }
    }
}
