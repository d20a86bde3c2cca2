/*
 * Shows a customer card's address and contact details and turns taps on them into phone call, SMS,
 * email, map and location-update actions. The constructor folds city and town into the address
 * line and binds the card to the page. Each tap handler reads the card back from the tapped view's
 * binding context. isPageClosed is set by OnAppearing and OnDisappearing so that toast messages
 * are skipped while the page is off screen. The location update checks the server connection and
 * location permission, reads the device position, writes it into the card and labels, and then
 * sends it to the server through the customer manager.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Worker.Customer;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Messaging;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Linq.Expressions;
namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailAddress : mCntPage
    {
        bool isPageClosed = false;
        /// <summary>
        /// Replaced by the constructor argument, so it can end up null; the constructor and
        /// TapGpsUpdate_Tapped check for that.
        /// </summary>
        private eCustomerCardDefination _CardDefinition = new eCustomerCardDefination();
        public DetailAddress(eCustomerCardDefination CardDefinition)
        {

            _CardDefinition = CardDefinition;

            this.Icon = new FileImageSource { File = "communicationCustomer.png" };

            InitializeComponent();
            if (_CardDefinition != null)
            {
                // This changes the caller's own object, not a copy. With ADDR1 "Main St", CITY "X"
                // and TOWN "Y", ADDR1 becomes "Main St  X  Y  ". Opening another page with the
                // same object appends city and town a second time.
                CardDefinition.ADDR1 = CardDefinition.ADDR1 + "  " + CardDefinition.CITY + "  " + CardDefinition.TOWN + "  ";
            }
            this.BindingContext = _CardDefinition;
            sData.hideIndicator(indicator);
        }
        protected override void OnAppearing()
        {
            // Cleared on every return to the page, so messages show again after a pushed page such
            // as the map is popped.
            isPageClosed = false;
            sData.hideIndicator(indicator);
            base.OnAppearing();

        }
        protected override void OnDisappearing()
        {
            isPageClosed = true;
            base.OnDisappearing();
        }
        private async void TapTel1_Tapped(object sender, EventArgs e)
        {
            // The direct cast requires the handler to be attached to a Frame; any other sender
            // throws InvalidCastException.
            Frame frame = (Frame)sender;
            eCustomerCardDefination eCustomer = frame.BindingContext as eCustomerCardDefination;
            if (eCustomer != null && !string.IsNullOrWhiteSpace(eCustomer.TELNRS1))
            {

                // The action sheet returns the chosen button's text. Cancelling returns the cancel
                // text or null, which matches no case, so nothing happens. The case labels must
                // match these button strings exactly.
                string action = await DisplayActionSheet("Seçim..", "Vazgeç", null, "Ara.", "Mesaj Gönder");

                switch (action)
                {
                    case "Ara.":
                        var phoneDialer = CrossMessaging.Current.PhoneDialer;
                        // When the device cannot place calls, the tap does nothing and shows no
                        // message.
                        if (phoneDialer.CanMakePhoneCall)
                            phoneDialer.MakePhoneCall(eCustomer.TELNRS1, null);

                        break;
                    case "Mesaj Gönder":
                        var smsMessenger = CrossMessaging.Current.SmsMessenger;
                        if (smsMessenger.CanSendSms)
                            smsMessenger.SendSms(eCustomer.TELNRS1, "");
                        break;
                }

            }
        }
        /// <summary>
        /// Same choice of call or SMS as the TELNRS1 handler, applied to FAXNR.
        /// </summary>
        private async void TapFax_Tapped(object sender, EventArgs e)
        {
            Frame frame = (Frame)sender;
            eCustomerCardDefination eCustomer = frame.BindingContext as eCustomerCardDefination;

            if (eCustomer != null && !string.IsNullOrWhiteSpace(eCustomer.FAXNR))
            {

                string action = await DisplayActionSheet("Seçim..", "Vazgeç", null, "Ara.", "Mesaj Gönder");

                switch (action)
                {
                    case "Ara.":
                        var phoneDialer = CrossMessaging.Current.PhoneDialer;
                        if (phoneDialer.CanMakePhoneCall)
                            phoneDialer.MakePhoneCall(eCustomer.FAXNR, null);

                        break;
                    case "Mesaj Gönder":
                        var smsMessenger = CrossMessaging.Current.SmsMessenger;
                        if (smsMessenger.CanSendSms)
                            smsMessenger.SendSms(eCustomer.FAXNR, "");
                        break;
                }

            }
        }

        private void TapGps_Tapped(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one expects an Image as sender.
            eCustomerCardDefination eCustomer = ((Image)sender).BindingContext as eCustomerCardDefination;
            if (eCustomer != null)
            {
                if (!string.IsNullOrWhiteSpace(eCustomer.LONGITUDE) && !string.IsNullOrWhiteSpace(eCustomer.LATITUTE))
                {
                    try
                    {
                        double Latitude = 0;
                        double Longitude = 0;
                        // Text that cannot be parsed with sData.numberFormat throws and lands in
                        // the catch below, which shows the same message as missing coordinates.
                        // TapGpsUpdate_Tapped stores coordinates with this same format, so its
                        // values parse back here.
                        Latitude = Convert.ToDouble(eCustomer.LATITUTE, sData.numberFormat);
                        Longitude = Convert.ToDouble(eCustomer.LONGITUDE, sData.numberFormat);
                        // PushAsync is not awaited, so the handler returns before the map page is
                        // shown.
                        Navigation.PushAsync(new CustomerMap(Latitude, Longitude));
                    }
                    catch (Exception)
                    {
                        if (!isPageClosed)
                            sData.ShortMessage("Müşteri konum bilgileri tanımlanmamış.");
                    }

                }
                else
                {
                    if (!isPageClosed)
                        sData.ShortMessage("Müşteri konum bilgileri tanımlanmamış.");
                }

            }
        }
        private async void TapGpsUpdate_Tapped(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);
            // The indicator covers only the connection check and is hidden again before the
            // confirmation dialog appears.
            if (!await sData.isServerConnected())
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Bu işlem sunucu bağlantısı gerektiriyor.");
                return;
            }
            sData.hideIndicator(indicator);
            if (_CardDefinition != null)
            {
                if (await
              DisplayAlert("UYARI..", "Müşteri konum bilgileri güncellenecektir.Emin misiniz ?", "Güncelle", "Vazgeç"))
                {
                    sData.showIndicator(indicator);
                    try
                    {


                        // If permission is denied, the handler returns without showing any
                        // message.
                        if (!await
                            Permissions.CheckPermissions(Permission.Location)
                        )
                        {
                            sData.hideIndicator(indicator);
                            return;
                        }
                        var locator = CrossGeolocator.Current;
                        // Geolocator takes accuracy in metres, and the position request below
                        // gives up after 30 seconds.
                        locator.DesiredAccuracy = 50;
                        var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(30));
                        if (position == null)
                        {
                            sData.hideIndicator(indicator);
                            if (!isPageClosed)
                                sData.ShortMessage("Konum Bulunamadı");
                            return;
                        }
                        var Latitude = position.Latitude;
                        var Longitude = position.Longitude;
                        // Coordinates are written back as text in sData.numberFormat and also
                        // copied into the labels directly, so the screen shows the new values
                        // before the server call.
                        _CardDefinition.LATITUTE = Latitude.ToString(sData.numberFormat);
                        _CardDefinition.LONGITUDE = Longitude.ToString(sData.numberFormat);
                        lblLatitute.Text = _CardDefinition.LATITUTE;
                        lblLongtitude.Text = _CardDefinition.LONGITUDE;
                        eGPS gps = new eGPS();
                        gps.CustomerCode = _CardDefinition.CODE;
                        gps.Latitude = _CardDefinition.LATITUTE;
                        gps.Longtitude = _CardDefinition.LONGITUDE;
                        // The using block disposes the manager once the update call completes.
                        using (wCustomerManager wCus = new wCustomerManager())
                        {
                            eOperationResult<eGPS> eCusReport = await wCus.updateCustomerGPSCoordinates(gps);
                            // A null result shows nothing. Otherwise the server's own message is
                            // shown, whether the update succeeded or failed.
                            if (eCusReport != null && !isPageClosed)
                                sData.ShortMessage(eCusReport.Message);
                        }



                    }
                    catch (Exception)
                    {
                        // Any exception in the block lands here, including a failure of the server
                        // call, and is reported with the same location-not-found message.
                        sData.hideIndicator(indicator);
                        if (!isPageClosed)
                            sData.ShortMessage("Konum Bulunamadı");
                    }

                }
            }

            // A final hide covers the success path and the case where the dialog is cancelled;
            // calling it again after an early return is harmless.
            sData.hideIndicator(indicator);

        }
        private void TapEmail_Tapped(object sender, EventArgs e)
        {

            eCustomerCardDefination eCustomer = ((Frame)sender).BindingContext as eCustomerCardDefination;
            if (eCustomer != null)
            {
                var emailMessenger = CrossMessaging.Current.EmailMessenger;
                // Unlike the phone handlers, EMAILADDR is not checked for empty text, and the
                // composer opens with an empty subject and body.
                if (emailMessenger.CanSendEmail)
                    emailMessenger.SendEmail(eCustomer.EMAILADDR, "", "");
            }
        }
    }
}
