/*
 * Offers a choice of collection or payment types for one customer card. Each tap handler hides
 * stackMain and pushes a CollectionDetail page with the stored customer and two integer codes.
 * When this page reappears, OnAppearing shows stackMain again, so that hide and show pair belongs
 * together.
 */
using GalnoLor.EntityMain.Customer.CARD;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Collection
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CollectionMain : CustomControls.mCntPage
	{
        /// <summary>
        /// Set once by the constructor and passed unchanged to every CollectionDetail pushed from
        /// this page.
        /// </summary>
        private eCustomerCardDefination _Customer;
		public CollectionMain (eCustomerCardDefination Customer)
		{
            _Customer = Customer;
			InitializeComponent ();
            this.Title = "Hareket Tipi";
        }


        protected override void OnDisappearing()
        {
            
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            // Undoes the hiding done by the tap handlers, so the choices are visible again after
            // navigating back.
            stackMain.IsVisible = true;
            base.OnAppearing();
        }
        private async void CashCollection_Tapped(object sender, EventArgs e)
        {

            stackMain.IsVisible = false;
            await Navigation.PushAsync(new CollectionDetail(_Customer,38,-1));
            
        }

        private async void CreditCardCollection_Tapped(object sender, EventArgs e)
        {
            stackMain.IsVisible = false;
            await Navigation.PushAsync(new CollectionDetail(_Customer,39, -1));
            
        }

        private async void CheckCollection_Tapped(object sender, EventArgs e)
        {
            stackMain.IsVisible = false;
            // Check and bond collections share the first code 5 and differ only in the second
            // argument, 1 versus 2.
            await Navigation.PushAsync(new CollectionDetail(_Customer,5, 1));
        }

        private async void BondCollection_Tapped(object sender, EventArgs e)
        {
            stackMain.IsVisible = false;
            await Navigation.PushAsync(new CollectionDetail(_Customer,5, 2));
        }

        private async void CashPayment_Tapped(object sender, EventArgs e)
        {
            stackMain.IsVisible = false;
            await Navigation.PushAsync(new CollectionDetail(_Customer, 40, -1));
        }
    }
}
