/*
 * Shows the lines of the active fiche stored in the local database as a searchable list, with row
 * count, quantity, amount and optional volume and weight totals. getItemsList reloads and filters
 * the lines each time the page appears, the search text changes or a line is deleted. It also
 * stores the visible subset in the list field and binds it to lstSelectedItems. Tapping a line
 * offers update or delete. Update fetches the stock card and opens the ItemLine page, and delete
 * removes the line and reloads with the current search text.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Views.Stock;
using GalnoLor.Mobile.Worker.Stock;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemList : CustomControls.mCntPage
    {
        /// <summary>
        /// Holds only the lines currently shown: getItemsList overwrites it with the filtered
        /// subset after each search.
        /// </summary>
        private IList<eTempItemLine> list;

        public ItemList()
        {
            InitializeComponent();
            Icon = "listFiche.png";
            Title = "Liste";
            sData.hideIndicator(indicator);

            // The volume and weight total label is shown only when the user's settings enable item
            // size calculation; viewStockList_Appearing checks the same flag for each row.
            lblItemSizeWeight.IsVisible = sData.ActiveUser.GeneralSettings.CalculateItemSize;
        }

        protected override void OnAppearing()
        {
            // Reloading here means changes saved on the ItemLine page appear when navigation
            // returns to this page. The reload uses an empty filter, even if the search bar still
            // holds text.
            getItemsList();
            sData.hideIndicator(indicator);
            base.OnAppearing();
        }

        private async void lstSelectedItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null elsewhere in this handler raises ItemSelected again;
            // this check makes that second call do nothing.
            if (lstSelectedItems.SelectedItem != null)
            {
                string buttonSelect = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Güncelle", "Sil");
                // Any answer other than the cancel text, including a dismissed sheet, continues
                // into the switch, where the default case clears the selection.
                if (buttonSelect != "Vazgeç")
                {
                    eTempItemLine itemLine = lstSelectedItems.SelectedItem as eTempItemLine;
                    if (itemLine != null)
                    {
                        // True when the line was entered under a salesman code other than the
                        // current user's. Together with EditOnlyOwnLines, it blocks both update
                        // and delete.
                        bool SalesManCodeChanged = itemLine.SALESMAN_CODE != sData.ActiveUser.UserDetail.Salesman.CODE;
                        switch (buttonSelect)
                        {
                            case "Güncelle":
                                {
                                    if (SalesManCodeChanged)
                                    {
                                        if (sData.ActiveUser.AuthorizationDetail.EditOnlyOwnLines)
                                        {
                                            lstSelectedItems.SelectedItem = null;
                                            await Task.Delay(50);
                                            sData.ShortMessage("Sadece kendi fiş kalemlerinizi değiştirebilirsiniz.");
                                            return;
                                        }
                                    }
                                }
                                // Leaving the switch with break, instead of return, lets the
                                // update path continue below to load the stock card and open the
                                // editor.
                                break;
                            case "Sil":
                                {
                                    if (SalesManCodeChanged && sData.ActiveUser.AuthorizationDetail.EditOnlyOwnLines)
                                    {
                                        lstSelectedItems.SelectedItem = null;
                                        await Task.Delay(50);
                                        sData.ShortMessage("Sadece kendi fiş kalemlerinizi silebilirsiniz.");
                                        return;
                                    }

                                    var questionResult = await DisplayAlert("UYARI.", "Seçili ürün silinecektir.Emin misiniz ?", "Sil", "Vazgeç");
                                    // Declining the confirmation only clears the selection;
                                    // nothing is deleted and the list is not reloaded.
                                    if (questionResult == false)
                                    {
                                        lstSelectedItems.SelectedItem = null;
                                        return;
                                    }

                                    sData.showIndicator(indicator);
                                    using (FicheLocalDB managerDatabase = new FicheLocalDB()) 
                                    {
                                        managerDatabase.DeleteLine(itemLine, out var OpResult);
                                        if (OpResult.IsSucceeded)
                                        {
                                            // Reloading with the search bar's text keeps the
                                            // user's filter and recomputes the totals without the
                                            // deleted line.
                                            getItemsList(txtSearchBar.Text);
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);
                                            sData.ShortMessage("Kayıt başarıyla silindi.");
                                        }
                                        else
                                        {
                                            lstSelectedItems.SelectedItem = null;
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA.", OpResult.Message, "TAMAM");
                                        }
                                    }
                                    lstSelectedItems.SelectedItem = null;
                                }
                                return;
                            // Reached for a null or unexpected action sheet result.
                            default:
                                sData.hideIndicator(indicator);
                                lstSelectedItems.SelectedItem = null;
                                return;                                
                        }
                        if (itemLine != null) 
                        {
                            sData.showIndicator(indicator);
                            eStockCard card = null;
                            using (wStockManager sm = new wStockManager()) 
                            {
                                // The customer code from the active fiche, or an empty string when
                                // there is none, is passed along with the stock code when fetching
                                // the card for the editor.
                                card = await sm.GetCard(itemLine.STOCK_CODE,"", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode);
                            }
                            lstSelectedItems.SelectedItem = null;
                            // The third argument true is passed to ItemLine together with the
                            // existing line; the indicator is hidden only after the push
                            // completes.
                            await Navigation.PushAsync(new ItemLine(card, itemLine, true));
                            sData.hideIndicator(indicator);
                            return;
                        }
                    }
                }
                lstSelectedItems.SelectedItem = null;
            }
        }

        private void txtSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            getItemsList(e.NewTextValue);
        }

        /// <summary>
        /// The active fiche must be set before this runs, because its FicheID selects which lines
        /// are read.
        /// </summary>
        private void getItemsList(string SearchText = "")
        {
            double total = 0, Amount = 0, itemSize = 0, itemWeight = 0;
            using (FicheLocalDB managerDatabase = new FicheLocalDB())
            {
                list = managerDatabase.GetLineList(sData.ActiveFiche.FicheID);

                if (list != null && list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var item = list[i];
                        // Builds each row's two-line text using the unit, price and total decimal
                        // settings; UNIT1_NAME must be non-null for ToUpper to succeed.
                        item.DetailForScreen = "MİKTAR : " + sData.convertStringFromDouble(sData.UnitDecimal(), item.AMOUNT) + " " + item.UNIT1_NAME.ToUpper() + " FİYAT : " + sData.convertStringFromDouble(sData.PriceDecimal(), item.PRICE) + " TUTAR : " + sData.convertStringFromDouble(sData.TotalDecimal(), item.TOTAL) +
                                                    "\n" + "NET FİYAT : " + sData.convertStringFromDouble(sData.PriceDecimal(), item.NET_PRICE) +
                                                    "    TUTAR : " + sData.convertStringFromDouble(sData.TotalDecimal(), item.GENERAL_TOTAL);
                    }
                }

                var getList = list;

                // The match ignores case on stock name or code. For example, the search "abc"
                // matches the code "XABCY" through the lower-case comparison.
                if (!string.IsNullOrEmpty(SearchText))
                    getList = getList.Where(c => c.STOCK_NAME.ToLower().Contains(SearchText.ToLower()) || c.STOCK_CODE.ToLower().Contains(SearchText.ToLower()) || c.STOCK_NAME.ToUpper().Contains(SearchText.ToUpper()) || c.STOCK_CODE.ToUpper().Contains(SearchText.ToUpper()) ||
                                                        c.STOCK_CODE.Contains(SearchText) || c.STOCK_NAME.Contains(SearchText)).ToList();

                // getList is null only when the database returned null and no filter was applied;
                // then the labels show zero totals.
                if (getList != null)
                {
                    list = getList.ToList();
                    // The total includes tax: GENERAL_TOTAL already holds VATMATRAH + VATAMNT.
                    total = list.Sum(g => g.GENERAL_TOTAL);
                    // Quantities are shown with no decimals, so amounts 2.4 and 1 give a total of
                    // 3.4, displayed as "3".
                    Amount = list.Sum(g => g.AMOUNT);
                    lstSelectedItems.BindingContext = list;
                    lblItems.Text = "TOPLAM : " + list.Count + " SATIR.   -   ADET : " + Amount.ToString("N0") + "   -   TUTAR : " + sData.convertStringFromDouble("N2", total);

                    // Volume and weight are summed over the filtered lines only, matching the row
                    // count shown above.
                    itemSize = list.Sum(g => g.ITEM_SIZE);
                    itemWeight = list.Sum(g => g.ITEM_WEIGHT);
                    lblItemSizeWeight.Text = "TOPLAM : HACİM : " + itemSize.ToString("N3") + " ---  AĞIRLIK : " + itemWeight.ToString("N3");
                }
                else
                {
                    lstSelectedItems.BindingContext = getList;
                    lblItems.Text = "TOPLAM : 0 SATIR.   -   ADET : 0" + "   -   TUTAR : 0";
                    lblItemSizeWeight.Text = "TOPLAM : HACİM : 0" + " ---  AĞIRLIK : 0";
                }
            }
        }

        /// <summary>
        /// Runs for each list cell as it appears and fills that cell's size label from its own line
        /// when size calculation is enabled. Cells whose binding context is not an eTempItemLine,
        /// or that lack lblItemSize, are left unchanged.
        /// </summary>
        private void viewStockList_Appearing(object sender, EventArgs e)
        {
            var viewCell = (ViewCell)sender;

            if (sData.ActiveUser.GeneralSettings.CalculateItemSize)
            {
                if (viewCell.BindingContext is eTempItemLine eStockCard)
                {
                    Label lblItemSize = viewCell.FindByName<Label>("lblItemSize");

                    if (lblItemSize != null)
                        lblItemSize.Text = "Hacim : " + eStockCard.ITEM_SIZE.ToString("N3") + " ---  Ağırlık : " + eStockCard.ITEM_WEIGHT.ToString("N3");
                }
            }
        }
    }
}
