/*
 * Draws one data bar as a five-column Grid: the space left of the negative bar, the negative bar,
 * a zero-line separator, the positive bar, and the space right of it. ApplyFormat reads the zero
 * and value positions from a DataBarFormatInfo and picks the positive, negative or equal case. It
 * then rewrites the star widths so each column's share matches those positions. ShowPositiveBar or
 * ShowNegativeBar finishes the widths on its side and paints that bar's border and gradient fill.
 * The separator gets an absolute width, so the star columns share whatever width is left over.
 */
using Xamarin.Forms;
using DevExpress.Mobile.Core.ConditionalFormatting.Native;
using DevExpress.Utils;

namespace DevExpress.Mobile.DataGrid.Internal
{
    public class DataBarControl : Grid {
        /// <summary>
        /// The constructor fixes the order of these columns in the grid, and the child views are
        /// placed by that index; ApplyFormat only changes their widths.
        /// </summary>
        ColumnDefinition colNegativeSpace;
        ColumnDefinition colNegativeValue;
        ColumnDefinition colSeparator;
        ColumnDefinition colPositiveValue;
        ColumnDefinition colPositiveSpace;

        /// <summary>
        /// Each border view wraps one gradient bar. Its padding becomes the border thickness, and
        /// its background shows around the bar as the border color.
        /// </summary>
        ContentView positiveBorder;
        ContentView negativeBorder;

        GradientBoxView positiveValue;
        GradientBoxView negativeValue;

        BoxView separator;

