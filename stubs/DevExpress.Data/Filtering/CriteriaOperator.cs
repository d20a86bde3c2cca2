// Stand-in for the grid's outside library (DevExpress.Data.Filtering), written from its callers in 001:
// the criteria that the grid's auto-filter and filter panel build, show and evaluate.
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Data.Filtering {
    public enum BinaryOperatorType {
        Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like,
        BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus
    }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum GroupOperatorType { And, Or }
    /// <summary>
    /// Contains is the only function type here, so its value is 0. The library's
    /// FunctionOperatorType lists many more functions and starts with None, so Contains has a
    /// different value there.
    /// </summary>
    public enum FunctionOperatorType { Contains }
    public enum Aggregate { Exists, Count, Max, Min, Avg, Sum, Single }

    public abstract class CriteriaOperator {
        // The invariant text of the criteria, e.g. "[Name] = 'Ali' And [Total] > 5"; CriteriaParser reads it back.
        public override string ToString() {
            return LocalaizableCriteriaToStringProcessorCore.Process(null, this);
        }
    }
    public class OperandValue : CriteriaOperator {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public object Value { get; set; }
    }
    public class OperandProperty : CriteriaOperator {
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
    }
    public class BinaryOperator : CriteriaOperator {
        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type) {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
    }
    public class UnaryOperator : CriteriaOperator {
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) {
            OperatorType = type;
            Operand = operand;
        }
        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }
    }
    public class GroupOperator : CriteriaOperator {
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands) {
            OperatorType = type;
            Operands = operands.ToList();
        }
        public GroupOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get; }
    }
    public class FunctionOperator : CriteriaOperator {
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) {
            OperatorType = type;
            Operands = operands.ToList();
        }
        public FunctionOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get; }
    }
}
