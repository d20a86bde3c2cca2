    /*
     * Extends the two-color scale export wrapper with a midpoint. Its color comes from the
     * condition's middle color. Its value is the numeric average of the actual minimum and
     * maximum, or null when either is missing.
     */
    using Xamarin.Forms; 
    using DevExpress.XtraExport.Helpers;
    using DevExpress.XtraExport.Xl;
namespace DevExpress.Mobile.Core.ConditionalFormatting.Printing { 
    public class FormatConditionRuleColorScale3ExportWrapper: FormatConditionRuleColorScale2ExportWrapper, IFormatConditionRule3ColorScale {
        public FormatConditionRuleColorScale3ExportWrapper(DevExpress.Mobile.DataGrid.ColorScaleFormatCondition formatCondition): base(formatCondition) { }
        public Color MidpointColor { get { return GetColor(FormatCondition.Format.ColorMiddle.Value); } }
        public object MidpointValue {
            get { 
                // Divisor for the average. For example, a minimum of 10 and a maximum of 30 give
                // (10 + 30) / 2 = 20.
                const int k = 2;
                if (ActualMinValue != null && ActualMaxValue != null)
                    return(decimal?)((ActualMinValue + ActualMaxValue) / k);
                return null;
            }
        }
        /// <summary>
        /// The midpoint is exported as a plain number, matching the computed average above.
        /// </summary>
        public XlCondFmtValueObjectType MidpointType { get { return XlCondFmtValueObjectType.Number; } }
    }
}
