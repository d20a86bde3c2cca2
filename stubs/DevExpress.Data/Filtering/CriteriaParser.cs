// Stand-in for the grid's outside library (DevExpress.Data.Filtering), written from its callers in 001:
// reads back the criteria text that CriteriaOperator.ToString writes ("[Total] > 5 And Not ([Name] Like 'A%')").
// Each "?" in the text is a parameter: an empty OperandValue, returned in order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering {
    public static class CriteriaParser {
        static readonly Regex token = new Regex(@"\s*(\[[^\]]*\]|'(?:[^']|'')*'|#[^#]*#|\d+(?:\.\d+)?|[A-Za-z_]\w*|<>|!=|==|<=|>=|[-=<>&|^/%*+~(),?])");
        static readonly string[] binaryOps = { "=", "<>", ">", "<", "<=", ">=", "Like", "&", "|", "^", "/", "%", "*", "+", "-" };

        /// <summary>
        /// Every parse error here is a FormatException, while the library's parser throws its
        /// CriteriaParserException.
        /// </summary>
        public static CriteriaOperator Parse(string text, out OperandValue[] parameters) {
            var reader = new Reader(text);
            CriteriaOperator result = reader.AtEnd ? null : reader.Or();
            if(!reader.AtEnd)
                throw new FormatException("Unexpected '" + reader.Peek + "' in criteria: " + text);
            parameters = reader.Parameters.ToArray();
            return result;
        }

        class Reader {
            readonly List<string> tokens = new List<string>();
            int position;
            public readonly List<OperandValue> Parameters = new List<OperandValue>();
            public Reader(string text) {
                int index = 0;
                text = text ?? string.Empty;
                while(text.Substring(index).Trim().Length > 0) {
                    Match m = token.Match(text, index);
                    if(!m.Success || m.Index != index)
                        throw new FormatException("Cannot read criteria: " + text);
                    tokens.Add(m.Groups[1].Value);
                    index = m.Index + m.Length;
                }
            }
            public bool AtEnd { get { return position >= tokens.Count; } }
            public string Peek { get { return AtEnd ? string.Empty : tokens[position]; } }
            bool Take(string expected) {
                if(!string.Equals(Peek, expected, StringComparison.OrdinalIgnoreCase))
                    return false;
                position++;
                return true;
            }
            void Expect(string expected) {
                if(!Take(expected))
                    throw new FormatException("Expected '" + expected + "' but found '" + Peek + "'");
            }
            /// <summary>
            /// Only the words And and Or join groups. The library also reads &amp;&amp; and ||, but
            /// this tokenizer splits them into single &amp; or | tokens, so such text ends in a
            /// FormatException here.
            /// </summary>
            public CriteriaOperator Or() { return Group(GroupOperatorType.Or, And); }
            CriteriaOperator And() { return Group(GroupOperatorType.And, Not); }
            CriteriaOperator Group(GroupOperatorType type, Func<CriteriaOperator> next) {
                var operands = new List<CriteriaOperator> { next() };
                while(Take(type.ToString()))
                    operands.Add(next());
                return operands.Count == 1 ? operands[0] : new GroupOperator(type, operands);
            }
            CriteriaOperator Not() {
                return Take("Not") ? new UnaryOperator(UnaryOperatorType.Not, Not()) : Comparison();
            }
            CriteriaOperator Comparison() {
                CriteriaOperator left = Binary(0);
                if(Take("Is")) {
                    bool not = Take("Not");
                    Expect("Null");
                    var isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                    return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : (CriteriaOperator)isNull;
                }
                if(Take("Not")) {
                    Expect("Like");
                    return new UnaryOperator(UnaryOperatorType.Not, new BinaryOperator(left, Binary(0), BinaryOperatorType.Like));
                }
                string op = Peek == "==" ? "=" : Peek == "!=" ? "<>" : Peek;
                // Only the six comparisons and Like are taken here. In and Between, which the
                // library parses into their own operators, are not, so text holding them ends in a
                // FormatException.
                int index = Array.FindIndex(binaryOps, 0, 7, o => string.Equals(o, op, StringComparison.OrdinalIgnoreCase));
                if(index < 0)
                    return left;
                position++;
                return new BinaryOperator(left, Binary(0), (BinaryOperatorType)index);
            }
            // Levels, loosest first: | ^ &, then + -, then * / %.
            static readonly string[][] levels = { new[] { "|", "^", "&" }, new[] { "+", "-" }, new[] { "*", "/", "%" } };
            CriteriaOperator Binary(int level) {
                if(level == levels.Length)
                    return Unary();
                CriteriaOperator left = Binary(level + 1);
                while(Array.IndexOf(levels[level], Peek) >= 0) {
                    var type = (BinaryOperatorType)Array.IndexOf(binaryOps, tokens[position++]);
                    left = new BinaryOperator(left, Binary(level + 1), type);
                }
                return left;
            }
            CriteriaOperator Unary() {
                if(Take("-")) return new UnaryOperator(UnaryOperatorType.Minus, Unary());
                if(Take("+")) return new UnaryOperator(UnaryOperatorType.Plus, Unary());
                if(Take("~")) return new UnaryOperator(UnaryOperatorType.BitwiseNot, Unary());
                return Primary();
            }
            CriteriaOperator Primary() {
                if(AtEnd)
                    throw new FormatException("Unexpected end of criteria");
                string t = tokens[position++];
                if(t == "(") {
                    CriteriaOperator inner = Or();
                    Expect(")");
                    return inner;
                }
                if(t == "?") {
                    var parameter = new OperandValue();
                    Parameters.Add(parameter);
                    return parameter;
                }
                if(t[0] == '[') return new OperandProperty(t.Substring(1, t.Length - 2));
                if(t[0] == '\'') return new OperandValue(t.Substring(1, t.Length - 2).Replace("''", "'"));
                if(t[0] == '#') return new OperandValue(DateTime.Parse(t.Substring(1, t.Length - 2), CultureInfo.InvariantCulture));
                if(char.IsDigit(t[0]))
                    return new OperandValue(t.Contains(".") ? (object)decimal.Parse(t, CultureInfo.InvariantCulture) : long.Parse(t, CultureInfo.InvariantCulture) is long n && n <= int.MaxValue ? (int)n : (object)n);
                if(t.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                if(t.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if(t.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                // Contains is the only function name this parser knows. The library's parser also
                // reads its other functions and aggregates.
                if(Enum.TryParse(t, true, out FunctionOperatorType function) && Take("(")) {
                    var operands = new List<CriteriaOperator>();
                    if(!Take(")")) {
                        do operands.Add(Or()); while(Take(","));
                        Expect(")");
                    }
                    return new FunctionOperator(function, operands.ToArray());
                }
                throw new FormatException("Unexpected '" + t + "' in criteria");
            }
        }
    }
}
