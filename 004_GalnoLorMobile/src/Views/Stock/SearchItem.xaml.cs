/*
 * Lets the user find a stock card by code or name text, by typed barcode, by camera scan, or by
 * picking a stock group, and sends the result where the constructor's _Source value says. A
 * segmented control decides which search panel is visible, and its handler also loads the group
 * list once for the group filter box. Barcode input from the entry, from the button and from the
 * camera message all goes through getItemFromBarcode, which hands a found card to
 * SetItemFromBarcode. That method opens a fiche line editor when _Source is 0, a stock fiche line
 * editor when it is 2, and the card detail page through cardDetailInfo otherwise. Message
 * subscriptions exist only between OnAppearing and OnDisappearing.
 */
using MB.BarcodeScanner;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Views.Camera;
using GalnoLor.Mobile.Views.Stock.StockDetail;
using GalnoLor.Mobile.Views.Stock.StockFiche;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Stock;
using Plugin.Permissions.Abstractions;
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
    public partial class SearchItem : mCntPage
    {
        /// <summary>
        /// Set to true when a barcode arrives through the camera message; while it is true,
        /// getItemFromBarcode no longer refocuses and clears the barcode entry after an empty or
        /// unknown barcode.
        /// </summary>
        private bool FromCamera = false;
        /// <summary>
        /// Group list fetched on the first segment change and kept as the unfiltered source for the
        /// group search bar; it is null until then.
        /// </summary>
        private IList<eStockGroup> itemGroupList = null;

        /// <summary>
        /// Becomes true at the end of OnAppearing; the code/name segment moves focus to its entry
        /// only once this is set.
        /// </summary>
        private bool isPageLoaded = false;
        /// <summary>
        /// Decides where a chosen card goes: 0 for a fiche line, 2 for a stock fiche line, and any
        /// other value for the card detail page. It is also passed on to StockCardList,
        /// AddQuickItem and ItemSubGroup.
        /// </summary>
        private int _Source = -1;

        /// <summary>
        /// Criterion taken from StockCategoryCriteria in lstItemGroup_ItemSelected and passed to
        /// stockCardList as the group area.
        /// </summary>
        private string StockGroupArea = "";

        public SearchItem(int Source)
        {
            _Source = Source;
            InitializeComponent();
            Icon = "searchFiche.png";
            this.Title = "Ürün Ara";
            // The handler is attached before the starting segment is chosen below, so that choice
            // can lay out the matching panel through SegStkCardControl_ValueChanged; the code/name
            // entry is not focused yet because isPageLoaded is still false.
            SegStkCardControl.ValueChanged += SegStkCardControl_ValueChanged;


            // Without an active user, the control keeps the segment it starts with; an unknown
            // StockSearchType value also leaves it unchanged.
            if (sData.ActiveUser != null)
            {
                switch (sData.ActiveUser.AuthorizationDetail.StockSearchType)
                {
                    case (int)eStockSearchType.SearchByCode:
                        SegStkCardControl.SelectedSegment = 0;
                        break;
                    case (int)eStockSearchType.SearchByBarcode:
                        SegStkCardControl.SelectedSegment = 1;
                        break;
                    case (int)eStockSearchType.SearchByCamera:
                        SegStkCardControl.SelectedSegment = 2;
                        break;
                    case (int)eStockSearchType.SearchByGroup:
                        SegStkCardControl.SelectedSegment = 3;
                        break;

                    default:
                        break;
                }
            }

            txtSearchByBarcode.Text = "";
            txtSearchByCode.Text = "";

        }

        protected override void OnAppearing()
        {
            // Each time the page shows, any leftover indicator is hidden and both entries are
            // emptied, so a previous search does not linger after navigating back.
            sData.hideIndicator(indicator);
            txtSearchByCode.Text = "";
            txtSearchByBarcode.Text = "";

            if (SegStkCardControl.SelectedSegment == 0)
            {
                // The focus request is queued on the main thread so it runs after the page has
                // finished appearing.
                Device.BeginInvokeOnMainThread(() => { txtSearchByCode.Focus(); });
            }
            else if (SegStkCardControl.SelectedSegment == 1)
            {
                Device.BeginInvokeOnMainThread(() => { txtSearchByBarcode.Focus(); });
            }

            // Camera scans come back as a message; the barcode goes through the same lookup as
            // typed input, and FromCamera records where it came from.
            MessagingCenter.Subscribe<CameraPage, string>(this, "scannerSerialKey", async (page, barcode) =>
             {
                 FromCamera = true;
                 await this.getItemFromBarcode(barcode);
             });

            MessagingCenter.Subscribe<AddQuickItem, string>(this, "fromAddQuick", (page, result) =>
            {//Daha Sonra Arama Sayfasına Gidersem Focus için eklendi
                // Only a non-blank result from AddQuickItem puts focus back on the entry of the
                // current segment, ready for the next search.
                if (SegStkCardControl.SelectedSegment == 0)
                {
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        Device.BeginInvokeOnMainThread(() => { txtSearchByCode.Focus(); });
                    }
                }
                else if (SegStkCardControl.SelectedSegment == 1)
                {
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        Device.BeginInvokeOnMainThread(() => { txtSearchByBarcode.Focus(); });
                    }
                }
            });
            isPageLoaded = true;
            base.OnAppearing();
        }

        /// <summary>
        /// Both subscriptions are removed here and added again in OnAppearing, so messages sent
        /// while another page is on top do not run this page's handlers.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<CameraPage, string>(this, "scannerSerialKey");
            MessagingCenter.Unsubscribe<AddQuickItem, string>(this, "fromAddQuick");
            base.OnDisappearing();
        }

        private void SegStkCardControl_ValueChanged(object sender, EventArgs e)
        {
            // The group list is fetched on the first segment change of any kind and reused
            // afterwards; the filter box works on this cached copy.
            if (itemGroupList == null)
            {
                using (wStockManager wsManager = new wStockManager())
                {
                    itemGroupList = wsManager.stockCardGroupList();
                    lstItemGroup.BindingContext = itemGroupList;
                }
            }

            // Each segment shows exactly one panel, and every switch clears both search entries so
            // text typed for one mode is not submitted in another.
            switch (SegStkCardControl.SelectedSegment)
            {
                case 0://Kod/Ad
                    stackSearchByBarcode.IsVisible = false;
                    stackSearchByCamera.IsVisible = false;
                    stackSearchByGroup.IsVisible = false;
                    stackSearchByCode.IsVisible = true;
                    txtSearchByBarcode.Text = "";
                    txtSearchByCode.Text = "";
                    // Skipped while the constructor is still choosing the starting segment;
                    // OnAppearing then focuses the entry itself.
                    if (isPageLoaded)
                    {
                        Device.BeginInvokeOnMainThread(() => { txtSearchByCode.Focus(); });
                    }
                    break;

                case 1://Barkod
                    stackSearchByBarcode.IsVisible = true;
                    stackSearchByCode.IsVisible = false;
                    stackSearchByCamera.IsVisible = false;
                    stackSearchByGroup.IsVisible = false;
                    txtSearchByBarcode.Text = "";
                    txtSearchByCode.Text = "";
                    // Unlike the code/name case, this focus request does not wait for
                    // isPageLoaded.
                    Device.BeginInvokeOnMainThread(() => { txtSearchByBarcode.Focus(); });
                    break;

                case 2://Kamera
                    stackSearchByBarcode.IsVisible = false;
                    stackSearchByCode.IsVisible = false;
                    stackSearchByGroup.IsVisible = false;
                    stackSearchByCamera.IsVisible = true;
                    txtSearchByBarcode.Text = "";
                    txtSearchByCode.Text = "";
                    break;

                case 3://Grup
                    stackSearchByBarcode.IsVisible = false;
                    stackSearchByCode.IsVisible = false;
                    stackSearchByCamera.IsVisible = false;
                    stackSearchByGroup.IsVisible = true;
                    txtSearchByBarcode.Text = "";
                    txtSearchByCode.Text = "";
                    // Clearing the group search bar when it held text fires its TextChanged
                    // handler, which binds lstItemGroup to the full cached list again.
                    txtItemGroupSearchBar.Text = "";

                    break;

                default: break;
            }
        }

        private async void btnSearchByCode_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled until the lookup finishes, so repeated taps cannot start
            // overlapping searches.
            sData.showIndicator(indicator);
            btnSearchByCode.IsEnabled = false;
            IList<eStockCardForList> productList = null;
            using (wStockManager ws = new wStockManager())
            {
                // Only the code/name text is sent; the group and area arguments are empty, unlike
                // the group searches further down.
                productList = await ws.stockCardList(txtSearchByCode.Text, "", "");
                // A null result restores the button and indicator and clears the entry; any
                // non-null list, even an empty one, is shown in StockCardList.
                if (productList == null)
                {
                    btnSearchByCode.IsEnabled = true;
                    sData.hideIndicator(indicator);
                    txtSearchByCode.Text = "";
                    return;
                }
            }

            sData.hideIndicator(indicator);
            await this.Navigation.PushAsync(new StockCardList(_Source, productList));
            btnSearchByCode.IsEnabled = true;
        }

        private async void btnSearchByBarcode_Clicked(object sender, EventArgs e)
        {
            btnSearchByBarcode.IsEnabled = false;
            await getItemFromBarcode(txtSearchByBarcode.Text);
            btnSearchByBarcode.IsEnabled = true;
        }

        /// <summary>
        /// Pressing return in the barcode entry runs the same lookup as the button, but the button
        /// is not disabled.
        /// </summary>
        private async void txtSearchByBarcode_Completed(object sender, EventArgs e)
        {
            await getItemFromBarcode(txtSearchByBarcode.Text);
        }

        /// <summary>
        /// Looks up a card by barcode and routes it. For example, with _Source 2 and no active
        /// fiche, a found card is dropped silently and only the indicator is hidden; with _Source 1
        /// the card goes to the detail page whether or not a fiche is active.
        /// </summary>
        private async Task getItemFromBarcode(string Barcode)
        {
            using (wStockManager ws = new wStockManager())
            {
                string BarcodeCode = Barcode;

                if (string.IsNullOrWhiteSpace(BarcodeCode))
                {
                    // After a 50 ms pause, typed input gets focus back with the entry cleared;
                    // camera scans leave the barcode entry untouched.
                    await Task.Delay(50);

                    if (FromCamera == false)
                    {
                        txtSearchByBarcode.Focus();
                        txtSearchByBarcode.Text = "";
                    }
                    return;
                }

                eActiveFiche aFiche = sData.ActiveFiche;
                sData.showIndicator(indicator);

                // The barcode goes in the second argument with the code left empty; the active
                // fiche's customer code is passed when there is one, and an empty string
                // otherwise.
                eStockCard Card = await ws.GetCard("", BarcodeCode, sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, false);

                if (Card == null)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("HATA !.", BarcodeCode + " koduna sahip ürün bilgisine ulaşılamadı.", "Tamam");


                    // The same pause and refocus as for empty input follow the error alert, so the
                    // next barcode can be typed straight away.
                    await Task.Delay(50);

                    if (FromCamera == false)
                    {
                        txtSearchByBarcode.Focus();
                        txtSearchByBarcode.Text = "";
                    }

                    return;
                }

                if (_Source == 0 || _Source == 2)//Stok Fiş Satırı veya cari hareket Listesine gönderilmek isteniyor.
                {
                    // Sources that add lines need an active fiche; without one the card is
                    // ignored.
                    if (aFiche != null)
                    {
                        SetItemFromBarcode(Card);
                    }

                }
                else
                {
                    SetItemFromBarcode(Card);
                }

                sData.hideIndicator(indicator);
            }
        }


        /// <summary>
        /// Builds or reuses a line for the card and opens the matching editor; sources other than 0
        /// and 2 fall through to cardDetailInfo.
        /// </summary>
        private async void SetItemFromBarcode(eStockCard tCard)
        {
            using (wStockManager ws = new wStockManager())
            {
                using (FicheLocalDB fm = new FicheLocalDB())
                {
                    using (StockFicheLocalDB sfm = new StockFicheLocalDB())
                    {
                        using (wStockFicheManager sw = new wStockFicheManager())
                        {
                            using (wFicheManager wf = new wFicheManager())
                            {
                                eTempItemLine TempLine = null;
                                eStockCard Card = tCard;
                                if (Card != null)
                                {
                                    if (_Source == 0)//Cari Fiş Satırı gönderilmek isteniyor.
                                    {
                                        // With CombineSameCode on, a card already on the active
                                        // fiche is edited in place rather than added as a second
                                        // line; a failed lookup counts as not found and leads to a
                                        // new line.
                                        if (sData.ActiveUser.GeneralSettings.CombineSameCode == true)
                                        {
                                            try
                                            {
                                                TempLine = fm.GetLine(sData.ActiveFiche.FicheID, Card.CODE);
                                            }
                                            catch (Exception)
                                            {
                                                TempLine = null;
                                            }

                                            if (TempLine != null)
                                            {
                                                sData.hideIndicator(indicator);

                                                // The AddQuickItem permission chooses between the
                                                // quick-add popup and the full ItemLine page; the
                                                // true flag marks TempLine as an existing line.
                                                if (sData.ActiveUser.AuthorizationDetail.AddQuickItem == true)
                                                {
                                                    txtSearchByBarcode.Text = "";
                                                    // The barcode entry is cleared and given 50 ms
                                                    // before the popup opens, so it is empty when the
                                                    // popup closes.
                                                    await Task.Delay(50);

                                                    await this.Navigation.PushPopupAsync(new AddQuickItem(Card, TempLine, true, _Source));//AddQuickItem Sayfasının hem Cari Ekranı hemde Stok ekranından çağrıldığını bildirmek için currentFicheType gönderiyoruz.
                                                }
                                                else
                                                {
                                                    await this.Navigation.PushAsync(new ItemLine(Card, TempLine, true));
                                                }

                                                return;
                                            }
                                        }

                                        eOperationResult<eTempItemLine> rsTempItemLine = null;
                                        // A new line is prepared from the card; the out result
                                        // reports success and carries the message shown on
                                        // failure.
                                        TempLine = wf.PrepareTempLine(Card, null, out rsTempItemLine);

                                        if (rsTempItemLine.IsSucceeded == false)
                                        {
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA", rsTempItemLine.Message, "TAMAM");
                                            return;
                                        }



                                        sData.hideIndicator(indicator);

                                        // Same popup-or-page choice as for an existing line, but
                                        // with the false flag because TempLine is new.
                                        if (sData.ActiveUser.AuthorizationDetail.AddQuickItem == true)
                                        {
                                            txtSearchByBarcode.Text = "";
                                            await Task.Delay(50);

                                            await this.Navigation.PushPopupAsync(new AddQuickItem(Card, TempLine, false, _Source));//AddQuickItem Sayfasının hem Cari Ekranı hemde Stok ekranından çağrıldığını bildirmek için currentFicheType gönderiyoruz.
                                        }
                                        else
                                        {
                                            await this.Navigation.PushAsync(new ItemLine(Card, TempLine, false));
                                        }
                                        return;
                                    }
                                    else if (_Source == 2)//Stok Fiş Satırı gönderilmek isteniyor.
                                    {
                                        eOperationResult<eTempStockLine> rsTempLine = null;
                                        // Stock fiche lines come from the stock fiche manager and
                                        // open as new lines with the false flag; same-code
                                        // combining is not applied on this path.
                                        eTempStockLine tempStockLine = sw.PrepareTempLine(Card, false, out rsTempLine);

                                        if (rsTempLine.IsSucceeded == false)
                                        {
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA !.", rsTempLine.Message, "TAMAM");
                                            return;
                                        }

                                        if (sData.ActiveFiche.TRCODE == 50)
                                        {
                                            await this.Navigation.PushAsync(new sfItemLine(Card, tempStockLine, false));
                                            sData.hideIndicator(indicator);
                                            return;
                                        }
                                        else
                                        {
                                            await this.Navigation.PushAsync(new sfItemLine(Card, tempStockLine, false));
                                            sData.hideIndicator(indicator);
                                            return;
                                        }
                                    }

                                    // Reached only for sources other than 0 and 2, since both of
                                    // those branches return; the card is opened in the detail page
                                    // by its code.
                                    cardDetailInfo(Card.CODE);
                                }
                            }
                        }
                    }
                }
            }
        }

        private async void btnSearchByCamera_Clicked(object sender, EventArgs e)
        {
            btnSearchByCamera.IsEnabled = false;
            // Without camera permission the button is re-enabled and nothing opens; otherwise the
            // scanned barcode comes back through the scannerSerialKey message subscribed in
            // OnAppearing.
            bool permission = await Permissions.CheckPermissions(Permission.Camera);

            if (!permission)
            {
                btnSearchByCamera.IsEnabled = true;
                return;
            }

            await Task.Delay(50);
            await Navigation.PushPopupAsync(new CameraPage());
            btnSearchByCamera.IsEnabled = true;
        }

        private async void lstItemGroup_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            // Setting SelectedItem back to null below fires this handler again; this check turns
            // that second call into a no-op.
            if (lstItemGroup.SelectedItem != null)
            {
                eStockGroup group = lstItemGroup.SelectedItem as eStockGroup;

                if (group != null)
                {
                    using (wStockManager ws = new wStockManager())
                    {

                        // StockCategoryCriteria is a comma-separated list with spaces removed
                        // before splitting, so "A, B" becomes ["A", "B"] and an empty setting
                        // yields one empty entry.
                        string[] selectionArea = sData.ActiveUser.GeneralSettings
                                                          .StockCategoryCriteria
                                                          .Replace(" ", "")
                                                          .Trim()
                                                          .Split(',');

                        if (selectionArea != null && selectionArea.Length > 0)
                        {
                            // When there is a second criterion and this group has level 1
                            // subgroups, the subgroup popup takes over: the second criterion is
                            // stored in StockGroupArea and the list fetch here is skipped.
                            if (selectionArea.Length > 1)
                            {
                                List<eStockGroup> level2orderGroup = ws.StockSubGroupList(1, group.CODE);

                                if (level2orderGroup != null && level2orderGroup.Count > 0)
                                {
                                    StockGroupArea = selectionArea[1].Trim();

                                    await Task.Delay(50);
                                    await Navigation.PushPopupAsync(new ItemSubGroup(_Source, group.CODE, 1));

                                    lstItemGroup.SelectedItem = null;
                                    return;
                                }
                                else
                                {
                                    // With no subgroups, the first criterion is used for this
                                    // group.
                                    StockGroupArea = selectionArea[0].Trim();
                                }
                            }
                            else
                            {
                                StockGroupArea = selectionArea[0].Trim();
                            }

                            sData.showIndicator(indicator);
                            // The list is disabled during the fetch so no other group can be
                            // picked meanwhile; a null or empty result leaves the user on this
                            // page with no message.
                            lstItemGroup.IsEnabled = false;

                            IList<eStockCardForList> productList = await ws.stockCardList("", group.CODE, StockGroupArea);

                            if (productList != null && productList.Count > 0)
                            {
                                await Navigation.PushAsync(new StockCardList(_Source, productList));
                            }

                            sData.hideIndicator(indicator);
                            lstItemGroup.IsEnabled = true;
                            lstItemGroup.SelectedItem = null;
                        }




                    }

                }
            }
        }

        /// <summary>
        /// A switch in a group row lists that group's cards directly with the first criterion,
        /// without the subgroup step of lstItemGroup_ItemSelected.
        /// </summary>
        private async void RbSelect_Toggled(object sender, ToggledEventArgs e)
        {
            Switch sw = sender as Switch;
            if (sw != null)
            {
                // Only switching on starts a search; setting the switch back to false afterwards
                // fires Toggled again, and this check ignores that call.
                if (sw.IsToggled == true)
                {
                    using (wStockManager ws = new wStockManager())
                    {
                        sData.showIndicator(indicator);
                        Switch resSw = sender as Switch;
                        if (resSw != null)
                        {
                            eStockGroup group = resSw.BindingContext as eStockGroup;
                            if (group != null)
                            {
                                string[] selectionArea = sData.ActiveUser
                                                              .GeneralSettings
                                                              .StockCategoryCriteria
                                                              .Replace(" ", "")
                                                              .Trim()
                                                              .Split(',');

                                if (selectionArea != null && selectionArea.Length > 0)
                                {

                                    IList<eStockCardForList> productList = await ws.stockCardList("", group.CODE, selectionArea[0].Trim());

                                    if (productList != null && productList.Count > 0)
                                    {
                                        await Navigation.PushAsync(new StockCardList(_Source, productList));
                                    }

                                    sw.IsToggled = false;
                                }
                            }
                        }
                        sData.hideIndicator(indicator);
                    }

                }

            }
        }

        /// <summary>
        /// Filters the cached group list to entries whose CODE or NAME contains the typed text,
        /// ignoring case, and blank text restores the full list. For example, typing "AB" keeps a
        /// group named "Cabin" through the ToLower comparison. Nothing happens until the list has
        /// been loaded and has entries.
        /// </summary>
        private void txtItemGroupSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            IList<eStockGroup> source = itemGroupList;

            if (itemGroupList != null && itemGroupList.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(e.NewTextValue))
                {

                    source = itemGroupList.Where(c => c.CODE.ToLower().Contains(e.NewTextValue.ToLower())
                                                || c.NAME.ToLower().Contains(e.NewTextValue.ToLower())
                                                || c.CODE.ToUpper().Contains(e.NewTextValue.ToUpper())
                                                || c.NAME.ToUpper().Contains(e.NewTextValue.ToUpper())
                                                || c.CODE.Contains(e.NewTextValue)
                                                || c.NAME.Contains(e.NewTextValue))
                                    .ToList();
                }

                if (source != null)
                {
                    var sonuc = source.ToList();
                    // A new list instance is set as the binding context on every change of the
                    // search text.
                    lstItemGroup.BindingContext = sonuc;
                }
                else
                {
                    lstItemGroup.BindingContext = source;
                }

            }
        }

        /// <summary>
        /// Loads the card by code, with the barcode argument empty and the last flag true, and
        /// opens the detail page when a card is found or shows a short message when none is.
        /// </summary>
        private async void cardDetailInfo(string Code)
        {
            using (wStockManager sm = new wStockManager())
            {
                sData.showIndicator(indicator);

                eStockCard _eCard = await sm.GetCard(Code, "", sData.ActiveFiche == null ? "" : sData.ActiveFiche.CustomerCode, true);


                if (_eCard != null)
                {
                    await Navigation.PushAsync(new pageStockDetail(_eCard));
                }
                else
                {
                    sData.ShortMessage("Ürün detay bilgisine ulaşılamadı.");
                }

                sData.hideIndicator(indicator);
            }
        }


        /// <summary>
        /// Sets the horizontal padding of the segmented search container by device idiom and width;
        /// top and bottom stay at 8 and 15, and other idioms keep their current padding.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double x1 = 0;
            double x2 = 0;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    // Wide tablets centre a band 500 units wide: at width 800, x2 is 150 on each
                    // side.
                    x1 = (width - 350) / 2;
                    x2 = (width - 500) / 2;
                    segCardContainer.Padding = new Thickness(x2, 8, x2, 15);

                }
                else
                {
                    // Narrow tablets and portrait phones use 5% on each side, so width 360 gives
                    // 18.
                    x1 = width * 10 / 100;
                    x2 = width * 5 / 100;
                    segCardContainer.Padding = new Thickness(x2, 8, x2, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                if (width < height)
                {
                    x1 = width * 10 / 100;
                    x2 = width * 5 / 100;
                    segCardContainer.Padding = new Thickness(x2, 8, x2, 15);
                }
                else
                {
                    // Landscape phones double that to 10% on each side, so width 640 gives 64.
                    x1 = width * 20 / 100;
                    x2 = width * 10 / 100;
                    segCardContainer.Padding = new Thickness(x2, 8, x2, 15);
                }
            }

            base.OnSizeAllocated(width, height);
        }
    }
}
