/*
 * Shows the lines of the active stock fiche from the local database in a searchable list, with
 * line count, quantity, volume and weight totals, and lets the user edit or delete a line.
 * Appearing the page and typing in the search bar both call getItemsList, which reloads the lines,
 * filters them in memory, binds them and rewrites the totals labels. Picking a row opens an action
 * sheet. "Güncelle" fetches the stock card through wStockManager and pushes sfItemLine for that
 * line. "Sil" deletes the line through StockFicheLocalDB and then reloads with the current search
 * text. viewStockList_Appearing fills each row's optional labels as its cell appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.Mobile.Worker.Stock;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sfItemList : mCntPage
    {
        /// <summary>
        /// Lines currently bound to the list view, after filtering; every getItemsList call
        /// replaces it.
        /// </summary>
        private IList<eTempStockLine> list;

        public sfItemList()
        {
            InitializeComponent();
            Icon = "listFiche.png";
            Title = "Liste";

            // The volume and weight totals label is shown only when item size calculation is
            // enabled in the user's general settings; the per-row labels follow the same setting.
            this.lblItemSizeWeight.IsVisible = sData.ActiveUser.GeneralSettings.CalculateItemSize;
        }
        protected override void OnAppearing()
        {
            // Reloads on every appearance so changes made on the pushed sfItemLine show when
            // navigating back; no search text is passed, so the list comes back unfiltered.
            getItemsList();
            sData.hideIndicator(indicator);
            base.OnAppearing();
        }
        private async void lstSelectedItems_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this event again with null, and this check
            // makes that second call return without acting.
            if (this.lstSelectedItems.SelectedItem != null)
            {
                var action = await this.DisplayActionSheet("Seçim.", "Vazgeç", null, "Güncelle", "Sil");
                // Any result other than the cancel text reaches the switch; a result matching
                // neither case falls through to clearing the selection.
                if (action != "Vazgeç")
                {
                    var SelectedItem = this.lstSelectedItems.SelectedItem as eTempStockLine;
                    if (SelectedItem != null)
                    {
                        switch (action)
                        {
                            case "Güncelle":
                                if (SelectedItem != null)
                                {
                                    sData.showIndicator(indicator);

                                    eStockCard card = null;
                                    // The card is looked up by stock code with the active fiche's
                                    // customer code, or an empty string when no fiche is active.
                                    using (var sm = new wStockManager())
                                        card =await sm.GetCard(SelectedItem.STOCK_CODE,"",sData.ActiveFiche==null?"": sData.ActiveFiche.CustomerCode, false);

                                    // The selection is cleared before pushing the page, because
                                    // the early return below skips the clear at the end of the
                                    // method.
                                    this.lstSelectedItems.SelectedItem = null;
                                    await Navigation.PushAsync(new sfItemLine(card, SelectedItem, true), true);
                                    sData.hideIndicator(indicator);
                                    return;
                                }
                                break;

                            case "Sil":
                                if (await DisplayAlert("UYARI.", "Seçili ürün silinecektir.Emin misiniz ?", "Sil", "Vazgeç"))
                                {

                                    using (var db = new StockFicheLocalDB())
                                    {
                                        // DeleteLine reports success or failure through the out
                                        // result; on success the reload keeps the current search
                                        // text so the filter stays applied.
                                        db.DeleteLine(SelectedItem, out eOperationResult<eTempStockLine> result);
                                        if (result.IsSucceeded)
                                        {
                                            getItemsList(this.txtSearchBar.Text);
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);
                                            sData.ShortMessage("Kayıt başarıyla silindi.");
                                        }
                                        else
                                        {
                                            this.lstSelectedItems.SelectedItem = null;
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA.", result.Message, "TAMAM");
                                        }
                                    }

                                }
                                break;
                        }
                    }
                }
                this.lstSelectedItems.SelectedItem = null;
            }
        }
        private void txtSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            getItemsList(e.NewTextValue);
        }
        /// <summary>
        /// Reads every line of the active fiche on each call, so sData.ActiveFiche must be set,
        /// because FicheID is read without a null check; filtering happens in memory afterwards.
        /// </summary>
        private void getItemsList(string SearchText = "")
        {
            double cnt = 0;
            double size = 0;
            double weight = 0;
            using (StockFicheLocalDB _sfLocalDB = new StockFicheLocalDB())
            {
                sData.showIndicator(indicator);
                list = _sfLocalDB.GetLineList(sData.ActiveFiche.FicheID);
                var aList = list;
                if (!string.IsNullOrEmpty(SearchText))
                {
                    // A line matches when the text appears in its name or code, compared
                    // case-insensitively by lower- and upper-casing; for example, a search for
                    // "abc" matches code "XABC1".
                    aList = aList.Where(c => c.STOCK_NAME.ToLower().Contains(SearchText.ToLower()) || c.STOCK_CODE.ToLower().Contains(SearchText.ToLower())
                        || c.STOCK_NAME.ToUpper().Contains(SearchText.ToUpper()) || c.STOCK_CODE.ToUpper().Contains(SearchText.ToUpper())
                         || c.STOCK_CODE.Contains(SearchText) || c.STOCK_NAME.Contains(SearchText)
                        ).ToList();
                }
                if (aList != null)
                {
                    list = aList.ToList();
                    cnt = list.Sum(g => g.TOTAL);
                    cnt = list.Sum(g => g.AMOUNT);
                    lstSelectedItems.BindingContext = list;
                    // The quantity after ADET is the sum of AMOUNT formatted with N0, so amounts
                    // 2.4 and 1.3 show as 4.
                    lblItems.Text = "TOPLAM : " + list.Count + " SATIR.   -   " + "ADET : " + cnt.ToString("N0");
                    size = list.Sum(g => g.ITEM_SIZE);
                    weight = list.Sum(g => g.ITEM_WEIGHT);
                    // Size and weight sums use three decimals, so 0.5 and 0.25 show as 0.750.
                    lblItemSizeWeight.Text = "TOPLAM : HACİM : " + size.ToString("N3") + " ---  AĞIRLIK : " + weight.ToString("N3");
                }
                else
                {
                    lstSelectedItems.BindingContext = aList;
                    lblItems.Text = "TOPLAM : " + "0 SATIR.   -   " + "ADET : " + "0 ";
                    lblItemSizeWeight.Text = "TOPLAM : HACİM : 0 ---  AĞIRLIK : 0";
                }
                sData.hideIndicator(indicator);
            }
        }
        private void viewStockList_Appearing(object sender, EventArgs e)
        {
            // The cast assumes this handler is attached only to ViewCell templates.
            var viewCell = (ViewCell)sender;
            var ser = viewCell.BindingContext as eTempStockLine;
            if (ser != null)
            {
                if (sData.ActiveUser.GeneralSettings.CalculateItemSize)
                {
                    // Labels are looked up by name inside the cell template and are left hidden
                    // when the setting is off or the label is missing.
                    var lblItemSize = viewCell.FindByName<Label>("lblItemSize");
                    if (lblItemSize != null)
                    {
                        lblItemSize.IsVisible = true;
                        lblItemSize.Text = "Hacim : " + ser.ITEM_SIZE.ToString("N3") + " ---  Ağırlık : " + ser.ITEM_WEIGHT.ToString("N3");
                    }
                }

                // The serial number label is made visible only for lines that have non-blank
                // SERIAL_NUMBERS.
                if (!string.IsNullOrWhiteSpace(ser.SERIAL_NUMBERS))
                {
                    var lblSerialNumbers = viewCell.FindByName<Label>("lblSerialNumbers");
                    if (lblSerialNumbers != null)
                    {
                        lblSerialNumbers.IsVisible = true;
                        lblSerialNumbers.Text = "Seri No : " + ser.SERIAL_NUMBERS;
                    }
                }
            }
        }
    }
}
