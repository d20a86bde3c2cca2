/*
 * Names every text the grid shows and serves each one from a resource set, then a built-in English
 * table, then the id's own name. GetString does not read the table directly: it asks whatever
 * localizer is Active. The static constructor installs the single GridLocalizer instance there
 * only if nothing is active yet. GetLocalizedString first consults the ResourceManager that
 * SetResource stored, treating a missing resource set or a missing key as a miss. It then tries
 * the English dictionary and finally id.ToString(). The resource manager is static, so one
 * SetResource call changes the text for every later lookup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using DevExpress.Utils.Localization;

namespace DevExpress.Mobile.DataGrid.Localization {
	/// <summary>
	/// Member names double as resource keys, because GetLocalizedString looks up id.ToString().
	/// Renaming a member breaks the translations stored under the old name.
	/// </summary>
	public enum GridStringId {
		/// <summary>
		/// MenuCmd_None has empty English text. The other menu commands come in pairs of a short
		/// caption and a Description sentence.
		/// </summary>
		MenuCmd_None, MenuCmd_CloseMenu, MenuCmd_CloseMenuDescription,
		MenuCmd_ColumnSortAscending, MenuCmd_ColumnSortAscendingDescription, MenuCmd_ColumnSortDescending, MenuCmd_ColumnSortDescendingDescription,
		MenuCmd_ColumnSortNone, MenuCmd_ColumnSortNoneDescription,
		MenuCmd_ColumnGroup, MenuCmd_ColumnGroupDescription, MenuCmd_ColumnGroupNone, MenuCmd_ColumnGroupNoneDescription,
		MenuCmd_GroupsExpandAll, MenuCmd_GroupsExpandAllDescription, MenuCmd_GroupsCollapseAll, MenuCmd_GroupsCollapseAllDescription,
		MenuCmd_ShowColumnChooser, MenuCmd_ShowColumnChooserDescription,
		/// <summary>
		/// Group and total summary commands share captions such as "Sum" and differ only in their
		/// descriptions.
		/// </summary>
		MenuCmd_ColumnGroupSummaryNone, MenuCmd_ColumnGroupSummaryNoneDescription, MenuCmd_ColumnGroupSummarySum, MenuCmd_ColumnGroupSummarySumDescription,
		MenuCmd_ColumnGroupSummaryMin, MenuCmd_ColumnGroupSummaryMinDescription, MenuCmd_ColumnGroupSummaryMax, MenuCmd_ColumnGroupSummaryMaxDescription,
		MenuCmd_ColumnGroupSummaryCount, MenuCmd_ColumnGroupSummaryCountDescription, MenuCmd_ColumnGroupSummaryAverage, MenuCmd_ColumnGroupSummaryAverageDescription,
		MenuCmd_ColumnTotalSummaryNone, MenuCmd_ColumnTotalSummaryNoneDescription, MenuCmd_ColumnTotalSummarySum, MenuCmd_ColumnTotalSummarySumDescription,
		MenuCmd_ColumnTotalSummaryMin, MenuCmd_ColumnTotalSummaryMinDescription, MenuCmd_ColumnTotalSummaryMax, MenuCmd_ColumnTotalSummaryMaxDescription,
		MenuCmd_ColumnTotalSummaryCount, MenuCmd_ColumnTotalSummaryCountDescription, MenuCmd_ColumnTotalSummaryAverage, MenuCmd_ColumnTotalSummaryAverageDescription,
		MenuCmd_DataRowEdit, MenuCmd_DataRowEditDescription, MenuCmd_DataRowDelete, MenuCmd_DataRowDeleteDescription,
		/// <summary>
		/// Captions for the dialogs, the editing row's buttons and the new-item row.
		/// </summary>
		Caption_All, ColumnChooserDlg_LabelCaption, DialogForm_ButtonOk, DialogForm_ButtonCancel, EditingRow_ButtonApply, EditingRow_ButtonCancel, NewItemRowCaption,
		/// <summary>
		/// Names of filter criteria parts. In the English table, operators map to symbols, for
		/// example NotEqual to "&lt;&gt;".
		/// </summary>
		FilterExpression_Between, FilterExpression_In, FilterExpression_IsNull, FilterExpression_IsNotNull, FilterExpression_NotLike,
		FilterExpression_Aggregate_Avg, FilterExpression_Aggregate_Count, FilterExpression_Aggregate_Exists, FilterExpression_Aggregate_Max,
		FilterExpression_Aggregate_Min, FilterExpression_Aggregate_Single, FilterExpression_Aggregate_Sum,
		FilterExpression_BinaryOperator_BitwiseAnd, FilterExpression_BinaryOperator_BitwiseOr, FilterExpression_BinaryOperator_BitwiseXor,
		FilterExpression_BinaryOperator_Divide, FilterExpression_BinaryOperator_Equal, FilterExpression_BinaryOperator_Greater,
		FilterExpression_BinaryOperator_GreaterOrEqual, FilterExpression_BinaryOperator_Less, FilterExpression_BinaryOperator_LessOrEqual,
		FilterExpression_BinaryOperator_Like, FilterExpression_BinaryOperator_Minus, FilterExpression_BinaryOperator_Modulo,
		FilterExpression_BinaryOperator_Multiply, FilterExpression_BinaryOperator_NotEqual, FilterExpression_BinaryOperator_Plus,
		FilterExpression_GroupOperator_And, FilterExpression_GroupOperator_Or,
		FilterExpression_UnaryOperator_BitwiseNot, FilterExpression_UnaryOperator_IsNull, FilterExpression_UnaryOperator_Minus,
		FilterExpression_UnaryOperator_Not, FilterExpression_UnaryOperator_Plus,
		FilterExpression_Function_Contains, FilterExpression_Function_StartsWith, FilterExpression_Function_EndsWith
	}
	/// <summary>
	/// The grid's strings: from the resource set by SetResource when it has them, else English; the
	/// active localizer of the grid's strings unless another is made active.
	/// </summary>
	public class GridLocalizer : XtraLocalizer<GridStringId> {
		/// <summary>
		/// Fallback text with an entry for every member of GridStringId, so the id.ToString()
		/// fallback is only reached for values outside the enum. A key listed twice makes this
		/// initializer throw and breaks the type's initialization.
		/// </summary>
		static readonly Dictionary<GridStringId, string> english = new Dictionary<GridStringId, string> {
			{ GridStringId.MenuCmd_None, "" }, { GridStringId.MenuCmd_CloseMenu, "Close" }, { GridStringId.MenuCmd_CloseMenuDescription, "Close the menu" },
			{ GridStringId.MenuCmd_ColumnSortAscending, "Sort Ascending" }, { GridStringId.MenuCmd_ColumnSortAscendingDescription, "Sort the column in ascending order" },
			{ GridStringId.MenuCmd_ColumnSortDescending, "Sort Descending" }, { GridStringId.MenuCmd_ColumnSortDescendingDescription, "Sort the column in descending order" },
			{ GridStringId.MenuCmd_ColumnSortNone, "Clear Sorting" }, { GridStringId.MenuCmd_ColumnSortNoneDescription, "Remove the column's sorting" },
			{ GridStringId.MenuCmd_ColumnGroup, "Group By This Column" }, { GridStringId.MenuCmd_ColumnGroupDescription, "Group rows by the column's values" },
			{ GridStringId.MenuCmd_ColumnGroupNone, "Ungroup" }, { GridStringId.MenuCmd_ColumnGroupNoneDescription, "Remove the grouping" },
			{ GridStringId.MenuCmd_GroupsExpandAll, "Expand All" }, { GridStringId.MenuCmd_GroupsExpandAllDescription, "Expand all group rows" },
			{ GridStringId.MenuCmd_GroupsCollapseAll, "Collapse All" }, { GridStringId.MenuCmd_GroupsCollapseAllDescription, "Collapse all group rows" },
			{ GridStringId.MenuCmd_ShowColumnChooser, "Column Chooser" }, { GridStringId.MenuCmd_ShowColumnChooserDescription, "Show or hide columns" },
			{ GridStringId.MenuCmd_ColumnGroupSummaryNone, "None" }, { GridStringId.MenuCmd_ColumnGroupSummaryNoneDescription, "Remove the group summary" },
			{ GridStringId.MenuCmd_ColumnGroupSummarySum, "Sum" }, { GridStringId.MenuCmd_ColumnGroupSummarySumDescription, "The sum of the group's values" },
			{ GridStringId.MenuCmd_ColumnGroupSummaryMin, "Min" }, { GridStringId.MenuCmd_ColumnGroupSummaryMinDescription, "The smallest of the group's values" },
			{ GridStringId.MenuCmd_ColumnGroupSummaryMax, "Max" }, { GridStringId.MenuCmd_ColumnGroupSummaryMaxDescription, "The largest of the group's values" },
			{ GridStringId.MenuCmd_ColumnGroupSummaryCount, "Count" }, { GridStringId.MenuCmd_ColumnGroupSummaryCountDescription, "The number of the group's rows" },
			{ GridStringId.MenuCmd_ColumnGroupSummaryAverage, "Average" }, { GridStringId.MenuCmd_ColumnGroupSummaryAverageDescription, "The average of the group's values" },
			{ GridStringId.MenuCmd_ColumnTotalSummaryNone, "None" }, { GridStringId.MenuCmd_ColumnTotalSummaryNoneDescription, "Remove the total summary" },
			{ GridStringId.MenuCmd_ColumnTotalSummarySum, "Sum" }, { GridStringId.MenuCmd_ColumnTotalSummarySumDescription, "The sum of the column's values" },
			{ GridStringId.MenuCmd_ColumnTotalSummaryMin, "Min" }, { GridStringId.MenuCmd_ColumnTotalSummaryMinDescription, "The smallest of the column's values" },
			{ GridStringId.MenuCmd_ColumnTotalSummaryMax, "Max" }, { GridStringId.MenuCmd_ColumnTotalSummaryMaxDescription, "The largest of the column's values" },
			{ GridStringId.MenuCmd_ColumnTotalSummaryCount, "Count" }, { GridStringId.MenuCmd_ColumnTotalSummaryCountDescription, "The number of rows" },
			{ GridStringId.MenuCmd_ColumnTotalSummaryAverage, "Average" }, { GridStringId.MenuCmd_ColumnTotalSummaryAverageDescription, "The average of the column's values" },
			{ GridStringId.MenuCmd_DataRowEdit, "Edit" }, { GridStringId.MenuCmd_DataRowEditDescription, "Edit the row" },
			{ GridStringId.MenuCmd_DataRowDelete, "Delete" }, { GridStringId.MenuCmd_DataRowDeleteDescription, "Delete the row" },
			{ GridStringId.Caption_All, "(All)" }, { GridStringId.ColumnChooserDlg_LabelCaption, "Columns" },
			{ GridStringId.DialogForm_ButtonOk, "OK" }, { GridStringId.DialogForm_ButtonCancel, "Cancel" },
			{ GridStringId.EditingRow_ButtonApply, "Apply" }, { GridStringId.EditingRow_ButtonCancel, "Cancel" },
			{ GridStringId.NewItemRowCaption, "Tap here to add a new row" },
			{ GridStringId.FilterExpression_Between, "Between" }, { GridStringId.FilterExpression_In, "In" },
			{ GridStringId.FilterExpression_IsNull, "Is null" }, { GridStringId.FilterExpression_IsNotNull, "Is not null" },
			{ GridStringId.FilterExpression_NotLike, "Not like" },
			{ GridStringId.FilterExpression_Aggregate_Avg, "Avg" }, { GridStringId.FilterExpression_Aggregate_Count, "Count" },
			{ GridStringId.FilterExpression_Aggregate_Exists, "Exists" }, { GridStringId.FilterExpression_Aggregate_Max, "Max" },
			{ GridStringId.FilterExpression_Aggregate_Min, "Min" }, { GridStringId.FilterExpression_Aggregate_Single, "Single" },
			{ GridStringId.FilterExpression_Aggregate_Sum, "Sum" },
			{ GridStringId.FilterExpression_BinaryOperator_BitwiseAnd, "&" }, { GridStringId.FilterExpression_BinaryOperator_BitwiseOr, "|" },
			{ GridStringId.FilterExpression_BinaryOperator_BitwiseXor, "^" }, { GridStringId.FilterExpression_BinaryOperator_Divide, "/" },
			{ GridStringId.FilterExpression_BinaryOperator_Equal, "=" }, { GridStringId.FilterExpression_BinaryOperator_Greater, ">" },
			{ GridStringId.FilterExpression_BinaryOperator_GreaterOrEqual, ">=" }, { GridStringId.FilterExpression_BinaryOperator_Less, "<" },
			{ GridStringId.FilterExpression_BinaryOperator_LessOrEqual, "<=" }, { GridStringId.FilterExpression_BinaryOperator_Like, "Like" },
			{ GridStringId.FilterExpression_BinaryOperator_Minus, "-" }, { GridStringId.FilterExpression_BinaryOperator_Modulo, "%" },
			{ GridStringId.FilterExpression_BinaryOperator_Multiply, "*" }, { GridStringId.FilterExpression_BinaryOperator_NotEqual, "<>" },
			{ GridStringId.FilterExpression_BinaryOperator_Plus, "+" },
			{ GridStringId.FilterExpression_GroupOperator_And, "And" }, { GridStringId.FilterExpression_GroupOperator_Or, "Or" },
			{ GridStringId.FilterExpression_UnaryOperator_BitwiseNot, "~" }, { GridStringId.FilterExpression_UnaryOperator_IsNull, "Is null" },
			{ GridStringId.FilterExpression_UnaryOperator_Minus, "-" }, { GridStringId.FilterExpression_UnaryOperator_Not, "Not" },
			{ GridStringId.FilterExpression_UnaryOperator_Plus, "+" },
			{ GridStringId.FilterExpression_Function_Contains, "Contains" }, { GridStringId.FilterExpression_Function_StartsWith, "Starts with" },
			{ GridStringId.FilterExpression_Function_EndsWith, "Ends with" },
		};
		/// <summary>
		/// Null until SetResource is called, and shared by all instances.
		/// </summary>
		static ResourceManager resource;
		/// <summary>
		/// Static field initializers run before the static constructor body, so this instance
		/// already exists when that body checks Active.
		/// </summary>
		static readonly GridLocalizer instance = new GridLocalizer();
		/// <summary>
		/// Replaces any earlier resource manager and leaves Active as it is.
		/// </summary>
		public static void SetResource(string baseName, Assembly assembly) {
			// The manager is created without loading anything. A wrong base name or assembly shows
			// up only later, as the swallowed MissingManifestResourceException on lookup.
			resource = new ResourceManager(baseName, assembly);
		}
		/// <summary>
		/// Runs once, before the first use of GridLocalizer's static members or its first instance,
		/// so calling GetString is enough to install the default. Reading Active through the base
		/// type alone does not run it.
		/// </summary>
		static GridLocalizer() {
			// Keeps a localizer that was made active before this type was initialized.
			if(Active == null)
				Active = instance;
		}
		public static string GetString(GridStringId id) {
			// Goes through Active, so a custom localizer supplies all strings and this class's
			// resource lookup is bypassed.
			return Active.GetLocalizedString(id);
		}
		public override string GetLocalizedString(GridStringId id) {
			// With no resource manager, the English table is used straight away.
			if(resource != null) {
				// ResourceManager.GetString uses the current UI culture and returns null for an
				// unknown key, which falls through to English. A missing resource set throws
				// MissingManifestResourceException, which is swallowed with the same result.
				try {
					string text = resource.GetString(id.ToString());
					// An empty string from the resources is returned as is; only null falls back.
					if(text != null)
						return text;
				}
				catch(MissingManifestResourceException) { }
			}
			string result;
			// For example, MenuCmd_CloseMenu with no resource gives "Close", and a cast value such
			// as (GridStringId)999 gives "999".
			return english.TryGetValue(id, out result) ? result : id.ToString();
		}
	}
}
