/*
 * Popup for picking a customer card. The list is refilled from the customer worker whenever the
 * search text changes, starting with the code passed in. Select fetches the chosen card's full
 * detail by its code and closes; Close clears the choice. Whatever is in the customer field when
 * the page disappears is sent, so listeners get null after a cancel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Worker.Customer;

namespace GalnoLor.Mobile.Views.Report
{
    /// <summary>
    /// Customer picker of the report parameter pages: sends the chosen card (or null) as "popCustomer" when it closes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popCustomerCard : PopupPage
    {
        /// <summary>
        /// Stays null until Select succeeds; sent as is on disappearing.
        /// </summary>
        eCustomerCard customer;

        public popCustomerCard(string Code)
        {
            InitializeComponent();
            this.txtSearchBar.Text = Code;
            GetCustomerList();
        }

        protected override bool OnBackgroundClicked()
        {
            return false; //false -> Popup close etmez.
        }
        protected override void OnDisappearing()
        {
            MessagingCenter.Send<popCustomerCard, eCustomerCard>(this, "popCustomer", customer);
            base.OnDisappearing();
        }

        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            GetCustomerList();
        }
        async void btnClose_Clicked(object sender, EventArgs e)
        {
            customer = null;
            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
        async void GetCustomerList()
        {
            using (var w = new wCustomerManager())
            {
                this.lstCardList.ItemsSource = await w.customerCardList(this.txtSearchBar.Text);
            }
        }

        async void btnSelect_Clicked(object sender, EventArgs e)
        {
            eCustomerCardDefination card = this.lstCardList.SelectedItem as eCustomerCardDefination;
            if (card == null)
            {
                await System.Threading.Tasks.Task.Delay(50);
                Helper.sData.ShortMessage("Seçim yapın.");
                return;
            }
            using (var w = new wCustomerManager())
            {
                // The list rows are definitions, so the full card is fetched by CODE before
                // closing. The sent object is that detail, not the row.
                customer = await w.customerCardDetail(card.CODE);
            }
            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
