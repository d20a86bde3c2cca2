/*
 * A popup page for emailing a report described by the report parameter object passed to its
 * constructor. On appearing it fills the address fields from those parameters. Sending requires at
 * least one address and a server connection, copies the form into the same parameter object, calls
 * the reports worker, and closes every popup on success. The loading indicator and button state
 * are toggled around the awaited work.
 */
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Worker.Reports;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendReportEmail : PopupPage
    {
        eReportParameter _Parameters;
        public SendReportEmail(eReportParameter Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();
        }

        /// <summary>
        /// Returning false keeps the popup open when the background is tapped, so the close button
        /// or a successful send dismisses it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }
        protected override void OnAppearing()
        {
            if (_Parameters != null)
            {
                txtEmailAddress.Text = _Parameters.EmailAddress;
                txtInfoEmailAddress.Text = _Parameters.InfoEmailAddress;
            }
            sData.hideIndicator(indicator);
            base.OnAppearing();
        }

        private async void btnSendEmail_Clicked(object sender, EventArgs e)
        {
            using (wReports w = new wReports())
            {

                string EmailAddres = txtEmailAddress.Text;
                // The info address counts only while the toggle is on, so with the toggle off and
                // a blank main address the check below rejects the send.
                string InfoEmailAddress = rbInfoEmail.IsToggled ? txtInfoEmailAddress.Text : "";
                if (string.IsNullOrWhiteSpace(EmailAddres) && string.IsNullOrWhiteSpace(InfoEmailAddress))
                {
                    sData.ShortMessage("Mail adresi boş bırakılamaz.");
                    return;
                }

                sData.showIndicator(indicator);

                // On a failed connection check the parameters are left untouched.
                if (!(await sData.isServerConnected()))
                {
                    await Task.Delay(50);
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    return;
                }
                // Disabled while the send is awaited so a second tap cannot start another send.
                btnSendEmail.IsEnabled = false;
                _Parameters.EmailAddress = EmailAddres;
                _Parameters.InfoEmailAddress = InfoEmailAddress;
                _Parameters.EmailNote = txtEmailNote.Text;
                eOperationResult<string> mailResult = await w.sendEmail(_Parameters);
                // A null result shows no message, but the button and indicator are still restored
                // below.
                if (mailResult != null)
                {
                    if (mailResult.IsSucceeded)
                    {
                        await Task.Delay(100);
                        await Navigation.PopAllPopupAsync();
                    }
                    sData.ShortMessage(mailResult.Message);
                }
                btnSendEmail.IsEnabled = true;
                sData.hideIndicator(indicator);
                // Puts the typed info address back even when an empty one was sent, so it
                // reappears next time the page opens.
                _Parameters.InfoEmailAddress = txtInfoEmailAddress.Text;
            }
        }

        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
