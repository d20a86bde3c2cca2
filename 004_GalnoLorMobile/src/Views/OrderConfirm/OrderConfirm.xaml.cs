/*
 * Lists orders or offers awaiting approval, lets the user mark rows, and sends the marked rows for
 * a status change. The constructor's OrderOffer argument picks orders (1) or offers (any other
 * value). The fiche-type segment, the date segment and the two date pickers all lead to
 * GetFicheList. GetFicheList fills the shared _Parameters request, checks the server and loads the
 * result into _TempFicheList, and TextChanged then filters, binds and totals that list. The
 * PageLoaded flag holds back every fetch until OnAppearing runs. btnConfirm_Clicked reads the
 * marks from _TempFicheList, sends their document numbers to the service and reloads.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static GalnoLor.Mobile.Helper.sData;
namespace GalnoLor.Mobile.Views.OrderConfirm
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderConfirm : CustomControls.mCntPage
    {
        /// <summary>
        /// One request object is reused by every fetch and by the detail lookup, so fields set by
        /// one call (RefNo, dates, TRCODE) stay in place for the next.
        /// </summary>
        Model.lorlarixProcess.Fiche.eTempFicheParameters _Parameters;
        /// <summary>
        /// Holds the last unfiltered result from the service. Both the search filter and the
        /// confirm button read from it, so the marks toggled on its items survive re-filtering.
        /// </summary>
        List<Model.lorlarixProcess.Fiche.eTempFiche> _TempFicheList;
        /// <summary>
        /// Stays false until OnAppearing, so GetFicheList does nothing before then. It is also
        /// lowered briefly while the date segment writes the pickers.
        /// </summary>
        bool PageLoaded;
        /// <summary>
        /// 1 selects order types and the order title; any other value selects offer types. It is
        /// used both for listing and for the status change.
        /// </summary>
        int _OrderOffer = -1;

        /// <summary>
        /// Handlers are attached before the segments are set. Any ValueChanged raised here reaches
        /// GetFicheList while PageLoaded is still false, so no fetch starts from the constructor.
        /// </summary>
        public OrderConfirm(Model.lorlarixProcess.Fiche.eTempFicheParameters Parameters, int OrderOffer)
        {
            _Parameters = Parameters;
            _OrderOffer = OrderOffer;
            InitializeComponent();
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            SegFicheTypeControl.ValueChanged += SegFicheTypeControl_ValueChanged;
            Title = _OrderOffer == 1 ? "Onay Bekleyen Siparişler" : "Onay Bekleyen Teklifler";
            SegDateControl.SelectedSegment = 0;
            SegFicheTypeControl.SelectedSegment = 1;
            hideIndicator(indicator);
        }

        private void SegFicheTypeControl_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {
            GetFicheList();
        }

        /// <summary>
        /// Turns the chosen period segment into begin and end date strings and writes them into the
        /// pickers. It then makes one fetch for the new range.
        /// </summary>
        private void SegDateControl_ValueChanged(object sender, SegmentedControl.FormsPlugin.Abstractions.ValueChangedEventArgs e)
        {
            string BeginDateString;
            string EndDateString;

            GetDateStringForReport(SegDateControl.SelectedSegment, out BeginDateString, out EndDateString);

            // PageLoaded is saved and cleared so that any DateSelected handler raised by writing
            // the two pickers skips its own fetch. The saved value is restored afterwards, which
            // keeps it false if the page has not appeared yet.
            var pageLoaded = PageLoaded;
            PageLoaded = false;
            dtBeginDate.Date = DateTimeFromScreen(BeginDateString);
            dtEndDate.Date = DateTimeFromScreen(EndDateString);
            PageLoaded = pageLoaded;

            GetFicheList();
        }

        /// <summary>
        /// This is the first point where fetching is allowed. PageLoaded must be set before the
        /// call, or GetFicheList returns at once.
        /// </summary>
        protected override void OnAppearing()
        {
            PageLoaded = true;
            GetFicheList();
            hideIndicator(indicator);
            base.OnAppearing();
        }

        private void dtBeginDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetFicheList();
        }

        private void dtEndDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            GetFicheList();
        }

        /// <summary>
        /// async void, so callers do not wait for it. It returns to them at its first await and
        /// finishes the load later.
        /// </summary>
        async void GetFicheList()
        {
            if (PageLoaded)
            {
                showIndicator(indicator);

                using (GalnoLor.Mobile.Worker.Fiche.wFicheManager fService = new GalnoLor.Mobile.Worker.Fiche.wFicheManager())
                {
                    using (var GeneralDB = new GalnoLor.Mobile.SQLiteManager.General.GeneralLocalDB())
                    {
                        using (var FicheDB = new GalnoLor.Mobile.SQLiteManager.Fiche.FicheLocalDB())
                        {
                            int TrCode = -1;

                            // Segment 0 picks the purchase type and any other segment picks the
                            // sales type. The type comes from the user's authorization, taken from
                            // the order or offer fields according to _OrderOffer.
                            if (_OrderOffer == 1)
                                TrCode = SegFicheTypeControl.SelectedSegment == 0 ? ActiveUser.AuthorizationDetail.PurchOrderType : ActiveUser.AuthorizationDetail.SalesOrderType;
                            else
                                TrCode = SegFicheTypeControl.SelectedSegment == 0 ? ActiveUser.AuthorizationDetail.PurchOfferType : ActiveUser.AuthorizationDetail.SalesOfferType;

                            _Parameters.TRCODE = TrCode;
                            // Segment 0 sends "G" and the other segment sends "C", keeping
                            // direction in step with the purchase or sales choice above.
                            _Parameters.InputOutput = SegFicheTypeControl.SelectedSegment == 0 ? "G" : "C";
                            _Parameters.Status = 4; // onay bekleyen teklifler Siparis durumdakiler 4

                            // Each picker date is first formatted in the screen format, then
                            // converted by DateStringForDatabase into the form the service
                            // expects.
                            _Parameters.BeginDate = DateStringForDatabase(dtBeginDate.Date.Date.ToString(DateStringFormatForScreen()));
                            _Parameters.EndDate = DateStringForDatabase(dtEndDate.Date.Date.ToString(DateStringFormatForScreen()));
                            // Salesman, own-fiche restriction, department and branch all come from
                            // the logged-in user, so the query is scoped to that user.
                            _Parameters.SalesmanCode = ActiveUser.UserDetail.Salesman.CODE;
                            _Parameters.OnlyOwnFiches = ActiveUser.AuthorizationDetail.OnlyOwnFiches;

                            _Parameters.DepartmentNR = ActiveUser.UserDetail.Department.NR;
                            _Parameters.BranchNR = ActiveUser.UserDetail.Branch.NR;

                            _Parameters.ForReport = false;

                            // When the server cannot be reached, the indicator is hidden and a
                            // message is shown. The list and label keep whatever they showed
                            // before.
                            if (!await isServerConnected())
                            {
                                hideIndicator(indicator);
                                await System.Threading.Tasks.Task.Delay(50);
                                ShortMessage("Sunucu bağlantısı sağlanamadı.");
                                return;
                            }

                            _TempFicheList = await fService.FicheList(_Parameters);

                            // The raw result is bound right away. TextChanged below rebinds it,
                            // filtered by the current search text.
                            lstFicheList.BindingContext = _TempFicheList;

                            if (_TempFicheList != null)
                            {
                                // DATE is rewritten in place from database to display format on
                                // each item of the freshly fetched list.
                                for (int i = 0; i < _TempFicheList.Count; i++)
                                    _TempFicheList[i].DATE = DateStringFromDatabase(_TempFicheList[i].DATE);

                                int TotalCount = _TempFicheList.Count;
                                // Example: three fiches with GENERAL_TOTAL 100, 250.5 and 49.5
                                // give "3 Adet - Toplam Tutar : 400" (with TotalDecimal()
                                // decimals). TextChanged overwrites this label with totals for the
                                // filtered rows.
                                double TotalAmount = _TempFicheList.Sum(g => g.GENERAL_TOTAL);

                                lblItemCount.Text = TotalCount + " Adet  -  Toplam Tutar : " + convertStringFromDouble(TotalDecimal(), TotalAmount);
                            }
                            else
                                lblItemCount.Text = "0 Adet  -  Toplam Tutar : 0";

                            TextChanged();

                            // The confirm button is shown only when the fetch returned at least
                            // one fiche.
                            btnConfirm.IsVisible = _TempFicheList != null && _TempFicheList.Count > 0;
                        }
                    }
                }
                hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Fires again with a null item when SelectedItem is cleared in code, and the null check
        /// below ignores that case. "Vazgeç" is the cancel text of the action sheet.
        /// </summary>
        async void lstFicheList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstFicheList.SelectedItem != null)
            {
                Model.lorlarixProcess.Fiche.eTempFiche TempSelectedFiche = null;
                Model.lorlarixProcess.Fiche.FICHE completedFiche = null;

                using (GalnoLor.Mobile.Worker.Fiche.wFicheManager fService = new GalnoLor.Mobile.Worker.Fiche.wFicheManager())
                {
                    using (var FicheDB = new GalnoLor.Mobile.SQLiteManager.Fiche.FicheLocalDB())
                    {
                        using (var GeneralDB = new GalnoLor.Mobile.SQLiteManager.General.GeneralLocalDB())
                        {
                            var action = await DisplayActionSheet("Seçim.", "Vazgeç", null, "Onayla / Onayı Kaldır", "İncele");
                            if (action != "Vazgeç")
                            {
                                TempSelectedFiche = lstFicheList.SelectedItem as Model.lorlarixProcess.Fiche.eTempFiche;

                                if (TempSelectedFiche != null)
                                {
                                    if (action == "Onayla / Onayı Kaldır")
                                    {
                                        // The flag is flipped on the shared item object, so the
                                        // change is also seen in _TempFicheList. TextChanged then
                                        // rebinds the list, which clears the selection so the same
                                        // row can be tapped again.
                                        TempSelectedFiche.isORDER_CONFIRMED = !TempSelectedFiche.isORDER_CONFIRMED;

                                        TextChanged();

                                        return;
                                    }

                                    if (action == "İncele")
                                    {
                                        // The three keys are written into the shared _Parameters
                                        // before the detail request. They remain there for later
                                        // list fetches.
                                        _Parameters.RefNo = TempSelectedFiche.ID;
                                        _Parameters.DorlevelRecRefNo = TempSelectedFiche.DORLEVEL_REC_REFNO;
                                        _Parameters.DorlevelDocumentNumber = TempSelectedFiche.DOCUMENT_NUMBER;

                                        completedFiche = await fService.GetFicheFromService(_Parameters);

                                        if (completedFiche == null)
                                        {
                                            hideIndicator(indicator);
                                            ShortMessage("Fiş bilgisine ulaşılamadı.");
                                            GetFicheList();
                                            return;
                                        }
                                        else
                                        {
                                            hideIndicator(indicator);

                                            // The detail popup opens only when the fiche arrived
                                            // with its lines. Otherwise a message is shown and the
                                            // list is reloaded.
                                            if (completedFiche.FicheLines != null)
                                            {
                                                await System.Threading.Tasks.Task.Delay(50);
                                                await Navigation.PushPopupAsync(new GalnoLor.Mobile.Views.Fiche.Search.popFicheDetail(completedFiche, false));
                                            }
                                            else
                                            {
                                                ShortMessage("Fiş hareketlerine ulaşılamadı.");
                                                GetFicheList();
                                            }

                                            lstFicheList.SelectedItem = null;

                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    lstFicheList.SelectedItem = null;
                                    ShortMessage("Fiş bilgisine ulaşılamadı..");
                                    return;
                                }
                            }
                            else
                            {
                                lstFicheList.SelectedItem = null;
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChanged();
        }

        /// <summary>
        /// Builds what the ListView shows from _TempFicheList. With search text present, rows are
        /// kept if customer code, customer name, document number or DORLEVEL_REC_REFNO contains it.
        /// With no search text, a copy of the list is used. With a null or empty list, the list
        /// itself is passed through unchanged.
        /// </summary>
        void TextChanged()
        {
            List<Model.lorlarixProcess.Fiche.eTempFiche> SelectedItems = _TempFicheList;

            if (_TempFicheList != null && _TempFicheList.Count > 0)
            {
                // The search is a substring match on customer code, customer name, document number
                // or DORLEVEL_REC_REFNO. The lower-case and upper-case variants make it
                // case-insensitive.
                if (!string.IsNullOrWhiteSpace(txtSearchBar.Text))
                {
                    string SearchText = txtSearchBar.Text;

                    SelectedItems = SelectedItems.Where(c => c.CUSTOMERCODE.ToLower().Contains(SearchText.ToLower()) ||
                    c.CUSTOMERNAME.ToLower().Contains(SearchText.ToLower()) ||
                    c.DOCUMENT_NUMBER.ToLower().Contains(SearchText.ToLower()) ||
                    c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText.ToLower()) ||
                    c.CUSTOMERCODE.ToUpper().Contains(SearchText.ToUpper()) ||
                    c.CUSTOMERNAME.ToUpper().Contains(SearchText.ToUpper()) ||
                    c.DOCUMENT_NUMBER.ToUpper().Contains(SearchText.ToUpper()) ||
                    c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText.ToUpper()) ||
                    c.CUSTOMERCODE.Contains(SearchText) ||
                    c.CUSTOMERNAME.Contains(SearchText) ||
                    c.DOCUMENT_NUMBER.Contains(SearchText) ||
                    c.DORLEVEL_REC_REFNO.ToString().Contains(SearchText)).ToList();
                }
                else
                    SelectedItems = SelectedItems.ToList();
            }
            // Clearing SelectedItem after rebinding lets the same row be selected again and raises
            // ItemSelected with null, which that handler ignores.
            lstFicheList.BindingContext = SelectedItems;
            lstFicheList.SelectedItem = null;

            // The count and total cover only the filtered rows. A null list gives the fixed "0
            // Adet - Toplam Tutar : 0" text.
            if (SelectedItems != null)
            {
                int TotalCount = SelectedItems.Count;
                double TotalAmount = SelectedItems.Sum(g => g.GENERAL_TOTAL);

                lblItemCount.Text = TotalCount + " Adet  -  Toplam Tutar : " + convertStringFromDouble(TotalDecimal(), TotalAmount);
            }
            else
                lblItemCount.Text = "0 Adet  -  Toplam Tutar : 0";
        }

        /// <summary>
        /// Sets side padding on the fiche-type and date stacks by idiom and width. Idioms other
        /// than tablet and phone keep their current padding.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double LeftRightMargin = 0;
            double LeftRightMargin2 = 0;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    // Wide tablet example: width 800 gives 225 on each side for the type stack and
                    // 150 for the date stack. This leaves 350 and 500 units of content width.
                    LeftRightMargin = (width - 350) / 2;
                    LeftRightMargin2 = (width - 500) / 2;

                    stackFicheType.Padding = new Thickness(LeftRightMargin, 15, LeftRightMargin, 5);
                    stackDateGroup.Padding = new Thickness(LeftRightMargin2, 10, LeftRightMargin2, 15);
                }
                else
                {
                    // Narrow tablet example: width 400 gives 60 per side (15%) for the type stack
                    // and 20 (5%) for the date stack.
                    LeftRightMargin2 = width * 5 / 100;
                    LeftRightMargin = width * 15 / 100;

                    stackFicheType.Padding = new Thickness(LeftRightMargin, 15, LeftRightMargin, 5);
                    stackDateGroup.Padding = new Thickness(LeftRightMargin2, 10, LeftRightMargin2, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                // Portrait phone example: width 360 gives 54 and 18. In landscape (width not less
                // than height), width 640 gives 192 and 64 (30% and 10%).
                if (width < height)
                {
                    LeftRightMargin2 = width * 5 / 100;
                    LeftRightMargin = width * 15 / 100;

                    stackFicheType.Padding = new Thickness(LeftRightMargin, 15, LeftRightMargin, 5);
                    stackDateGroup.Padding = new Thickness(LeftRightMargin2, 10, LeftRightMargin2, 15);
                }
                else
                {
                    LeftRightMargin2 = width * 10 / 100;
                    LeftRightMargin = width * 30 / 100;

                    stackFicheType.Padding = new Thickness(LeftRightMargin, 15, LeftRightMargin, 5);
                    stackDateGroup.Padding = new Thickness(LeftRightMargin2, 10, LeftRightMargin2, 15);
                }
            }

            base.OnSizeAllocated(width, height);
        }

        /// <summary>
        /// Runs as each row appears and sets the row's parts from its bound fiche. The confirmed
        /// stack follows isORDER_CONFIRMED, which is how a toggle becomes visible after TextChanged
        /// rebinds.
        /// </summary>
        private void viewFicheList_Appearing(object sender, EventArgs e)
        {
            ViewCell cell = (ViewCell)sender;

            Model.lorlarixProcess.Fiche.eTempFiche SelectedMenu = cell.BindingContext as Model.lorlarixProcess.Fiche.eTempFiche;

            if (SelectedMenu != null)
            {
                StackLayout stackTransferred = (StackLayout)cell.FindByName("stackTransferred");

                if (stackTransferred != null)
                    stackTransferred.IsVisible = SelectedMenu.isORDER_CONFIRMED;

                //Fiş No varsa
                StackLayout stackDocumentNumber = (StackLayout)cell.FindByName("stackDocumentNumber");
                if (stackDocumentNumber != null)
                {
                    Label lblDocumentNumber = (Label)cell.FindByName("lblDocumentNumber");

                    if (lblDocumentNumber != null)
                    {
                        string DocumentText = "";

                        // The document-number row is shown only when DOCUMENT_NUMBER has non-blank
                        // text. Otherwise its label is emptied and the row is hidden.
                        if (!string.IsNullOrWhiteSpace(SelectedMenu.DOCUMENT_NUMBER))
                        {
                            stackDocumentNumber.IsVisible = true;
                            DocumentText = "Fiş No : " + SelectedMenu.DOCUMENT_NUMBER;

                            lblDocumentNumber.Text = DocumentText;
                        }
                        else
                        {
                            lblDocumentNumber.Text = "";
                            stackDocumentNumber.IsVisible = false;
                        }
                    }
                }

                //Transfer Hatası varsa
                if (!string.IsNullOrWhiteSpace(SelectedMenu.TRANSFER_ERROR))
                {
                    StackLayout stackTransferError = (StackLayout)cell.FindByName("stackTransferError");
                    if (stackTransferError != null)
                    {
                        stackTransferError.IsVisible = true;

                        Label lblTransferError = (Label)cell.FindByName("lblTransferError");
                        if (lblTransferError != null)
                        {
                            lblTransferError.Text = " HATA !. " + SelectedMenu.TRANSFER_ERROR;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the marked fiches from the whole fetched list, including rows hidden by the
        /// current search. Nothing happens when the list is null or empty.
        /// </summary>
        async void btnConfirm_Clicked(object sender, EventArgs e)
        {
            string SelectedRefNo = "";
            if (_TempFicheList != null && _TempFicheList.Count > 0)
            {
                for (int i = 0; i < _TempFicheList.Count; i++)
                {
                    // Document numbers are joined with a trailing comma, for example "A1,B2,". The
                    // Substring below cuts the final comma, giving "A1,B2".
                    if (_TempFicheList[i].isORDER_CONFIRMED)
                        SelectedRefNo += _TempFicheList[i].DOCUMENT_NUMBER + ",";
                }

                if (string.IsNullOrWhiteSpace(SelectedRefNo))
                {
                    ShortMessage("Seçili fiş bulunamadı.");
                    return;
                }

                SelectedRefNo = SelectedRefNo.Substring(0, SelectedRefNo.Length - 1);

                if (await DisplayAlert("BİLGİ !.", "Seçili fişler onaylanacaktır. Emin misiniz?", "Onayla", "Vazgeç"))
                {
                    using (Worker.Fiche.wFicheManager fService = new Worker.Fiche.wFicheManager())
                    {
                        int TrCode = -1;

                        // The fiche type is chosen the same way as in GetFicheList, so the status
                        // change applies to the type currently listed.
                        if (_OrderOffer == 1)
                            TrCode = SegFicheTypeControl.SelectedSegment == 0 ? ActiveUser.AuthorizationDetail.PurchOrderType : ActiveUser.AuthorizationDetail.SalesOrderType;
                        else
                            TrCode = SegFicheTypeControl.SelectedSegment == 0 ? ActiveUser.AuthorizationDetail.PurchOfferType : ActiveUser.AuthorizationDetail.SalesOfferType;

                        // By default the status type is the fiche type written as text. The two
                        // type codes checked below are replaced by letter codes instead.
                        var StatusType = TrCode.ToString();

                        if (TrCode == 90)
                            StatusType = "H";
                        else if (TrCode == 91)
                            StatusType = "D";

                        // The service's result message is shown whatever the outcome. The list is
                        // then reloaded so that changed fiches can drop out of the pending list.
                        Model.eOperationResult<bool> changeResult = await fService.ChangeFicheStatus(SelectedRefNo, StatusType);

                        await System.Threading.Tasks.Task.Delay(50);
                        ShortMessage(changeResult.Message);

                        GetFicheList();
                    }
                }
            }
        }
    }
}
