// Stand-in for the phone's Forms platform (what Forms.Init sets up on Android): the platform services,
// the system resources, the screen, and a ticker for animations, all driven by the main loop.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Platform
{
    public class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();
        readonly MainLoop loop;
        readonly Action<string> log;

        public PlatformServices(MainLoop loop, Action<string> log) { this.loop = loop; this.log = log; }

        public bool IsInvokeRequired => Thread.CurrentThread != loop.Thread;
        /// <summary>
        /// Always Light here, where Android reads the theme from the device's night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);
        public Ticker CreateTicker() => new LoopTicker(loop);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }

        public string GetMD5Hash(string input) => GetHash(input);

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
        /// <summary>
        /// Android's platform returns the app's isolated storage here; this stub throws instead, so
        /// any use of Application.Properties fails.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("Application.Properties is not used by the app.");
        /// <summary>
        /// Android opens the URI with an activity; this stub only logs it.
        /// </summary>
        public void OpenUriAction(Uri uri) => log("[open] " + uri);
        public void StartTimer(TimeSpan interval, Func<bool> callback) => loop.StartTimer(interval, callback);
        public void QuitApplication() => log("[quit]");
        /// <summary>
        /// A fixed size of -1 by -1, where Android measures the view's native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(-1, -1));
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>A portrait phone screen of 360x640 units at three pixels a unit.</summary>
    public class PhoneInfo : DeviceInfo
    {
        public PhoneInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        bool enabled;

        public LoopTicker(MainLoop loop) { this.loop = loop; }

        protected override void EnableTimer()
        {
            enabled = true;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () => { if (enabled) SendSignals(16); return enabled; });
        }

        protected override void DisableTimer() => enabled = false;
    }
}
