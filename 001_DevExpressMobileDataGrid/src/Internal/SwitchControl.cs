/*
 * A Switch with bindable on and off texts, both defaulting to null, and an Android-only adjustment
 * to its measured size.
 */
using DevExpress.Mobile.Core;
using Xamarin.Forms;

namespace DevExpress.Mobile.DataGrid.Internal {
    public class SwitchControl : Switch {
        public static readonly BindableProperty TextOnProperty =
            BindingUtils.CreateProperty<SwitchControl, string>(o => o.TextOn, null);
        public static readonly BindableProperty TextOffProperty =
            BindingUtils.CreateProperty<SwitchControl, string>(o => o.TextOff, null);

        public string TextOn {
            get { return (string)GetValue(TextOnProperty); }
            set { SetValue(TextOnProperty, value); }
        }
        public string TextOff {
            get { return (string)GetValue(TextOffProperty); }
            set { SetValue(TextOffProperty, value); }
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint) {
            SizeRequest sizeReq = base.OnMeasure(widthConstraint, heightConstraint);
            // Only on Android, and only when the base request width is exactly -0.5, are the
            // minimum and the request both replaced by 104 by 38. Every other case returns the
            // base measurement unchanged.
            if (PlatformHelper.Platform == PlatformHelper.Platforms.Android) {
                if (sizeReq.Request.Width == -0.5) {
                    sizeReq.Minimum = new Size(104, 38);
                    sizeReq.Request = sizeReq.Minimum;
                }
            }
            return sizeReq;
        }
    }
}
