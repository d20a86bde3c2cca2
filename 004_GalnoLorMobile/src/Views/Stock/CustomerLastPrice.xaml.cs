/*
 * Popup showing a prepared list of last prices. The header reads purchase for Kind 1 and sales for
 * any other Kind, and the list is bound again on each appearance. Select sends the chosen row as a
 * message before closing, so a listener only gets a price on that path. Close sends nothing.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock
{
    /// <summary>
    /// Last sales (Kind 2) or purchase (Kind 1) prices of an item; the selected row is sent as
    /// "customerPrice" (ItemLine takes its net price).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerLastPrice : Rg.Plugins.Popup.Pages.PopupPage
    {
        private List<eCustomerLastPrice> _PriceList;

        public CustomerLastPrice(int Kind, List<eCustomerLastPrice> PriceList)
        {
            _PriceList = PriceList;
            InitializeComponent();
            lblHeader.Text = Kind == 1 ? "SON ALIŞ FİYATLARI" : "SON SATIŞ FİYATLARI";
        }

        protected override bool OnBackgroundClicked()
        {
            // Tapping outside does not close the popup; only the two buttons do.
            return false;
        }

        protected override void OnAppearing()
        {
            // Each appearance rebinds the same list object that was given to the constructor.
            lstCustomerPrice.BindingContext = _PriceList;
            base.OnAppearing();
        }

        async void btnSelect_Clicked(object sender, EventArgs e)
        {
            eCustomerLastPrice item = lstCustomerPrice.SelectedItem as eCustomerLastPrice;
            if (item == null)
            {
                // With nothing picked, the popup stays open and shows a message.
                sData.LongMessage("Fiyat seçimi yapılmamış.");
                return;
            }

            MessagingCenter.Send(this, "customerPrice", item);
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }

        async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
