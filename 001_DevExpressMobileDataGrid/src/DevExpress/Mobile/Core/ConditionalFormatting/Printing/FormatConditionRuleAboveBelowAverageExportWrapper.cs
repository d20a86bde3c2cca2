/*
 * Turns a grid top/bottom rule format condition into the average condition and differential
 * formatting that export uses. The constructor picks Above or Below from the rule and converts the
 * condition's format through FormatConverter. Both results are fixed at construction.
 */
using DevExpress.Mobile.Core.ConditionalFormatting;
using DevExpress.Mobile.DataGrid;
using Xamarin.Forms; 
using DevExpress.XtraExport.Helpers;
using DevExpress.XtraExport.Xl;

namespace DevExpress.Mobile.Core.ConditionalFormatting.Printing {
	public class FormatConditionRuleAboveBelowAverageExportWrapper : FormatConditionRuleBase, IFormatConditionRuleAboveBelowAverage {
		readonly XlCondFmtAverageCondition condition;
		readonly XlDifferentialFormatting formatting;
		public XlCondFmtAverageCondition Condition { get { return condition; } }
		public XlDifferentialFormatting Formatting { get { return formatting; } }
		public FormatConditionRuleAboveBelowAverageExportWrapper(TopBottomRuleFormatCondition formatCondition) {
			// Only AboveAverage and BelowAverage set the condition; any other rule leaves it at
			// the enum's default value.
			switch (formatCondition.Rule) {
				case TopBottomRule.AboveAverage:
					condition = XlCondFmtAverageCondition.Above;
					break;
				case TopBottomRule.BelowAverage:
					condition = XlCondFmtAverageCondition.Below;
					break;
			}
			formatting = new FormatConverter(formatCondition.Format).GetXlDifferentialFormatting();
		}
	}
}
