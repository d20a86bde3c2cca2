/*
 * Shows a popup listing special campaign prices, where choosing a row copies its price into an
 * editable box. On select, the typed price is checked against the chosen row's PRICE1, written
 * into that row and broadcast through MessagingCenter under "SpecialCampaignPrice", then every
 * open popup is closed. Close dismisses without sending anything.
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popSpecialCampaignPrice : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Kept from the constructor and bound to the list only in OnAppearing.
        /// </summary>
        private List<eStockSpecialPrice> _PriceList;

        public popSpecialCampaignPrice(List<eStockSpecialPrice> PriceList)
        {
            _PriceList = PriceList;
            InitializeComponent();
            lblHeader.Text = "ÖZEL KAMPANYA FİYATLARI";
        }

        /// <summary>
        /// Returning false keeps the popup open when the outside area is tapped, so only the
        /// buttons close it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }

        protected override void OnAppearing()
        {
            lstCustomerPrice.BindingContext = _PriceList;
            txtPrice.IsEditable = true;
            base.OnAppearing();
        }

        async void btnSelect_Clicked(object sender, EventArgs e)
        {
            if (lstCustomerPrice.SelectedItem != null)
            {
                eStockSpecialPrice item = lstCustomerPrice.SelectedItem as eStockSpecialPrice;
                double dPrice = sData.convertDoubleFromString(txtPrice.Text);
                // The typed price must not fall below the selected one: with PRICE1 10, typing 9.5
                // shows a message and keeps the popup open, while 12 passes.
                if (dPrice < item.PRICE1)
                {
                    sData.LongMessage("Seçili fiyatın altında bir fiyat giremezsiniz.");
                    return;
                }

                // Overwrites the price on the selected object itself, so the sent item carries the
                // typed value.
                item.PRICE1 = dPrice;
                if (item != null)
                {
                    MessagingCenter.Send(this, "SpecialCampaignPrice", item);
                }

                await Task.Delay(100);
                await Navigation.PopAllPopupAsync();
            }
            else
            {
                sData.LongMessage("Fiyat seçimi yapılmamış.");
            }
        }

        async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }

        private void lstCustomerPrice_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstCustomerPrice.SelectedItem != null)
            {
                eStockSpecialPrice item = lstCustomerPrice.SelectedItem as eStockSpecialPrice;
                if (item != null)
                {
                    // Fills the box with the chosen price, formatted with the app's price decimal
                    // count.
                    txtPrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), item.PRICE1);
                }
            }
        }
    }
}
