/*
 * Holds the dark colors and padding for the auto-filter panel and places each column's filter
 * content inside it. It shrinks each slot to leave one-unit border strips, then applies
 * DarkFixedColumnSeparatorHelper's fixed-column adjustments. On WinPhone, LocateContentInPanel
 * also runs a second layout pass on a picker editor inside the content, once the main layout is
 * done.
 */
using System.ComponentModel;
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkAutoFilterPanelCustomizer : IAutoFilterPanelCustomizer {
        public Color BackgroundColor {
            get;
            set;
        }
        public Color BorderColor {
            get;
            set;
        }
        public Color EditorBackgroundColor {
            get;
            set;
        }
        internal Thickness PanelPadding {
            get;
            set;
        }
        /// <summary>
        /// Integer border width in layout units, removed once from the height and once or twice
        /// from the width.
        /// </summary>
        int borderThickness = 1;
        public DarkAutoFilterPanelCustomizer() {
            BackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            BorderColor = new Color(0.29, 0.29, 0.3);
            PanelPadding = ThemeBase.CreateDefaultPadding();
        }
        public virtual void LocateContentInPanel(View content, Rectangle contentBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            // The last column loses two units of width and the others lose one, so a last column
            // 100 wide starts at 98 before the fixed-column helper runs.
            double rightBorderThickness = isLast ? 2 * borderThickness : borderThickness;
            content.Layout(new Rectangle(DarkFixedColumnSeparatorHelper.GetX(contentBounds.X, isRightFixedColumnBorder), contentBounds.Y, DarkFixedColumnSeparatorHelper.GetWidth(contentBounds.Width - rightBorderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder),
                      contentBounds.Height - borderThickness));
            // The width passed on here is reduced only by rightBorderThickness and not by the
            // fixed-column helper.
            ForcePickerLayoutForWinPhone(content, contentBounds, rightBorderThickness, PanelPadding, borderThickness);
        }
        internal static void ForcePickerLayoutForWinPhone(View content, Rectangle contentBounds, double rightBorderThickness, Thickness panelPadding, int borderThickness) {
            // Only WinPhone gets the extra pass, and only when the content is a CellView whose
            // Editor is a PickerBaseEdit; any other content is left as laid out above.
            if (PlatformHelper.Platform == PlatformHelper.Platforms.WinPhone) {
                CellView view = content as CellView;
                if (view != null) {
                    Internal.PickerBaseEdit pickerBaseEdit = view.Editor as Internal.PickerBaseEdit;
                    if (pickerBaseEdit != null) {
                        // Insets the picker by the panel padding inside the border-trimmed area.
                        // For example, width 100, height 40, a column that is not last and padding
                        // 5 on every side give the editor (5, 5, 89, 29).
                        pickerBaseEdit.Editor.Layout(new Rectangle(panelPadding.Left, panelPadding.Top, contentBounds.Width - rightBorderThickness - panelPadding.Left - panelPadding.Right, contentBounds.Height - borderThickness - panelPadding.Top - panelPadding.Bottom));
                    }
                }
            }
        }
    }
}
