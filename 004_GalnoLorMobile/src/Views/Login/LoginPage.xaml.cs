/*
 * Runs the sign-in screen, keeping its state in the static sData holder and the local SQLite
 * tables. When the page appears, it loads the saved login row into sData.LocalDb and the input
 * fields, and may sign in automatically once. On first run, when no row exists, it stores demo
 * settings, registers the device with the service and writes default printer settings instead.
 * Login checks the credentials with the server, rewrites the saved row and swaps the font-size
 * style resources. It then opens the main page, optionally syncs server files and makes sure a
 * printer settings row exists.
 */
using GalnoLor.EntityMain.Common;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Licence;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Login;
using GalnoLor.Mobile.Views.Main;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.User;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Gates automatic sign-in: auto-login runs only while this is zero, and it is incremented
        /// first, so later appearances of the same page instance do not log in again; a caller can
        /// pass a nonzero value to turn auto-login off.
        /// </summary>
        int _LoginCount;

        public LoginPage(int LoginCount)        {

            _LoginCount = LoginCount;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override void OnAppearing()
        {
            // Login is async void and returns at its first await, so when auto-login fires this
            // hide call runs while the server check may still be pending.
            getDatabaseSettings();
            sData.hideIndicator(indicator);
        }
        void getDatabaseSettings()
        {
            try
            {

                using (LoginManager login = new LoginManager())
                {
                    // Get returns null only when no settings row has been stored yet, which sends
                    // the flow to the first-run branch.
                    LoginSettings login_ts = login.Get();
                    if (login_ts != null)
                    {
                        // Login reads the company and database fields from sData.LocalDb, so it
                        // must be set before any Login call.
                        sData.LocalDb = login_ts;
                        txtUserName.Text = login_ts.Code;
                        txtUserPassword.Text = login_ts.UserPassword;
                        rbRememberMe.IsToggled = login_ts.isRemember;
                        // Both the saved remember flag and a zero counter are required; with
                        // remember off, the fields are only prefilled.
                        if (sData.LocalDb.isRemember && _LoginCount == 0)
                        {
                            _LoginCount++;
                            Login();
                        }
                    }
                    else  //Tablo ilk kez oluşuyor...
                    {
                        // SetDemoSettings is async void and is not awaited, so this method returns
                        // before the device registration request completes.
                        SetDemoSettings();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        void Login_OnClicked(object sender, EventArgs e)
        {
            Login();
        }

        protected override void OnSizeAllocated(double Width, double Height)
        {
            // The product is negative only when exactly one dimension is negative; zero or two
            // negative sizes still fall through to the layout code.
            if (Width * Height < 0) return;
            // Portrait example: 400x800 gives two equal rows with the second column at zero width,
            // and the content goes to row 1, column 0. Landscape (800x400) collapses row 1 instead
            // and places the content in column 1.
            if (Width < Height)
            {
                MainGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                MainGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Star);
                Grid.SetRow(ContentStacklayout, 1);
                Grid.SetColumn(ContentStacklayout, 0);
            }
            else
            {
                MainGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
                MainGrid.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Star);
                MainGrid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                Grid.SetRow(ContentStacklayout, 0);
                Grid.SetColumn(ContentStacklayout, 1);
            }
            // The grid is rearranged before the base call, so the base layout pass uses the new
            // row and column sizes.
            base.OnSizeAllocated(Width, Height);
        }

        private async void Login()
        {
            using (LoginManager loginDB = new LoginManager())
            {
                // The button stays disabled until one of the exit paths re-enables it, which
                // blocks a second concurrent sign-in.
                btnLogin.IsEnabled = false;
                sData.showIndicator(indicator);
                Plugin.DeviceInfo.Abstractions.IDeviceInfo currentDevice = Plugin.DeviceInfo.CrossDeviceInfo.Current;
                // SetDemoSettings hashes the same prefix and device id, so the code sent here
                // matches the identifier registered on first run.
                string uniqueDeviceId = loginDB.Hash("lorlarix" + currentDevice.Id);
                eProgramInfo appInfo = new eProgramInfo();
                UserSP userSP = new UserSP();
                userSP.UserName = txtUserName.Text.Trim();
                userSP.Password = txtUserPassword.Text.Trim();
                userSP.DeviceCode = uniqueDeviceId;
                userSP.VersionNumber = appInfo.VersionNumber; //Uygulama Version
                userSP.IsFromLoginScreen = true;

                // With no saved settings, the company object keeps its default values and the
                // server receives no database names.
                eCompanyInfo company = new eCompanyInfo();
                if (sData.LocalDb != null)
                {
                    company.ID = sData.LocalDb.CompanyID;
                    company.SysDatabase = sData.LocalDb.SysDatabase;
                    company.CompanyDatabase = sData.LocalDb.CompanyDatabase;
                    company.PreviousCompanyDatabase = sData.LocalDb.PreviousCompanyDatabase;
                }

                // Only the user name is validated; an empty password is still sent to the server.
                if (String.IsNullOrWhiteSpace(userSP.UserName))
                {
                    btnLogin.IsEnabled = true;
                    sData.hideIndicator(indicator);
                    await DisplayAlert("HATA !.", "Kullanıcı adı boş bırakılamaz.", "TAMAM");
                    return;
                }

                try
                {
                    eUser user = null;
                    using (wUserManager um = new wUserManager())
                    {
                        user = await um.CheckUser(company, userSP); //Başarılı ise Login nesnesi gelir.
                    }

                    // A null user means the check failed. The active user is cleared and the page
                    // returns without showing any message of its own.
                    if (user == null)
                    {
                        btnLogin.IsEnabled = true;
                        sData.hideIndicator(indicator);
                        sData.ActiveUser = null;
                        return;
                    }

                    //Login ekranındaki bilgiler sqlite tablosuna kaydediliyor...
                    sData.ActiveUser = user;
                    using (LoginManager login = new LoginManager())
                    {

                        // The row starts from the current settings, so server addresses, usage
                        // type and font size carry over. Only the user, company and password
                        // fields are overwritten from the server response.
                        LoginSettings login_ts = sData.LocalDb;
                        login_ts.Code = user.SysUser.Code;
                        login_ts.Name = user.SysUser.Name;
                        login_ts.Surname = user.SysUser.Surname;
                        login_ts.SysDatabase = user.UserDetail.Company.SysDatabase;
                        login_ts.CompanyID = user.UserDetail.Company.ID;
                        login_ts.CompanyDatabase = user.UserDetail.Company.CompanyDatabase;
                        login_ts.PreviousCompanyDatabase = user.UserDetail.Company.PreviousCompanyDatabase;
                        // The password is stored only with remember on. Otherwise it is blanked
                        // and the flag is cleared, so the next appearance just prefills the user
                        // name.
                        if (rbRememberMe.IsToggled)
                        {
                            login_ts.UserPassword = user.SysUser.UserPassword;
                            login_ts.isRemember = true;
                        }
                        else
                        {
                            login_ts.UserPassword = "";
                            login_ts.isRemember = false;
                        }
                        // The table is cleared before the insert so it holds a single settings
                        // row. The row is re-inserted and published to sData only when Delete
                        // returns a non-negative value.
                        if (login.Delete() >= 0)
                        {
                            login.Insert(login_ts);
                            sData.LocalDb = login_ts;
                            sData.Company= user.UserDetail.Company; //11.02.2020
                        }
                        //Screen size binding
                        switch (login_ts.FontSize)
                        {
                            case "Small":
                                Application.Current.Resources["stlEntryMicro"] = Application.Current.Resources["stlEntrySmall"];
                                Application.Current.Resources["stlNumericEntryMicro"] = Application.Current.Resources["stlNumericEntrySmall"];
                                Application.Current.Resources["stlEditorMicro"] = Application.Current.Resources["stlEditorSmall"];
                                Application.Current.Resources["stlLeftLabelMicro"] = Application.Current.Resources["stlLeftLabelSmall"];
                                Application.Current.Resources["stlRightLabelMicro"] = Application.Current.Resources["stlRightLabelSmall"];
                                Application.Current.Resources["stlCenterLabelMicro"] = Application.Current.Resources["stlCenterLabelSmall"];
                                Application.Current.Resources["stlMenuLabelMicro"] = Application.Current.Resources["stlMenuLabelSmall"];
                                Application.Current.Resources["stlDatePickerMicro"] = Application.Current.Resources["stlDatePickerSmall"];
                                Application.Current.Resources["stlPickerMicro"] = Application.Current.Resources["stlPickerSmall"];
                                break;
                            case "Medium":
                                Application.Current.Resources["stlEntryMicro"] = Application.Current.Resources["stlEntryMedium"];
                                Application.Current.Resources["stlNumericEntryMicro"] = Application.Current.Resources["stlNumericEntryMedium"];
                                Application.Current.Resources["stlEditorMicro"] = Application.Current.Resources["stlEditorMedium"];
                                Application.Current.Resources["stlLeftLabelMicro"] = Application.Current.Resources["stlLeftLabelMedium"];
                                Application.Current.Resources["stlRightLabelMicro"] = Application.Current.Resources["stlRightLabelMedium"];
                                Application.Current.Resources["stlCenterLabelMicro"] = Application.Current.Resources["stlCenterLabelMedium"];
                                Application.Current.Resources["stlMenuLabelMicro"] = Application.Current.Resources["stlMenuLabelMedium"];
                                Application.Current.Resources["stlDatePickerMicro"] = Application.Current.Resources["stlDatePickerMedium"];
                                Application.Current.Resources["stlPickerMicro"] = Application.Current.Resources["stlPickerMedium"];
                                break;
                            default: //Normal
                                break;

                        }
                    }
                    if (sData.LocalDb.UsageType == (int)UsageType.Local || sData.LocalDb.UsageType == (int)UsageType.Hybrid)
                        await Task.Delay(100);  //iPhone 6 hatası...
                    // The main page is pushed before the sync and printer steps. An exception in
                    // those steps still reaches the catch below and shows the connection alert.
                    await Navigation.PushAsync(new MasterMainPage(), true);

                    #region Dosyaların sunucuyla eşitlenmesi..
                    // Syncing needs both the user's authorization flag and a reachable server; if
                    // the server is unreachable, only a short offline notice is shown.
                    if (sData.ActiveUser.AuthorizationDetail.UpdateOnLogin)
                    {
                        if (await sData.isServerConnected())
                        {
                            using (wFicheManager FichMng = new wFicheManager())
                            {
                                // The seven groups are transferred with true, then Rota separately
                                // with false.
                                await FichMng.FileTransfer(new List<string>() { "Stock", "Customer", "Currency", "lorlarix", "General", "Bank", "Cash" }, true);//filetransfer

                               await FichMng.FileTransfer(new List<string>() { "Rota" }, false);//filetransfer
                            }
                        }
                        else
                            sData.ShortMessage("Offline çalışıyorsunuz..");
                    }

                    #endregion //Dosyaların sunucuyla eşitlenmesi..


                    #region Printer Ayarı

                    // Default printer settings are written only when no row exists. After a first
                    // run, the demo path has already inserted its own row, so these Android values
                    // (zoom 5, step 15) apply only when that row is missing.
                    using (PrinterManager prtManager = new PrinterManager())
                    {
                        if (prtManager.Get() == null)
                        {
                            PrinterSettings prtSettings = new PrinterSettings();
                            prtSettings.PrinterType = "Local";
                            prtSettings.BluetoothType = "Lazer";
                            prtSettings.BtPrinterName = "";
                            prtSettings.BtPrinterMacAddress = "";
                            // On a platform other than iOS or Android, both zoom fields keep their
                            // defaults.
                            if (Device.RuntimePlatform== "iOS") //iOS = 2x
                            {
                                prtSettings.CameraZoom = 2;
                                prtSettings.ZoomIncrement = 1;
                            }
                            else if (Device.RuntimePlatform == "Android")
                            {
                                prtSettings.CameraZoom = 5; //Android = 1x
                                prtSettings.ZoomIncrement = 15;
                            }
                            prtSettings.IsExistFlash = true;
                            prtSettings.IsExistVibrate = true;
                            prtSettings.IsExistCompatibilityMode = true;
                            prtManager.Insert(prtSettings);
                        }
                    }
                    #endregion //Printer

                    sData.hideIndicator(indicator);
                }
                catch (Exception)
                {
                    btnLogin.IsEnabled = true;
                    // The return below still runs the finally block, which hides the indicator and
                    // re-enables the button again.
                    indicator.IsBusy = false;
                    await DisplayAlert("HATA !.", "Sunucu bağlantısı sağlanamadı.Ayarları kontrol edin.", "TAMAM"); return;
                }
                finally
                {
                    // The success path and the null-user path both pass through here, so the
                    // button is re-enabled after every attempt.
                    sData.hideIndicator(indicator);
                    btnLogin.IsEnabled = true;
                }
            }
        }
        async void btnSettings_Clicked(object sender, EventArgs e)
        {
            // Cancel, or dismissing the sheet, yields a value that matches no case, so nothing
            // opens.
            var res = await DisplayActionSheet("Ayarlar", "Vazgeç", null, new string[] { "Sunucu Ayarları", "Cihaz Kayıt İşlemi", "Printer/Kamera" });
            switch (res)
            {
                case "Sunucu Ayarları":
                    await Navigation.PushAsync(new ServiceSettingsPage(), true);
                    break;
                case "Cihaz Kayıt İşlemi":
                    await Navigation.PushAsync(new DeviceSettingsPage(), true);
                    break;
                case "Printer/Kamera":
                    await Navigation.PushAsync(new PrinterSettingsPage(), true);
                    break;

            }

        }
        /// <summary>
        /// Runs only when the settings table is empty. It seeds the local row, prefills the form,
        /// registers this device with the service and writes a printer row, in that order.
        /// </summary>
        async void SetDemoSettings()
        {
            try
            {

                using (LoginManager loginDB = new LoginManager())
                {
                    LoginSettings login_ts = new LoginSettings();
                    login_ts.LocalAdress = "http://";
                    login_ts.Wan1Adress = "http://";
                    login_ts.Wan2Adress = "http://";

                   login_ts.Wan3Adress = "http://demo-server.example/";

                    login_ts.PrinterAdress = "http://demo-server.example/";
                    login_ts.ActiveAdress = "Wan3";

                    login_ts.Surname = "demo";
                    login_ts.UsageType = 2;
                    // "Micro" is not a case in Login's font switch, so the demo user keeps the
                    // default style resources.
                    login_ts.FontSize = "Micro";

                    login_ts.Code = "demo";
                    login_ts.Name = "demo";
                    login_ts.Surname = "demo";
                    login_ts.UserPassword = "demo";
                    // Because the auto-login check lives only in the stored-row branch of
                    // getDatabaseSettings, the demo row does not sign in now. It signs in on the
                    // next appearance while the counter is still zero.
                    login_ts.isRemember = true;
                    rbRememberMe.IsToggled = true;
                    txtUserName.Text = "demo";
                    txtUserPassword.Text = "demo";
                    // The row is stored and published before the network call, so the local
                    // settings survive a failed registration.
                    loginDB.Insert(login_ts);
                    sData.LocalDb = login_ts;

                    //Cihaz kayıt
                    Plugin.DeviceInfo.Abstractions.IDeviceInfo currentDevice = Plugin.DeviceInfo.CrossDeviceInfo.Current;
                    eDeviceLicence device = new eDeviceLicence();
                    device.DeviceIdentifier = loginDB.Hash("lorlarix" + currentDevice.Id);
                    // The name is a fixed label followed by the raw device id, the platform and
                    // the model, joined with underscores.
                    device.UserName = "Net Plus -" + currentDevice.Id + "_" + currentDevice.Platform.ToString() + "_" + currentDevice.Model;
                    ServiceObject<eDeviceLicence> sO = new ServiceObject<eDeviceLicence>();
                    var rr = await sO.GetData(15, "DeviceLicence/SaveDevice", device);
                    // A null response is ignored; only a response that reports failure shows its
                    // message.
                    if (rr != null)
                        if (!rr.IsSucceeded)
                        {
                            sData.ShortMessage(rr.Message);
                        }
                    // This insert does not check for an existing printer row; Login's own printer
                    // step then finds this row and skips its defaults.
                    using (PrinterManager prtManager = new PrinterManager())
                    {
                        PrinterSettings prtSettings = new PrinterSettings();
                        prtSettings.PrinterType = "Local";
                        prtSettings.BluetoothType = "Lazer";
                        prtSettings.BtPrinterName = "";
                        prtSettings.BtPrinterMacAddress = "";

                        if (Device.RuntimePlatform == "iOS") //iOS = 2x
                        {
                            prtSettings.CameraZoom = 2;
                            prtSettings.ZoomIncrement = 1;
                        }
                        else if (Device.RuntimePlatform == "Android")
                        {
                            prtSettings.CameraZoom = 10; //Android = 1x
                            prtSettings.ZoomIncrement = 10;
                            // Compatibility mode is set only on Android here, while Login's
                            // default row sets it for every platform.
                            prtSettings.IsExistCompatibilityMode = true;
                        }

                        prtManager.Insert(prtSettings);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
