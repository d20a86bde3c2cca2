// Stand-in for the grid's outside library (DevExpress.Data.Filtering.Helpers), written from its callers
// in 001: writes criteria as text with operator names from a names source (the filter panel's
// localized names; the invariant names for CriteriaOperator.ToString).
using System;
using System.Globalization;
using System.Linq;

namespace DevExpress.Data.Filtering.Helpers {
    public interface ILocalaizableCriteriaToStringProcessorOpNamesSource {
        string GetString(BinaryOperatorType opType);
        string GetString(UnaryOperatorType opType);
        string GetString(GroupOperatorType opType);
        string GetString(FunctionOperatorType opType);
        string GetString(Aggregate opType);
        string GetIsNullString();
        string GetIsNotNullString();
        string GetNotLikeString();
        string GetInString();
        string GetBetweenString();
    }
    public static class LocalaizableCriteriaToStringProcessorCore {
        // E.g. "[Name] = 'Ali' And [Date] >= #2018-01-31#"; a null names source gives the invariant
        // text that CriteriaParser reads.
        public static string Process(ILocalaizableCriteriaToStringProcessorOpNamesSource opNamesSource, CriteriaOperator op) {
            // No In or Between operator exists in this stub, so GetInString and GetBetweenString
            // are never called here. The library's processor uses them to write those operators.
            return Write(opNamesSource ?? InvariantNames.Instance, op);
        }
        static string Write(ILocalaizableCriteriaToStringProcessorOpNamesSource names, CriteriaOperator op) {
            switch(op) {
                case null: return string.Empty;
                case OperandProperty p: return "[" + p.PropertyName + "]";
                case OperandValue v: return WriteValue(v.Value);
                case GroupOperator g:
                    return string.Join(" " + names.GetString(g.OperatorType) + " ", g.Operands.Select(o => o is GroupOperator ? "(" + Write(names, o) + ")" : Write(names, o)));
                case FunctionOperator f:
                    return names.GetString(f.OperatorType) + "(" + string.Join(", ", f.Operands.Select(o => Write(names, o))) + ")";
                case BinaryOperator b:
                    return WriteOperand(names, b.LeftOperand) + " " + names.GetString(b.OperatorType) + " " + WriteOperand(names, b.RightOperand);
                case UnaryOperator u:
                    if(u.OperatorType == UnaryOperatorType.IsNull)
                        return WriteOperand(names, u.Operand) + " " + names.GetIsNullString();
                    if(u.OperatorType != UnaryOperatorType.Not)
                        return names.GetString(u.OperatorType) + WriteOperand(names, u.Operand);
                    if(u.Operand is UnaryOperator inner && inner.OperatorType == UnaryOperatorType.IsNull)
                        return WriteOperand(names, inner.Operand) + " " + names.GetIsNotNullString();
                    if(u.Operand is BinaryOperator like && like.OperatorType == BinaryOperatorType.Like)
                        return WriteOperand(names, like.LeftOperand) + " " + names.GetNotLikeString() + " " + WriteOperand(names, like.RightOperand);
                    return names.GetString(u.OperatorType) + " " + WriteOperand(names, u.Operand);
            }
            throw new NotSupportedException(op.GetType().Name);
        }
        static string WriteOperand(ILocalaizableCriteriaToStringProcessorOpNamesSource names, CriteriaOperator op) {
            string text = Write(names, op);
            return op is GroupOperator || op is BinaryOperator || op is UnaryOperator ? "(" + text + ")" : text;
        }
        static string WriteValue(object value) {
            switch(value) {
                case null: return "Null";
                case bool b: return b ? "True" : "False";
                case DateTime d: return "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case Enum e: return "'" + e + "'";
                // Numbers of every type are written bare, with no type suffix, so their type is
                // lost on a round trip. For example, a double 5.0 is written "5" and
                // CriteriaParser reads it back as int 5. The library marks some types with a
                // suffix, such as m for decimal.
                case IFormattable f when Type.GetTypeCode(value.GetType()) >= TypeCode.SByte && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
            }
        }
        class InvariantNames : ILocalaizableCriteriaToStringProcessorOpNamesSource {
            public static readonly InvariantNames Instance = new InvariantNames();
            static readonly string[] binaryNames = { "=", "<>", ">", "<", "<=", ">=", "Like", "&", "|", "^", "/", "%", "*", "+", "-" };
            static readonly string[] unaryNames = { "~", "+", "-", "Not", "IsNull" };
            public string GetString(BinaryOperatorType opType) { return binaryNames[(int)opType]; }
            public string GetString(UnaryOperatorType opType) { return unaryNames[(int)opType]; }
            public string GetString(GroupOperatorType opType) { return opType.ToString(); }
            public string GetString(FunctionOperatorType opType) { return opType.ToString(); }
            public string GetString(Aggregate opType) { return opType.ToString(); }
            public string GetIsNullString() { return "Is Null"; }
            public string GetIsNotNullString() { return "Is Not Null"; }
            public string GetNotLikeString() { return "Not Like"; }
            public string GetInString() { return "In"; }
            public string GetBetweenString() { return "Between"; }
        }
    }
}
