/*
 * Declares the conditional-format model: the plain Format, color-scale, data-bar and icon-set
 * settings, the condition classes a visitor dispatches over, and the Info objects that carry a
 * condition's field for evaluation. Every evaluating member returns a fixed answer: CalcCondition
 * false, CalcColor and GetElement null, CalcDataBarFormatInfo its input, and the engine reports no
 * formatting applied. RowFormatInfoProvider is the one piece that reads real data, fetching a
 * field's value from the grid row at its RowHandle.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mobile.Core.ConditionalFormatting.Native;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
using DevExpress.XtraExport.Helpers;
using DevExpress.XtraExport.Xl;
using Xamarin.Forms;

// The conditional-formatting declarations the grid's files use. The app configures no format
// conditions, so no evaluation engine stands behind them: conditions never apply.
namespace DevExpress.Mobile.Core.ConditionalFormatting {
	public enum TopBottomRule { Top, Bottom, AboveAverage, BelowAverage }
	public class Format {
		public Color Foreground { get; set; }
		public Color Background { get; set; }
		public FontAttributes FontAttributes { get; set; }
		public string FontFamily { get; set; }
		public double FontSize { get; set; }
		public bool FontUnderline { get; set; }
		public bool FontStrikeout { get; set; }
	}
	public class ColorScaleFormat {
		public Color ColorMin { get; set; }
		public Color ColorMax { get; set; }
		public Color? ColorMiddle { get; set; }
		/// <summary>
		/// Returns null for any value, so no color is computed.
		/// </summary>
		public Color? CalcColor(FormatValueProvider provider) { return null; }
	}
	public class DataBarFormat {
		public Thickness BorderThickness { get; set; }
		public Color BorderColor { get; set; }
		public Color BorderColorNegative { get; set; }
		public Color Fill { get; set; }
		public Color Fill2 { get; set; }
		public Color FillNegative { get; set; }
		public Color FillNegative2 { get; set; }
		public double ZeroLineThickness { get; set; }
		public Color ZeroLineColor { get; set; }
		/// <summary>
		/// Returns the info it is given unchanged, so the caller's positions and format stay as
		/// they were.
		/// </summary>
		public DataBarFormatInfo CalcDataBarFormatInfo(FormatValueProvider provider, DataBarFormatInfo info) { return info; }
	}
	public class IconSetElement {
		public double Threshold { get; set; }
		public ImageSource Icon { get; set; }
	}
	public class IconSetFormat {
		/// <summary>
		/// Created once and exposed through Elements, so callers edit this list in place rather
		/// than replacing it.
		/// </summary>
		readonly List<IconSetElement> elements = new List<IconSetElement>();
		public XlCondFmtIconSetType IconSetType { get; set; }
		public IList<IconSetElement> Elements { get { return elements; } }
		/// <summary>
		/// No element matches any value: the result is null.
		/// </summary>
		public IconSetElement GetElement(FormatValueProvider provider) { return null; }
	}
	public interface IFormatConditionVisitor {
		void Visit(FormatCondition condition);
		void Visit(TopBottomRuleFormatCondition condition);
		void Visit(ColorScaleFormatCondition condition);
		void Visit(DataBarFormatCondition condition);
		void Visit(IconSetFormatCondition condition);
	}
}
namespace DevExpress.Mobile.Core.ConditionalFormatting.Native {
	public enum ConditionalFormatSummaryType { Min, Max, Average, SortedList }
	public enum FormatConditionChangeType { Format, Info }
	public class DataBarFormatInfo {
		public double ValuePosition { get; set; }
		public double ZeroPosition { get; set; }
		public DataBarFormat Format { get; set; }
	}
	/// <summary>
	/// Carries one cell value to the evaluating members; RowFormatInfoProvider fills it.
	/// </summary>
	public class FormatValueProvider {
		public object Value { get; set; }
	}
	public class FormatConditionBaseInfo {
		public string Expression { get; set; }
		public string ActualFieldName { get; set; }
		/// <summary>
		/// The base answer is false for any value, and neither Info subclass here overrides it.
		/// </summary>
		public virtual bool CalcCondition(FormatValueProvider provider) { return false; }
	}
	public class FormatConditionInfo : FormatConditionBaseInfo { }
	public class TopBottomRuleFormatConditionInfo : FormatConditionBaseInfo { }
}
namespace DevExpress.Mobile.DataGrid {
	using DevExpress.Mobile.Core.ConditionalFormatting;
	public static class ConditionRule {
		/// <summary>
		/// Lets the grid's code name the expression rule as ConditionRule.Expression.
		/// </summary>
		public const FormatConditions Expression = FormatConditions.Expression;
	}
	/// <summary>
	/// A conditional format of a field; its Info mirrors the bindable properties for evaluation.
	/// </summary>
	public abstract class FormatConditionBase : BindableObject {
		readonly FormatConditionBaseInfo info;
		/// <summary>
		/// Calls the virtual CreateInfo from the base constructor, so an override runs before the
		/// derived class's constructor body and must not rely on that class's fields.
		/// </summary>
		protected FormatConditionBase() { info = CreateInfo(); }
		protected virtual FormatConditionBaseInfo CreateInfo() { return new FormatConditionInfo(); }
		/// <summary>
		/// Plain auto-properties, not bindable: setting them raises no change notification.
		/// </summary>
		public string FieldName { get; set; }
		public string PredefinedFormatName { get; set; }
		public FormatConditionBaseInfo Info { get { return info; } }
		/// <summary>
		/// Shaped as a bindable property's propertyChanged callback; d must be a
		/// FormatConditionBase or the cast throws.
		/// </summary>
		protected static void OnFormatChanged(BindableObject d, BindableProperty property, object oldValue, object newValue) {
			((FormatConditionBase)d).OnChanged(property, oldValue, newValue, FormatConditionChangeType.Format);
		}
		protected internal void OnChanged(BindableProperty property, object oldValue, object newValue, FormatConditionChangeType changeType) {
			// Only the property name is forwarded to PropertyChanged; the old and new values and
			// the change type are not used.
			OnPropertyChanged(property.PropertyName);
		}
		protected internal void OnInfoPropertyChanged(BindableProperty property, object oldValue, object newValue) {
			// Syncs Info first, so listeners notified next see Info already up to date.
			SyncProperty(property);
			OnChanged(property, oldValue, newValue, FormatConditionChangeType.Info);
		}
		protected internal virtual BindableProperty FormatPropertyForBinding { get { return null; } }
		/// <summary>
		/// The base applies the format to its own FieldName.
		/// </summary>
		protected internal virtual string GetApplyToFieldName() { return FieldName; }
		protected virtual void SyncProperty(BindableProperty property) {
			Info.ActualFieldName = FieldName;
		}
		protected void SyncIfNeeded(BindableProperty property, BindableProperty target, Action action) {
			// Runs the action when property is null, meaning sync everything, or when it is
			// exactly target, meaning sync just that property.
			if(property == null || property == target)
				action();
		}
		public abstract void Visit(IFormatConditionVisitor visitor);
	}
	public class FormatCondition : ExpressionConditionBase {
		public FormatConditions ValueRule { get; set; }
		public object Value1 { get; set; }
		public object Value2 { get; set; }
		public override void Visit(IFormatConditionVisitor visitor) { visitor.Visit(this); }
	}
	public class TopBottomRuleFormatCondition : ExpressionConditionBase {
		/// <summary>
		/// Swaps in the top/bottom Info type, which the base constructor picks up through its
		/// CreateInfo call.
		/// </summary>
		protected override FormatConditionBaseInfo CreateInfo() { return new TopBottomRuleFormatConditionInfo(); }
		public TopBottomRule Rule { get; set; }
		public override void Visit(IFormatConditionVisitor visitor) { visitor.Visit(this); }
	}
	public class ColorScaleFormatCondition : FormatConditionBase {
		public ColorScaleFormat Format { get; set; }
		public override void Visit(IFormatConditionVisitor visitor) { visitor.Visit(this); }
	}
	public class DataBarFormatCondition : FormatConditionBase {
		public DataBarFormat Format { get; set; }
		public override void Visit(IFormatConditionVisitor visitor) { visitor.Visit(this); }
	}
	public class IconSetFormatCondition : FormatConditionBase {
		public IconSetFormat Format { get; set; }
		public override void Visit(IFormatConditionVisitor visitor) { visitor.Visit(this); }
	}
	/// <summary>
	/// Applies the grid's format conditions to cells; with no conditions it applies nothing.
	/// </summary>
	public class ConditionalFormattingEngine {
		/// <summary>
		/// Reports that no cell supports font formatting.
		/// </summary>
		public bool SupportsFontConditionalFormatting(CellView cell) { return false; }
		/// <summary>
		/// Reports that nothing was applied, for any cell.
		/// </summary>
		public bool ApplyConditionalFormatting(CellView cell) { return false; }
		public void Reset() { }
	}
	public class RowFormatInfoProvider {
		readonly GridControl control;
		public RowFormatInfoProvider(GridControl control) { this.control = control; }
		public int RowHandle { get; set; }
		public FormatValueProvider GetValueProvider(string fieldName) {
			// Set RowHandle first; a missing row yields a provider whose Value is null rather than
			// an error.
			IRowData row = control.GetRow(RowHandle);
			return new FormatValueProvider { Value = row == null ? null : row.GetFieldValue(fieldName) };
		}
	}
}
