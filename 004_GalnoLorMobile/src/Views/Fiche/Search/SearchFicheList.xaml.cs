/*
 * Lists fiches for one page source and one fiche source, filters them by date range, fiche-type
 * segment and search text, and runs an action on the row the user taps. The constructor sets the
 * title and the segments, then GetFicheList loads rows from the local database, the fiche manager
 * or the order service depending on _PageSource, turns their dates into screen format and keeps
 * them in _TempFicheList. TextChanged filters that cached list and writes the count and total
 * label. The row actions share _Parameters and the busy indicator, and several of them reload
 * through GetFicheList when they finish. On page sources 1, 2, 3 and 5, a row is first copied back
 * to database date format by CopyWithDatabaseDate before an action gets it.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.Report.Customer.FicheCost;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.Services.Order;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Report;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.Fiche;
using Newtonsoft.Json;
using SegmentedControl.FormsPlugin.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche.Search
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchFicheList : mCntPage
    {
        /// <summary>
        /// Search parameters shared by the whole page. Each load, search and action overwrites
        /// fields on this one instance (dates, TRCODE, InputOutput, RefNo, DorlevelRecRefNo and
        /// others), so a value set by one action stays set for the next.
        /// </summary>
        eTempFicheParameters _Parameters;
        /// <summary>
        /// Rows from the last load, with DATE already rewritten into screen format by GetFicheList.
        /// TextChanged filters from this list and OnAppearing binds it again. It is null before the
        /// first load and after a failed order-service load.
        /// </summary>
        List<eTempFiche> _TempFicheList = null;
        /// <summary>
        /// Chooses the title and where GetFicheList reads rows: 3 and 4 from the fiche manager, 5
        /// from the order service, and any other value from the local database. It also chooses
        /// which actions ItemSelected offers. Only the constructor sets it.
        /// </summary>
        int _PageSource = -1;
        /// <summary>
        /// Gate for GetFicheList: while it is false, a reload asked for by an event handler does
        /// nothing. The constructor sets it only after the controls are prepared, and
        /// SegDateControl_ValueChanged drops it while it writes the pickers.
        /// </summary>
        bool PageLoaded = false;

        public SearchFicheList(eTempFicheParameters Parameters, int PageSource)
        {
            _Parameters = Parameters;
            _PageSource = PageSource;
            InitializeComponent();
            // The handlers are attached before the segments are set below, and any reload they ask
            // for at that point is skipped because PageLoaded is still false.
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            SegFicheTypeControl.ValueChanged += SegFicheTypeControl_ValueChanged;
            using (new GeneralLocalDB())
            {
                if (sData.ActiveUser != null)
                {
                    var local = sData.ActiveUser.AuthorizationDetail;

                    // The title comes from the pair of _PageSource and FicheSource. For example,
                    // page source 2 with fiche source 3 gives "Transfer Edilmeyen Siparişler". A
                    // pair that is not listed, such as page source 4 with fiche source 5, leaves
                    // the title unchanged.
                    if (_PageSource == 1)
                    {
                        if (_Parameters.FicheSource == 1)
                            Title = "Bekleyen Faturalar";
                        else if (_Parameters.FicheSource == 2)
                            Title = "Bekleyen İrsaliyeler";
                        else if (_Parameters.FicheSource == 3)
                            Title = "Bekleyen Siparişler";
                        else if (_Parameters.FicheSource == 5)
                            Title = "Bekleyen Teklifler";
                    }
                    else if (_PageSource == 2)
                    {
                        if (_Parameters.FicheSource == 1)
                            Title = "Transfer Edilmeyen Faturalar";
                        else if (_Parameters.FicheSource == 2)
                            Title = "Transfer Edilmeyen İrsaliyeler";
                        else if (_Parameters.FicheSource == 3)
                            Title = "Transfer Edilmeyen Siparişler";
                        else if (_Parameters.FicheSource == 5)
                            Title = "Transfer Edilmeyen Teklifler";

                    }
                    else if (_PageSource == 3)
                    {
                        if (_Parameters.FicheSource == 1)
                            Title = "Transfer Edilen Faturalar";
                        else if (_Parameters.FicheSource == 2)
                            Title = "Transfer Edilen İrsaliyeler";
                        else if (_Parameters.FicheSource == 3)
                            Title = "Transfer Edilen Siparişler";
                        else if (_Parameters.FicheSource == 5)
                            Title = "Transfer Edilen Teklifler";
                    }
                    else if (_PageSource == 4)
                    {
                        if (_Parameters.FicheSource == 1)
                            Title = "Ortak Faturalar";
                        else if (_Parameters.FicheSource == 2)
                            Title = "Ortak İrsaliyeler";
                        else if (_Parameters.FicheSource == 3)
                            Title = "Ortak Siparişler";
                    }
                    else
                        if (_Parameters.FicheSource == 3)
                        Title = "Sipariş Takibi";

                    // These are the starting choices. SetSearchParameters reads the fiche-type
                    // segment on every load: segment 0 picks the authorization's Purch type for
                    // the fiche source, and any other segment picks the Sales type.
                    SegDateControl.SelectedSegment = 0;
                    SegFicheTypeControl.SelectedSegment = 1;

                    // Only this branch hides the indicator here. With no active user the
                    // constructor goes straight to the first load, where SetSearchParameters
                    // reports the missing user.
                    sData.hideIndicator(indicator);
                }
            }
            // Set last, so the load below is the first one that really runs. GetFicheList is async
            // void, so the constructor returns at its first await without waiting for the rows.
            PageLoaded = true;
            GetFicheList();
        }

        private void SegFicheTypeControl_ValueChanged(object sender, EventArgs e)
        {
            // A change of segment switches TRCODE and InputOutput through SetSearchParameters
            // inside the reload, so the list then shows the other fiche type.
            GetFicheList();
        }

        /// <summary>
        /// Converts the chosen period segment into a begin and end date through screen-format
        /// strings, writes them to the pickers, and reloads once. DateSelected raised while the
        /// pickers are set does not reload.
        /// </summary>
        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            // GetDateStringForReport fills both strings in screen format for the chosen segment.
            // DateTimeFromScreen then turns them back into dates for the pickers.
            var sBeginDate = "";
            var sEndDate = "";
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out sBeginDate, out sEndDate);

            // The earlier value is restored rather than set to true. A segment change that arrives
            // while the constructor still has PageLoaded false therefore still cannot start a
            // load, and the GetFicheList call below returns at once in that case.
            var pageLoaded = PageLoaded;
            PageLoaded = false;
            dtBeginDate.Date = sData.DateTimeFromScreen(sBeginDate);
            dtEndDate.Date = sData.DateTimeFromScreen(sEndDate);
            PageLoaded = pageLoaded;
            GetFicheList();
        }

        protected override void OnAppearing()
        {
            // When the page appears again, the cached rows are bound at once as a new list. For
            // page source 3 this is all that is shown, because that source is not reloaded here,
            // and the search text is not applied to this binding.
            if (_TempFicheList != null && _TempFicheList.Count > 0)
            {
                lstFicheList.BindingContext = _TempFicheList.ToList();
            }
            // Every other page source reloads on each appearance, so the rows reflect what was
            // done on a page pushed from here, such as an activated, edited or deleted fiche.
            if (_PageSource != 3)
                GetFicheList();
            // Clearing the selection lets the same row be tapped again. ItemSelected ignores the
            // null item that this raises.
            lstFicheList.SelectedItem = null;
            sData.hideIndicator(indicator);
            base.OnAppearing();
        }

        /// <summary>
        /// A date the user picks reloads straight away. GetFicheList reads both pickers on every
        /// load, so changing one date is enough.
        /// </summary>
        private void dtBeginDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetFicheList();
        }

        private void dtEndDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetFicheList();
        }

        /// <summary>
        /// Loads the rows for the current filters. When PageLoaded is true it shows the indicator,
        /// refreshes _Parameters from SetSearchParameters, the pickers and the active user, fetches
        /// from the source chosen by _PageSource, turns dates into screen format, writes the label
        /// and applies the search text again. It is async void, so callers get control back at its
        /// first await and cannot wait for the rows.
        /// </summary>
        async void GetFicheList()
        {
            if (PageLoaded)
            {
                sData.showIndicator(indicator);

                using (wFicheManager fService = new wFicheManager())
                {
                    using (new GeneralLocalDB())
                    {
                        using (FicheLocalDB fLocal = new FicheLocalDB())
                        {
                            using (OrderService orderService = new OrderService())
                            {
                                // With no active user nothing is loaded, and the rows already
                                // bound stay on screen. Only the indicator is hidden below.
                                if (SetSearchParameters())
                                {
                                    // Each picker date is written with the screen format string
                                    // and then converted by DateStringForDatabase. The .Date call
                                    // drops the time first, so only the day reaches the
                                    // parameters.
                                    _Parameters.BeginDate = sData.DateStringForDatabase(dtBeginDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
                                    _Parameters.EndDate = sData.DateStringForDatabase(dtEndDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
                                    // Salesman, authorization, branch, warehouse and department
                                    // are read from the active user on every load, so a different
                                    // user takes effect on the next reload.
                                    _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                                   
                                    
                                    _Parameters.OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                                    _Parameters.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
                                    _Parameters.WarehouseNR = sData.ActiveUser.UserDetail.Warehouse.NR;
                                    _Parameters.ForReport = false;
                                    _Parameters.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
                                    // Page source 3 uses FicheList and page source 4 uses
                                    // CommonFicheList on the fiche manager. Page source 5 uses the
                                    // order service. Page sources 1, 2 and any other value use
                                    // FicheLocalDB.GetFicheList.
                                    if (_PageSource == 3)
                                    {
                                        _TempFicheList = await fService.FicheList(_Parameters);
                                    }
                                    else if (_PageSource == 4)
                                    {
                                        _TempFicheList = await fService.CommonFicheList(_Parameters);
                                    }
                                    else if (_PageSource == 5)
                                    {
                                        // Order tracking needs the server. Without a connection
                                        // the method returns early with the indicator hidden, and
                                        // the old rows and label stay bound.
                                        if (!await sData.isServerConnected())
                                        {
                                            sData.hideIndicator(indicator);
                                            sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                                            return;
                                        }

                                        // Status 5 is written into the shared parameters and stays
                                        // there for later loads and actions on this page.
                                        _Parameters.Status = 5;
                                        var serviceResult = await orderService.NotDeliveredOrders(_Parameters);
                                        // ReturnData is turned into text and parsed as a JSON list
                                        // of eTempFiche. A failed call leaves the list null, which
                                        // binds nothing and shows the zero label.
                                        if (serviceResult.IsSucceeded)
                                            _TempFicheList = JsonConvert.DeserializeObject<List<eTempFiche>>(serviceResult.ReturnData.ToString());
                                        else
                                            _TempFicheList = null;
                                    }
                                    else
                                    {
                                        _TempFicheList = fLocal.GetFicheList(_Parameters);
                                    }

                                    lstFicheList.BindingContext = _TempFicheList;
                                    if (_TempFicheList != null)
                                    {
                                        // DATE is rewritten in place, from database format to
                                        // screen format, on every row object that is bound and
                                        // cached. This is why the actions copy a row back with
                                        // CopyWithDatabaseDate before they write it or pass it on.
                                        for (int i = 0; i < _TempFicheList.Count; i++)
                                            _TempFicheList[i].DATE = sData.DateStringFromDatabase(_TempFicheList[i].DATE);

                                        // The label shows the count and the sum of GENERAL_TOTAL.
                                        // Rows of 10.5, 20 and 4.25 give "3 Adet  -  Toplam Tutar
                                        // : " followed by 34.75, formatted with the number of
                                        // decimals from sData.TotalDecimal().
                                        var count = _TempFicheList.Count;
                                        var total = _TempFicheList.Sum(g => g.GENERAL_TOTAL);
                                        lblItemCount.Text = count.ToString() + " Adet  -  Toplam Tutar : " + sData.convertStringFromDouble(sData.TotalDecimal(), total);
                                    }
                                    else
                                    {
                                        lblItemCount.Text = "0 Adet  -  Toplam Tutar : 0";
                                    }
                                    // TextChanged binds the rows again with the search text
                                    // applied and rewrites the label from the filtered rows. After
                                    // every load, the list and label therefore match what is in
                                    // the search bar.
                                    TextChanged();
                                }
                                // This is also reached when SetSearchParameters fails, so the
                                // indicator shown above is hidden on that path too.
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                            }
                        }
                    }
                }
            }
        }

        private void lstFicheList_Refreshing(object sender, EventArgs e)
        {
            // GetFicheList returns at its first await, so the pull-to-refresh spinner is cleared
            // at once. For the local-database sources the rows are already bound by then. For page
            // sources 3, 4 and 5 the fetch may still be running, with the page's own indicator
            // shown.
            GetFicheList();
            lstFicheList.IsRefreshing = false;
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Filtering works only on the cached rows, so typing never starts a reload.
            TextChanged();
        }

        void TextChanged()
        {
            // Starts from the full cached list. An empty or whitespace-only search text, or an
            // empty or null cache, binds that list unfiltered.
            List<eTempFiche> lstSearch = _TempFicheList;
            if (_TempFicheList != null && _TempFicheList.Count > 0 && !string.IsNullOrWhiteSpace(txtSearchBar.Text))
            {

                // A row matches when the text appears in CUSTOMERCODE, CUSTOMERNAME or
                // DOCUMENT_NUMBER, or in DORLEVEL_REC_REFNO or COMMON_REFNO written as numbers.
                // Each field is tried lower-cased, upper-cased and as typed, so "abc" finds the
                // code "ABC12" and "51" finds reference 1510. ToLower and ToUpper use the current
                // culture, and the rows keep their cached order.
                string SearchText = txtSearchBar.Text;
                lstSearch = (from c in lstSearch
                             where c.CUSTOMERCODE.ToLower().Contains(SearchText.ToLower()) ||
                             c.CUSTOMERNAME.ToLower().Contains(SearchText.ToLower()) ||
                             c.DOCUMENT_NUMBER.ToLower().Contains(SearchText.ToLower()) ||
                             c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText.ToLower()) ||
                             c.COMMON_REFNO.ToString().Contains(SearchText.ToLower()) ||
                             c.CUSTOMERCODE.ToUpper().Contains(SearchText.ToUpper()) ||
                             c.CUSTOMERNAME.ToUpper().Contains(SearchText.ToUpper()) ||
                             c.DOCUMENT_NUMBER.ToUpper().Contains(SearchText.ToUpper()) ||
                             c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText.ToUpper()) ||
                             c.COMMON_REFNO.ToString().Contains(SearchText.ToUpper()) ||
                             c.CUSTOMERCODE.Contains(SearchText) ||
                             c.CUSTOMERNAME.Contains(SearchText) ||
                             c.DOCUMENT_NUMBER.Contains(SearchText) ||
                             c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText) ||
                             c.COMMON_REFNO.ToString().Contains(SearchText)
                             select c).ToList();

            }
            // The label always describes what is bound: the count and total of the filtered rows,
            // or "0 Adet" when the cache is null.
            lstFicheList.BindingContext = lstSearch;
            if (lstSearch != null)
            {
                var count = lstSearch.Count;
                var total = lstSearch.Sum(g => g.GENERAL_TOTAL);
                lblItemCount.Text = count.ToString() + " Adet  -  Toplam Tutar : " + sData.convertStringFromDouble(sData.TotalDecimal(), total);
            }
            else
            {
                lblItemCount.Text = "0 Adet  -  Toplam Tutar : 0";
            }
        }

        /// <summary>
        /// Centres the fiche-type row and the date row by padding their sides to suit the width.
        /// Idioms other than tablet and phone keep whatever padding they already have.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double PaddingMarginOfStackFicheType = 0;
            double PaddingMarginOfStackDateGroup = 0;
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    // On a tablet wider than 500, the side padding leaves 350 units for the
                    // fiche-type row and 500 for the date row. A width of 800 gives 225 per side
                    // for the fiche-type row and 150 for the date row.
                    PaddingMarginOfStackFicheType = (width - 350) / 2;
                    PaddingMarginOfStackDateGroup = (width - 500) / 2;
                    // Top and bottom padding are the same in every branch: 15 and 5 for the
                    // fiche-type row, 10 and 15 for the date row.
                    stackFicheType.Padding = new Thickness(PaddingMarginOfStackFicheType, 15, PaddingMarginOfStackFicheType, 5);
                    stackDateGroup.Padding = new Thickness(PaddingMarginOfStackDateGroup, 10, PaddingMarginOfStackDateGroup, 15);
                }
                else
                {
                    // A tablet 500 wide or less uses percentages instead. A width of 400 gives 60
                    // per side on the fiche-type row and 20 on the date row.
                    PaddingMarginOfStackDateGroup = width * 5 / 100;
                    PaddingMarginOfStackFicheType = width * 15 / 100;

                    stackFicheType.Padding = new Thickness(PaddingMarginOfStackFicheType, 15, PaddingMarginOfStackFicheType, 5);
                    stackDateGroup.Padding = new Thickness(PaddingMarginOfStackDateGroup, 10, PaddingMarginOfStackDateGroup, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                // A phone in portrait, with width below height, uses 5% and 15% of the width, so a
                // width of 360 gives 18 per side on the date row and 54 on the fiche-type row.
                if (width < height)
                {
                    PaddingMarginOfStackDateGroup = width * 5 / 100;
                    PaddingMarginOfStackFicheType = width * 15 / 100;

                    stackFicheType.Padding = new Thickness(PaddingMarginOfStackFicheType, 15, PaddingMarginOfStackFicheType, 5);
                    stackDateGroup.Padding = new Thickness(PaddingMarginOfStackDateGroup, 10, PaddingMarginOfStackDateGroup, 15);
                }
                else
                {
                    // In landscape both percentages double. A width of 640 gives 64 per side on
                    // the date row and 192 on the fiche-type row.
                    PaddingMarginOfStackDateGroup = width * 10 / 100;
                    PaddingMarginOfStackFicheType = width * 30 / 100;

                    stackFicheType.Padding = new Thickness(PaddingMarginOfStackFicheType, 15, PaddingMarginOfStackFicheType, 5);
                    stackDateGroup.Padding = new Thickness(PaddingMarginOfStackDateGroup, 10, PaddingMarginOfStackDateGroup, 15);
                }
            }
            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Runs as each row cell appears and sets the cell's optional parts from its bound
        /// eTempFiche. Cells can be reused for other rows, so the document-number row and the error
        /// row are shown or hidden for every row. A cell without a named element simply skips that
        /// part.
        /// </summary>
        private void viewFicheList_Appearing(object sender, EventArgs e)
        {
            var ViewCell = (ViewCell)sender;
            var Fiche = ViewCell.BindingContext as eTempFiche;
            if (Fiche != null)
            {
                var StackTransferred = ViewCell.FindByName<StackLayout>("stackTransferred");
                if (StackTransferred != null)
                {
                    // Only three statuses decide the transferred marker: Tamamlandı shows it, and
                    // AktifOnBeklemede and TransferEdilemedi hide it. Any other status leaves the
                    // marker as the cell last had it.
                    switch (Fiche.STATUS)
                    {
                        case (int)eFicheStatus.AktifOnBeklemede:
                            StackTransferred.IsVisible = false;
                            break;
                        case (int)eFicheStatus.TransferEdilemedi:
                            StackTransferred.IsVisible = false;
                            break;
                        case (int)eFicheStatus.Tamamlandı:
                            StackTransferred.IsVisible = true;
                            break;
                        default:
                            break;
                    }
                }

                var StackDocumentNumber = ViewCell.FindByName<StackLayout>("stackDocumentNumber");
                if (StackDocumentNumber != null)
                {
                    var LblDocumentNumber = ViewCell.FindByName<Label>("lblDocumentNumber");
                    if (LblDocumentNumber != null)
                    {
                        // DOCUMENT_NUMBER "A12" with DORLEVEL_REC_REFNO 42 shows "Fiş No : A12
                        // Kayıt Ref : 42". A reference of 0 or less leaves only the number part.
                        // An empty number hides the whole row, even when a reference exists.
                        var labelText = "";
                        if (!string.IsNullOrWhiteSpace(Fiche.DOCUMENT_NUMBER))
                        {
                            StackDocumentNumber.IsVisible = true;
                            labelText = "Fiş No : " + Fiche.DOCUMENT_NUMBER;
                            if (Fiche.DORLEVEL_REC_REFNO > 0)
                            {
                                labelText += "   Kayıt Ref : " + Fiche.DORLEVEL_REC_REFNO.ToString();
                            }
                            LblDocumentNumber.Text = labelText;
                        }
                        else
                        {
                            LblDocumentNumber.Text = "";
                            StackDocumentNumber.IsVisible = false;
                        }
                    }
                }

                // The error row is shown for a row with an error and hidden for a row without
                // one, so a recycled cell does not keep a previous item's error.
                if (!string.IsNullOrWhiteSpace(Fiche.TRANSFER_ERROR))
                {
                    var StackTransferError = ViewCell.FindByName<StackLayout>("stackTransferError");
                    if (StackTransferError != null)
                    {
                        StackTransferError.IsVisible = true;
                        var lblTransferError = ViewCell.FindByName<Label>("lblTransferError");
                        if (lblTransferError != null)
                        {
                            lblTransferError.Text = " HATA !. " + Fiche.TRANSFER_ERROR;
                        }
                    }
                }
                else
                {
                    var StackTransferError = ViewCell.FindByName<StackLayout>("stackTransferError");
                    if (StackTransferError != null)
                        StackTransferError.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Sets TRCODE and InputOutput in _Parameters from the fiche source and the fiche-type
        /// segment. Segment 0 takes the authorization's Purch type and any other segment the Sales
        /// type. It returns false only when there is no active user. For a fiche source other than
        /// 1, 2, 3 or 5 it returns true and leaves both fields as they were.
        /// </summary>
        private bool SetSearchParameters()
        {
            using (new GeneralLocalDB())
            {
                if (sData.ActiveUser == null)
                {
                    sData.ShortMessage("Aktif kullanıcı bulunamadı");
                    return false;
                }
                var local = sData.ActiveUser;

                int trcode = 0;
                // InputOutput is "C" when the chosen code equals a fixed value for the source (1
                // for source 1, 3 for source 2, 6 for source 3, 90 for source 5), and "G" for any
                // other code. For example, source 2 on segment 1 with SalesWaybillType 3 gives
                // TRCODE 3 and "C", while a PurchWaybillType of 8 on segment 0 would give "G".
                if (_Parameters.FicheSource == 1)
                {
                    trcode = SegFicheTypeControl.SelectedSegment == 0 ? sData.ActiveUser.AuthorizationDetail.PurchInvoiceType : sData.ActiveUser.AuthorizationDetail.SalesInvoiceType;
                    _Parameters.TRCODE = trcode;
                    if (trcode == 1)
                    {
                        _Parameters.InputOutput = "C";
                    }
                    else
                    {
                        _Parameters.InputOutput = "G";
                    }
                }
                else if (_Parameters.FicheSource == 2)
                {
                    trcode = SegFicheTypeControl.SelectedSegment == 0 ? sData.ActiveUser.AuthorizationDetail.PurchWaybillType : sData.ActiveUser.AuthorizationDetail.SalesWaybillType;
                    _Parameters.TRCODE = trcode;
                    if (trcode == 3)
                    {
                        _Parameters.InputOutput = "C";
                    }
                    else
                    {
                        _Parameters.InputOutput = "G";
                    }
                }
                else if (_Parameters.FicheSource == 3)
                {
                    trcode = SegFicheTypeControl.SelectedSegment == 0 ? sData.ActiveUser.AuthorizationDetail.PurchOrderType : sData.ActiveUser.AuthorizationDetail.SalesOrderType;
                    _Parameters.TRCODE = trcode;
                    if (trcode == 6)
                    {
                        _Parameters.InputOutput = "C";
                    }
                    else
                    {
                        _Parameters.InputOutput = "G";
                    }
                }
                else if (_Parameters.FicheSource == 5)
                {
                    trcode = SegFicheTypeControl.SelectedSegment == 0 ? sData.ActiveUser.AuthorizationDetail.PurchOfferType : sData.ActiveUser.AuthorizationDetail.SalesOfferType;
                    _Parameters.TRCODE = trcode;
                    if (trcode == 90)
                    {
                        _Parameters.InputOutput = "C";
                    }
                    else
                    {
                        _Parameters.InputOutput = "G";
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// A copy of the row with DATE in database format, to be written or passed on; the bound
        /// row keeps its screen date.
        /// </summary>
        static eTempFiche CopyWithDatabaseDate(eTempFiche row)
        {
            // The JSON round trip gives a separate object, so converting DATE here does not change
            // the row still shown in the list. Only members that Json.NET writes and reads are
            // carried over into the copy.
            eTempFiche copy = JsonConvert.DeserializeObject<eTempFiche>(JsonConvert.SerializeObject(row));
            copy.DATE = sData.DateStringForDatabase(copy.DATE);
            return copy;
        }

        /// <summary>
        /// Runs the action the user picks for the tapped row, with choices set by _PageSource. Page
        /// source 1 offers "Aktif Et" or "Sil", and 4 offers "Düzenle" or "Sil" on the shared
        /// fiche. Page sources 2 and 3 offer collection, edit, view, print, delete and an optional
        /// analysis, and 5 opens tracking straight away. The handlers are async void, so this
        /// method returns while they are still running, and they hide the indicator and clear the
        /// selection themselves.
        /// </summary>
        private async void lstFicheList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises this event again with a null item, and this check
            // makes that call do nothing.
            if (lstFicheList.SelectedItem != null)
            {
                eTempFiche Fiche = null;
                if (_PageSource == 1)
                {
                    var result = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Aktif Et", "Sil");
                    // Any answer other than "Vazgeç", null included, goes on. An answer that
                    // matches neither action reaches the default branch, which only clears the
                    // selection.
                    if (result != "Vazgeç")
                    {
                        Fiche = lstFicheList.SelectedItem as eTempFiche;
                        if (Fiche != null)
                        {
                            // The copy carries the database-format date that ActivateWaitingFiche
                            // and DeleteWaitingFiche write or pass to FicheLocalDB.
                            Fiche = CopyWithDatabaseDate(Fiche);
                            switch (result)
                            {
                                case "Aktif Et":
                                    ActivateWaitingFiche(Fiche);
                                    break;
                                case "Sil":
                                    DeleteWaitingFiche(Fiche);
                                    break;
                                default:
                                    lstFicheList.SelectedItem = null;
                                    break;
                            }
                        }
                        else
                        {
                            lstFicheList.SelectedItem = null;
                            sData.ShortMessage("Fiş bilgisine ulaşılamadı..");
                        }
                    }
                    else
                    {
                        lstFicheList.SelectedItem = null;
                    }
                }
                else if (_PageSource == 4)
                {
                    var result = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Düzenle", "Sil");
                    if (result != "Vazgeç")
                    {
                        // Both shared-fiche actions need the server, so this check runs before the
                        // indicator is shown and before the row is read.
                        if (!await sData.isServerConnected())
                        {
                            lstFicheList.SelectedItem = null;
                            await Task.Delay(50);
                            sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                            return;
                        }

                        sData.showIndicator(indicator);

                        // This row is not copied, so it keeps its screen-format date.
                        // EditCommonFiche converts that date itself when it fills the fiche
                        // header.
                        Fiche = lstFicheList.SelectedItem as eTempFiche;
                        if (Fiche != null)
                        {
                            FICHE CommonFiche = null;
                            using (FicheService service = new FicheService())
                            {
                                // The full shared fiche is fetched by COMMON_REFNO. A failed call,
                                // or a result that parses to null, ends with a message, the
                                // selection cleared, the indicator hidden and the list reloaded.
                                var serviceResult = await service.GetCommonFiche(Fiche.COMMON_REFNO);

                                if (!serviceResult.IsSucceeded)
                                {
                                    lstFicheList.SelectedItem = null;
                                    await Task.Delay(50);
                                    sData.ShortMessage("Ortak fiş bilgisine ulaşılamadı.");
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    GetFicheList();
                                    return;
                                }

                                CommonFiche = JsonConvert.DeserializeObject<FICHE>(serviceResult.ReturnData.ToString());
                                if (CommonFiche == null)
                                {
                                    lstFicheList.SelectedItem = null;
                                    await Task.Delay(50);
                                    GetFicheList();
                                    sData.ShortMessage("Ortak fiş bilgisine ulaşılamadı.");
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    return;
                                }
                                
                                // The chosen action takes over the indicator from here.
                                // DeleteCommonFiche, for example, hides it before it asks for
                                // confirmation.
                                switch (result)
                                {
                                    case "Düzenle":
                                        EditCommonFiche(CommonFiche, Fiche);
                                        break;
                                    case "Sil":
                                        DeleteCommonFiche(Fiche);
                                        break;
                                    default:
                                        lstFicheList.SelectedItem = null;
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        break;
                                }
                            }

                        }
                    }
                    else
                    {
                        lstFicheList.SelectedItem = null;
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                    }
                }
                else if (_PageSource == 2 || _PageSource == 3)
                {
                    var fAnalysis = "";
                    // The analysis button text is set only when the user has SeeFicheCost, so the
                    // "Fiş Analizi" case below can be reached only by those users.
                    if (sData.ActiveUser.AuthorizationDetail.SeeFicheCost)
                        fAnalysis = "Fiş Analizi";
                    var result = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Tahsilat/Ödeme", "Düzenle", "İncele", "Yazdır", "Sil", fAnalysis);
                    if (result != "Vazgeç")
                    {
                        Fiche = lstFicheList.SelectedItem as eTempFiche;
                        if (Fiche != null)
                        {
                            // The indicator shown here stays up for the chosen action. The cases
                            // that end at once, such as a missing customer card or the default
                            // branch, hide it themselves.
                            sData.showIndicator(indicator);
                            using (wCustomerManager cm = new wCustomerManager())
                            {
                                Fiche = CopyWithDatabaseDate(Fiche);
                                switch (result)
                                {
                                    case "Tahsilat/Ödeme":
                                        // Collection needs the customer card for the row's
                                        // CUSTOMERCODE. With no card, the indicator is hidden and
                                        // nothing opens.
                                        eCustomerCard CustomerCD = await cm.customerCardDetail(Fiche.CUSTOMERCODE);
                                        if (CustomerCD != null)
                                        {
                                            await Navigation.PushAsync(new CollectionMain(CustomerCD.CardDefination), true);
                                            sData.hideIndicator(indicator);
                                        }
                                        else
                                        {
                                            sData.hideIndicator(indicator);
                                            lstFicheList.SelectedItem = null;
                                        }
                                        break;
                                    case "Düzenle":
                                        // A completed fiche can be edited only for fiche source 3
                                        // or 5 with ORDER_STATUS ONAYBEKLEYEN, through
                                        // UpdateOrder, which fetches it from the server by ID and
                                        // document number. Completed fiches of other sources are
                                        // refused. Any other status goes to UpdateFiche, which
                                        // makes the local row the active fiche.
                                        if (Fiche.STATUS == (int)eFicheStatus.Tamamlandı)
                                        {
                                            if (_Parameters.FicheSource == 3 || _Parameters.FicheSource == 5)
                                            {
                                                if (Fiche.ORDER_STATUS == (int)eOrderFicheStatus.ONAYBEKLEYEN)
                                                {
                                                    UpdateOrder(Fiche.ID, Fiche.DOCUMENT_NUMBER);
                                                }
                                                else
                                                {
                                                    sData.ShortMessage("Sadece 'ONAY BEKLEYEN' siparişler düzenlenebilir.");
                                                    await Task.Delay(50);
                                                    sData.hideIndicator(indicator);
                                                    lstFicheList.SelectedItem = null;
                                                }
                                            }
                                            else
                                            {
                                                sData.ShortMessage("Transfer edilmiş fişler düzenlenemez.");
                                                await Task.Delay(50);
                                                sData.hideIndicator(indicator);
                                                lstFicheList.SelectedItem = null;
                                            }
                                        }
                                        else
                                        {
                                            UpdateFiche(Fiche);

                                        }
                                        break;
                                    case "İncele":
                                        ViewFiche(Fiche);
                                        break;
                                    case "Yazdır":
                                        PrintFiche(Fiche);
                                        break;
                                    case "Sil":
                                        // Delete goes through DeleteOrder for every status, and
                                        // that method decides between server deletion, local
                                        // deletion or no deletion.
                                        DeleteOrder(Fiche);
                                        break;
                                    case "Fiş Analizi":
                                        FicheAnalysis(Fiche);
                                        break;
                                    default:
                                        sData.hideIndicator(indicator);
                                        lstFicheList.SelectedItem = null;
                                        break;

                                }
                            }
                        }
                        else
                        {
                            lstFicheList.SelectedItem = null;
                            sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                        }
                    }
                    else
                    {
                        lstFicheList.SelectedItem = null;
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                    }
                }
                else if (_PageSource == 5)
                {
                    // Tracking opens without a menu. ViewOrderTracking is async void, so the
                    // delays, hiding and clearing below run as soon as it reaches its first await,
                    // the server check, not after the popup has opened.
                    Fiche = lstFicheList.SelectedItem as eTempFiche;
                    if (Fiche != null)
                    {
                        await Task.Delay(50);
                        sData.showIndicator(indicator);
                        Fiche = CopyWithDatabaseDate(Fiche);
                        ViewOrderTracking(Fiche);
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        lstFicheList.SelectedItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Makes a waiting fiche the active one. Only one fiche can be active for these parameters,
        /// so an existing active fiche must first be put on hold. That is refused when the existing
        /// fiche is open for an update (DORLEVEL_REC_REFNO &gt; 0).
        /// </summary>
        private async void ActivateWaitingFiche(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                using (new GeneralLocalDB())
                {
                    // TRCODE comes from the row itself, not from the segment. For fiche sources 1,
                    // 2 and 3, InputOutput is derived from it with the same fixed codes as in
                    // SetSearchParameters (1, 3 and 6), so the lookup below uses the row's own
                    // type.
                    _Parameters.TRCODE = Fiche.TRCODE;
                    if (_Parameters.FicheSource == 1)
                    {
                        if (_Parameters.TRCODE == 1)
                        {
                            _Parameters.InputOutput = "C";
                        }
                        else
                        {
                            _Parameters.InputOutput = "G";
                        }
                    }
                    else if (_Parameters.FicheSource == 2)
                    {
                        if (_Parameters.TRCODE == 3)
                        {
                            _Parameters.InputOutput = "C";
                        }
                        else
                        {
                            _Parameters.InputOutput = "G";
                        }
                    }
                    else if (_Parameters.FicheSource == 3)
                    {
                        if (_Parameters.TRCODE == 6)
                        {
                            _Parameters.InputOutput = "C";
                        }
                        else
                        {
                            _Parameters.InputOutput = "G";
                        }
                    }
                    // The active-fiche lookup runs on the TRCODE, InputOutput and salesman code
                    // set here, together with the other fields that _Parameters already holds from
                    // earlier loads.
                    _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                    eTempFiche tFiche = fLocal.isExistActiveFiche(_Parameters);
                    if (tFiche != null)
                    {
                        if (await DisplayAlert("UYARI..", tFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç"))
                        {
                            if (tFiche.DORLEVEL_REC_REFNO > 0)
                            {
                                lstFicheList.SelectedItem = null;
                                await Task.Delay(50);
                                await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                                return;
                            }

                            // The current fiche goes on hold before the chosen one is made active.
                            // If putting it on hold fails, nothing else changes. If the second
                            // update fails, the current fiche stays on hold and no fiche is
                            // active.
                            tFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                            fLocal.UpdateFiche(tFiche, out eOperationResult<eTempFiche> resultDoNe);
                            if (resultDoNe.IsSucceeded)
                            {
                                Fiche.STATUS = (int)eFicheStatus.Aktif;
                                fLocal.UpdateFiche(Fiche, out resultDoNe);
                                if (resultDoNe.IsSucceeded)
                                {
                                    // SetActiveFiche records the fiche with the current parameters
                                    // before pageFiche opens for it.
                                    sData.SetActiveFiche(Fiche, _Parameters);
                                    await Navigation.PushAsync(new Views.Fiche.pageFiche(Fiche), true);
                                }
                            }
                        }
                        else
                        {
                            lstFicheList.SelectedItem = null;
                            return;
                        }
                    }
                    else
                    {
                        Fiche.STATUS = (int)eFicheStatus.Aktif;
                        fLocal.UpdateFiche(Fiche, out eOperationResult<eTempFiche> result);
                        if (result.IsSucceeded)
                        {
                            sData.SetActiveFiche(Fiche, _Parameters);
                            await Navigation.PushAsync(new Views.Fiche.pageFiche(Fiche), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and deletes the row from the local database. On success,
        /// sData.ActiveFiche is cleared whatever fiche it held and the list reloads. On failure,
        /// the store's own message is shown.
        /// </summary>
        private async void DeleteWaitingFiche(eTempFiche Fiche)
        {
            if (await DisplayAlert("UYARI.", "Seçili fiş silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
            {
                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    fLocal.DeleteFiche(Fiche, out eOperationResult<eTempFiche> localResult);
                    if (localResult.IsSucceeded)
                    {
                        sData.ActiveFiche = null;
                        sData.ShortMessage("Fiş başarıyla silindi.");
                        GetFicheList();
                    }
                    else
                    {
                        sData.ShortMessage(localResult.Message);
                    }
                }
            }
            else
            {
                lstFicheList.SelectedItem = null;
            }
        }

        /// <summary>
        /// Opens a shared fiche from the server as the local active fiche. It needs
        /// CreateUpdateCommonFiche and takes TRCODE and InputOutput from the current segment
        /// through SetSearchParameters. It follows the same hold-then-activate rule as
        /// ActivateWaitingFiche, with one more refusal when the current active fiche is itself
        /// shared (COMMON_REFNO greater than 0).
        /// </summary>
        async void EditCommonFiche(FICHE Common, eTempFiche Fiche)
        {
            FICHE CommonFiche = Common;
            if (!sData.ActiveUser.AuthorizationDetail.CreateUpdateCommonFiche)
            {
                lstFicheList.SelectedItem = null;
                sData.ShortMessage("Ortak fiş düzenleme yetkisine sahip değilsiniz.");
                await Task.Delay(50);
                sData.hideIndicator(indicator);
                return;
            }

            if (SetSearchParameters())
            {
                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    using (FicheService service = new FicheService())
                    {
                        // Common is changed in place. Its header gets the row's date, converted
                        // from screen format to database format, and the row's COMMON_REFNO, so
                        // the local fiche created from it carries that reference.
                        CommonFiche.FicheHeader.DATE = sData.DateStringForDatabase(Fiche.DATE);
                        CommonFiche.FicheHeader.COMMON_REFNO = Fiche.COMMON_REFNO;

                        eTempFiche tFiche = fLocal.isExistActiveFiche(_Parameters);
                        if (tFiche != null)
                        {
                            sData.hideIndicator(indicator);
                            if (await DisplayAlert("UYARI..", tFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç"))
                            {
                                if (tFiche.DORLEVEL_REC_REFNO > 0)
                                {
                                    lstFicheList.SelectedItem = null;
                                    await Task.Delay(50);
                                    await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                                    return;
                                }

                                if (tFiche.COMMON_REFNO > 0)
                                {
                                    lstFicheList.SelectedItem = null;
                                    sData.hideIndicator(indicator);
                                    await Task.Delay(50);
                                    sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                                    return;
                                }

                                // The steps run in this order: hold the current fiche, create the
                                // local fiche, then mark the shared fiche AktifOnBeklemede on the
                                // server. A failed status call returns after the local fiche has
                                // already been created. A failed CreateFICHE returns with no
                                // message, and the current fiche is already on hold.
                                tFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                                fLocal.UpdateFiche(tFiche, out eOperationResult<eTempFiche> localResult);
                                if (localResult.IsSucceeded)
                                {
                                    
                                    fLocal.CreateFICHE(CommonFiche, true,false,out eOperationResult<FICHE> result);
                                    if (result.IsSucceeded)
                                    {
                                        eOperationResult<bool> updateStatus = await service.UpdateCommonStatus(Fiche.COMMON_REFNO, (int)eFicheStatus.AktifOnBeklemede);
                                        if (!updateStatus.IsSucceeded)
                                        {
                                            lstFicheList.SelectedItem = null;
                                            sData.ShortMessage("Ortak fiş statüsü değiştirilemedi.");
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);
                                            return;
                                        }

                                        // ReturnData is read with "as", which yields null when it
                                        // is not an eTempFiche. That value is what SetActiveFiche
                                        // and pageFiche receive.
                                        eTempFiche NewFiche = result.ReturnData as eTempFiche;
                                        sData.SetActiveFiche(NewFiche, _Parameters);
                                        sData.hideIndicator(indicator);
                                        await Navigation.PushAsync(new Views.Fiche.pageFiche(NewFiche), true);
                                    }
                                }
                            }
                            else
                            {
                                lstFicheList.SelectedItem = null;
                                return;
                            }
                        }
                        else
                        {
                            // With no active fiche, the same create, status and open steps run
                            // without putting anything on hold.
                            fLocal.CreateFICHE(CommonFiche, true,false,out eOperationResult<FICHE> result);
                            if (result.IsSucceeded)
                            {
                                eOperationResult<bool> updateStatus = await service.UpdateCommonStatus(Fiche.COMMON_REFNO, (int)eFicheStatus.AktifOnBeklemede);
                                if (!updateStatus.IsSucceeded)
                                {
                                    lstFicheList.SelectedItem = null;
                                    sData.ShortMessage("Ortak fiş statüsü değiştirilemedi.");
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    return;
                                }

                                eTempFiche NewFiche = result.ReturnData as eTempFiche;
                                sData.SetActiveFiche(NewFiche, _Parameters);
                                sData.hideIndicator(indicator);
                                await Navigation.PushAsync(new Views.Fiche.pageFiche(NewFiche), true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a shared fiche on the server by COMMON_REFNO. It needs DeleteCommonFiche
        /// permission and a confirmation. After the call, whether it succeeds or not, the list
        /// reloads. Cancelling only clears the selection and hides the indicator.
        /// </summary>
        async void DeleteCommonFiche(eTempFiche Fiche)
        {
            using (FicheService service = new FicheService())
            {
                if (!sData.ActiveUser.AuthorizationDetail.DeleteCommonFiche)
                {
                    lstFicheList.SelectedItem = null;
                    sData.ShortMessage("Ortak fiş silme yetkisine sahip değilsiniz.");
                    await Task.Delay(50);
                    sData.hideIndicator(indicator);
                    return;
                }

                sData.hideIndicator(indicator);
                if (await DisplayAlert("DİKKAT !.", "Seçili ortak fiş silenecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
                {
                    var deleteResult = await service.DeleteCommonFiche(Fiche.COMMON_REFNO);
                    if (deleteResult.IsSucceeded)
                    {
                        sData.ShortMessage("Ortak fiş silindi.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                    }
                    else
                    {
                        sData.LongMessage("HATA !.Ortak fiş silinemedi.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                    }
                    await Task.Delay(50);
                    GetFicheList();
                }
                else
                {
                    lstFicheList.SelectedItem = null;
                    await Task.Delay(50);
                    sData.hideIndicator(indicator);
                }
            }
        }

        /// <summary>
        /// Makes a row that is not yet completed, from page source 2 or 3, the local active fiche.
        /// Unlike ActivateWaitingFiche, TRCODE and InputOutput come from the current segment
        /// through SetSearchParameters, not from the row. The hold-then-activate steps are the
        /// same, as is the refusal when the current fiche has DORLEVEL_REC_REFNO greater than 0.
        /// </summary>
        async void UpdateFiche(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                if (SetSearchParameters())
                {
                    _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                    eTempFiche tFiche = fLocal.isExistActiveFiche(_Parameters);
                    if (tFiche != null)
                    {
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        if (await DisplayAlert("UYARI..", tFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç"))
                        {
                            if (tFiche.DORLEVEL_REC_REFNO > 0)
                            {
                                lstFicheList.SelectedItem = null;
                                await Task.Delay(50);
                                await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                                return;
                            }

                            tFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                            fLocal.UpdateFiche(tFiche, out eOperationResult<eTempFiche> resultDoNe);
                            if (resultDoNe.IsSucceeded)
                            {
                                // Fiche is the database-date copy made in ItemSelected, so this
                                // update writes DATE in database format.
                                Fiche.STATUS = (int)eFicheStatus.Aktif;
                                fLocal.UpdateFiche(Fiche, out resultDoNe);
                                if (resultDoNe.IsSucceeded)
                                {
                                    sData.SetActiveFiche(Fiche, _Parameters);
                                    await Navigation.PushAsync(new Views.Fiche.pageFiche(Fiche), true);
                                }
                            }
                        }
                        else
                        {
                            lstFicheList.SelectedItem = null;
                            return;
                        }
                    }
                    else
                    {
                        Fiche.STATUS = (int)eFicheStatus.Aktif;
                        fLocal.UpdateFiche(Fiche, out eOperationResult<eTempFiche> localResult);
                        if (localResult.IsSucceeded)
                        {
                            sData.SetActiveFiche(Fiche, _Parameters);
                            sData.hideIndicator(indicator);
                            await Navigation.PushAsync(new Views.Fiche.pageFiche(Fiche), true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the full fiche for printing and opens PrintFiche. A row with status
        /// TransferEdilemedi is read from the local database by fiche source and ID. Any other
        /// status is fetched through the fiche manager, using the ID, DORLEVEL_REC_REFNO and
        /// document number written into _Parameters, where they stay afterwards.
        /// </summary>
        async void PrintFiche(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                using (wFicheManager fService = new wFicheManager())
                {
                    FICHE ficheDetails = null;
                    _Parameters.RefNo = Fiche.ID;
                    _Parameters.DorlevelRecRefNo = Fiche.DORLEVEL_REC_REFNO;
                    _Parameters.DorlevelDocumentNumber = Fiche.DOCUMENT_NUMBER;
                    if (Fiche.STATUS == (int)eFicheStatus.TransferEdilemedi)
                    {
                        ficheDetails = fLocal.GetFICHE(_Parameters.FicheSource, _Parameters.RefNo);
                    }
                    else
                    {
                        ficheDetails = await fService.GetFicheFromService(_Parameters);
                    }

                    // A null result opens nothing and shows no message. Both the header and the
                    // lines must be present before the print page opens.
                    if (ficheDetails != null)
                    {
                        //Fiş hareketlerine ulaşılamadıysa ulaşılamadı mesajı verdir.
                        if (ficheDetails.FicheHeader == null || ficheDetails.FicheLines == null)
                        {
                            sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                            GetFicheList();
                            return;
                        }
                        sData.hideIndicator(indicator);
                        await Navigation.PushAsync(new PrintFiche(ficheDetails), true);
                    }
                    // This also runs after the print page has been pushed, and on the null path,
                    // so the selection is cleared in both cases.
                    sData.hideIndicator(indicator);
                    lstFicheList.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Shows a fiche's detail popup, reading from the same source as PrintFiche:
        /// TransferEdilemedi from the local database, other statuses from the fiche manager. Only
        /// FicheLines is checked, so a missing header does not stop the popup. Missing lines or a
        /// null fiche give a message and a reload.
        /// </summary>
        async void ViewFiche(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                using (wFicheManager fService = new wFicheManager())
                {
                    _Parameters.RefNo = Fiche.ID;
                    _Parameters.DorlevelRecRefNo = Fiche.DORLEVEL_REC_REFNO;
                    _Parameters.DorlevelDocumentNumber = Fiche.DOCUMENT_NUMBER;
                    FICHE completedFiche;
                    if (Fiche.STATUS == (int)eFicheStatus.TransferEdilemedi)
                    {
                        completedFiche = fLocal.GetFICHE(_Parameters.FicheSource, _Parameters.RefNo);
                    }
                    else
                    {
                        completedFiche = await fService.GetFicheFromService(_Parameters);
                    }

                    if (completedFiche != null)
                    {
                        sData.hideIndicator(indicator);

                        if (completedFiche.FicheLines != null)
                        {
                            await Task.Delay(50);
                            await Navigation.PushPopupAsync(new Views.Fiche.Search.popFicheDetail(completedFiche, false), true);
                        }
                        else
                        {
                            sData.ShortMessage("Fiş hareketlerine ulaşılamadı.");
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                            GetFicheList();
                        }
                        lstFicheList.SelectedItem = null;
                    }
                    else
                    {
                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        GetFicheList();
                    }
                }
            }
        }

        /// <summary>
        /// The tracking version of ViewFiche. It always fetches from the server after a connection
        /// check, and it shows popFicheDetail with true as the second argument instead of false.
        /// </summary>
        async void ViewOrderTracking(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                using (wFicheManager fService = new wFicheManager())
                {
                    _Parameters.RefNo = Fiche.ID;
                    _Parameters.DorlevelRecRefNo = Fiche.DORLEVEL_REC_REFNO;
                    _Parameters.DorlevelDocumentNumber = Fiche.DOCUMENT_NUMBER;

                    if (!await sData.isServerConnected())
                    {
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        lstFicheList.SelectedItem = null;
                        return;
                    }

                    var completedFiche = await fService.GetFicheFromService(_Parameters);

                    if (completedFiche != null)
                    {
                        sData.hideIndicator(indicator);

                        if (completedFiche.FicheLines != null)
                        {
                            await Task.Delay(50);
                            await Navigation.PushPopupAsync(new Views.Fiche.Search.popFicheDetail(completedFiche, true), true);
                        }
                        else
                        {
                            sData.ShortMessage("Fiş hareketlerine ulaşılamadı.");
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                            GetFicheList();
                        }
                        lstFicheList.SelectedItem = null;
                    }
                    else
                    {
                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        GetFicheList();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a fiche, choosing the path by status. A completed order or offer in ONAYBEKLEYEN
        /// is deleted on the server and then locally, which needs a connection and
        /// DeleteOrderOfferFiche. Any other completed fiche is deleted locally only when
        /// isFicheCancelled confirms it. A TransferEdilemedi fiche is deleted locally after
        /// confirmation, and any other status is left as it is with the selection cleared.
        /// </summary>
        async void DeleteOrder(eTempFiche Fiche)
        {
            using (FicheLocalDB fLocal = new FicheLocalDB())
            {
                using (wFicheManager fManager = new wFicheManager())
                {
                    if (Fiche.STATUS == (int)eFicheStatus.Tamamlandı)
                    {
                        // This reads as: fiche source 3 or 5, and ORDER_STATUS ONAYBEKLEYEN. A
                        // completed fiche with any other order status, or from another source,
                        // falls to the cancellation check below.
                        if ((_Parameters.FicheSource == 3 && Fiche.ORDER_STATUS == (int)eOrderFicheStatus.ONAYBEKLEYEN) || (_Parameters.FicheSource == 5 && Fiche.ORDER_STATUS == (int)eOrderFicheStatus.ONAYBEKLEYEN))
                        {
                            if (!await sData.isServerConnected())
                            {
                                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                lstFicheList.SelectedItem = null;
                                return;
                            }

                            if (sData.ActiveUser.AuthorizationDetail.DeleteOrderOfferFiche)
                            {
                                // Refreshes TRCODE and InputOutput from the current segment before
                                // the delete. Without an active user the path stops here.
                                if (SetSearchParameters())
                                {
                                    _Parameters.DorlevelRecRefNo = Fiche.DORLEVEL_REC_REFNO;
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    if (await DisplayAlert("UYARI !.", "Seçili fiş silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
                                    {
                                        await Task.Delay(50);
                                        sData.showIndicator(indicator);
                                        // The server deletion is keyed by document number, TRCODE
                                        // and customer code. The local copy is removed by document
                                        // number and SOURCE only after that call succeeds, so a
                                        // failed call leaves the local copy in place and shows the
                                        // service's message.
                                        eOperationResult<bool> orderDelete = await fManager.DeleteOrderOffer(Fiche.DOCUMENT_NUMBER, Fiche.TRCODE, Fiche.CUSTOMERCODE);
                                        if (orderDelete.IsSucceeded)
                                        {
                                            lstFicheList.SelectedItem = null;
                                            fLocal.DeleteOrderFicheFromLocalDB(Fiche.DOCUMENT_NUMBER, Fiche.SOURCE);
                                            sData.ShortMessage(orderDelete.Message);
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);

                                            GetFicheList();
                                        }
                                        else
                                        {
                                            lstFicheList.SelectedItem = null;
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);
                                            await DisplayAlert("HATA !.", "Fiş silinemedi.(" + orderDelete.Message + ")", "Tamam");
                                        }
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                    }
                                    else
                                    {
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        lstFicheList.SelectedItem = null;
                                    }
                                }
                            }
                            else
                            {
                                sData.ShortMessage("Silme yetkisine sahip değilsiniz.");
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                lstFicheList.SelectedItem = null;
                            }
                        }
                        else
                        {
                            // The cancellation check uses the row's document number and TRCODE.
                            // When the check returns false, the row is kept, nothing is shown, and
                            // only the selection is cleared.
                            _Parameters.DorlevelDocumentNumber = Fiche.DOCUMENT_NUMBER;
                            _Parameters.TRCODE = Fiche.TRCODE;
                            if (await fManager.isFicheCancelled(_Parameters))
                            {
                                sData.hideIndicator(indicator);

                                if (await DisplayAlert("UYARI !.", "Seçili fiş silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
                                {
                                    sData.showIndicator(indicator);
                                    // The row removed here is the database-date copy. On success
                                    // sData.ActiveFiche is cleared, as in DeleteWaitingFiche.
                                    fLocal.DeleteFiche(Fiche, out eOperationResult<eTempFiche> result);
                                    if (result.IsSucceeded)
                                    {
                                        sData.ActiveFiche = null;
                                        sData.ShortMessage("Fiş başarıyla silindi.");
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        lstFicheList.SelectedItem = null;
                                        GetFicheList();
                                    }
                                    else
                                    {
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage(result.Message);
                                    }
                                }
                                else
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    lstFicheList.SelectedItem = null;
                                }
                            }
                            else
                            {
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                lstFicheList.SelectedItem = null;
                            }
                        }
                    }
                    else
                    {
                        // A fiche that is not completed can be deleted only when its status is
                        // TransferEdilemedi.
                        if (Fiche.STATUS == (int)eFicheStatus.TransferEdilemedi)
                        {
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);

                            if (await DisplayAlert("UYARI !.", "Seçili fiş silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
                            {
                                sData.showIndicator(indicator);
                                fLocal.DeleteFiche(Fiche, out eOperationResult<eTempFiche> result);
                                if (result.IsSucceeded)
                                {
                                    sData.ActiveFiche = null;
                                    sData.ShortMessage("Fiş başarıyla silindi.");
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    lstFicheList.SelectedItem = null;
                                    GetFicheList();
                                }
                                else
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    sData.ShortMessage(result.Message);
                                }
                            }
                            else
                            {
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                lstFicheList.SelectedItem = null;
                            }
                        }
                        else
                        {
                            await Task.Delay(50);
                            sData.hideIndicator(indicator);
                            lstFicheList.SelectedItem = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens a server order or offer for editing as the local active fiche. It needs a
        /// connection and UpdateOrderOfferFiche, takes TRCODE and InputOutput from the current
        /// segment, fetches the fiche by ID and document number, and stores it with
        /// CreateOrderFicheForUpdate. Another active fiche is put on hold first. Here the refusal
        /// is for a current fiche with isORDERUPDATE set, not for DORLEVEL_REC_REFNO.
        /// </summary>
        async void UpdateOrder(int FicheID, string DocumentNumber)
        {
            using (wFicheManager fService = new wFicheManager())
            {
                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    FICHE completedFiche = null;
                    if (!await sData.isServerConnected())
                    {
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        lstFicheList.SelectedItem = null;
                        return;
                    }

                    if (sData.ActiveUser.AuthorizationDetail.UpdateOrderOfferFiche)
                    {
                        if (SetSearchParameters())
                        {
                            _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                            eTempFiche tFiche = fLocal.isExistActiveFiche(_Parameters);
                            if (tFiche != null)
                            {
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                if (await DisplayAlert("UYARI..", tFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç"))
                                {
                                    if (tFiche.isORDERUPDATE)
                                    {
                                        lstFicheList.SelectedItem = null;
                                        await Task.Delay(50);
                                        await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                                        return;
                                    }
                                    // The current fiche goes on hold before the server fetch. A
                                    // null fiche or header, or a failed CreateOrderFicheForUpdate,
                                    // then returns with that fiche still on hold and nothing
                                    // opened.
                                    tFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                                    fLocal.UpdateFiche(tFiche, out eOperationResult<eTempFiche> result);
                                    if (result.IsSucceeded)
                                    {
                                        // RefNo and DorlevelDocumentNumber stay in the shared
                                        // parameters after this call.
                                        _Parameters.RefNo = FicheID;
                                        _Parameters.DorlevelDocumentNumber = DocumentNumber;
                                        completedFiche = await fService.GetFicheFromService(_Parameters);
                                        if (completedFiche != null && completedFiche.FicheHeader != null)
                                        {
                                            fLocal.CreateOrderFicheForUpdate(completedFiche, out eOperationResult<FICHE> fResult);
                                            if (fResult.IsSucceeded)
                                            {
                                                eTempFiche NewFiche = fResult.ReturnData as eTempFiche;
                                                sData.SetActiveFiche(NewFiche, _Parameters);
                                                
                                                sData.hideIndicator(indicator);
                                                await Navigation.PushAsync(new Views.Fiche.pageFiche(NewFiche), true);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    lstFicheList.SelectedItem = null;
                                }
                            }
                            else
                            {
                                _Parameters.RefNo = FicheID;
                                _Parameters.DorlevelDocumentNumber = DocumentNumber;
                                completedFiche = await fService.GetFicheFromService(_Parameters);
                                if (completedFiche != null && completedFiche.FicheHeader != null)
                                {
                                    fLocal.CreateOrderFicheForUpdate(completedFiche, out eOperationResult<FICHE> result);
                                    if (result.IsSucceeded)
                                    {
                                        eTempFiche Fiche = result.ReturnData as eTempFiche;
                                        sData.SetActiveFiche(Fiche, _Parameters);
                                        sData.hideIndicator(indicator);
                                        await Navigation.PushAsync(new Views.Fiche.pageFiche(Fiche), true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        sData.ShortMessage("Değiştirme yetkisine sahip değilsiniz.");
                        await Task.Delay(50);
                        sData.hideIndicator(indicator);
                        lstFicheList.SelectedItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the cost report, for a completed fiche only. The report parameters name the report
        /// "FisMaliyet", use DORLEVEL_REC_REFNO as the fiche reference and SOURCE written as text
        /// as the general code, and leave the e-mail address empty. Any other status gets a message
        /// and the selection cleared.
        /// </summary>
        async void FicheAnalysis(eTempFiche Fiche)
        {
            if (Fiche.STATUS == (int)eFicheStatus.Tamamlandı)
            {
                eReportParameter rPrm = new eReportParameter();
                rPrm.CustomerCode = Fiche.CUSTOMERCODE;
                rPrm.CustomerName = Fiche.CUSTOMERNAME;
                rPrm.FicheRefNo = Fiche.DORLEVEL_REC_REFNO;
                rPrm.EmailAddress = "";
                rPrm.ReportName = "FisMaliyet";
                rPrm.GeneralCode = Fiche.SOURCE.ToString();
                rPrm.FicheDocumentNumber = Fiche.DOCUMENT_NUMBER;
                await Navigation.PushAsync(new ReportPage(rPrm, new eCFicheCostLines()));
            }
            else
            {
                sData.ShortMessage("Sadece transfer edilmiş fişler analiz edilebilir.");
                lstFicheList.SelectedItem = null;
            }
        }
    }
}
