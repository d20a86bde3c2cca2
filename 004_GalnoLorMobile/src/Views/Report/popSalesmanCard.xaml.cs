/*
 * Shows a popup list of salesmen loaded from the local database and lets the user filter it and
 * pick one. The constructor fills the list, and typing in the search bar narrows it by code or
 * definition. Select stores the chosen salesman and Close stores null. Either button then closes
 * all popups, and on disappearing the stored value is broadcast as the "popSalesman" message.
 */
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.SQLiteManager.General;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popSalesmanCard : PopupPage
    {
        /// <summary>
        /// Value broadcast on disappearing; only a successful Select sets it to a salesman.
        /// </summary>
        private eSalesman salesmanCard;
        /// <summary>
        /// Unfiltered list loaded once by the constructor; every search filters from this list.
        /// </summary>
        List<eSalesman> _salesmanList = null;

        public popSalesmanCard()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it assigns to lstSalesmanList.
            GetCardList();
        }

        protected override bool OnBackgroundClicked()
        {
            // Arka plana tıklanınca kapanmanın engellenmesi.
            return false;
        }

        protected override void OnAppearing()
        {
            // Focus is queued on the main thread so the search bar takes input when the popup
            // shows.
            Device.BeginInvokeOnMainThread(() =>
            {
                this.txtSearchBar.Focus();
            });
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Sent on every disappearance, so subscribers get either the picked salesman or null.
            MessagingCenter.Send(this, "popSalesman", salesmanCard);
            base.OnDisappearing();
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string SearchText = this.txtSearchBar.Text;
            var SearchItems = _salesmanList;

            // Blank or whitespace text restores the full list; otherwise CODE or DEFINITION_ must
            // contain the text ignoring case, e.g. "ab" matches code "XAB1".
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                SearchItems = SearchItems.Where(c => c.CODE.ToLower().Contains(SearchText.ToLower()) || c.DEFINITION_.ToLower().Contains(SearchText.ToLower()) ||
                                                     c.CODE.ToUpper().Contains(SearchText.ToUpper()) || c.DEFINITION_.ToUpper().Contains(SearchText.ToUpper()) ||
                                                     c.CODE.Contains(SearchText) || c.DEFINITION_.Contains(SearchText)).ToList();
            }
            if (SearchItems != null)
            {
                var xFilteredListCardList = SearchItems.ToList();
                this.lstSalesmanList.ItemsSource = xFilteredListCardList;
            }
            else
            {
                this.lstSalesmanList.ItemsSource = SearchItems;
            }
        }

        private void GetCardList()
        {
            using (GeneralLocalDB localDB = new GeneralLocalDB())
            {
                _salesmanList = localDB.GetSalesmanList();
                this.lstSalesmanList.ItemsSource = _salesmanList;
            }
        }

        private async void btnSelect_Clicked(object sender, System.EventArgs e)
        {
            if (this.lstSalesmanList.SelectedItem == null)
            {
                await Task.Delay(50);
                sData.ShortMessage("Seçim yapın.");
                return;
            }

            // The "as" cast yields null if the selected item is not an eSalesman.
            salesmanCard = this.lstSalesmanList.SelectedItem as eSalesman;
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }

        private async void btnClose_Clicked(object sender, System.EventArgs e)
        {
            // Clears an earlier pick so the closing message carries null.
            salesmanCard = null;
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
