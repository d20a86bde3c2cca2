/*
 * A popup page hosts a barcode scanner view. It loads camera zoom, zoom step, flash and vibrate
 * settings from a stored printer record, accepts the first non-blank read, then closes all popups.
 * The accepted value is kept in _Barcode and sent through MessagingCenter as "scannerSerialKey"
 * when the page disappears, so listeners get it only once the popup is gone. App sleep and resume
 * messages turn the scanner off and on. The zoom slider drives scanner zoom only between
 * OnAppearing and the first accepted read.
 */
using MB.BarcodeScanner;
using GalnoLor.Mobile.Helper;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Camera
{

    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CameraPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Zoom stays 0 when no printer record exists, and SetSliderSettings may replace it per
        /// platform before OnAppearing applies it.
        /// </summary>
        double Zoom = 0;
        double ZoomIncrement = 0;
        /// <summary>
        /// Gates the slider's ValueChanging handler. It is set true at the end of OnAppearing and
        /// false after any non-blank read.
        /// </summary>
        bool isScannerReady = false;
        /// <summary>
        /// Counts accepted reads, so only the first non-blank read in ReadingCompleted stores a
        /// barcode and closes the page.
        /// </summary>
        int count = 0;
        /// <summary>
        /// A non-empty value is sent on disappearing, and it also makes the close image do nothing.
        /// </summary>
        private string _Barcode = "";
        /// <summary>
        /// Torch is only assigned when this is true, so devices stored as having no flash never
        /// have Torch set. Both flags default to true when no record exists.
        /// </summary>
        bool ExistFlash = true;
        bool ExistVibrate = true;

        public CameraPage()
        {
            InitializeComponent();
            this.Title = "Kamera Barkod Okuyucu";
            // These subscriptions let the app's sleep and resume messages switch the scanner off
            // and on. The finalizer removes them.
            MessagingCenter.Subscribe<App>(this, "OnSleep", disableScanner);
            MessagingCenter.Subscribe<App>(this, "OnResume", enableScanner);

            // The using block disposes the manager right after the single Get call.
            using (GalnoLor.Mobile.SQLiteManager.Login.PrinterManager PM = new GalnoLor.Mobile.SQLiteManager.Login.PrinterManager())
            {
                var Printer = PM.Get();
                // With no record, the field defaults are kept: zoom 0, increment 0, flash and
                // vibrate on.
                if (Printer != null)
                {
                    Zoom = Printer.CameraZoom;
                    ZoomIncrement = Printer.ZoomIncrement;
                    ExistFlash = Printer.IsExistFlash;
                    ExistVibrate = Printer.IsExistVibrate;
                }
            }

            barcodeScanner.BarcodeChanged += ReadingCompleted;
            // The label takes the stored Zoom before SetSliderSettings adjusts it. For example, a
            // stored 150 on Android shows "150X" while the slider and scanner get 10.
            lblZoomValue.Text = Zoom + "X";
            SetSliderSettings();
        }

        /// <summary>
        /// Returning false keeps the popup open on a background tap, so only the close image or a
        /// successful read dismisses it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
        protected override void OnAppearing()
        {
            barcodeScanner.IsEnabled = true;

            if(ExistFlash)
            {
                barcodeScanner.Torch = false;
            }
            // Applies the platform-adjusted Zoom from SetSliderSettings, not necessarily the
            // stored value.
            barcodeScanner.Zoom = Zoom;
            base.OnAppearing();
            // Set last, so slider events raised while the page is still appearing do not change
            // zoom.
            isScannerReady = true;
        }

        protected override void OnDisappearing()
        {
            // Closing without a read sends nothing, so listeners receive a message only for a real
            // barcode.
            if (!string.IsNullOrWhiteSpace(_Barcode))
            {
                MessagingCenter.Send(this, "scannerSerialKey", _Barcode);
            }
            barcodeScanner.IsEnabled = false;
            if (ExistFlash)
            {
                barcodeScanner.Torch = false;
            }
            Task.Delay(20);
            base.OnDisappearing();
        }

        /// <summary>
        /// Public wrapper for callers outside the page. The sender argument is unused, so null is
        /// passed.
        /// </summary>
        public void DisableScanner()
        {
            disableScanner(null);
        }

        private void disableScanner(object sender)
        {
            if (ExistFlash)
            {
                barcodeScanner.Torch = false;
            }
            barcodeScanner.IsEnabled = false;
        }

        private void enableScanner(object sender)
        {
            barcodeScanner.IsEnabled = true;
            if (ExistFlash)
            {
                barcodeScanner.Torch = false;
            }
        }


        private void ReadingCompleted(object sender, BarcodeEventArgs e)
        {
            // The scanner can raise BarcodeChanged off the UI thread, so slider, image and
            // navigation changes are marshalled to the main thread. A blank read is ignored; any
            // other read disables the slider and stops zoom updates.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (string.IsNullOrWhiteSpace(e.Barcode.Result))
                {
                    return;
                }

                zoomSlider.IsEnabled = false;
                isScannerReady = false;

                // The count guard lets only the first event through. Later events, including reads
                // queued before the handler is detached, are ignored. Blank results return before
                // this guard, so they do not use it up.
                if (count == 0)
                {
                    count++;

                    if (ExistFlash)
                    {
                        barcodeScanner.Torch = false;
                    }

                    if (ExistVibrate)
                    {
                        Plugin.Vibrate.CrossVibrate.Current.Vibration();
                    }

                    if (!string.IsNullOrWhiteSpace(e.Barcode.Result))
                    {
                        SetUnableImage();
                        _Barcode = e.Barcode.Result;
                        // Detaching here and disabling the scanner stop new reads while the page
                        // closes.
                        barcodeScanner.BarcodeChanged -= ReadingCompleted;
                        barcodeScanner.IsEnabled = false;

                        // PopAllPopupAsync closes this page, which runs OnDisappearing and
                        // publishes the stored barcode.
                        await Task.Delay(50);
                        await Navigation.PopAllPopupAsync(true);
                    }
                }
            });
        }

        private async void imgCloseCamera_Tapped(object sender, EventArgs e)
        {
            // After a read the page is already closing, so the close image only acts while no
            // barcode has been accepted.
            if (string.IsNullOrWhiteSpace(_Barcode))
            {
                if (ExistFlash)
                {
                    barcodeScanner.Torch = false;
                }

                barcodeScanner.IsEnabled = false;

                await Task.Delay(50);
                await Navigation.PopAllPopupAsync(true);
            }
        }

        private void imgStopCamera_Tapped(object sender, EventArgs e)
        {
            try
            {
                Image clickedImage = (sender as Image);
                if (clickedImage != null)
                {
                    FileImageSource source = (clickedImage.Source as FileImageSource);
                    if (source != null)
                    {
                        string imageName = source.File;
                        // Any file name other than "Play.png" becomes "Play.png", and only
                        // "Play.png" becomes "Pause.png". Each tap also moves the slider back to
                        // the configured Zoom.
                        imgStopCamera.Source = imageName == "Play.png" ? "Pause.png" : "Play.png";
                        zoomSlider.Value = Zoom;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void imgScanBarcode_Tapped(object sender, EventArgs e)
        {
            try
            {
                Image clickedImage = (sender as Image);
                if (clickedImage != null)
                {
                    FileImageSource source = (clickedImage.Source as FileImageSource);
                    if (source != null)
                    {
                        string imageName = source.File;
                        // The toast below checks the name from before the swap, so tapping
                        // "StopScan.png" switches the icon to "StartScan.png" and shows the first
                        // message.
                        imgScanBarcode.Source = imageName == "StartScan.png" ? "StopScan.png" : "StartScan.png";
                        if (imageName == "StopScan.png")
                        {
                            sData.ShortMessage("Okuyucu Aktif");
                        }
                        else
                        {
                            sData.ShortMessage("Okuyucu Pasif");
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        void OnCameraPageSizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Any size change puts the scan icon back to its start state, whatever it showed
                // before.
                imgScanBarcode.Source = "StartScan.png";
            }
            catch (Exception)
            {
            }
        }

        private void imgCameraFlash_Tapped(object sender, EventArgs e)
        {
            try
            {
                Image clickedImage = (sender as Image);
                if (clickedImage != null)
                {
                    FileImageSource source = (clickedImage.Source as FileImageSource);
                    if (source != null)
                    {
                        string imageName = source.File;
                        // Only the icon is swapped here. The scanner's Torch property is not
                        // changed by this tap.
                        imgCameraFlash.Source = imageName == "Flash.png" ? "FlashOpen.png" : "Flash.png";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called on the first accepted read so that flash, scan and stop taps cannot change state
        /// while the page closes.
        /// </summary>
        private void SetUnableImage()
        {
            imgCameraFlash.IsEnabled = false;
            imgScanBarcode.IsEnabled = false;
            imgStopCamera.IsEnabled = false;
        }

        void SetSliderSettings()
        {

            // On Android the slider maximum is 100. A stored zoom over 100 becomes 10, not 100, so
            // 150 gives 10 while 80 stays 80. A step over 100 likewise becomes 10.
            if (Device.RuntimePlatform == Device.Android)
            {
                zoomSlider.HorizontalOptions = LayoutOptions.Center;
                zoomSlider.WidthRequest = 100;

                Zoom = Zoom > 100 ? 10 : Zoom;

                zoomSlider.StepFrequency = ZoomIncrement > 100 ?
                    10 : ZoomIncrement;

                zoomSlider.TickFrequency = ZoomIncrement > 100 ?
                    10 : ZoomIncrement;

                zoomSlider.Value = Zoom;
                zoomSlider.Maximum = 100;
            }

            // Platforms other than Android and iOS keep the slider's XAML settings and the stored
            // Zoom unchanged.
            if (Device.RuntimePlatform == Device.iOS)
            {
                zoomSlider.TrackThickness = 2;
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    zoomSlider.WidthRequest = 90;
                    zoomSlider.Margin = new Thickness(5, 0, 0, 0);
                    zoomSlider.HeightRequest = 250;

                    // On iPhone the maximum is 10, so a stored zoom of 12 becomes 3 and a step of
                    // 12 becomes 1.
                    Zoom = Zoom > 10 ? 3 : Zoom;
                    zoomSlider.StepFrequency = ZoomIncrement > 10 ?
                        1 : ZoomIncrement;

                    zoomSlider.TickFrequency = ZoomIncrement > 10 ?
                        1 : ZoomIncrement;

                    zoomSlider.Value = Zoom;
                    zoomSlider.Maximum = 10;
                }
                else if (Device.Idiom == TargetIdiom.Tablet)
                {
                    zoomSlider.WidthRequest = 120;
                    zoomSlider.HeightRequest = 250;

                    // On iPad the maximum is 5, so a stored zoom of 8 becomes 2 and a step over 5
                    // becomes 1.
                    Zoom = Zoom > 5 ? 2 : Zoom;
                    zoomSlider.StepFrequency = ZoomIncrement > 5 ?
                        1 : ZoomIncrement;

                    zoomSlider.TickFrequency = ZoomIncrement > 5 ?
                        1 : ZoomIncrement;

                    zoomSlider.Value = Zoom;
                    zoomSlider.Maximum = 5;
                }
            }

            // The handler is attached once from the constructor. It updates the label and scanner
            // zoom live while the thumb moves, but only when isScannerReady is true.
            zoomSlider.ValueChanging += (sender, e) =>
            {
                if (isScannerReady)
                {
                    lblZoomValue.Text = e.Value.ToString() + "X";
                    barcodeScanner.Zoom = e.Value;
                }
            };
        }

        /// <summary>
        /// Runs only when the garbage collector finalizes the page. It turns the scanner off and
        /// releases the lifecycle subscriptions and the barcode handler.
        /// </summary>
        ~CameraPage()
        {
            disableScanner(this);
            MessagingCenter.Unsubscribe<App>(this, "OnSleep");
            MessagingCenter.Unsubscribe<App>(this, "OnResume");
            barcodeScanner.BarcodeChanged -= ReadingCompleted;
        }

    }
}
