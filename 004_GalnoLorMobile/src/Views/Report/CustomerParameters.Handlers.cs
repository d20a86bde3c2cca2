/*
 * Gathers the report filter values from the page's date pickers, code fields and balance switches
 * into _Parameters, then checks them for the selected report. Focusing a code field opens a picker
 * popup. The handlers for shared popups first store which field asked, in customerCardOrder or
 * specodeOrder. PrepareEmailOrCreateFile shows the indicator and returns true when the caller may
 * go on. On false it has already hidden the indicator and shown a message. OnSizeAllocated sets
 * the side padding of the date group from the device type and the page width.
 */
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
        public partial class CustomerParameters : mCntPage
    {
        /// <summary>
        /// Order matters here: the server check runs before any field is read, so an unreachable
        /// server leaves _Parameters untouched. On a true result the indicator is still shown,
        /// because only the failure paths hide it.
        /// </summary>
        private async Task<bool> PrepareEmailOrCreateFile()
        {
            sData.showIndicator(indicator);
            if (await sData.isServerConnected() == false)
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return false;
            }
            // Each picker date is formatted with the screen date format and parsed back through
            // DateTimeFromScreen. Taking .Date first drops the time of day before this round trip.
            _Parameters.Date1 = sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.Date2 = sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.CustomerCode = txtCardCode.Text;
            _Parameters.CustomerCode2 = txtCardCode2.Text;
            _Parameters.SalesmanCode = txtSalesmanCode.Text;
            _Parameters.Specode1 = txtSpecode1.Text;
            _Parameters.Specode2 = txtSpecode2.Text;
            _Parameters.Specode3 = txtSpecode3.Text;
            _Parameters.Specode4 = txtSpecode4.Text;
            _Parameters.Specode5 = txtSpecode5.Text;
            // When the user's detail has isActiveCSpecodes set, the salesman code typed on screen
            // is overwritten by the user's own code. The user's query is also passed along. Both
            // replace what was copied from the fields above.
            if (sData.ActiveUser.UserDetail.isActiveCSpecodes)
            {
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.CSPlasiyerCode;
                _Parameters.CSqlQuery = sData.ActiveUser.UserDetail.CSqlQuery;
            }
            _Parameters.CustomerName = lblCardName.Text;
            _Parameters.DebitBalance = rbDebitBalance.IsToggled;
            _Parameters.CreditBalance = rbCreditBalance.IsToggled;
            _Parameters.NoBalance = rbNoBalance.IsToggled;
            // The address comes from the active user, not from any field on this page.
            _Parameters.InfoEmailAddress = sData.ActiveUser.UserDetail.DeclarationMailAddress;

            // Only the three statement-type report names need a customer code. Every other name,
            // listed or not, falls to default and passes without checks.
            switch (_Parameters.ReportName)
            {
                case "CariExtre":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        // The short delay comes before the indicator is hidden and the message
                        // shown. This matches the delay used before pushing popups below.
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return false;
                    }
                    else
                        return true;
                case "StokluCariExtre":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return false;
                    }
                    else
                        return true;
                case "CariStokTercih":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return false;
                    }
                    else
                        return true;
                case "CariBakiyeListe":
                case "HareketGormeyenCariler":
                case "EncokSatisYapilanCari":                
                case "EncokAlimYapilanCari":
                case "MusteriCekSenetListe":
                case "BekleyenSiparisler":
                default:
                    return true;
            }
        }
        /// <summary>
        /// The first customer field stores 1 before opening the shared customer popup. The second
        /// field uses the same popup with 2, so customerCardOrder holds whichever field was focused
        /// last. The popup gets the field's current text.
        /// </summary>
        private async void txtCardCode_Focused(object sender, FocusEventArgs e)
        {
            customerCardOrder = 1;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popCustomerCard(txtCardCode.Text));
        }
        private async void txtCardCode2_Focused(object sender, FocusEventArgs e)
        {
            customerCardOrder = 2;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popCustomerCard(txtCardCode2.Text));
        }
        /// <summary>
        /// Only one salesman field exists, so no order value is stored, and the popup gets no
        /// starting text.
        /// </summary>
        private async void txtSalesmanCode_Focused(object sender, FocusEventArgs e)
        {
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSalesmanCard());
        }
        /// <summary>
        /// Each special-code handler builds an eSpecodeSP with SpecodeType 1 and SpecodeNumber
        /// equal to its field index (1 to 5). It seeds it with the field's current text.
        /// specodeOrder gets the same index before the shared popup opens.
        /// </summary>
        private async void txtSpecode1_Focused(object sender, FocusEventArgs e)
        {
            specodeOrder = 1;
            eSpecodeSP specs = new eSpecodeSP();
            specs.SpecodeType = 1;
            specs.SpecodeNumber = 1;
            specs.Specode = txtSpecode1.Text;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSpecodes(specs));
        }
        private async void txtSpecode2_Focused(object sender, FocusEventArgs e)
        {
            specodeOrder = 2;
            eSpecodeSP specs = new eSpecodeSP();
            specs.SpecodeType = 1;
            specs.SpecodeNumber = 2;
            specs.Specode = txtSpecode2.Text;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSpecodes(specs));
        }
        private async void txtSpecode3_Focused(object sender, FocusEventArgs e)
        {
            specodeOrder = 3;
            eSpecodeSP specs = new eSpecodeSP();
            specs.SpecodeType = 1;
            specs.SpecodeNumber = 3;
            specs.Specode = txtSpecode3.Text;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSpecodes(specs));
        }
        private async void txtSpecode4_Focused(object sender, FocusEventArgs e)
        {
            specodeOrder = 4;
            eSpecodeSP specs = new eSpecodeSP();
            specs.SpecodeType = 1;
            specs.SpecodeNumber = 4;
            specs.Specode = txtSpecode4.Text;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSpecodes(specs));
        }
        private async void txtSpecode5_Focused(object sender, FocusEventArgs e)
        {
            specodeOrder = 5;
            eSpecodeSP specs = new eSpecodeSP();
            specs.SpecodeType = 1;
            specs.SpecodeNumber = 5;
            specs.Specode = txtSpecode5.Text;
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popSpecodes(specs));
        }
        /// <summary>
        /// Only the horizontal padding changes. Top is always 10 and bottom 15. On idioms other
        /// than Tablet and Phone the padding is left as it was.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double calcpadding = 0;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // A tablet wider than 500 centres the date group in a 500-wide column. For
                // example, width 800 gives (800 - 500) / 2 = 150 on each side. At width 400 it
                // uses 5% instead, which is 20 on each side.
                if (width > 500)
                {
                    double pad = (width - 500) / 2;
                    stackDateGroup.Padding = new Thickness(pad, 10, pad, 15);
                }
                else
                {
                    calcpadding = width * 5 / 100;
                    stackDateGroup.Padding = new Thickness(calcpadding, 10, calcpadding, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                // A phone in portrait uses 5% per side, so width 360 gives 18. In landscape it
                // uses 10%, so width 740 gives 74.
                if (width < height)
                {
                    calcpadding = width * 5 / 100;
                    stackDateGroup.Padding = new Thickness(calcpadding, 10, calcpadding, 15);
                }
                else
                {
                    calcpadding = width * 10 / 100;
                    stackDateGroup.Padding = new Thickness(calcpadding, 10, calcpadding, 15);
                }
            }
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// The three balance switches toggle on their own. No handler clears the others, so any
        /// mix, including all or none, reaches _Parameters.
        /// </summary>
        private void rbDebitBalance_Tapped(object sender, EventArgs e)
        {
            rbDebitBalance.IsToggled = !rbDebitBalance.IsToggled;
        }

        private void rbCreditBalance_Tapped(object sender, EventArgs e)
        {
            rbCreditBalance.IsToggled = !rbCreditBalance.IsToggled;
        }

        private void rbNoBalance_Tapped(object sender, EventArgs e)
        {
            rbNoBalance.IsToggled = !rbNoBalance.IsToggled;
        }
    }
}
