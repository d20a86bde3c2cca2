/*
 * Fills the device-settings form from the device-info plugin and registers the device's licence.
 * On load it hashes the device id, shows the hash as the serial number, and asks the user worker
 * whether a licence exists for it. Save sends the entered name and the same hash to the
 * DeviceLicence/SaveDevice service. On success it then checks camera and location permissions.
 * Save reads the identifier back from txtDeviceSerialNumber, so it depends on DeviceInfo having
 * filled that box.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Vibrate;
using Plugin.Permissions.Abstractions;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Acr.UserDialogs;

using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.Worker.User;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.CustomControls;

using Plugin.DeviceInfo.Abstractions;
using Plugin.DeviceInfo;
using GalnoLor.EntityMain.Common.Licence;

namespace GalnoLor.Mobile.Views.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceSettingsPage : ContentPage
    {

        public DeviceSettingsPage()
        {
            InitializeComponent();
            // DeviceInfo is async void and is not awaited, so the fields fill in after the
            // constructor returns and the page may show before the licence check ends.
            DeviceInfo();
        }
        #region[DeviceInfo_ Metods]
        private async void DeviceInfo()
        {
            using (wUserManager w = new wUserManager())
            {
                using (LoginManager loginDB = new LoginManager())
                {
                    var device = CrossDeviceInfo.Current;

                    txtDeviceBrand.Text = device.Model;
                    txtDeviceOS.Text = device.Platform.ToString();

                    // A fixed prefix is joined to the raw device id and hashed through
                    // LoginManager. This hash, not the raw id, is the identifier sent by both the
                    // licence check and Save.
                    string strHashCode = loginDB.Hash("lorlarix" + device.Id);
                    txtDeviceSerialNumber.Text = strHashCode;

                    eDeviceLicence LicenceData = new eDeviceLicence();
                    // The identifier is read back from the text box, so the check uses the same
                    // value Save will later send.
                    LicenceData.DeviceIdentifier = txtDeviceSerialNumber.Text;

                    eOperationResult<eDeviceLicence> WorkerResult = await w.CheckLicence(LicenceData);
                    if (WorkerResult.IsSucceeded)
                    {
                        eDeviceLicence LicenceFile = WorkerResult.ReturnData as eDeviceLicence;
                        // If the call succeeds but returns no licence object, the name field stays
                        // empty and no message is shown.
                        if (LicenceFile != null)
                        {
                            txtUserName.Text = LicenceFile.UserName;
                            sData.ShortMessage("Cihazınız sisteme kayıtlı.");
                        }
                    }
                    else
                    {
                        sData.ShortMessage(WorkerResult.Message);
                    }
                }
            } 
        }
        #endregion
        #region[Control_Metods]
        private async void Save_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtUserName.Text))
            {
                sData.ShortMessage("Ad Soyad alanı boş bırakılamaz..");
                return;
            }
            eDeviceLicence entity = new eDeviceLicence();
            entity.DeviceIdentifier = txtDeviceSerialNumber.Text;
            // For example, name "X", OS "Android" and brand "SM-A505" give "X_Android_SM-A505".
            entity.UserName = txtUserName.Text + "_" + txtDeviceOS.Text + "_" + txtDeviceBrand.Text;

            var objs = new { Entity = entity, SetNotify = false };
            ServiceObject<eDeviceLicence> serv = new ServiceObject<eDeviceLicence>();
            var LicenceResult = await serv.GetData(15, "DeviceLicence/SaveDevice", objs);

            // A null result shows no alert and still goes on to the permission checks; only an
            // explicit failure returns early.
            if (LicenceResult != null)
            {
                if (LicenceResult.IsSucceeded)
                {
                    await DisplayAlert("BİLGİ ", LicenceResult.Message, "Tamam");
                }
                else
                {
                    await DisplayAlert("UYARI !.", LicenceResult.Message, "Tamam");
                    return;
                }
            }

            // An exception from any check is caught and ignored, so the later checks and the final
            // toast are skipped but the page stays open.
            try
            {
                await Task.Delay(50);
                sData.ShortMessage("Uygulama izinler kontrol ediliyor.");
                await Task.Delay(150);

                // The checks are awaited one after another in this order.
                await Permissions.CheckPermissions(Permission.Camera);
                await Permissions.CheckPermissions(Permission.Location);
                await Permissions.CheckPermissions(Permission.LocationAlways);
                await Task.Delay(50);

                sData.ShortMessage("Uygulama izinleri tamamlandı.");

            }
            catch (Exception){}
        }
        #endregion
    }
}
