/*
 * Decides whether conditional-format rules match a grid cell, whether a rule's format touches font
 * settings, and applies a rule's visual effect to a cell, through three visitors over the same
 * condition types. Each visitor has one entry method that locks the instance, stores per-call
 * state such as the cell and the result in fields, and then calls condition.Visit(this), which
 * runs the matching Visit overload. That overload reads and writes those fields. The matching
 * visitor caches one expression evaluator per expression condition until Reset. The applicator
 * loads icon images from embedded resources and keeps their bytes in a static dictionary that
 * every applicator shares.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Mobile.Core.ConditionalFormatting;
using DevExpress.Mobile.Core.ConditionalFormatting.Native;
using DevExpress.Utils;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    /// <summary>
    /// Only FormatCondition and TopBottomRuleFormatCondition can report a mismatch here; color
    /// scale, data bar and icon set conditions always count as matching, because their effect
    /// depends on the value and is worked out when applied.
    /// </summary>
    public class ConditionalFormatConditionCalculator : IFormatConditionVisitor {
        readonly GridControl control;
        readonly RowFormatInfoProvider formatInfoProvider;
        /// <summary>
        /// Keyed by the condition object itself and built on first use, so an evaluator stays in
        /// use for that object until Reset clears the cache.
        /// </summary>
        readonly Dictionary<FormatConditionBase, ExpressionEvaluator> cachedExpressions = new Dictionary<FormatConditionBase, ExpressionEvaluator>();

        bool result;
        CellView cell;
        /// <summary>
        /// Passed back into GetRow as the previous row object on each expression evaluation, and
        /// then replaced by what GetRow returns.
        /// </summary>
        IRowData rowData;

        public ConditionalFormatConditionCalculator(GridControl control) {
            this.control = control;
            this.formatInfoProvider = new RowFormatInfoProvider(control);
        }

        /// <summary>
        /// Drops every cached evaluator, so the next expression evaluation parses each expression
        /// again.
        /// </summary>
        public void Reset() {
            cachedExpressions.Clear();
        }
        /// <summary>
        /// The lock is needed because cell, result and the provider's RowHandle are instance fields
        /// that each call overwrites. result starts false, so an overload that never sets it yields
        /// no match. RowHandle must be set before Visit so that value providers read this cell's
        /// row.
        /// </summary>
        public bool Calculate(FormatConditionBase condition, CellView cell) {
            lock (this) {
                this.cell = cell;
                this.result = false;
                this.formatInfoProvider.RowHandle = cell.CellData.Index.RowHandle;
                condition.Visit(this);
                return result;
            }
        }
        ExpressionEvaluator GetExpressionEvaluator(FormatCondition condition) {
            ExpressionEvaluator evaluator;
            if (!cachedExpressions.TryGetValue(condition, out evaluator)) {
                evaluator = CreateExpressionEvaluator(condition);
                cachedExpressions.Add(condition, evaluator);
            }
            return evaluator;
        }
        /// <summary>
        /// The evaluator resolves names in the parsed criteria through a descriptor built over the
        /// grid's columns and the grid itself.
        /// </summary>
        ExpressionEvaluator CreateExpressionEvaluator(FormatCondition condition) {
            OperandValue[] parameters;
            CriteriaOperator criteria = CriteriaParser.Parse(condition.Expression, out parameters);
            return new ExpressionEvaluator(new CustomEvaluatorContextDescriptor(control.Columns, control), criteria, false);
        }

        #region IFormatConditionVisitor Members
        /// <summary>
        /// Expression rules are tested against the whole row object. Other rules compare one
        /// field's value through the condition info. That field is ActualFieldName when set, or
        /// else the cell's own column: a rule with an empty ActualFieldName on a "Price" cell tests
        /// Price.
        /// </summary>
        public void Visit(FormatCondition condition) {
            if (condition.ValueRule == ConditionRule.Expression) {
                ExpressionEvaluator evaluator = GetExpressionEvaluator(condition);
                this.rowData = control.DataController.GetRow(cell.CellData.Index.RowHandle, rowData);
                result = evaluator.Fit(rowData);
                return;
            }
            FormatConditionInfo info = (FormatConditionInfo)condition.Info;
            CellIndex index = cell.CellData.Index;
            string fieldName = string.IsNullOrEmpty(info.ActualFieldName) ? index.FieldName : info.ActualFieldName;
            FormatValueProvider provider = formatInfoProvider.GetValueProvider(fieldName);
            this.result = info.CalcCondition(provider);
        }
        /// <summary>
        /// Uses the same field fallback as the non-expression path of FormatCondition.
        /// </summary>
        public void Visit(TopBottomRuleFormatCondition condition) {
            TopBottomRuleFormatConditionInfo info = (TopBottomRuleFormatConditionInfo)condition.Info;
            CellIndex index = cell.CellData.Index;
            string fieldName = string.IsNullOrEmpty(info.ActualFieldName) ? index.FieldName : info.ActualFieldName;
            FormatValueProvider provider = formatInfoProvider.GetValueProvider(fieldName);
            this.result = info.CalcCondition(provider);
        }
        public void Visit(ColorScaleFormatCondition condition) {
            result = true;
        }
        public void Visit(DataBarFormatCondition condition) {
            result = true;
        }
        public void Visit(IconSetFormatCondition condition) {
            result = true;
        }
        #endregion
    }
    /// <summary>
    /// Works out whether a condition's format sets any font property. Only FormatCondition and
    /// TopBottomRuleFormatCondition can give true; the other overloads leave result false.
    /// </summary>
    public class ConditionalFormatFontAttributesUsageCalculator : IFormatConditionVisitor {
        bool result;

        public bool Calculate(FormatConditionBase condition) {
            lock (this) {
                result = false;
                condition.Visit(this);
                return result;
            }
        }
        #region IFormatConditionVisitor Members
        /// <summary>
        /// An explicit Format takes precedence over the predefined one named by
        /// PredefinedFormatName. If neither is found, result stays false.
        /// </summary>
        public void Visit(FormatCondition condition) {
            Format format = condition.Format;
            if (format == null)
                format = PredefinedStandardFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            result = UsesFontAttributes(format);
        }
        public void Visit(TopBottomRuleFormatCondition condition) {
            Format format = condition.Format;
            if (format == null)
                format = PredefinedStandardFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            result = UsesFontAttributes(format);
        }
        public void Visit(ColorScaleFormatCondition condition) {
        }
        public void Visit(DataBarFormatCondition condition) {
        }
        public void Visit(IconSetFormatCondition condition) {
        }

        /// <summary>
        /// A FontSize of 0 or 1 counts as unset, which matches ApplyConditionalFormatToCell copying
        /// the size only when it is above 1. For example, FontSize 12 alone gives true.
        /// </summary>
        bool UsesFontAttributes(Format format) {
            return !string.IsNullOrEmpty(format.FontFamily) ||
                format.FontAttributes != FontAttributes.None ||
                format.FontSize > 1 ||
                format.FontUnderline ||
                format.FontStrikeout;
        }
        #endregion
    }
    /// <summary>
    /// Applies a condition's appearance to the cell passed to Apply without testing whether the
    /// condition matches. Colors, data bars and icons are computed from the cell's own field value.
    /// </summary>
    public class ConditionalFormatApplicator : IFormatConditionVisitor {
        readonly GridControl control;
        readonly RowFormatInfoProvider formatInfoProvider;
        CellView cell;

        public ConditionalFormatApplicator(GridControl control) {
            this.control = control;
            this.formatInfoProvider = new RowFormatInfoProvider(control);
        }
        /// <summary>
        /// Locked for the same reason as Calculate: cell and the provider's RowHandle are shared
        /// fields and must be set before Visit runs.
        /// </summary>
        public void Apply(FormatConditionBase condition, CellView cell) {
            lock (this) {
                this.cell = cell;
                this.formatInfoProvider.RowHandle = cell.CellData.Index.RowHandle;
                condition.Visit(this);
            }
        }

        #region IFormatConditionVisitor Members
        public void Visit(FormatCondition condition) {
            Format format = condition.Format;
            if (format == null) 
                format = PredefinedStandardFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            ApplyConditionalFormatToCell(cell, format);
        }
        public void Visit(TopBottomRuleFormatCondition condition) {
            Format format = condition.Format;
            if (format == null)
                format = PredefinedStandardFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            ApplyConditionalFormatToCell(cell, format);
        }
        /// <summary>
        /// Reads the cell's own field, not ActualFieldName. The background changes only when
        /// CalcColor returns a color.
        /// </summary>
        public void Visit(ColorScaleFormatCondition condition) {
            CellIndex index = cell.CellData.Index;
            ColorScaleFormat format = condition.Format;
            if (format == null)
                format = PredefinedColorScaleFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            FormatValueProvider provider = formatInfoProvider.GetValueProvider(index.FieldName);
            Color? color = format.CalcColor(provider);
            if (color != null)
                cell.BackgroundColor = color.Value;
        }
        /// <summary>
        /// The bar is hosted in the cell's conditional-formatting layer. If no control comes back,
        /// nothing is applied. The bar's background is taken from the current theme's cell
        /// background.
        /// </summary>
        public void Visit(DataBarFormatCondition condition) {
            DataBarFormat format = condition.Format;
            if (format == null) 
                format = PredefinedDataBarFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            DataBarControl control = cell.AddToConditionalFormattingLayer<DataBarControl>();
            if (control == null)
                return;
            CellIndex index = cell.CellData.Index;
            DataBarFormatInfo info = new DataBarFormatInfo();
            FormatValueProvider provider = formatInfoProvider.GetValueProvider(index.FieldName);
            info = format.CalcDataBarFormatInfo(provider, info);
            control.BackgroundColor = DevExpress.Mobile.DataGrid.Theme.ThemeManager.Theme.CellCustomizer.BackgroundColor;
            control.ApplyFormat(info);
        }

        public void Visit(IconSetFormatCondition condition) {
            IconSetFormat format = condition.Format;
            if (format == null) 
                format = PredefinedIconSetFormats.Instance.GetPredefinedFormat(condition.PredefinedFormatName);
            if (format == null)
                return;
            Image control = cell.AddToConditionalFormattingLayer<Image>();
            if (control == null)
                return;
            CellIndex index = cell.CellData.Index;
            FormatValueProvider provider = formatInfoProvider.GetValueProvider(index.FieldName);
            IconSetElement element = format.GetElement(provider);
            control.Source = null;
            control.Source = CloneImageSource(element.Icon);
            var column = this.control.Columns[cell.CellData.Index.FieldName];
            control.HorizontalOptions = GridColumn.GetIconContentAlignment(column.GetControlContentAlignment(false));
            control.VerticalOptions = LayoutOptions.CenterAndExpand;
        }
        #endregion
        /// <summary>
        /// Static, so it is shared by all applicators. It maps a full resource name to the icon
        /// bytes read from that resource.
        /// </summary>
        static Dictionary<string, byte[]> IconsCache = new Dictionary<string, byte[]>();
        ImageSource CloneImageSource(ImageSource imageSource) {
            UriImageSource ris = imageSource as UriImageSource;
            if (ris == null)
                return imageSource;
            Uri uri = ris.Uri;
            if (!uri.OriginalString.StartsWith("CF://"))
                return imageSource;
            string res = uri.OriginalString.Substring(5);
            byte[] iconData;
            if (!IconsCache.TryGetValue("DevExpress.Mobile.Core.ConditionalFormatting.Images.IconSets." + res, out iconData)) {
                Stream resStream = typeof(IconSetFormat).GetTypeInfo().Assembly.GetManifestResourceStream("DevExpress.Mobile.Core.ConditionalFormatting.Images.IconSets." + res);
                resStream.Position = 0;
                var mem = new System.IO.MemoryStream();
                resStream.CopyTo(mem);
                mem.Position = 0;
                iconData = mem.ToArray();
                IconsCache.Add("DevExpress.Mobile.Core.ConditionalFormatting.Images.IconSets." + res, iconData);
            }
            return Xamarin.Forms.ImageSource.FromStream(() => new System.IO.MemoryStream(iconData));
        }

        /// <summary>
        /// Transparent or empty colors are skipped, so the cell keeps its current colors.
        /// FontAttributes, underline and strikeout are always overwritten, even with their
        /// defaults. Family and size change only when the format sets them.
        /// </summary>
        void ApplyConditionalFormatToCell(CellView cell, Format format) {
            if (!DXColor.IsTransparentOrEmpty(format.Background))
                cell.BackgroundColor = format.Background;
            if (!DXColor.IsTransparentOrEmpty(format.Foreground))
                cell.SetFontColorToInternalText(format.Foreground);
            LabelControl control = TryGetLabelControl(cell);
            if (control != null) {
                control.FontAttributes = format.FontAttributes;
                if (!string.IsNullOrEmpty(format.FontFamily))
                    control.FontFamily = format.FontFamily;
                if(format.FontSize > 1)
                    control.FontSize = format.FontSize;
                control.FontUnderline = format.FontUnderline;
                control.FontStrikeout = format.FontStrikeout;
            }
        }
        /// <summary>
        /// Only label-based editors expose a LabelControl. Cells with other editors get the color
        /// changes only.
        /// </summary>
        LabelControl TryGetLabelControl(CellView cell) {
            LabelBaseEdit edit = cell.Editor as LabelBaseEdit;
            if (edit != null)
                return edit.Editor;
            LookupLabelBaseEdit lookupEdit = cell.Editor as LookupLabelBaseEdit;
            if (lookupEdit != null)
                return lookupEdit.Editor;
            return null;
        }
    }
    public class FakeResourceImageSource {
        public string ResourceName { get; set; }
    }
}
