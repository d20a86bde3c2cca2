/*
 * Event handlers and the parameter-gathering step for a stock report screen.
 * PrepareEmailOrCreateFile checks the server connection, copies dates, code fields, picker choices
 * and balance switches into the shared _Parameters object, then applies a required-field rule that
 * depends on _Parameters.ReportName. It returns true only when the parameters may be used.
 * Focusing a code or specode field opens a popup and records which field opened it in
 * stockCardOrder or specodeOrder. The remaining handlers adjust the date group's padding to the
 * screen size and flip the balance switches on tap.
 */
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
	public partial class StockParameters : mCntPage
	{
        /// <summary>
        /// Fills _Parameters from the screen and returns whether the report may go ahead. The busy
        /// indicator is shown at the start and hidden again on every return path, so a new early
        /// return must also call hideIndicator. Fields that are not reassigned here, such as
        /// CostPrice when no cost is picked, keep whatever value _Parameters already held.
        /// </summary>
        private async Task<bool> PrepareEmailOrCreateFile()
        {
            sData.showIndicator(indicator);

            // Nothing is read from the screen when the server is unreachable, so _Parameters is
            // left unchanged on this path.
            if (!await sData.isServerConnected())
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return false;
            }

            // Each date is formatted with the screen format and parsed back, so only the calendar
            // date reaches _Parameters and the time part is dropped.
            _Parameters.Date1 = sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.Date2 = sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(sData.DateStringFormatForScreen()));


            _Parameters.StockCode = txtCardCode.Text;
            _Parameters.StockCode2 = txtCardCode2.Text;
            _Parameters.SSpecode1 = txtSpecode1.Text;
            _Parameters.SSpecode2 = txtSpecode2.Text;
            _Parameters.SSpecode3 = txtSpecode3.Text;
            _Parameters.SSpecode4 = txtSpecode4.Text;
            _Parameters.SSpecode5 = txtSpecode5.Text;

            // SSqlQuery is copied only when the user's specode setting is active. Otherwise it
            // keeps its earlier value.
            if (sData.ActiveUser.UserDetail.isActiveSSpecodes)
            {
                _Parameters.SSqlQuery = sData.ActiveUser.UserDetail.SSqlQuery;
            }

            // The picker shows names, so the selected text is matched against _stockCost by Name
            // and the matching entry's Code is stored. If no entry matches, CostPrice is not
            // changed.
            var CostText = PickerCostList.SelectedItem == null ? "" : PickerCostList.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(CostText))
            {
                var sel = _stockCost.FirstOrDefault(x => x.Name == CostText);
                if (sel != null)
                {
                    _Parameters.CostPrice = sel.Code;
                }
            }

            var WarehouseText = PickerWarehouseList.SelectedItem == null ? "" : PickerWarehouseList.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(WarehouseText))
            {
                // _WarehouseList may be null, which is treated like no match. The stored
                // WarehouseCode is the entry's NAME, the same text the picker shows.
                var warehouse = _WarehouseList == null ? null : _WarehouseList.FirstOrDefault(f => f.NAME == WarehouseText);
                if (warehouse != null)
                {
                    _Parameters.WarehouseCode = warehouse.NAME;
                }
            }

            _Parameters.DebitBalance = rbDebitBalance.IsToggled;
            _Parameters.CreditBalance = rbCreditBalance.IsToggled;
            _Parameters.NoBalance = rbNoBalance.IsToggled;

            _Parameters.InfoEmailAddress = sData.ActiveUser.UserDetail.DeclarationMailAddress;

            // Only StokExtre and DepodakiUrunler have a required field. Every other report name
            // passes without further checks.
            switch (_Parameters.ReportName)
            {
                case "StokExtre":        // Stok Extresi
                    if (string.IsNullOrWhiteSpace(_Parameters.StockCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Stok kodu boş bırakılamaz..");
                        return false;
                    }
                    sData.hideIndicator(indicator);
                    return true;

                case "DepodakiUrunler":         // Depodaki Urunler
                    if (string.IsNullOrWhiteSpace(_Parameters.WarehouseCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Depo kodu boş bırakılamaz..");
                        return false;
                    }
                    sData.hideIndicator(indicator);
                    return true;

                default:
                    sData.hideIndicator(indicator);
                    return true;

            }
        }

        async void txtCardCode_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // Records that the first stock code field opened the popup, and the popup starts from
            // that field's current text.
            stockCardOrder = 1;
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popStockCard(txtCardCode.Text));
        }
        async void txtCardCode2_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // Same as the first stock code field, but it marks the second field with 2.
            stockCardOrder = 2;
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popStockCard(txtCardCode2.Text));
        }

        async void txtSpecode1_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            // Each specode field sets its own order number and passes that number, together with
            // its current text, to the popup. The five specode handlers differ only in these
            // values and in the text box they read.
            specodeOrder = 1;
            eSpecodeSP specode = new eSpecodeSP();
            specode.SpecodeType = 2;
            specode.SpecodeNumber = 1;
            specode.Specode = txtSpecode1.Text;
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSpecodes(specode));
        }
        async void txtSpecode2_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            specodeOrder = 2;
            eSpecodeSP specode = new eSpecodeSP();
            specode.SpecodeType = 2;
            specode.SpecodeNumber = 2;
            specode.Specode = txtSpecode2.Text;
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSpecodes(specode));
        }
        async void txtSpecode3_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            specodeOrder = 3;
            eSpecodeSP specode = new eSpecodeSP();
            specode.SpecodeType = 2;
            specode.SpecodeNumber = 3;
            specode.Specode = txtSpecode3.Text;

            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSpecodes(specode));
        }
        async void txtSpecode4_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            specodeOrder = 4;
            eSpecodeSP specode = new eSpecodeSP();
            specode.SpecodeType = 2;
            specode.SpecodeNumber = 4;
            specode.Specode = txtSpecode4.Text;

            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSpecodes(specode));
        }
        async void txtSpecode5_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            specodeOrder = 5;
            eSpecodeSP specode = new eSpecodeSP();
            specode.SpecodeType = 2;
            specode.SpecodeNumber = 5;
            specode.Specode = txtSpecode5.Text;
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSpecodes(specode));
        }

        /// <summary>
        /// On tablets wider than 500, the side padding centres a 500-wide band. At width 800 each
        /// side gets (800 - 500) / 2 = 150. At width 400 or less, each side gets 5% of the width,
        /// so 400 gives 20. On a phone in portrait each side gets 5% of the width, so 360 gives 18.
        /// In landscape it gets 10%, so 640 gives 64. For any other idiom the padding is left as it
        /// is.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double gridPaddingVal1 = 0;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    double widthscale1 = (width - 350) / 2;
                    gridPaddingVal1 = (width - 500) / 2;
                    stackDateGroup.Padding = new Thickness(gridPaddingVal1, 10, gridPaddingVal1, 15);
                }
                else
                {
                    gridPaddingVal1 = width * 5 / 100;
                    double widthscale1 = width * 15 / 100;
                    stackDateGroup.Padding = new Thickness(gridPaddingVal1, 10, gridPaddingVal1, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                if (width < height)
                {
                    gridPaddingVal1 = width * 5 / 100;
                    double widthscale1 = width * 15 / 100;
                    stackDateGroup.Padding = new Thickness(gridPaddingVal1, 10, gridPaddingVal1, 15);
                }
                else
                {
                    gridPaddingVal1 = width * 10 / 100;
                    double widthscale1 = width * 30 / 100;
                    stackDateGroup.Padding = new Thickness(gridPaddingVal1, 10, gridPaddingVal1, 15);
                }
            }
            // The base layout runs after the padding is set, so it sizes the page with the new
            // padding.
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// The three balance switches flip independently of each other. Any combination can be on,
        /// including all of them or none.
        /// </summary>
        private void rbDebitBalance_Tapped(System.Object sender, System.EventArgs e)
        {
            rbDebitBalance.IsToggled = !rbDebitBalance.IsToggled;
        }

        private void rbCreditBalance_Tapped(System.Object sender, System.EventArgs e)
        {
            rbCreditBalance.IsToggled = !rbCreditBalance.IsToggled;
        }

        private void rbNoBalance_Tapped(System.Object sender, System.EventArgs e)
        {
            rbNoBalance.IsToggled = !rbNoBalance.IsToggled;
        }
    }
}
