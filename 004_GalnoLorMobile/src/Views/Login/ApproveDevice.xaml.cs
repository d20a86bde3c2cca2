/*
 * Two independent buttons. Query looks up a serial number through wUserManager.CheckLicence and
 * fills the name field when a licence is found. Approve sends the serial number and the name
 * through ServiceObject to DeviceLicence/SaveDevice and shows the server's answer. Approve does
 * not need a prior Query, only both fields filled.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.EntityMain.Common.Licence;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.Worker.User;

namespace GalnoLor.Mobile.Views.Login
{
    /// <summary>
    /// For a user with the ApproveDevice right: looks up another device's licence record by its
    /// serial number and registers it on the server, as DeviceSettingsPage does for this device.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ApproveDevice : ContentPage
    {
        public ApproveDevice()
        {
            InitializeComponent();
        }

        private async void Query_Clicked(object sender, EventArgs e)
        {
            using (wUserManager w = new wUserManager())
            {
                // Only the serial number is set in the lookup entity.
                eOperationResult<eDeviceLicence> result = await w.CheckLicence(new eDeviceLicence() { DeviceIdentifier = txtDeviceSerialNumber.Text });
                // When ReturnData is not an eDeviceLicence object, the as-cast gives null, and the
                // message branch runs even for a successful result.
                eDeviceLicence licence = result.ReturnData as eDeviceLicence;
                if (result.IsSucceeded && licence != null)
                {
                    txtUserName.Text = licence.UserName;
                    sData.ShortMessage("Cihaz sisteme kayıtlı.");
                }
                else
                {
                    sData.ShortMessage(result.Message);
                }
            }
        }

        private async void Approve_Clicked(object sender, EventArgs e)
        {
            // IsNullOrEmpty lets whitespace-only text through.
            if (string.IsNullOrEmpty(txtDeviceSerialNumber.Text) || string.IsNullOrEmpty(txtUserName.Text))
            {
                sData.ShortMessage("Cihaz seri no ve Ad Soyad alanı boş bırakılamaz..");
                return;
            }
            eDeviceLicence entity = new eDeviceLicence();
            entity.DeviceIdentifier = txtDeviceSerialNumber.Text;
            entity.UserName = txtUserName.Text;
            ServiceObject<eDeviceLicence> serv = new ServiceObject<eDeviceLicence>();
            // The server gets 15 seconds. Any failure comes back from ServiceObject as a result
            // with a message, so the alert below covers both outcomes.
            var result = await serv.GetData(15, "DeviceLicence/SaveDevice", new { Entity = entity, SetNotify = false });
            if (result != null)
                await DisplayAlert(result.IsSucceeded ? "BİLGİ " : "UYARI !.", result.Message, "Tamam");
        }
    }
}
