/*
 * Provides dark editor colors and two fonts, one for in-cell editors and one for form editors, and
 * places an editor view within its cell slot.
 */
using DevExpress.Mobile.DataGrid.Internal;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DevExpress.Mobile.DataGrid.Theme {
    public class DarkEditorCustomizer : IEditorCustomizer {
        public Color EditorBackgroundColor {
            get;
            set;
        }
        public Color UnfocusedCellHighlighting {
            get;
            set;
        }
        public ThemeFontAttributes Font {
            get;
            set;
        }
        public ThemeFontAttributes FormEditorsFont {
            get;
            set;
        }
        /// <summary>
        /// One-unit strip trimmed from the right and bottom of every editor slot.
        /// </summary>
        double borderThickness = 1;
        public DarkEditorCustomizer() {
            EditorBackgroundColor = PlatformHelper.OnPlatform(new Color(0.19, 0.19, 0.19), Color.FromRgb(51, 51, 51), new Color(0.19, 0.19, 0.19), new Color(0.19, 0.19, 0.19));
            FormEditorsFont = ThemeBase.CreateDefaultFontForFormEditors(new Color(0.78, 0.78, 0.8));
            // A medium gray with 73 on every channel, lighter than the 0.19 editor background.
            UnfocusedCellHighlighting = Color.FromRgb(73,73,73);
            Font = ThemeBase.CreateDefaultFont(new Color(0.78, 0.78, 0.8));
        }
        /// <summary>
        /// Unlike the cell customizer, the right trim here does not depend on isLast. A slot 100
        /// wide and 40 tall becomes 99 by 39 before the fixed-column adjustments.
        /// </summary>
        public virtual void LocateCellViewInRow(View cell, Rectangle cellBounds, bool isFirst, bool isLast, bool isLeftFixedColumnBorder, bool isRightFixedColumnBorder) {
            cell.Layout(new Rectangle(DarkFixedColumnSeparatorHelper.GetX(cellBounds.X, isRightFixedColumnBorder), cellBounds.Y, DarkFixedColumnSeparatorHelper.GetWidth(cellBounds.Width - borderThickness, isLeftFixedColumnBorder, isRightFixedColumnBorder), cellBounds.Height - borderThickness));
        }
    }
}
