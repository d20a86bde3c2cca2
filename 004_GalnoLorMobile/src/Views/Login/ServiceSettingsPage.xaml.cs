/*
 * A settings page where the user edits one LAN, three WAN and one printer address, picks a usage
 * type, a font size and which address is active, then saves or tests them. Each time the page
 * appears, the segment controls are reset to defaults and then overwritten from the LoginSettings
 * in SF.LocalDb, if any. Saving deletes the stored rows through LoginManager, inserts the edited
 * settings, and assigns them to SF.LocalDb only when the insert reports rows. Testing requests
 * "/Genel/Test" on the selected address with a 15-second timeout and reads a JSON operation
 * result. OnSizeAllocated sets side padding on the option stacks from the device idiom, width and
 * orientation.
 */
using System;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using SF = GalnoLor.Mobile.Helper.sData;
using GalnoLor.Mobile.Model;
using LocalDB = GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.SQLiteManager;

namespace GalnoLor.Mobile.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceSettingsPage : ContentPage
    {
        public ServiceSettingsPage()
        {
            InitializeComponent();
            this.Title = "Sunucu Ayarları";

            // The connection-type handler is empty, so a change of usage type takes effect only
            // when it is saved.
            SegConnectionTypeControl.ValueChanged += SegConnectionTypeControl_ValueChanged;
            SegServiceAddressControl.ValueChanged += SegServiceAddressControl_ValueChanged;

            SF.hideIndicator(indicator);
        }

        #region "ConnectionType"
        private void SegConnectionTypeControl_ValueChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region "Service Address"
        /// <summary>
        /// Shows only the address stack that matches the selected segment: 0 is Lan, 1 is Wan1, 2
        /// is Wan2 and 3 is Wan3. Any other index leaves visibility unchanged.
        /// </summary>
        private void SegServiceAddressControl_ValueChanged(object sender, EventArgs e)
        {
            switch (SegServiceAddressControl.SelectedSegment)
            {
                case 0: //Lan
                    stackLan.IsVisible = true;
                    stackWan1.IsVisible = false;
                    stackWan2.IsVisible = false;
                    stackWan3.IsVisible = false;
                    break;
                case 1:
                    stackLan.IsVisible = false;
                    stackWan1.IsVisible = true;
                    stackWan2.IsVisible = false;
                    stackWan3.IsVisible = false;
                    break;
                case 2:
                    stackLan.IsVisible = false;
                    stackWan1.IsVisible = false;
                    stackWan2.IsVisible = true;
                    stackWan3.IsVisible = false;
                    break;
                case 3:
                    stackLan.IsVisible = false;
                    stackWan1.IsVisible = false;
                    stackWan2.IsVisible = false;
                    stackWan3.IsVisible = true;
                    break;
            }
        }
        #endregion

        /// <summary>
        /// This runs every time the page is shown. The defaults here (usage 0, address Wan1) apply
        /// only when no settings are loaded. Otherwise GetDBSettings replaces them, along with any
        /// unsaved text in the address fields.
        /// </summary>
        protected override void OnAppearing()
        {
            lblConnectionType.Text = "Kullanım Şekli";
            lblServiceAddress.Text = "Varsayılan Bağlantı Adresi";

            SegConnectionTypeControl.SelectedSegment = 0;
            SegServiceAddressControl.SelectedSegment = 1;

            GetDBSettings();
        }

        private void GetDBSettings()
        {
            if (SF.LocalDb != null)
            {
                LocalDB.LoginSettings locSett = SF.LocalDb;

                txtLanAddress.Text = locSett.LocalAdress;
                txtWan1Address.Text = locSett.Wan1Adress;
                txtWan2Address.Text = locSett.Wan2Adress;
                txtWan3Address.Text = locSett.Wan3Adress;
                txtPrinterAddress.Text = locSett.PrinterAdress;

                SegConnectionTypeControl.SelectedSegment = locSett.UsageType;
                // "Micro" maps to 0 and "Small" to 1. Any other value, including null, maps to 2,
                // which the save handler writes back as "Medium".
                SegFontControl.SelectedSegment = locSett.FontSize == "Micro" ? 0 : locSett.FontSize == "Small" ? 1 : 2;

                // An unrecognised or null ActiveAdress leaves the Wan1 default set in OnAppearing.
                switch (SF.LocalDb.ActiveAdress)
                {
                    case "Lan":
                        SegServiceAddressControl.SelectedSegment = 0;
                        break;
                    case "Wan1":
                        SegServiceAddressControl.SelectedSegment = 1;
                        break;
                    case "Wan2":
                        SegServiceAddressControl.SelectedSegment = 2;
                        break;
                    case "Wan3":
                        SegServiceAddressControl.SelectedSegment = 3;
                        break;
                }
            }
        }

        private void EntryTextChanged(object sender, TextChangedEventArgs e)
        {
        }
        
        /// <summary>
        /// Any exception, including a null Text on one of the entries, is caught and shown as the
        /// same failure alert. The LoginManager is disposed whether or not saving succeeds.
        /// </summary>
        private async void btnSave_Tapped(object sender, EventArgs e)
        {
            using (LoginManager lManager = new LoginManager())
            {
                try
                {
                    LocalDB.LoginSettings settings = SF.LocalDb;

                    // With no loaded settings, a new object is filled instead, so the first save
                    // on a fresh install still works.
                    if (settings == null)
                    {
                        settings = new LocalDB.LoginSettings();
                    }

                    //silme başarılıysa kayıt eder.
                    int deleteDb = lManager.Delete();

                    // A negative Delete result skips the save without showing any message to the
                    // user.
                    if (deleteDb >= 0)
                    {
                        settings.LocalAdress = txtLanAddress.Text.Replace(" ", "").Trim();
                        settings.Wan1Adress = txtWan1Address.Text.Replace(" ", "").Trim();
                        settings.Wan2Adress = txtWan2Address.Text.Replace(" ", "").Trim();
                        settings.Wan3Adress = txtWan3Address.Text.Replace(" ", "").Trim();
                        settings.PrinterAdress = txtPrinterAddress.Text.Replace(" ", "").Trim();
                        // Segments 0 to 3 map to the same names that GetDBSettings reads back. Any
                        // other index falls back to "Lan".
                        settings.ActiveAdress = SegServiceAddressControl.SelectedSegment == 0 ? "Lan" : SegServiceAddressControl.SelectedSegment == 1 ? "Wan1" : SegServiceAddressControl.SelectedSegment == 2 ? "Wan2" : SegServiceAddressControl.SelectedSegment == 3 ? "Wan3" : "Lan";
                        settings.UsageType = SegConnectionTypeControl.SelectedSegment;
                        settings.FontSize = SegFontControl.SelectedSegment == 0 ? "Micro" : SegFontControl.SelectedSegment == 1 ? "Small" : "Medium";

                        int insertDb = lManager.Insert(settings);

                        // Only a positive insert count counts as success. A zero or negative count
                        // shows the failure alert, and SF.LocalDb is not reassigned.
                        if (insertDb > 0)
                        {
                            SF.LocalDb = settings;

                            SF.ShortMessage("Sunucu ayarları başarıyla kaydedildi..");
                        }
                        else
                        { 
                            await DisplayAlert("HATA !.", "Kayıt Başarısız", "TAMAM");
                        }
                    }
                }
                catch (Exception)
                {
                    await DisplayAlert("HATA !.", "Kayıt Başarısız", "TAMAM");
                }
            }
        }

        /// <summary>
        /// The indicator is shown first and must be hidden on every exit path, which is why each
        /// branch below calls hideIndicator.
        /// </summary>
        private async void btnTest_Tapped(object sender, EventArgs e)
        {
            SF.showIndicator(indicator);

            var add = "";
            // The address is cleaned the same way the save handler cleans it, so the test checks
            // exactly what would be stored. For a segment outside 0 to 3, add stays empty and only
            // the path is requested.
            switch (SegServiceAddressControl.SelectedSegment)
            {
                case 0:
                    add = txtLanAddress.Text.Replace(" ","").Trim();
                    break;
                case 1:
                    add = txtWan1Address.Text.Replace(" ", "").Trim();
                    break;
                case 2:
                    add = txtWan2Address.Text.Replace(" ", "").Trim();
                    break;
                case 3:
                    add = txtWan3Address.Text.Replace(" ", "").Trim();
                    break;
            }

            //URL Test
            add = add + "/Genel/Test";

            // The using block disposes the service wrapper after the request, whether it succeeds
            // or throws.
            using (HttpClientServices _client = new HttpClientServices())
            {
                HttpClient _httpClient = _client.GetClient();

                //Timeout süresini Loginde 15 saniyeye düşürüyorum.
                _httpClient.Timeout = TimeSpan.FromSeconds(15);

                try
                {
                    // GetStringAsync throws on a non-success status code or on timeout. Both cases
                    // end in the catch block below.
                    string data = await _httpClient.GetStringAsync(add);
                    var result = JsonConvert.DeserializeObject<eOperationResult<string>>(data);

                    // A body that deserialises to null makes result null. The property access then
                    // throws and is handled by the catch.
                    if (result.IsSucceeded) // Test succesfully
                    {
                        SF.hideIndicator(indicator);
                        SF.ShortMessage("Bağlantı başarılı..");
                    }
                    else
                    {
                        // A reply that reports failure only hides the indicator and shows no
                        // message.
                        SF.hideIndicator(indicator);
                    }
                }
                catch (Exception)
                {
                    SF.hideIndicator(indicator);
                    // Network errors, timeouts, malformed JSON and invalid URLs all produce this
                    // one generic alert.
                    await DisplayAlert("HATA !..", "Sunucu bağlantısı sağlanamadı.İnternet bağlantınızı kontrol edin , sunucunuzun aktif ,servis adresinin doğruluğundan emin olun.", "OK");
                }
            }
        }

        /// <summary>
        /// Padding is recomputed on every size change, so rotating the device updates it. Idioms
        /// other than Tablet and Phone leave padding untouched.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
           var searchPadding = 0.0;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    // Keeps the content 500 wide and centred. For example, a width of 800 gives
                    // (800 - 500) / 2 = 150 on each side.
                    searchPadding = (width - 500) / 2;

                    // Fontlar
                    this.stackFonts.Padding = new Thickness(searchPadding, 5, searchPadding, 2);
                    // Bağlantı Kullanım Şekli
                    this.stackConnectionType.Padding = new Thickness(searchPadding, 0, searchPadding, 2);
                    // Varsayılan Bağlantı Adresi
                    this.stackServiceAddress.Padding = new Thickness(searchPadding, 2, searchPadding, 15);
                }
                else
                {
                    // A narrow tablet of width 400 gives 40 on each side for the font and usage
                    // stacks, and 20 for the address stack.
                    searchPadding = width * 10 / 100;
                    var sPadding = width * 5 / 100;

                    // Fontlar
                    this.stackFonts.Padding = new Thickness(searchPadding, 5, searchPadding, 2);
                    // Bağlantı Kullanım Şekli
                    this.stackConnectionType.Padding = new Thickness(searchPadding, 0, searchPadding, 2);
                    // Varsayılan Bağlantı Adresi
                    this.stackServiceAddress.Padding = new Thickness(sPadding, 2, sPadding, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                // In portrait, a width of 360 gives 36 for the first two stacks and 18 for the
                // address stack.
                if (width < height) //Portrest Modda ise
                {
                    searchPadding = width * 10 / 100;
                    var sPadding = width * 5 / 100;

                    // Fontlar
                    this.stackFonts.Padding = new Thickness(searchPadding, 5, searchPadding, 2);
                    // Bağlantı Kullanım Şekli
                    this.stackConnectionType.Padding = new Thickness(searchPadding, 0, searchPadding, 2);
                    // Varsayılan Bağlantı Adresi
                    this.stackServiceAddress.Padding = new Thickness(sPadding, 2, sPadding, 15);
                }
                else //Landscape ise 
                {
                    // Landscape uses double the portrait ratios. A width of 640 gives 128 and 64.
                    searchPadding = width * 20 / 100;
                    var sPadding = width * 10 / 100;

                    // Fontlar
                    this.stackFonts.Padding = new Thickness(searchPadding, 5, searchPadding, 2);
                    // Bağlantı Kullanım Şekli
                    this.stackConnectionType.Padding = new Thickness(searchPadding, 0, searchPadding, 2);
                    // Varsayılan Bağlantı Adresi
                    this.stackServiceAddress.Padding = new Thickness(sPadding, 2, sPadding, 15);
                }
            }

            // The base layout runs after the paddings are set, so it uses the new values.
            base.OnSizeAllocated(width, height);
        }
    }
}
