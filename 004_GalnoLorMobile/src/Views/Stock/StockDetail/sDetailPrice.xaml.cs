/*
 * Shows a stock card's prices on a tab page, filtered by the active user's authorization. The
 * constructor uses the purchase, sales and default price flags to pick which defined prices to
 * bind to the list and which sections to show. The two buttons open a popup with the card's top
 * purchase or sales prices, or show a short message when there are none. The appearing and
 * disappearing overrides keep a flag that suppresses that message once the page has gone.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sDetailPrice : mCntPage
    {
        /// <summary>
        /// Card whose Price, Top10SalesPrice and Top10PurchasePrice lists feed the page; the click
        /// handlers read it without a null check.
        /// </summary>
        eStockCard _Detail;
        /// <summary>
        /// Stays null when the card has no prices or the user may see neither purchase nor sales
        /// prices.
        /// </summary>
        List<eStockPrice> _DefinedPrice;
        bool isPageClosed;

        public sDetailPrice(eStockCard Detail)
        {
            _Detail = Detail;
            InitializeComponent();
            Title = "Fiyatlar";
            Icon = "priceStock.png";

            if (Detail != null)
            {
                eAuthorization vAuthorizationDetail = sData.ActiveUser.AuthorizationDetail;
                if (vAuthorizationDetail != null)
                {
                    if (_Detail.Price != null && _Detail.Price.Count > 0)
                    {
                        // With both flags true, every price is kept; with exactly one false, only
                        // entries of the other type remain, e.g. PurchasePrice false and
                        // SalesPrice true keeps only TYPE 2 rows.
                        if (vAuthorizationDetail.PurchasePrice == true && vAuthorizationDetail.SalesPrice == true)
                            _DefinedPrice = _Detail.Price;
                        else if (vAuthorizationDetail.PurchasePrice == false && vAuthorizationDetail.SalesPrice == false)
                            _DefinedPrice = null;
                        else if (vAuthorizationDetail.PurchasePrice == false)
                            _DefinedPrice = _Detail.Price.Where(z => z.TYPE == 2).ToList();
                        else if (vAuthorizationDetail.SalesPrice == false)
                            _DefinedPrice = _Detail.Price.Where(z => z.TYPE == 1).ToList();
                    }

                    // Bound even when null, in which case the list shows no rows.
                    lstDefinedPrice.BindingContext = _DefinedPrice;
                    stackLastPurchPrice.IsVisible = vAuthorizationDetail.PurchasePrice;
                    stackDefinedPrice.IsVisible = vAuthorizationDetail.DefaultPrice; ;
                    stackLastSalesPrice.IsVisible = vAuthorizationDetail.SalesPrice;
                }
            }
        }

        protected override void OnAppearing()
        {
            isPageClosed = false;
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            isPageClosed = true;
            base.OnDisappearing();
        }

        private void lstDefinedPrice_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection right away means tapping a row leaves nothing selected.
            lstDefinedPrice.SelectedItem = null;
        }

        private async void btnkLastSalesPrice_Clicked(object sender, EventArgs e)
        {
            if (_Detail.Top10SalesPrice != null && _Detail.Top10SalesPrice.Count > 0)
            {
                await Task.Delay(50);
                // Code 2 goes with the sales list here, as code 1 goes with the purchase list
                // below.
                await Navigation.PushPopupAsync(new CustomerLastPrice(2, _Detail.Top10SalesPrice));
            }
            else
            {
                // No message is shown once the page has disappeared.
                if (!isPageClosed)
                    sData.ShortMessage("Ürüne ait satış fiyatı bulunamadı..");
            }
        }

        private async void btnLastPurchPrice_Clicked(object sender, EventArgs e)
        {
            if (_Detail.Top10PurchasePrice != null && _Detail.Top10PurchasePrice.Count > 0)
            {
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new CustomerLastPrice(1, _Detail.Top10PurchasePrice));
            }
            else
            {
                if (!isPageClosed)
                    sData.ShortMessage("Ürüne ait alış fiyatı bulunamadı..");
            }
        }
    }
}
