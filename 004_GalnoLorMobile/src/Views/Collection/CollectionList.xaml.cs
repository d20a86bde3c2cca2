/*
 * Reads the collections with the given status from CollectionLocalDB once, in the constructor, and
 * keeps them in _CollectionList. Each search keystroke filters that cached copy and rebinds the
 * list view and the count label. Tapping a row offers a print action through an action sheet, and
 * the selection is cleared afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.SQLiteManager.Collection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Collection
{
    /// <summary>
    /// The collections kept on the device: Status 1 those not yet sent (with their transfer
    /// error), 2 the sent ones. A tapped row opens its receipt (PrintCollection).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionList : mCntPage
    {
        /// <summary>
        /// This is the full list. Filtering never changes it, so clearing the search brings every
        /// row back. It is not reloaded while the page stays open.
        /// </summary>
        List<eCollection> _CollectionList;

        public CollectionList(int Status)
        {
            InitializeComponent();

            // Any status other than 1 gets the general list title.
            Title = Status == 1 ? "Transfer Edilmeyen Tahsilatlar" : "Tahsilat Listesi";

            // The database object is disposed right after the read, and the rows live on in
            // _CollectionList.
            using (CollectionLocalDB dbCollection = new CollectionLocalDB())
            {
                _CollectionList = dbCollection.GetList(Status);
            }

            // Called here so the full list and its count show before anything is typed.
            TextChanged();
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e) { TextChanged(); }

        void TextChanged()
        {
            var list = _CollectionList;

            // When the list is null, filtering is skipped, null is bound and the count shows 0.
            if (list != null && !string.IsNullOrWhiteSpace(txtSearchBar.Text))
            {
                string SearchText = txtSearchBar.Text.ToUpper();
                // Both sides are uppercased, so the match ignores case. A null code or name counts
                // as empty. For example, "ab" matches the code "XAB1".
                list = list.Where(c => (c.CUSTOMER_CODE ?? "").ToUpper().Contains(SearchText) || (c.CUSTOMER_NAME ?? "").ToUpper().Contains(SearchText)).ToList();
            }

            lstCollectionList.BindingContext = list;

            lblItemCount.Text = (list == null ? 0 : list.Count) + " Adet";
        }

        private async void lstCollectionList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selected = lstCollectionList.SelectedItem as eCollection;

            if (selected == null)
                return;

            var result = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Yazdır");

            if (result == "Yazdır")
                await Navigation.PushAsync(new PrintCollection(selected), true);

            // Clearing the selection lets the same row be tapped again. It raises ItemSelected
            // once more with no item, which the null check returns from.
            lstCollectionList.SelectedItem = null;
        }
    }
}
