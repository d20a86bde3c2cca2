/*
 * Holds four registries of named conditional-formatting presets: text and fill styles, color
 * scales, data bars and icon sets. Each class is a singleton whose private constructor fills a
 * name-keyed dictionary once, through small AddFormat helpers that build the format object and
 * register it. GetPredefinedFormat on each class is the only read path and returns the registered
 * object, or null for a name that was never added. Every helper silently skips a null or empty
 * name, and registering the same name twice would throw from Dictionary.Add.
 */
using DevExpress.Mobile.Core;
using DevExpress.Mobile.Core.ConditionalFormatting;
using DevExpress.Utils;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class PredefinedStandardFormats {
        public static PredefinedStandardFormats Instance {
            get { return instance; }
        }

        /// <summary>
        /// Keyed by preset name; names must be unique because AddFormatCore uses Add, not the
        /// indexer.
        /// </summary>
        readonly Dictionary<string, Format> formats = new Dictionary<string, Format>();

        static readonly PredefinedStandardFormats instance = new PredefinedStandardFormats();
        private PredefinedStandardFormats() {
            // All colors are opaque; each light fill has a darker text color of the same hue
            // beside it.
            Color
                greenColor = DXColor.FromArgb(255, 198, 239, 206),
                greenTextColor = DXColor.FromArgb(255, 0, 97, 0),
                redColor = DXColor.FromArgb(255, 255, 199, 206),
                redTextColor = DXColor.FromArgb(255, 156, 0, 6),
                yellowColor = DXColor.FromArgb(255, 255, 235, 156),
                yellowTextColor = DXColor.FromArgb(255, 156, 101, 0);
            AddFormat("LightRedFillWithDarkRedText", redTextColor, redColor);
            AddFormat("YellowFillWithDarkYellowText", yellowTextColor, yellowColor);
            AddFormat("GreenFillWithDarkGreenText", greenTextColor, greenColor);
            AddFormat("LightRedFill", redColor);
            AddFormat("LightGreenFill", greenColor);
            AddTextFormat("RedText", redTextColor);
            AddTextFormat("GreenText", greenTextColor);
            // Font-only presets set a single attribute on a fresh Format and leave both colors
            // unset.
            AddFormatCore("BoldText").FontAttributes = FontAttributes.Bold;
            AddFormatCore("ItalicText").FontAttributes = FontAttributes.Italic;
            AddFormatCore("StrikethroughText").FontStrikeout = true;
        }
        /// <summary>
        /// A null or empty name registers nothing and returns quietly.
        /// </summary>
        void AddFormat(string formatName, Color backColor) {
            if (string.IsNullOrEmpty(formatName))
                return;
            AddFormatCore(formatName).Background = backColor;
        }
        void AddFormat(string formatName, Color textColor, Color backColor) {
            if (string.IsNullOrEmpty(formatName))
                return;
            Format format = AddFormatCore(formatName);
            format.Foreground = textColor;
            format.Background = backColor;
        }
        void AddTextFormat(string formatName, Color textColor) {
            if (string.IsNullOrEmpty(formatName))
                return;
            AddFormatCore(formatName).Foreground = textColor;
        }
        /// <summary>
        /// The Format is registered before the caller sets its properties; since it is stored by
        /// reference, those later assignments still reach the dictionary entry.
        /// </summary>
        Format AddFormatCore(string formatName) {
            Format result = new Format();
            formats.Add(formatName, result);
            return result;
        }
        /// <summary>
        /// Unknown names give null; a null name makes Dictionary throw ArgumentNullException.
        /// </summary>
        public Format GetPredefinedFormat(string name) {
            Format result;
            formats.TryGetValue(name, out result);
            return result;
        }
    }

    public class PredefinedColorScaleFormats {
        public static PredefinedColorScaleFormats Instance {
            get { return instance; }
        }

        readonly Dictionary<string, ColorScaleFormat> formats = new Dictionary<string, ColorScaleFormat>();

        static readonly PredefinedColorScaleFormats instance = new PredefinedColorScaleFormats();
        private PredefinedColorScaleFormats() {
            Color
                minGreenColor = DXColor.FromArgb(255, 99, 190, 123),
                maxBlueColor = DXColor.FromArgb(255, 90, 138, 198),
                minRedColor = DXColor.FromArgb(255, 248, 105, 107),
                whiteColor = DXColor.FromArgb(255, 255, 255, 255),
                middleYellowColor = DXColor.FromArgb(255, 255, 235, 132);

            // Three-color overloads take min, middle, max in that order, so this preset is green
            // at the minimum, yellow in the middle and red at the maximum; each name lists its
            // colors from minimum to maximum.
            AddFormat("GreenYellowRedColorScale", minGreenColor, middleYellowColor, minRedColor);
            AddFormat("RedYellowGreenColorScale", minRedColor, middleYellowColor, minGreenColor);
            AddFormat("GreenWhiteRedColorScale", minGreenColor, whiteColor, minRedColor);
            AddFormat("RedWhiteGreenColorScale", minRedColor, whiteColor, minGreenColor);
            AddFormat("BlueWhiteRedColorScale", maxBlueColor, whiteColor, minRedColor);
            AddFormat("RedWhiteBlueColorScale", minRedColor, whiteColor, maxBlueColor);
            // Two-color presets leave ColorMiddle at its default, since the two-color AddFormat
            // never sets it.
            AddFormat("WhiteRedColorScale", whiteColor, minRedColor);
            AddFormat("RedWhiteColorScale", minRedColor, whiteColor);
            AddFormat("GreenWhiteColorScale", minGreenColor, whiteColor);
            AddFormat("WhiteGreenColorScale", whiteColor, minGreenColor);
            AddFormat("GreenYellowColorScale", minGreenColor, middleYellowColor);
            AddFormat("YellowGreenColorScale", middleYellowColor, minGreenColor);
        }
        /// <summary>
        /// Skips a null or empty name, then registers a scale with only the two end colors.
        /// </summary>
        void AddFormat(string formatName, Color colorMin, Color colorMax) {
            if (string.IsNullOrEmpty(formatName))
                return;
            ColorScaleFormat format = new ColorScaleFormat();
            format.ColorMin = colorMin;
            format.ColorMax = colorMax;
            formats.Add(formatName, format);
        }
        /// <summary>
        /// Same as the two-color overload, plus the middle color.
        /// </summary>
        void AddFormat(string formatName, Color colorMin, Color colorMiddle, Color colorMax) {
            if (string.IsNullOrEmpty(formatName))
                return;
            ColorScaleFormat format = new ColorScaleFormat();
            format.ColorMin = colorMin;
            format.ColorMax = colorMax;
            format.ColorMiddle = colorMiddle;
            formats.Add(formatName, format);
        }
        /// <summary>
        /// Returns null for an unregistered name.
        /// </summary>
        public ColorScaleFormat GetPredefinedFormat(string name) {
            ColorScaleFormat result;
            formats.TryGetValue(name, out result);
            return result;
        }
    }

    public class PredefinedDataBarFormats {
        public static PredefinedDataBarFormats Instance {
            get { return instance; }
        }

        readonly Dictionary<string, DataBarFormat> formats = new Dictionary<string, DataBarFormat>();

        static readonly PredefinedDataBarFormats instance = new PredefinedDataBarFormats();
        private PredefinedDataBarFormats() {
            // Each of the six colors gets a solid preset here and a gradient preset below under a
            // matching name, with the same opaque first fill.
            AddSimpleSolidFormat("BlueSolidDataBar", DXColor.FromArgb(255, 99, 142, 198));
            AddSimpleSolidFormat("GreenSolidDataBar", DXColor.FromArgb(255, 99, 195, 132));
            AddSimpleSolidFormat("RedSolidDataBar", DXColor.FromArgb(255, 255, 85, 90));
            AddSimpleSolidFormat("OrangeSolidDataBar", DXColor.FromArgb(255, 255, 182, 40));
            AddSimpleSolidFormat("LightBlueSolidDataBar", DXColor.FromArgb(255, 0, 138, 239));
            AddSimpleSolidFormat("PurpleSolidDataBar", DXColor.FromArgb(255, 214, 0, 123));

            // The second gradient color has alpha 0, so Fill2 is fully transparent while Fill is
            // opaque.
            AddSimpleGradientFormat("BlueGradientDataBar", DXColor.FromArgb(255, 99, 142, 198), DXColor.FromArgb(0, 230, 237, 245));
            AddSimpleGradientFormat("GreenGradientDataBar", DXColor.FromArgb(255, 99, 195, 132), DXColor.FromArgb(0, 230, 245, 235));
            AddSimpleGradientFormat("RedGradientDataBar", DXColor.FromArgb(255, 255, 85, 90), DXColor.FromArgb(0, 255, 228, 229));
            AddSimpleGradientFormat("OrangeGradientDataBar", DXColor.FromArgb(255, 255, 182, 40), DXColor.FromArgb(0, 255, 243, 221));
            AddSimpleGradientFormat("LightBlueGradientDataBar", DXColor.FromArgb(255, 0, 138, 239), DXColor.FromArgb(0, 215, 236, 251));
            AddSimpleGradientFormat("PurpleGradientDataBar", DXColor.FromArgb(255, 214, 0, 123), DXColor.FromArgb(0, 247, 215, 234));
        }
        /// <summary>
        /// Only the positive colors vary between gradient presets: the first fill also serves as
        /// the positive border, while the negative side always uses the same red fill and border, a
        /// light red second fill, and a black zero line.
        /// </summary>
        void AddSimpleGradientFormat(string formatName, Color positiveFill, Color positiveFill2) {
            AddGradientFormat(formatName, positiveFill, positiveFill2, positiveFill, DXColor.FromArgb(255, 255, 85, 90), DXColor.FromArgb(255, 255, 228, 229), DXColor.FromArgb(255, 255, 85, 90), DXColor.Black);
        }
        /// <summary>
        /// The single color is both the positive fill and the positive border; negatives always use
        /// the same red for fill and border, with a black zero line.
        /// </summary>
        void AddSimpleSolidFormat(string formatName, Color positiveFill) {
            AddSolidFormat(formatName, positiveFill, positiveFill, DXColor.FromArgb(255, 255, 85, 90), DXColor.FromArgb(255, 255, 85, 90), DXColor.Black);
        }
        void AddSolidFormat(string formatName, Color positiveFill, Color positiveBorder, Color negativeFill, Color negativeBorder, Color zeroLine) {
            if (string.IsNullOrEmpty(formatName))
                return;
            DataBarFormat format = new DataBarFormat();
            // One-unit borders on all sides and a one-unit zero line, the same as in
            // AddGradientFormat.
            format.BorderThickness = new Thickness(1, 1, 1, 1);
            format.BorderColor = positiveBorder;
            format.BorderColorNegative = negativeBorder;

            format.Fill = positiveFill;
            format.FillNegative = negativeFill;

            format.ZeroLineThickness = 1;
            format.ZeroLineColor = zeroLine;

            formats.Add(formatName, format);
        }
        /// <summary>
        /// Differs from AddSolidFormat only by also setting the second fills, Fill2 and
        /// FillNegative2.
        /// </summary>
        void AddGradientFormat(string formatName, Color positiveFill, Color positiveFill2, Color positiveBorder, Color negativeFill, Color negativeFill2, Color negativeBorder, Color zeroLine) {
            if (string.IsNullOrEmpty(formatName))
                return;
            DataBarFormat format = new DataBarFormat();
            format.BorderThickness = new Thickness(1, 1, 1, 1);
            format.BorderColor = positiveBorder;
            format.BorderColorNegative = negativeBorder;

            format.Fill = positiveFill;
            format.Fill2 = positiveFill2;
            format.FillNegative = negativeFill;
            format.FillNegative2 = negativeFill2;

            format.ZeroLineThickness = 1;
            format.ZeroLineColor = zeroLine;

            formats.Add(formatName, format);
        }
        public DataBarFormat GetPredefinedFormat(string name) {
            DataBarFormat result;
            formats.TryGetValue(name, out result);
            return result;
        }
    }

    public class PredefinedIconSetFormats {
        public static PredefinedIconSetFormats Instance {
            get { return instance; }
        }

        readonly Dictionary<string, IconSetFormat> formats = new Dictionary<string, IconSetFormat>();

        static readonly PredefinedIconSetFormats instance = new PredefinedIconSetFormats();
        private PredefinedIconSetFormats() {
            // Each preset pairs an image-name prefix with an XtraExport icon-set type and an icon
            // count that matches the digit in the preset name.
            AddFormat("Arrows3ColoredIconSet", "Arrows3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows3Colored);
            AddFormat("Arrows3GrayIconSet", "ArrowsGrey3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows3Gray);
            AddFormat("Arrows4ColoredIconSet", "Arrows4_", 4, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows4Colored);
            AddFormat("Arrows4GrayIconSet", "ArrowsGrey4_", 4, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows4Gray);
            AddFormat("Arrows5ColoredIconSet", "Arrows5_", 5, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows5Colored);
            AddFormat("Arrows5GrayIconSet", "ArrowsGrey5_", 5, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Arrows5Gray);

            AddFormat("Triangles3IconSet", "Triangles3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Triangles3);
            AddFormat("TrafficLights3UnrimmedIconSet", "TrafficLights3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.TrafficLights3Unrimmed);
            AddFormat("TrafficLights3RimmedIconSet", "TrafficLights23_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.TrafficLights3Rimmed);
            AddFormat("Signs3IconSet", "Signs3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Signs3);
            AddFormat("TrafficLights4IconSet", "TrafficLights4_", 4, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.TrafficLights4);
            AddFormat("RedToBlackIconSet", "RedToBlack4_", 4, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.RedToBlack4);
            AddFormat("Symbols3CircledIconSet", "Symbols3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Symbols3Circled);
            AddFormat("Symbols3UncircledIconSet", "Symbols23_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Symbols3Uncircled);
            AddFormat("Flags3IconSet", "Flags3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Flags3);
            AddFormat("Stars3IconSet", "Stars3_", 3, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Stars3);
            AddFormat("Ratings4IconSet", "Rating4_", 4, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Ratings4);

            AddFormat("Quarters5IconSet", "Quarters5_", 5, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Quarters5);
            AddFormat("Ratings5IconSet", "Rating5_", 5, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Ratings5);
            AddFormat("Boxes5IconSet", "Boxes5_", 5, DevExpress.XtraExport.Xl.XlCondFmtIconSetType.Boxes5);
        }
        /// <summary>
        /// Builds iconCount elements whose thresholds fall from high to low, so the first icon
        /// covers the top range and the last always starts at 0. A count of zero or less, or an
        /// empty name or prefix, registers nothing.
        /// </summary>
        void AddFormat(string formatName, string resourcePrefix, int iconCount, DevExpress.XtraExport.Xl.XlCondFmtIconSetType iconSetType) {
            if (iconCount <= 0)
                return;
            if (string.IsNullOrEmpty(formatName) || string.IsNullOrEmpty(resourcePrefix))
                return;
            IconSetFormat format = new IconSetFormat();
            format.IconSetType = iconSetType;
            for (int i = 0; i < iconCount; i++) {
                IconSetElement element = new IconSetElement();
                // Floating-point division: for 4 icons i = 0..3 gives 75, 50, 25 and 0; for 3
                // icons it gives 66.67, 33.33 and 0.
                element.Threshold = 100d * (iconCount - 1 - i) / iconCount;
                element.Icon = ImageSource.FromUri(new System.Uri("CF://" + resourcePrefix + (i + 1).ToString() + ResourceFileImageSource.CalculateDpiSuffix() + ".png"));
                format.Elements.Add(element);
            }
            formats.Add(formatName, format);
        }
        /// <summary>
        /// Returns null for an unregistered name.
        /// </summary>
        public IconSetFormat GetPredefinedFormat(string name) {
            IconSetFormat result;
            formats.TryGetValue(name, out result);
            return result;
        }
    }
}
