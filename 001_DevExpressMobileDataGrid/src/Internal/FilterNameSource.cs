/*
 * Supplies the localized words that the criteria-to-string processor uses when it renders a filter
 * expression. Each operator kind maps to a GridStringId through a switch, and that entry is looked
 * up in the localizer passed to the constructor. Operators without an entry fall back to their
 * enum name. Function operators are resolved by building a GridStringId name rather than through a
 * switch. The result for each function operator, found or not, is cached in a dictionary guarded
 * by a lock.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Utils.Localization;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class FilterNameSource : DevExpress.Data.Filtering.Helpers.ILocalaizableCriteriaToStringProcessorOpNamesSource {
        /// <summary>
        /// Used for every lookup; the constructor stores it as given.
        /// </summary>
        XtraLocalizer<GridStringId> localizer;
        /// <summary>
        /// Created on the first function lookup. A null value records that no matching GridStringId
        /// exists, so the failed parse is not repeated for that operator.
        /// </summary>
        Dictionary<DevExpress.Data.Filtering.FunctionOperatorType, GridStringId?> localizerMap;
        public FilterNameSource(XtraLocalizer<GridStringId> localizer) {
            this.localizer = localizer;
        }
        /// <summary>
        /// Each keyword getter returns one fixed localized entry, whatever the expression being
        /// rendered.
        /// </summary>
        public string GetBetweenString() {
            return localizer.GetLocalizedString(GridStringId.FilterExpression_Between);
        }
        public string GetInString() {
            return localizer.GetLocalizedString(GridStringId.FilterExpression_In);
        }
        public string GetIsNotNullString() {
            return localizer.GetLocalizedString(GridStringId.FilterExpression_IsNotNull);
        }
        public string GetIsNullString() {
            return localizer.GetLocalizedString(GridStringId.FilterExpression_IsNull);
        }
        public string GetNotLikeString() {
            return localizer.GetLocalizedString(GridStringId.FilterExpression_NotLike);
        }
        /// <summary>
        /// Covers seven aggregate kinds; any other value is rendered with its enum name.
        /// </summary>
        public string GetString(DevExpress.Data.Filtering.Aggregate opType) {
            switch(opType) {
                case DevExpress.Data.Filtering.Aggregate.Avg:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Avg);
                case DevExpress.Data.Filtering.Aggregate.Count:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Count);
                case DevExpress.Data.Filtering.Aggregate.Exists:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Exists);
                case DevExpress.Data.Filtering.Aggregate.Max:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Max);
                case DevExpress.Data.Filtering.Aggregate.Min:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Min);
                case DevExpress.Data.Filtering.Aggregate.Single:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Single);
                case DevExpress.Data.Filtering.Aggregate.Sum:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_Aggregate_Sum);
                default:
                    return opType.ToString();
            }
        }
        public string GetString(DevExpress.Data.Filtering.FunctionOperatorType opType) {
            GridStringId? resId;
            // The lock covers both the lazy creation of the map and the check-then-add, so two
            // threads cannot both add the same key. The localizer call after it runs outside the
            // lock.
            lock(this) {
                if(this.localizerMap == null)
                    this.localizerMap = new Dictionary<DevExpress.Data.Filtering.FunctionOperatorType, GridStringId?>();
                if(!this.localizerMap.TryGetValue(opType, out resId)) {
                    // For example, FunctionOperatorType.Upper gives
                    // "FilterExpression_Function_Upper". Enum.Parse matches that text
                    // case-sensitively against the GridStringId names, and the exception it throws
                    // when nothing matches is turned into a cached null.
                    string name = "FilterExpression_Function_" + opType.ToString();
                    try {
                        resId = (GridStringId)Enum.Parse(typeof(GridStringId), name);
                    }
                    catch {
                        resId = null;
                    }
                    this.localizerMap.Add(opType, resId);
                }
            }
            // With no matching entry, the plain enum name is shown, e.g. "Upper".
            if(!resId.HasValue)
                return opType.ToString();
            return localizer.GetLocalizedString(resId.Value);
        }
        /// <summary>
        /// Maps the fifteen listed binary operators; any other value falls back to its enum name.
        /// </summary>
        public string GetString(DevExpress.Data.Filtering.BinaryOperatorType opType) {
            switch(opType) {
                case DevExpress.Data.Filtering.BinaryOperatorType.BitwiseAnd:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_BitwiseAnd);
                case DevExpress.Data.Filtering.BinaryOperatorType.BitwiseOr:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_BitwiseOr);
                case DevExpress.Data.Filtering.BinaryOperatorType.BitwiseXor:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_BitwiseXor);
                case DevExpress.Data.Filtering.BinaryOperatorType.Divide:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Divide);
                case DevExpress.Data.Filtering.BinaryOperatorType.Equal:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Equal);
                case DevExpress.Data.Filtering.BinaryOperatorType.Greater:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Greater);
                case DevExpress.Data.Filtering.BinaryOperatorType.GreaterOrEqual:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_GreaterOrEqual);
                case DevExpress.Data.Filtering.BinaryOperatorType.Less:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Less);
                case DevExpress.Data.Filtering.BinaryOperatorType.LessOrEqual:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_LessOrEqual);
                case DevExpress.Data.Filtering.BinaryOperatorType.Like:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Like);
                case DevExpress.Data.Filtering.BinaryOperatorType.Minus:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Minus);
                case DevExpress.Data.Filtering.BinaryOperatorType.Modulo:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Modulo);
                case DevExpress.Data.Filtering.BinaryOperatorType.Multiply:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Multiply);
                case DevExpress.Data.Filtering.BinaryOperatorType.NotEqual:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_NotEqual);
                case DevExpress.Data.Filtering.BinaryOperatorType.Plus:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_BinaryOperator_Plus);
                default:
                    return opType.ToString();
            }
        }
        /// <summary>
        /// Maps five unary operators; any other value falls back to its enum name.
        /// </summary>
        public string GetString(DevExpress.Data.Filtering.UnaryOperatorType opType) {
            switch(opType) {
                case DevExpress.Data.Filtering.UnaryOperatorType.BitwiseNot:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_UnaryOperator_BitwiseNot);
                case DevExpress.Data.Filtering.UnaryOperatorType.IsNull:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_UnaryOperator_IsNull);
                case DevExpress.Data.Filtering.UnaryOperatorType.Minus:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_UnaryOperator_Minus);
                case DevExpress.Data.Filtering.UnaryOperatorType.Not:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_UnaryOperator_Not);
                case DevExpress.Data.Filtering.UnaryOperatorType.Plus:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_UnaryOperator_Plus);
                default:
                    return opType.ToString();
            }
        }
        /// <summary>
        /// Only And and Or are localized; any other group type is shown by its enum name.
        /// </summary>
        public string GetString(DevExpress.Data.Filtering.GroupOperatorType opType) {
            switch(opType) {
                case DevExpress.Data.Filtering.GroupOperatorType.And:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_GroupOperator_And);
                case DevExpress.Data.Filtering.GroupOperatorType.Or:
                    return localizer.GetLocalizedString(GridStringId.FilterExpression_GroupOperator_Or);
                default:
                    return opType.ToString();
            }
        }
    }
}
