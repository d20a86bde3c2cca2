/*
 * Shows a popup that searches stock cards in the local SQLite store and reports the chosen card
 * back to its opener. The search text starts as the code passed in, and each edit reruns the query
 * into the list. The select and close buttons set the shared stock field and then close all
 * popups. Closing always triggers the "popStock" message carrying that field.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using GalnoLor.EntityMain.Stock;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popStockCard : PopupPage
    {
        eStockCardForList stock;
        IList<eStockCardForList> _stockList;
        public popStockCard(string Code)
        {
            InitializeComponent();
            this.txtSearchBar.Text = Code;
            GetStockList();
        }

        protected override bool OnBackgroundClicked()
        {
            return false; //false -> Popup close etmez.
        }
        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                txtSearchBar.Focus();
            });

            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Listeners get null when the popup closed without a valid selection.
            MessagingCenter.Send<popStockCard, eStockCardForList>(this, "popStock", stock);
            base.OnDisappearing();
        }

        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            GetStockList();
        }
        async void btnClose_Clicked(object sender, EventArgs e)
        {
            // Clears any earlier pick so that closing reports null.
            stock = null;
            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
        async void GetStockList()
        {
            using (var w = new SQLiteManager.Stock.StockLocalDB())
            {
                // The two empty strings and true are fixed query arguments; only the search text
                // varies.
                _stockList = await w.stockCardList(this.txtSearchBar.Text, "", "", true);
                this.lstCardList.ItemsSource = _stockList;
            }
        }

        async void btnSelect_Clicked(object sender, EventArgs e)
        {
            // The popup stays open until a row is selected.
            if (this.lstCardList.SelectedItem == null)
            {
                await System.Threading.Tasks.Task.Delay(50);
                Helper.sData.ShortMessage("Seçim yapın.");
                return;
            }
            stock = this.lstCardList.SelectedItem as eStockCardForList;

            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
