/*
 * Shows a list of stock cards, either passed in or fetched by a search. Depending on the source
 * mode, the user can add a card as a line to the active fiche or stock fiche, open its detail
 * page, or open the barcode page for it. The constructor binds the list once. OnAppearing and the
 * detail toggle rebind it, so each cell's Appearing handler sizes pictures and shows or hides
 * balance, price and quick-add parts. Tapping a row, a quick-add icon or the multi-add icon first
 * loads the full card through wStockManager and then builds a temporary line. Every handler shares
 * _stockCardList: search replaces it, while duplicate filtering and multi-add remove entries from
 * it in place.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.DataInterface;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.Mobile.Views.Stock.Barcode;
using GalnoLor.Mobile.Views.Stock.StockDetail;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Stock;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StockCardList : CustomControls.mCntPage
    {
        /// <summary>
        /// Shared by all handlers. It holds the constructor's list until a search replaces it.
        /// getStockCardList and imgAddMultipleItem_Tapped remove entries from this same instance,
        /// so before any search the list object handed to the constructor is changed too.
        /// </summary>
        IList<eStockCardForList> _stockCardList;
        /// <summary>
        /// Drives item selection, cell layout and quick add. In the selection handler, values other
        /// than 0, 1, 2 and 5 only clear the selection. In cell layout, any value other than 1, 2
        /// and 5 gets the quick-add layout used for 0.
        /// </summary>
        int _Source;//0=FİŞ,1=NORMAL,2=STOK_FİŞ,5=KODLU ÜRÜN BARKODLARI
        eAuthorization _Auth;
        /// <summary>
        /// The current detail mode. It starts from the user's DetailStockList authorization and
        /// then follows rbDetailList. viewStockList_Appearing reads it to choose 64 or 32 sized
        /// pictures and whether balance, add icon and price are visible.
        /// </summary>
        bool ShowDetailStockList;
        public StockCardList(int Source, IList<eStockCardForList> stkCardList)
        {
            // InitializeComponent must run before getStockCardList, which writes to lstStockCard
            // and lblItemCount.
            InitializeComponent();
            _Auth = sData.ActiveUser.AuthorizationDetail;
            this.Title = "Ürün Listesi";
            _Source = Source;
            _stockCardList = stkCardList;
            ShowDetailStockList = sData.ActiveUser.AuthorizationDetail.DetailStockList;
            getStockCardList();
        }
        /// <summary>
        /// Runs on first display and again on every return from a pushed page. It re-enables the
        /// list and clears the selection that the selection and add handlers leave behind after
        /// navigating away. It then restores the toggle from ShowDetailStockList and rebinds
        /// through RbDetailList_Toggled, which does not use its arguments.
        /// </summary>
        protected override void OnAppearing()
        {
            lstStockCard.IsEnabled = true;
            lstStockCard.SelectedItem = null;
            sData.hideIndicator(indicator);
            rbDetailList.IsToggled = ShowDetailStockList;
            RbDetailList_Toggled(null, null);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        /// <summary>
        /// Fires again when SelectedItem is set to null at the end of this handler or in
        /// OnAppearing; the null check below makes that second call do nothing.
        /// </summary>
        private async void lstStockCard_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstStockCard.SelectedItem != null)
            {
                var SelectedCard = (e.SelectedItem as eStockCardForList);
                if (SelectedCard != null)
                {
                    // Source 0 asks whether to pick the card for the fiche or open its details.
                    // Source 1 only opens details, and 2 adds the card to a stock fiche. Source 5
                    // loads the card with no customer code and opens AddBarcode for it.
                    switch (_Source)
                    {
                        case 0:// Fişe ürün ekleme
                            // DisplayActionSheet returns the text of the chosen button, so the
                            // cases below compare against the same strings passed here; cancelling
                            // returns the cancel text and falls to default.
                            string _response = await DisplayActionSheet("Seçim", "Vazgeç", null, "Seç", "Detay Bilgi");
                            switch (_response)
                            {
                                case "Seç":
                                    SelectStockCard(SelectedCard.CODE);
                                    break;
                                case "Detay Bilgi":
                                    sData.hideIndicator(indicator);
                                    await cardDetailInfo(SelectedCard.CODE);
                                    break;
                                default:
                                    lstStockCard.SelectedItem = null;
                                    break;
                            }
                            break;
                        case 1:// Detay Bilgi
                            sData.hideIndicator(indicator);
                            await cardDetailInfo(SelectedCard.CODE);
                            break;
                        case 2:// Stok Fişine ürün ekleme
                            SelectStockCard(SelectedCard.CODE);
                            break;
                        case 5:// Barkod listelendiği yerden ürün ekleme
                            using (wStockManager SM = new wStockManager())
                            {
                                var CurrentStockCard = await SM.GetCard(SelectedCard.CODE, "", "", false);
                                await Navigation.PushAsync(new GalnoLor.Mobile.Views.Stock.Barcode.AddBarcode(CurrentStockCard), true);
                            }
                            break;
                        default:
                            lstStockCard.SelectedItem = null;
                            break;
                    }
                }
                else
                {
                    using (wStockManager SM = new wStockManager())
                    {
                        var CurrentStockCard = await SM.GetCard(SelectedCard.CODE, "", "", false);
                        await Navigation.PushAsync(new GalnoLor.Mobile.Views.Stock.Barcode.AddBarcode(CurrentStockCard), true);
                    }
                }
                // Clearing the selection lets the user tap the same row again, because
                // ItemSelected is raised only when the selection changes.
                sData.hideIndicator(indicator);
                lstStockCard.SelectedItem = null;
            }
        }
        /// <summary>
        /// Disables the list and shows the indicator before fetching the card with the active
        /// fiche's customer code, or an empty string when no fiche is active. If the card is not
        /// found, both are restored and nothing opens. After a successful navigation the list stays
        /// disabled until OnAppearing re-enables it on return. Being async void, the selection
        /// handler continues without waiting for this to finish.
        /// </summary>
        private async void SelectStockCard(string Code)
        {
            using (var _Db = new FicheLocalDB())
            {
                using (var ficheManager = new wFicheManager())
                {
                    using (var stockManager = new wStockManager())
                    {
                        using (var StockDBManager = new StockFicheLocalDB())
                        {
                            using (var stockficheManager = new wStockFicheManager())
                            {

                                lstStockCard.IsEnabled = false;
                                await Task.Delay(50);
                                sData.showIndicator(indicator);
                                var StockCard = await stockManager.
                                    GetCard(Code, "", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, false);
                                if (StockCard == null)
                                {
                                    sData.hideIndicator(indicator);
                                    lstStockCard.IsEnabled = true;
                                    return;
                                }
                                if (_Source == 0)
                                {
                                    eTempItemLine TempLine = null;
                                    //hızlı giriş ile ürün ekleme aynı üründen varmı?
                                    if (sData.ActiveUser.GeneralSettings.CombineSameCode)
                                    {
                                        // A failing lookup is treated as no existing line, so a
                                        // new line is prepared; for example, with no active fiche,
                                        // reading FicheID throws and lands here.
                                        try
                                        {
                                            using (FicheLocalDB dbFiche = new FicheLocalDB())
                                                TempLine = dbFiche.GetLine(sData.ActiveFiche.FicheID, StockCard.CODE);
                                        }
                                        catch (Exception)
                                        {
                                            sData.hideIndicator(indicator);
                                            TempLine = null;
                                        }


                                        // With a matching line on the fiche, the item page opens
                                        // on that line with true; a new line below passes false
                                        // instead.
                                        if (TempLine != null)
                                        {
                                            sData.hideIndicator(indicator);
                                            await Navigation.PushAsync(new Stock.ItemLine(StockCard, TempLine, true), true);
                                            return;
                                        }
                                    }


                                    // The second argument is null here, whereas
                                    // imgAddMultipleItem_Tapped passes the typed quick amount. On
                                    // failure the list is re-enabled and the result's message is
                                    // shown.
                                    TempLine = ficheManager.
                                        PrepareTempLine(StockCard, null, out GalnoLor.Mobile.Model.eOperationResult<eTempItemLine> TempResult);
                                    if (!TempResult.IsSucceeded)
                                    {
                                        lstStockCard.IsEnabled = true;
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("HATA", TempResult.Message, "TAMAM");
                                        return;
                                    }
                                    sData.hideIndicator(indicator);
                                    await Navigation.
                                        PushAsync(new Stock.ItemLine(StockCard, TempLine, false), true);
                                    sData.hideIndicator(indicator);
                                }
                                else if (_Source == 2)
                                {

                                    // For source 2 no existing-line check is made; the line is
                                    // prepared by wStockFicheManager with false as its second
                                    // argument and edited on sfItemLine.
                                    await Task.Delay(50);

                                    GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockLine StkTempLine = null;
                                    StkTempLine = stockficheManager.
                                        PrepareTempLine(StockCard, false, out GalnoLor.Mobile.Model.eOperationResult<GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockLine> TempResult);
                                    if (!TempResult.IsSucceeded)
                                    {
                                        lstStockCard.IsEnabled = true;
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("HATA", TempResult.Message, "TAMAM");
                                        return;
                                    }

                                    sData.hideIndicator(indicator);
                                    await Navigation.PushAsync(new GalnoLor.Mobile.Views.Stock.StockFiche.sfItemLine(StockCard, StkTempLine, false), true);
                                    sData.hideIndicator(indicator);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads the card with isDetailPage true and the active customer code, then opens
        /// pageStockDetail. On success the list stays disabled and is re-enabled by OnAppearing on
        /// return. If no card comes back, the list is re-enabled and a short message naming the
        /// code is shown.
        /// </summary>
        private async Task cardDetailInfo(string Code)
        {
            using (wStockManager sm = new wStockManager())
            {
                await Task.Delay(50);
                sData.showIndicator(indicator);
                lstStockCard.IsEnabled = false;
                var StockCard = await sm.
                GetCard(Code, "", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, isDetailPage: true);
                if (StockCard != null)
                {
                    await Navigation.PushAsync(new pageStockDetail(StockCard));
                }
                else
                {
                    lstStockCard.IsEnabled = true;
                    sData.hideIndicator(indicator);
                    sData.ShortMessage(Code + " kodlu ürünün detay bilgisine ulaşılamadı.");
                }
            }
        }
        /// <summary>
        /// Runs as each cell appears, so a cell's layout follows ShowDetailStockList and _Source as
        /// they are at that moment; RbDetailList_Toggled rebinds the list after each mode change.
        /// Cells whose BindingContext is not a stock card are left untouched.
        /// </summary>
        private void viewStockList_Appearing(object sender, EventArgs e)
        {
            var cell = (ViewCell)sender;
            eStockCardForList _CurrentStock = cell.BindingContext as eStockCardForList;
            if (_CurrentStock != null)
            {
                // The toggle is disabled while the cell is configured and enabled again at the
                // end; ViewStockList_Disappearing also enables it.
                rbDetailList.IsEnabled = false;
                // Parts are found by name inside the cell, and any part that is not found is
                // skipped instead of causing an error.
                StackLayout _stackPicture = cell.FindByName<StackLayout>("stackPicture");
                if (_stackPicture != null)
                {
                    Xamarin.Forms.Image _imgPicture = _stackPicture.FindByName<Image>("imgPicture");
                    if (_imgPicture != null)
                    {
                        if (ShowDetailStockList)
                        {
                            _imgPicture.HeightRequest = 64;
                            _imgPicture.WidthRequest = 64;
                        }
                        else
                        {
                            _imgPicture.HeightRequest = 32;
                            _imgPicture.WidthRequest = 32;
                        }
                    }
                }

                StackLayout _stackBalance = cell.FindByName<StackLayout>("stackBalance");
                if (_stackBalance != null)
                {
                    if (ShowDetailStockList)
                        _stackBalance.IsVisible = true;
                    else
                        _stackBalance.IsVisible = false;
                }

                // Sources 1, 2 and 5 hide the per-row quick-add part and also the page-level
                // multi-add icon, since quick add and multi-add only act for source 0. The page
                // icon is hidden only when the cell contains the quick-add part.
                if (_Source == 1 || _Source == 2 || _Source == 5)
                {
                    StackLayout _stackAddMainQuickItem = cell.FindByName<StackLayout>("stackAddMainQuickItem");
                    if (_stackAddMainQuickItem != null)
                    {
                        _stackAddMainQuickItem.IsVisible = false;
                        imgAddMultipleItem.IsVisible = false;
                    }
                }
                else
                {
                    StackLayout _stackAddMainQuickItem = cell.FindByName<StackLayout>("stackAddMainQuickItem");
                    if (_stackAddMainQuickItem != null)
                    {
                        // For the quick-add layout the quantity box is made editable; the add icon
                        // is shown only in detail mode.
                        StackLayout _stackItemAmount = _stackAddMainQuickItem.FindByName<StackLayout>("stackItemAmount");
                        if (_stackItemAmount != null)
                        {
                            CustomControls.mNumericEntry _txtAmount = _stackItemAmount.FindByName<CustomControls.mNumericEntry>("txtAmount");
                            if (_txtAmount != null)
                                _txtAmount.IsEditable = true;
                        }
                        StackLayout _stackAddImage = _stackAddMainQuickItem.FindByName<StackLayout>("stackAddImage");
                        if (_stackAddImage != null)
                        {
                            if (ShowDetailStockList)
                                _stackAddImage.IsVisible = true;
                            else
                                _stackAddImage.IsVisible = false;
                        }
                    }
                }

                #region Satış Fiyatının Görüntülenmesi
                // The price is shown only when both the user's ShowSalesPriceInCardList
                // authorization and detail mode are on. It is formatted with N2, so 1234.5 becomes
                // two-decimal text with group separators in the current culture.
                if(sData.ActiveUser.AuthorizationDetail.ShowSalesPriceInCardList)
                {
                    StackLayout _stackSalesPrice = cell.FindByName<StackLayout>("stackSalesPrice");
                    if (_stackSalesPrice != null)
                    {
                        if (ShowDetailStockList)
                        {
                            _stackSalesPrice.IsVisible = true;
                            Label _lblSalesPrice = _stackSalesPrice.FindByName<Label>("lblSalesPrice");
                            if(_lblSalesPrice != null)
                            {
                                _lblSalesPrice.Text = "Satış Fiyatı : " + _CurrentStock.PRICE.ToString("N2");
                            }
                        }
                        else
                            _stackSalesPrice.IsVisible = false;
                    }
                }
                else
                {
                    StackLayout _stackSalesPrice = cell.FindByName<StackLayout>("stackSalesPrice");
                    if (_stackSalesPrice != null)
                        _stackSalesPrice.IsVisible = false;
                }
                #endregion Satış Fiyatının Görüntülenmesi
                rbDetailList.IsEnabled = true;
            }
        }
        /// <summary>
        /// Binds _stockCardList and writes the item count. For source 0 with CombineSameCode, cards
        /// whose code already has a line on the active fiche are removed first. For example, a list
        /// A, B, C against a fiche holding B shows A and C with count 2. A null or empty list is
        /// bound as it is and the count reads 0.
        /// </summary>
        private void getStockCardList()
        {
            Task.Delay(50);
            if (_stockCardList != null && _stockCardList.Count > 0)
            {
                if(_Source==0 && sData.ActiveUser.GeneralSettings.CombineSameCode)
                {
                    //carili fişler aynı ürüne sahipse listeden çıkarılır
                    using (FicheLocalDB _Fiche = new FicheLocalDB())
                    {
                        if (sData.ActiveFiche != null)
                        {
                            var currentList = _Fiche.GetLineList(sData.ActiveFiche.FicheID);
                            if (currentList != null && currentList.Count > 0)
                            {
                                for (int i = 0; i < currentList.Count; i++)
                                {
                                    // Only the first card with a matching code is removed, so a
                                    // code that appears twice in _stockCardList keeps one entry.
                                    var c = _stockCardList.FirstOrDefault(w => w.CODE == currentList[i].STOCK_CODE);
                                    if (c != null)
                                        _stockCardList.Remove(c);
                                }
                            }
                        }
                    }
                }
                // The count is taken after the removals, so it matches what is bound.
                this.lstStockCard.BindingContext = _stockCardList;
                this.lblItemCount.Text = "Toplam " + this._stockCardList.Count.ToString("N0") + " ürün";
            }
            else
            {
                this.lstStockCard.BindingContext = _stockCardList;
                this.lblItemCount.Text = "Toplam 0 ürün";
            }
        }
        /// <summary>
        /// Reads the card from the CommandParameter of the image's first gesture recognizer. It
        /// then loads picture records for that code from StockLocalDB and collects their PICTURE
        /// values into a Pictures popup titled with the card name. When there are no records a
        /// short message is shown instead; the indicator is hidden after either branch.
        /// </summary>
        private async void TapItemPicture_Clicked(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);
            var _Item = (Xamarin.Forms.Image)sender;
            if (_Item != null)
            {
                var gestureRecognizer = _Item.GestureRecognizers[0] as TapGestureRecognizer;
                if (gestureRecognizer != null)
                {
                    var CurrentCard = gestureRecognizer.CommandParameter as eStockCardForList;
                    if (CurrentCard != null)
                    {
                        using (StockLocalDB stkDb = new StockLocalDB())
                        {
                            var PictureIds = stkDb.GetPictureForItem(new List<string>() { CurrentCard.CODE });
                            if (PictureIds != null && PictureIds.Count > 0)
                            {
                                List<string> itemPictures = new List<string>();
                                for (int i = 0; i < PictureIds.Count; i++)
                                {
                                    itemPictures.Add(PictureIds[i].PICTURE);
                                }
                                // The pause comes after the local read and before the popup is
                                // pushed.
                                await Task.Delay(100);
                                await Navigation.PushPopupAsync
                                (new Main.Pictures(itemPictures, CurrentCard.NAME, true), true);
                            }
                            else
                            {
                                sData.ShortMessage("Ürün resimleri bulunamadı.");
                            }
                        }
                    }
                }
            }
            sData.hideIndicator(indicator);
        }
        /// <summary>
        /// Acts only for source 0; other sources do nothing. The card is loaded with the active
        /// customer code. With CombineSameCode and an existing line for the code, AddQuickItem
        /// opens with isUpdate true on that line; otherwise a new line is prepared with a null
        /// amount. Nothing is saved in this method: the line goes to the AddQuickItem popup along
        /// with _Source.
        /// </summary>
        private async void TapAddQuickItem_Tapped(object sender, EventArgs e)
        {
            var _Item = (Xamarin.Forms.Image)sender;
            if (_Item != null)
            {
                bool isUpdate = false;
                var CurrentCard = (_Item.GestureRecognizers[0] as TapGestureRecognizer).CommandParameter as eStockCardForList;
                if (CurrentCard != null)
                {
                    using (var _Db = new FicheLocalDB())
                    {
                        using (wFicheManager ficheManager = new wFicheManager())
                        {
                            using (var stockManager = new wStockManager())
                            {
                                eTempItemLine TempLine = null;
                                if (_Source == 0)
                                {
                                    sData.showIndicator(indicator);
                                    var StockCard = await stockManager.
                                    GetCard(CurrentCard.CODE, "", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, isDetailPage: false);
                                    if (StockCard == null)
                                    {
                                        sData.hideIndicator(indicator);
                                        return;
                                    }

                                    if (sData.ActiveUser.GeneralSettings.CombineSameCode)
                                    {
                                        //hızlı giriş ile ürün ekleme aynı üründen varmı?
                                        try
                                        {
                                            // Any exception from the lookup, including one from a
                                            // missing active fiche, leaves TempLine null so a new
                                            // line is prepared.
                                            TempLine = _Db.GetLine(sData.ActiveFiche.FicheID, StockCard.CODE);
                                        }
                                        catch (Exception)
                                        {
                                            TempLine = null;
                                        }
                                    }
                                    if (TempLine != null)
                                    {
                                        sData.hideIndicator(indicator);
                                        isUpdate = true;
                                        await Task.Delay(50);
                                        await Navigation.PushPopupAsync(new Stock.AddQuickItem(StockCard, TempLine, isUpdate, _Source), true);
                                        return;
                                    }
                                    isUpdate = false;
                                    TempLine = ficheManager.
                                PrepareTempLine(StockCard, null, out GalnoLor.Mobile.Model.eOperationResult<eTempItemLine> TempResult);
                                    // A failed preparation stops here with the result's message,
                                    // and no popup opens.
                                    if (!TempResult.IsSucceeded)
                                    {
                                        sData.hideIndicator(indicator);
                                        lstStockCard.IsEnabled = true;
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("HATA", TempResult.Message, "TAMAM");
                                        return;
                                    }
                                    await Task.Delay(50);
                                    await Navigation.PushPopupAsync(new Stock.AddQuickItem(StockCard, TempLine, isUpdate, _Source), true);
                                    sData.hideIndicator(indicator);
                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Queries the service with the search box text and two empty strings, replacing
        /// _stockCardList. getStockCardList then removes cards already on the fiche and rebinds.
        /// The button stays disabled while the query runs, and the text is cleared only after it
        /// has been read.
        /// </summary>
        private async void btnSearch_Clicked(object sender, EventArgs e)
        {
            using (wStockManager ws = new wStockManager())
            {
                await Task.Delay(50);
                sData.showIndicator(indicator);
                btnSearch.IsEnabled = false;
                _stockCardList = await ws.stockCardList(txtSearchBar.Text, "", "");
                await Task.Delay(50);
                getStockCardList();
                txtSearchBar.Text = "";
                btnSearch.IsEnabled = true;
                await Task.Delay(50);
                sData.hideIndicator(indicator);
            }
            
        }
        /// <summary>
        /// Adds every card with a positive QUICKAMOUNT to the active fiche in one pass. Each card
        /// is fetched, its line is prepared, given the fiche's currency fields, validated and
        /// saved. When one card fails, an alert is shown and the loop moves on to the next card. A
        /// missing exchange rate stops the whole run.
        /// </summary>
        private async void imgAddMultipleItem_Tapped(object sender, EventArgs e)
        {
            using (var ItemLineDb = new FicheLocalDB())
            {
                using (wFicheManager ficheManager = new wFicheManager())
                {
                    using (var stockManager = new wStockManager())
                    {
                        GalnoLor.EntityMain.Stock.eStockCard AddItem = null;
                        GalnoLor.Mobile.Model.lorlarixProcess.ItemLine.eTempItemLine _TempLine = null;
                        bool _isUpdate = false;
                        eStockCardForList _CurrentCard = null;
                        if (_stockCardList != null && _stockCardList.Count > 0)
                        {
                            bool _isItemSelected = false;
                            // A first pass only checks that at least one quantity is above zero;
                            // otherwise a short message is shown and nothing is added.
                            for (int i = 0; i < _stockCardList.Count; i++)
                            {
                                double _amount = 0;
                                // Text that does not parse leaves _amount at 0, so that card
                                // counts as not selected.
                                double.TryParse(_stockCardList[i].QUICKAMOUNT, out _amount);
                                if (_amount > 0)
                                {
                                    _isItemSelected = true;
                                    break;
                                }
                            }

                            if (!_isItemSelected)
                            {
                                await Task.Delay(50);
                                sData.ShortMessage("Ürün miktarları 0'dan büyük olmalı");
                                return;
                            }


                            // The list, multi-add icon and search button are disabled while cards
                            // are added and enabled again after the loop or on an early stop.
                            lstStockCard.IsEnabled = false;
                            imgAddMultipleItem.IsEnabled = false;
                            btnSearch.IsEnabled = false;
                            // The fiche header is read once before the loop, and its currency
                            // fields are applied to every added line.
                            eTempFiche _CurrentFiche = ItemLineDb.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                            for (int i = 0; i < _stockCardList.Count; i++)
                            {
                                _CurrentCard = _stockCardList[i];
                                double _amount = 0;
                                double.TryParse(_CurrentCard.QUICKAMOUNT, out _amount);
                                // For sources other than 0 no card is added, but the quantity
                                // reset below still runs.
                                if (_amount > 0 && _Source == 0)
                                {
                                    sData.showIndicator(indicator);
                                    //Ürün satır ekleme
                                    AddItem = await stockManager.
                                            GetCard(_CurrentCard.CODE, "", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, isDetailPage: false);
                                    if (AddItem == null)
                                    {
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("HATA", _CurrentCard.NAME + "\nadlı stok kartına ulaşılamadı.Kart eklenemedi..", "TAMAM");
                                        continue;
                                    }
                                    _TempLine = ficheManager.PrepareTempLine(AddItem, _amount, out GalnoLor.Mobile.Model.eOperationResult<eTempItemLine> TempResult);
                                    if (TempResult.IsSucceeded)
                                    {
                                        // The line amount is then set from
                                        // sData.convertDoubleFromString of the same text, so the
                                        // saved amount comes from that conversion rather than from
                                        // TryParse.
                                        _TempLine.AMOUNT = sData.convertDoubleFromString(_CurrentCard.QUICKAMOUNT);
                                        // When the fiche's CURRENCY_ORDERNO is above 0, each line
                                        // copies the fiche's currency order, rate and code, and
                                        // gets a currency price computed from its own price.
                                        if (_CurrentFiche.CURRENCY_ORDERNO > 0)
                                        {
                                            //döviz kuru bilgilerini satıra gir
                                            if (_CurrentFiche.CURRENCY_CURR != 0)
                                            {
                                                // InputOutput "G" checks the card's purchase
                                                // currency type, and any other value checks its
                                                // sales currency type. A card whose type is
                                                // TlServisUcretleri keeps its line without currency
                                                // fields.
                                                if (sData.ActiveFiche.InputOutput == "G")
                                                {
                                                    if (AddItem.PURCHASE_CURRENCYTYPE != eCurrencyType.TlServisUcretleri)
                                                    {
                                                        _TempLine.CURRENCY_ORDERNO = _CurrentFiche.CURRENCY_ORDERNO;
                                                        _TempLine.CURRENCY_CURR = _CurrentFiche.CURRENCY_CURR;
                                                        // Example: PRICE 100 with CURRENCY_CURR 20 gives
                                                        // CURRENCY_PRICE 5; the nonzero rate check above
                                                        // keeps this division from using 0.
                                                        _TempLine.CURRENCY_PRICE = _TempLine.PRICE / _TempLine.CURRENCY_CURR;
                                                        _TempLine.CURRENCY_CODE = _CurrentFiche.CURRENCY_CODE;
                                                    }
                                                }
                                                else
                                                {
                                                    if (AddItem.SALES_CURRENCYTYPE != eCurrencyType.TlServisUcretleri)
                                                    {
                                                        _TempLine.CURRENCY_ORDERNO = _CurrentFiche.CURRENCY_ORDERNO;
                                                        _TempLine.CURRENCY_CURR = _CurrentFiche.CURRENCY_CURR;
                                                        _TempLine.CURRENCY_PRICE = _TempLine.PRICE / _TempLine.CURRENCY_CURR;
                                                        _TempLine.CURRENCY_CODE = _CurrentFiche.CURRENCY_CODE;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A missing rate ends the whole run. Lines saved
                                                // earlier stay on the fiche, later cards are not
                                                // processed, and the quantity reset and success
                                                // message below are skipped.
                                                sData.ShortMessage(_CurrentFiche.CURRENCY_CODE + " dövizinin kur değerine ulaşılamadı.");
                                                imgAddMultipleItem.IsEnabled = true;
                                                btnSearch.IsEnabled = true;
                                                lstStockCard.IsEnabled = true;
                                                sData.hideIndicator(indicator);
                                                return;
                                            }
                                        }
                                        // _isUpdate is always false here, so each line is
                                        // validated as a new one. An error skips the card; a
                                        // warning asks whether to continue.
                                        TempResult = ficheManager.PrepareTempLineForSave(_TempLine, _isUpdate, AddItem);
                                        eTempItemLine _SaveTempLine = null;
                                        if (!TempResult.IsSucceeded)
                                        {
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA.", AddItem.NAME + "\n kartı eklenemedi. " + TempResult.Message, "TAMAM");
                                            continue;
                                        }
                                        if (TempResult.IsWarning)
                                        {
                                            sData.hideIndicator(indicator);
                                            // DisplayAlert with two buttons returns true for the
                                            // first one, so choosing the second skips this card
                                            // without saving it.
                                            if (!await DisplayAlert("UYARI..", AddItem.NAME + "\n" + TempResult.WarningMessage, "Devam Et", "Vazgeç"))
                                            {
                                                continue;
                                            }
                                        }
                                        _SaveTempLine = TempResult.ReturnData as eTempItemLine;
                                        // The three false flags are passed as they stand; the
                                        // result comes back through TempResult, and a failure
                                        // skips the card.
                                        ItemLineDb.AddOrUpdateItemLine(_SaveTempLine, _isUpdate, false, false, false, out TempResult);
                                        if (!TempResult.IsSucceeded)
                                        {
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA", AddItem.NAME + " kartı eklenemedi. " + TempResult.Message, "TAMAM");
                                            continue;
                                        }
                                        else
                                        {
                                            // A saved card is removed, and i is stepped back so
                                            // the next card, which now sits at the same index, is
                                            // not skipped. Example: with A, B, C, saving A at i 0
                                            // leaves B, C, and i goes to -1 then 0, reaching B.
                                            _stockCardList.Remove(_CurrentCard);
                                            i--;
                                        }
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("HATA", AddItem.NAME + " kartı eklenemedi. " + TempResult.Message, "TAMAM");
                                        continue;
                                    }
                                }
                            }
                            imgAddMultipleItem.IsEnabled = true;
                            btnSearch.IsEnabled = true;
                            lstStockCard.IsEnabled = true;

                            // Always true at this point, since the method returns earlier
                            // otherwise. Remaining quantities are reset to "0", a new list copy is
                            // bound, the count is updated and the success message is shown once
                            // the loop ends.
                            if (_isItemSelected)
                            {
                                for (int i = 0; i < _stockCardList.Count; i++)
                                {
                                    _stockCardList[i].QUICKAMOUNT = "0";
                                }
                                // ToList gives a new list object, so the BindingContext value
                                // differs from the one set before.
                                this.lstStockCard.BindingContext = _stockCardList.ToList();
                                this.lblItemCount.Text = "Toplam " + this._stockCardList.Count.ToString("N0") + " ürün";
                                sData.ShortMessage("Seçili ürünler başarıyla eklendi.");
                            }
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// Copies the toggle state into ShowDetailStockList and binds a fresh copy of
        /// _stockCardList, so cells appear again and viewStockList_Appearing lays them out in the
        /// new mode. The count is taken from the full list, not from any search filter.
        /// </summary>
        private void RbDetailList_Toggled(object sender, ToggledEventArgs e)
        {
            ShowDetailStockList = rbDetailList.IsToggled;
            this.lstStockCard.BindingContext = _stockCardList.ToList();
            this.lblItemCount.Text = "Toplam " + this._stockCardList.Count.ToString("N0") + " ürün";
        }
        /// <summary>
        /// Re-enables the detail toggle whenever a cell disappears, in addition to the re-enable at
        /// the end of cell setup.
        /// </summary>
        private void ViewStockList_Disappearing(object sender, EventArgs e)
        {
            rbDetailList.IsEnabled = true;
        }

        /// <summary>
        /// Filters the current list locally by code or name. A card matches when the text appears
        /// in its lowercase form, its uppercase form or as typed; for example "abc" matches code
        /// "ABC-1". Empty or whitespace text shows the full list. The result goes to ItemsSource
        /// directly instead of BindingContext, and the count shows the filtered number.
        /// </summary>
        private void txtSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string SearchText = txtSearchBar.Text;
            var list = _stockCardList;
            if (!string.IsNullOrWhiteSpace(SearchText) && list != null)
                list = list.Where(c => c.CODE.ToLower().Contains(SearchText.ToLower())
                || c.NAME.ToLower().Contains(SearchText.ToLower())
                || c.CODE.ToUpper().Contains(SearchText.ToUpper())
                || c.NAME.ToUpper().Contains(SearchText.ToUpper())
                || c.CODE.Contains(SearchText) || c.NAME.Contains(SearchText)).ToList();
            // With a null list, ItemsSource is cleared and the count label keeps its previous
            // text.
            if (list != null)
            {
                List<eStockCardForList> ListResource = list.ToList();
                lstStockCard.ItemsSource = ListResource;
                this.lblItemCount.Text = "Toplam " + ListResource.Count.ToString("N0") + " ürün";
            }
            else
                lstStockCard.ItemsSource = list;
        }
    }
}
