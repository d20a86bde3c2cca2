/*
 * Shows a popup list of cash cards to pick one, but only when the transaction type passed in is
 * customer collection or one of the two sales-return invoice types; for any other value no cards
 * are loaded. The constructor stores the type and starts loading cards in the background. The
 * search bar filters the loaded list in memory, Select stores the chosen card and Close clears it.
 * When the popup disappears, the stored card, or null, is sent on the "popCash" message for a
 * subscriber to receive.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using System.Threading.Tasks;
using GalnoLor.Mobile.Worker.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.StockCard;
using GalnoLor.Mobile.Worker.Cash;
using GalnoLor.EntityMain.Cash.CashCard;
using System.Linq;
using GalnoLor.Mobile.Worker.Bank;
using GalnoLor.EntityMain.Bank.BankCard;

namespace GalnoLor.Mobile.Views.Collection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popCashBankCard : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Holds the selection that OnDisappearing publishes; null means nothing was chosen.
        /// </summary>
        eCashCard cashCard;
        IList<eCashCard> _cashList;
        eBankCard bankCard;
        IList<eBankCard> _bankList;
        int _Source = -1;
        public popCashBankCard(int Source)
        {
            _Source = Source;
            InitializeComponent();
            // GetCardList is async void, so the constructor returns before the cards arrive; until
            // then _cashList is null and any search sets ItemsSource to null.
            GetCardList();
        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps the popup open when the background is tapped.
            return false;
        }

        protected override void OnAppearing()
        {
            // Focus is queued on the main thread rather than called directly.
            Device.BeginInvokeOnMainThread(() =>
            {
                txtSearchBar.Focus();
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            try
            {
                if (_Source == (int)enTransactionType.MusteriTahsilat || _Source == (int)enTransactionType.SatisIadeFaturasi || _Source == (int)enTransactionType.AcikHesapSatisIadeFaturasi)
                {
                    // The message is sent even when cashCard is null, so receivers also get null
                    // after Close; any exception is swallowed so that base.OnDisappearing still
                    // runs.
                    MessagingCenter.Send(this, "popCash", cashCard);
                }
            }
            catch (Exception)
            {
            }
            base.OnDisappearing();
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var SearchText = txtSearchBar.Text;
            if (_Source == (int)enTransactionType.MusteriTahsilat || _Source == (int)enTransactionType.SatisIadeFaturasi || _Source == (int)enTransactionType.AcikHesapSatisIadeFaturasi)
            {
                IList<eCashCard> list = _cashList;
                if (list != null && !string.IsNullOrWhiteSpace(SearchText))
                {
                    // Keeps cards whose code or name contains the text, ignoring case; for example
                    // "ab" matches a code of "XAB1".
                    list = list.Where(c => c.CODE.ToLower().Contains(SearchText.ToLower())
                    || c.NAME.ToLower().Contains(SearchText.ToLower())
                    || c.CODE.ToUpper().Contains(SearchText.ToUpper())
                    || c.NAME.ToUpper().Contains(SearchText.ToUpper())
                    || c.CODE.Contains(SearchText)
                    || c.NAME.Contains(SearchText)).ToList();
                }
                if (list != null)
                {
                    var myList = list.ToList();
                    lstCardList.ItemsSource = myList;
                }
                else
                    lstCardList.ItemsSource = list;
            }
        }

        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            // Clearing the selection before closing makes OnDisappearing send null.
            cashCard = null;
            bankCard = null;
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync(true);
        }

        async void GetCardList()
        {
            if (_Source == (int)enTransactionType.MusteriTahsilat || _Source == (int)enTransactionType.SatisIadeFaturasi || _Source == (int)enTransactionType.AcikHesapSatisIadeFaturasi)
            {
                using (wCashManager wcash = new wCashManager())
                {
                    _cashList = await wcash.cashCardList();
                    lstCardList.ItemsSource = _cashList;
                }
            }
        }

        private async void btnSelect_Clicked(object sender, EventArgs e)
        {
            // With no row selected, a short message is shown and the popup stays open.
            if (lstCardList.SelectedItem == null)
            {
                await Task.Delay(50);
                sData.ShortMessage("Seçim yapın.");
                return;
            }

            if (_Source == (int)enTransactionType.MusteriTahsilat || _Source == (int)enTransactionType.SatisIadeFaturasi || _Source == (int)enTransactionType.AcikHesapSatisIadeFaturasi)
            {
                // The as cast yields null if the selected item is not an eCashCard.
                cashCard = lstCardList.SelectedItem as eCashCard;
            }
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync(true);
        }
    }
}
