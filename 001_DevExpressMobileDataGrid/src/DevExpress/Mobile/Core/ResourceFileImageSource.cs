/*
 * Builds an embedded-resource image source whose name carries a screen-density suffix. The suffix
 * is computed once from the environment service and cached in a static field for later calls.
 */
using Xamarin.Forms;

namespace DevExpress.Mobile.Core {
    public static class ResourceFileImageSource {
        static string dpiSuffix;
        public static ImageSource Create(string resourceFileName) {
            if(string.IsNullOrEmpty(dpiSuffix)) {
                dpiSuffix = CalculateDpiSuffix();
            }
            return ImageSource.FromResource(CalculateResourceName(resourceFileName, dpiSuffix));
        }
        static string CalculateResourceName(string resourceFileName, string dpiSuffix) {
            int index = resourceFileName.LastIndexOf('.');
            if(index < 0) {
                return resourceFileName + dpiSuffix;
            } else {
                return resourceFileName.Insert(index, dpiSuffix);
            }
        }
        public static string CalculateDpiSuffix() {
            IEnvironmentService env = GlobalServices.Instance.GetService<IEnvironmentService>();
            if(env == null) return "@1x";
            int dpi = env.ScreenDpi;
            // 400 dpi or more gives @3x, 240 to 399 gives @2x, and anything lower or a missing
            // service gives @1x.
            if(dpi >= 400) return "@3x";
            if (dpi >= 240) return "@2x"; else return "@1x";
        }
    }
}
