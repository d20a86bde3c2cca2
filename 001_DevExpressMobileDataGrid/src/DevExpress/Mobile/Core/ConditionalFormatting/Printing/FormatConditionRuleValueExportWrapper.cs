/*
 * Presents a grid value format condition to the export layer. The rule, expression and both
 * operands are read from the wrapped condition on each access, while the differential formatting
 * is converted once in the constructor.
 */
using DevExpress.Mobile.DataGrid;
using Xamarin.Forms; 
using DevExpress.XtraExport.Helpers;
using DevExpress.XtraExport.Xl;

namespace DevExpress.Mobile.Core.ConditionalFormatting.Printing {
	public class FormatConditionRuleValueExportWrapper: FormatConditionRuleBase, IFormatConditionRuleValue {
		readonly FormatCondition FormatCondition;
		readonly XlDifferentialFormatting appearance;
		public XlDifferentialFormatting Appearance { get { return appearance; } }
		public FormatConditions Condition { get { return FormatCondition.ValueRule; } }
		public string Expression { get { return FormatCondition.Expression; } }
		public object Value1 { get { return FormatCondition.Value1; } }
		public object Value2 { get { return FormatCondition.Value2; } }
		public FormatConditionRuleValueExportWrapper(FormatCondition formatCondition) {
			FormatCondition = formatCondition;
			// Converts the format as it is at construction, so later changes to the condition's
			// format do not show in Appearance.
			this.appearance = new FormatConverter(FormatCondition.Format).GetXlDifferentialFormatting();
		}
	}
}
