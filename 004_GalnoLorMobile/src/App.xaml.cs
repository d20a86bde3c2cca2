/*
 * Sets up the Xamarin.Forms app by registering the Syncfusion license, storing a number format
 * with "." grouping and "," decimals in sData.numberFormat, and opening a LoginPage inside a
 * NavigationPage. The lifecycle overrides broadcast string messages through MessagingCenter, so
 * subscribers can react to start, sleep and resume.
 */
using Xamarin.Forms;
using GalnoLor.Mobile.Views.Login;
using GalnoLor.Mobile.Views.Main;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Newtonsoft.Json;
using System.Net.NetworkInformation;
using GalnoLor.Mobile.Helper;
using Syncfusion.Licensing;
using Rg.Plugins.Popup.Extensions;
using MB.BarcodeScanner;

namespace GalnoLor.Mobile
{
	public partial class App : Application
	{
        /// <summary>
        /// Subscribers must pass these exact strings, with App as the sender type.
        /// </summary>
        public const string MessageOnStart = "OnStart";
        public const string MessageOnSleep = "OnSleep";
        public const string MessageOnResume = "OnResume";

        public App()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            InitializeComponent();
            // Cloning gives a writable copy and leaves the shared culture object unchanged; with
            // this format, 1234.5 formatted as "N2" becomes "1.234,50".
            System.Globalization.NumberFormatInfo textFormat = (System.Globalization.CultureInfo.CurrentCulture.NumberFormat.Clone() as System.Globalization.NumberFormatInfo);
            textFormat.NumberGroupSeparator = ".";
            textFormat.NumberDecimalSeparator = "," ;
            sData.numberFormat = textFormat;
            if (Device.RuntimePlatform == "Android")
            {
                // Android keeps the default navigation bar colors.
                MainPage = new NavigationPage(new LoginPage(0));
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                MainPage = new NavigationPage(new LoginPage(0))
                {
                    BarBackgroundColor = Color.FromHex("#800000"),
                    BarTextColor = Color.White
                };
            }

            }

        protected override void OnStart()
        {
            MessagingCenter.Send(this, MessageOnStart);
        }

        protected override void OnSleep()
        {
            MessagingCenter.Send(this, MessageOnSleep);
        }

        protected override void OnResume()
        {
            MessagingCenter.Send(this, MessageOnResume);
        }
    }
}