        public DataBarControl() {
            ColumnSpacing = 0;
            BackgroundColor = Xamarin.Forms.Color.Transparent;
            
            RowDefinitions = new RowDefinitionCollection();
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

            // All five columns start at 1* each, so until ApplyFormat runs every area takes a
            // fifth of the width.
            colNegativeSpace = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
            colNegativeValue = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
            colSeparator = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
            colPositiveValue = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };
            colPositiveSpace = new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) };

            ColumnDefinitions = new ColumnDefinitionCollection();
            ColumnDefinitions.Add(colNegativeSpace);
            ColumnDefinitions.Add(colNegativeValue);
            ColumnDefinitions.Add(colSeparator);
            ColumnDefinitions.Add(colPositiveValue);
            ColumnDefinitions.Add(colPositiveSpace);

            positiveBorder = new ContentView() { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Xamarin.Forms.Color.Transparent };
            Children.Add(positiveBorder);
            SetRow(positiveBorder, 0);
            // Column 3 is the positive bar and column 1 the negative bar. These indexes must match
            // the order in which the columns were added above.
            SetColumn(positiveBorder, 3);

            negativeBorder = new ContentView() { HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Xamarin.Forms.Color.Transparent };
            Children.Add(negativeBorder);
            SetRow(negativeBorder, 0);
            SetColumn(negativeBorder, 1);

            positiveValue = new GradientBoxView() { BackgroundColor = Xamarin.Forms.Color.Transparent };
            positiveBorder.Content = positiveValue;

            negativeValue = new GradientBoxView() { BackgroundColor = Xamarin.Forms.Color.Transparent }; 
            negativeBorder.Content = negativeValue;

            separator = new BoxView() { BackgroundColor = Xamarin.Forms.Color.Transparent };
            Children.Add(separator);
            SetRow(separator, 0);
            SetColumn(separator, 2);
        }

        /// <summary>
        /// Compared by value with the format's border thickness to find formats with no border.
        /// </summary>
        static readonly Thickness zeroThickness = new Thickness(0, 0, 0, 0);

        public void ApplyFormat(DataBarFormatInfo formatInfo) {
            // Any exception thrown while applying the format is caught and ignored, so the columns
            // keep whatever widths were already set.
            try {
                // The code treats positions as fractions from 0 to 1, using 1 minus a position as
                // the share that remains. Example: ZeroPosition 0.25 and ValuePosition 0.75 give a
                // left space of 0.25* and a negative bar of 0. ShowPositiveBar then sets the
                // positive bar to 0.5* and the right space to 0.25*.
                if (formatInfo.ValuePosition > formatInfo.ZeroPosition) {
                    // A zero share is written as an absolute width of 0, not as 0*.
                    if (formatInfo.ZeroPosition == 0)
                        colNegativeSpace.Width = new GridLength(0, GridUnitType.Absolute);
                    else
                        colNegativeSpace.Width = new GridLength((double)formatInfo.ZeroPosition, GridUnitType.Star);
                    colNegativeValue.Width = new GridLength(0, GridUnitType.Absolute);
                    ShowPositiveBar(formatInfo);
                }
                else if (formatInfo.ValuePosition < formatInfo.ZeroPosition) {
                    if (formatInfo.ZeroPosition == 1)
                        colPositiveSpace.Width = new GridLength(0, GridUnitType.Absolute);
                    else
                        colPositiveSpace.Width = new GridLength((double)(1 - formatInfo.ZeroPosition), GridUnitType.Star);
                    colPositiveValue.Width = new GridLength(0, GridUnitType.Absolute);
                    ShowNegativeBar(formatInfo);
                }
                else {
                    if (formatInfo.ZeroPosition == 0)
                        colNegativeSpace.Width = new GridLength(0, GridUnitType.Absolute);
                    else
                        colNegativeSpace.Width = new GridLength((double)formatInfo.ZeroPosition, GridUnitType.Star);
                    colNegativeValue.Width = new GridLength(0, GridUnitType.Absolute);

                    colPositiveValue.Width = new GridLength(0, GridUnitType.Absolute);
                    if (formatInfo.ZeroPosition == 1)
                        colPositiveSpace.Width = new GridLength(0, GridUnitType.Absolute);
                    else
                        colPositiveSpace.Width = new GridLength((double)(1 - formatInfo.ZeroPosition), GridUnitType.Star);
                }

                // This runs after the branch, so each call sets the separator width again and
                // clears a separator shown by an earlier call.
                if (ShouldShowSeparator(formatInfo))
                    ShowSeparator(formatInfo);
                else {
                    colSeparator.Width = new GridLength(0, GridUnitType.Absolute);
                }
            }
            catch {
            }
        }

        /// <summary>
        /// The zero line is drawn only when zero lies strictly inside the bar, the thickness is
        /// positive, and the color is neither transparent nor empty.
        /// </summary>
        bool ShouldShowSeparator(DataBarFormatInfo formatInfo) {
            return (formatInfo.ZeroPosition != 0 && formatInfo.ZeroPosition != 1 && formatInfo.Format.ZeroLineThickness > 0 && !DXColor.IsTransparentOrEmpty(formatInfo.Format.ZeroLineColor));
        }

        void ShowSeparator(DataBarFormatInfo formatInfo) {
            separator.Color = formatInfo.Format.ZeroLineColor;
            // The width is in absolute units, unlike the star columns, so the line keeps its
            // thickness at any control width.
            colSeparator.Width = new GridLength(formatInfo.Format.ZeroLineThickness, GridUnitType.Absolute);
        }

        void ShowNegativeBar(DataBarFormatInfo formatInfo) {
            // The bar's length is the distance from the value back to zero, and the space to its
            // left is the value's own position.
            double negativePosition = formatInfo.ZeroPosition - formatInfo.ValuePosition;
            if (negativePosition == 0)
                colNegativeValue.Width = new GridLength(0, GridUnitType.Absolute);
            else
                colNegativeValue.Width = new GridLength(negativePosition, GridUnitType.Star);
            if (formatInfo.ValuePosition == 0)
                colNegativeSpace.Width = new GridLength(0, GridUnitType.Absolute);
            else
                colNegativeSpace.Width = new GridLength(formatInfo.ValuePosition, GridUnitType.Star);

            var format = formatInfo.Format;
            // There is no border when the negative border color is transparent or empty or the
            // thickness is zero. Otherwise the padding exposes the border view's background as a
            // frame around the bar.
            if (DXColor.IsTransparentOrEmpty(format.BorderColorNegative) || format.BorderThickness == zeroThickness)
                negativeBorder.Padding = zeroThickness;
            else {
                negativeBorder.Padding = format.BorderThickness;
                negativeBorder.BackgroundColor = format.BorderColorNegative;
            }

            // These two colors form the negative bar's gradient.
            negativeValue.Color = format.FillNegative;
            negativeValue.Color2 = format.FillNegative2;
        }

        void ShowPositiveBar(DataBarFormatInfo formatInfo) {
            // The bar's length is the distance from zero up to the value.
            double positivePosition = formatInfo.ValuePosition - formatInfo.ZeroPosition;
            if (positivePosition == 0)
                colPositiveValue.Width = new GridLength(0, GridUnitType.Absolute);
            else
                colPositiveValue.Width = new GridLength(positivePosition, GridUnitType.Star);
            // The space on the right is whatever lies past the value, that is 1 minus its
            // position.
            if (formatInfo.ValuePosition == 1)
                colPositiveSpace.Width = new GridLength(0, GridUnitType.Absolute);
            else
                colPositiveSpace.Width = new GridLength(1 - formatInfo.ValuePosition, GridUnitType.Star);

            var format = formatInfo.Format;

            // This is the same border rule as the negative side, using the positive border color.
            if (DXColor.IsTransparentOrEmpty(format.BorderColor) || format.BorderThickness == zeroThickness)
                positiveBorder.Padding = zeroThickness;
            else {
                positiveBorder.Padding = format.BorderThickness;
                positiveBorder.BackgroundColor = format.BorderColor;
            }

            positiveValue.Color = format.Fill;
            // A second fill that passes the transparent-or-empty check but has zero alpha is
            // replaced by the control's own background color as the end of the gradient.
            if (!DXColor.IsTransparentOrEmpty(format.Fill2) && format.Fill2.A == 0)
                positiveValue.Color2 = BackgroundColor;
            else
                positiveValue.Color2 = format.Fill2;
        }
    }
}
