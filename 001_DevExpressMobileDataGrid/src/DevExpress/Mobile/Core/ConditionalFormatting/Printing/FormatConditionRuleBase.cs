/*
 * Base for the export rule wrappers: each rule reports itself valid, and both color helpers return
 * their input unchanged.
 */
using Xamarin.Forms; 
using DevExpress.Utils;
using DevExpress.XtraExport.Helpers;

namespace DevExpress.Mobile.Core.ConditionalFormatting.Printing {
	public class FormatConditionRuleBase: IFormatConditionRuleBase {
		public virtual bool IsValid { get { return true; } }
		#region static
		/// <summary>
		/// The isPositiveBrush flag has no effect on the result.
		/// </summary>
		public static Color GetColor(Color brush, bool isPositiveBrush = true) {
			return brush;
		}
		public static Color GetColor(Color color) {
			return color;
		}
		#endregion static
	}
}
