// Stand-in for the grid's outside library (DevExpress.Utils), written from its callers in 001.
using Xamarin.Forms;

namespace DevExpress.Utils {
    public enum FormatType { None, Numeric, DateTime, Custom }
    public static class DXColor {
        public static Color Black { get { return Color.Black; } }
        public static Color FromArgb(int a, int r, int g, int b) {
            return Color.FromRgba(r, g, b, a);
        }
        // Default(Color) is Xamarin.Forms' "not set" colour; both it and a zero alpha mean no colour.
        public static bool IsTransparentOrEmpty(Color c) {
            return c.IsDefault || c.A == 0;
        }
    }
}
