// Stand-in for the grid's outside library (DevExpress.Data.Filtering.Helpers), written from its callers
// in 001: evaluates the criteria of DevExpress.Data.Filtering against one object (a grid row).
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering.Helpers {
    // Tells the evaluator how to read a named property of the evaluated object.
    public abstract class EvaluatorContextDescriptor {
        public abstract object GetPropertyValue(object source, string propertyName);
    }
    public class ExpressionEvaluator {
        readonly EvaluatorContextDescriptor descriptor;
        readonly CriteriaOperator criteria;
        readonly bool caseSensitive;
        public ExpressionEvaluator(EvaluatorContextDescriptor descriptor, CriteriaOperator criteria, bool caseSensitive) {
            this.descriptor = descriptor;
            this.criteria = criteria;
            this.caseSensitive = caseSensitive;
        }
        // True when the object meets the criteria; an empty criteria fits every object.
        public bool Fit(object theObject) {
            if(ReferenceEquals(criteria, null))
                return true;
            return Evaluate(criteria, theObject) is bool b && b;
        }
        object Evaluate(CriteriaOperator op, object source) {
            switch(op) {
                case null: return null;
                case OperandValue v: return v.Value;
                case OperandProperty p: return descriptor.GetPropertyValue(source, p.PropertyName);
                case GroupOperator g:
                    bool and = g.OperatorType == GroupOperatorType.And;
                    foreach(CriteriaOperator item in g.Operands)
                        if(IsTrue(Evaluate(item, source)) != and)
                            return !and;
                    return and;
                case UnaryOperator u:
                    return EvaluateUnary(u.OperatorType, Evaluate(u.Operand, source));
                case BinaryOperator b:
                    return EvaluateBinary(b.OperatorType, Evaluate(b.LeftOperand, source), Evaluate(b.RightOperand, source));
                case FunctionOperator f:
                    // Every function is evaluated as Contains, the only function type in this
                    // stub, while the library evaluates each of its many functions its own way.
                    object[] args = f.Operands.Select(a => Evaluate(a, source)).ToArray();
                    if(args.Length != 2 || args[0] == null || args[1] == null)
                        return false;
                    // Contains: the first text holds the second.
                    string text = Convert.ToString(args[0], CultureInfo.CurrentCulture), part = Convert.ToString(args[1], CultureInfo.CurrentCulture);
                    return text.IndexOf(part, caseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
            throw new NotSupportedException(op.GetType().Name);
        }
        static bool IsTrue(object value) {
            return value is bool b && b;
        }
        static object EvaluateUnary(UnaryOperatorType type, object value) {
            if(type == UnaryOperatorType.IsNull)
                return value == null || value is DBNull;
            if(value == null)
                return null;
            switch(type) {
                case UnaryOperatorType.Not: return !IsTrue(value);
                case UnaryOperatorType.Minus: return -Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                case UnaryOperatorType.Plus: return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                default: return ~Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
        }
        object EvaluateBinary(BinaryOperatorType type, object left, object right) {
            switch(type) {
                case BinaryOperatorType.Equal: return Compare(left, right) == 0;
                case BinaryOperatorType.NotEqual: return Compare(left, right) != 0;
            }
            if(left == null || right == null)
                return type <= BinaryOperatorType.Like ? (object)false : null;
            switch(type) {
                case BinaryOperatorType.Greater: return Compare(left, right) > 0;
                case BinaryOperatorType.Less: return Compare(left, right) < 0;
                case BinaryOperatorType.LessOrEqual: return Compare(left, right) <= 0;
                case BinaryOperatorType.GreaterOrEqual: return Compare(left, right) >= 0;
                case BinaryOperatorType.Like: return IsLike(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture));
            }
            if(type <= BinaryOperatorType.BitwiseXor) {
                long l = Convert.ToInt64(left, CultureInfo.InvariantCulture), r = Convert.ToInt64(right, CultureInfo.InvariantCulture);
                return type == BinaryOperatorType.BitwiseAnd ? l & r : type == BinaryOperatorType.BitwiseOr ? l | r : l ^ r;
            }
            if(type == BinaryOperatorType.Plus && (left is string || right is string))
                return string.Concat(left, right);
            // Arithmetic here always yields decimal, and bitwise operators yield long, whatever
            // the operand types: 2 + 3 gives 5m, not int 5. The library keeps C#-like numeric
            // types.
            decimal x = Convert.ToDecimal(left, CultureInfo.InvariantCulture), y = Convert.ToDecimal(right, CultureInfo.InvariantCulture);
            switch(type) {
                case BinaryOperatorType.Divide: return x / y;
                case BinaryOperatorType.Modulo: return x % y;
                case BinaryOperatorType.Multiply: return x * y;
                case BinaryOperatorType.Plus: return x + y;
                default: return x - y;
            }
        }
        // Orders two values: numbers by value whatever their types, text by the current culture
        // (ignoring case unless the evaluator is case sensitive), others through IComparable after
        // converting the right value to the left one's type. Null sorts first.
        int Compare(object left, object right) {
            if(left is DBNull) left = null;
            if(right is DBNull) right = null;
            if(left == null || right == null)
                return left == null ? (right == null ? 0 : -1) : 1;
            if(IsNumeric(left) && IsNumeric(right))
                return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
            if(left is string || right is string) {
                string l = Convert.ToString(left, CultureInfo.CurrentCulture), r = Convert.ToString(right, CultureInfo.CurrentCulture);
                return string.Compare(l, r, CultureInfo.CurrentCulture, caseSensitive ? CompareOptions.None : CompareOptions.IgnoreCase);
            }
            if(left.GetType() != right.GetType())
                right = Convert.ChangeType(right, left.GetType(), CultureInfo.InvariantCulture);
            return ((IComparable)left).CompareTo(right);
        }
        static bool IsNumeric(object value) {
            switch(Type.GetTypeCode(value.GetType())) {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !(value is Enum);
            }
            return false;
        }
        // "%" stands for any run of characters and "_" for one character.
        bool IsLike(string text, string pattern) {
            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(text, regex, (caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }
    }
}
