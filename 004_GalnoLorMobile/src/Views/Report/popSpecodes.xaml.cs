/*
 * Popup for picking a special code from the local database. The given parameters drive the query,
 * and before each query the current search text is written into their Specode. Select keeps the
 * chosen row and closes; Close clears it. On disappearing the current value is sent, and it may be
 * null.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.Mobile.SQLiteManager.Customer;

namespace GalnoLor.Mobile.Views.Report
{
    /// <summary>
    /// Special-code picker of the report parameter pages: lists the codes of the asked type and number,
    /// sends the chosen one (or null) as "popSpecode" when it closes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popSpecodes : PopupPage
    {
        eSpecodes specode;
        eSpecodeSP _Parameters;

        public popSpecodes(eSpecodeSP Parameters)
        {
            InitializeComponent();
            _Parameters = Parameters;
            // When this changes the text, TextChanged also queries. The direct call below makes
            // sure the list is filled either way.
            this.txtSearchBar.Text = Parameters.Specode;
            GetSpecodeList();
        }

        protected override bool OnBackgroundClicked()
        {
            return false; //false -> Popup close etmez.
        }
        protected override void OnDisappearing()
        {
            MessagingCenter.Send<popSpecodes, eSpecodes>(this, "popSpecode", specode);
            base.OnDisappearing();
        }

        void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            GetSpecodeList();
        }
        async void btnClose_Clicked(object sender, EventArgs e)
        {
            specode = null;
            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
        void GetSpecodeList()
        {
            if (_Parameters == null) return;
            // The search box is the only source of the filter text, so the text set in the
            // constructor is overwritten by whatever the user types.
            _Parameters.Specode = this.txtSearchBar.Text;
            using (var w = new CustomerLocalDB())
            {
                this.lstCardList.ItemsSource = w.SpecodeList(_Parameters, true);
            }
        }

        async void btnSelect_Clicked(object sender, EventArgs e)
        {
            if (this.lstCardList.SelectedItem == null)
            {
                await System.Threading.Tasks.Task.Delay(50);
                Helper.sData.ShortMessage("Seçim yapın.");
                return;
            }
            // Unlike the customer picker, no further lookup happens: the list row itself is what
            // gets sent.
            specode = this.lstCardList.SelectedItem as eSpecodes;
            await System.Threading.Tasks.Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
    }
}
