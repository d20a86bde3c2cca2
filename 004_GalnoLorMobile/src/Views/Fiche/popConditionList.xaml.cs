/*
 * Shows master conditions loaded from the local database in a popup, filters them as the user
 * types, and passes the chosen one back to listeners. The choice is kept in a field set by the
 * select or close button, then sent through MessagingCenter under "popCondition" when the popup
 * disappears.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.SQLiteManager.General;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using GalnoLor.EntityMain.Common.Condition;

using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popConditionList : PopupPage
    {
        List<eKosulMaster> _KosulMasterList;
        eKosulMaster _selectedValues;
        public popConditionList()
        {
            InitializeComponent();
            // Loaded once in the constructor, so searching filters this in-memory list rather than
            // querying again.
            GetConditionList();
        }

        void GetConditionList()
        {
            using (GeneralLocalDB srv = new GeneralLocalDB())
            {
                _KosulMasterList = srv.GetMasterConditionList();
                lstCardList.ItemsSource = _KosulMasterList;
            }

        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false stops taps outside the popup from dismissing it.
            return false;
        }

        protected override void OnAppearing()
        {
            txtSearchBar.Focus();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            try
            {
                // Any exception from the send is swallowed, so base.OnDisappearing still runs.
                MessagingCenter.Send(this, "popCondition", _selectedValues);
            }
            catch (Exception)
            {
            }

            base.OnDisappearing();
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string SearchText = txtSearchBar.Text;
            
            var myList = _KosulMasterList;
            // Empty or whitespace text skips filtering and shows the full list again.
            if (!string.IsNullOrWhiteSpace(SearchText))
            {
                // Matches the text anywhere in the code or description, ignoring case; for example
                // "ab" matches code "XAB1" because "xab1" contains "ab".
                myList = myList.Where(c => c.KOSUL_KOD.ToLower().Contains(SearchText.ToLower()) || c.ACIKLAMA.ToLower().Contains(SearchText.ToLower()) || c.KOSUL_KOD.ToUpper().Contains(SearchText.ToUpper()) || c.ACIKLAMA.ToUpper().Contains(SearchText.ToUpper()) || c.KOSUL_KOD.Contains(SearchText) || c.ACIKLAMA.Contains(SearchText)).ToList();
            }

            if (myList != null)
            {
                var resultList = myList.ToList();
                lstCardList.ItemsSource = resultList;
            }
            else
                lstCardList.ItemsSource = myList;
        }


        private async void btnSelect_Clicked(object sender, EventArgs e)
        {
            if (lstCardList.SelectedItem == null)
            {
                await Task.Delay(50);
                // With nothing selected, shows a short message and leaves the popup open.
                sData.ShortMessage("Seçim yapın.");
                return;
            }

            // The as cast gives null if the item is not an eKosulMaster.
            _selectedValues = lstCardList.SelectedItem as eKosulMaster;

            await Task.Delay(100);
            await Navigation.PopPopupAsync();
        }

        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            // Clearing the choice means OnDisappearing sends null.
            _selectedValues = null;

            await Task.Delay(100);
            await Navigation.PopPopupAsync();
        }
    }
}
