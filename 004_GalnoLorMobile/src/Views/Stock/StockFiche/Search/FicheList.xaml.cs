/*
 * Lists stock vouchers for a date range and one of two transaction codes, loading them from the
 * local database or the server according to _Parameters.Status. The segment controls, date pickers
 * and pull-to-refresh all call GetFicheList, which fills the shared _TempFicheList, binds it to
 * the list and writes a count-and-total label. The PageLoaded flag makes those calls do nothing
 * until the first OnAppearing. Selecting a row offers to view the voucher lines in a popup or to
 * delete a local voucher. Per-cell handlers show status, document number and transfer error rows,
 * and OnSizeAllocated pads the header stacks by device idiom and width.
 */
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Views.Fiche.Search;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche.Search
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FicheList : mCntPage
    {
        /// <summary>
        /// Query parameters that GetFicheList and the view path write into before each query; only
        /// Status is read back here, and it chooses between the local database and the server.
        /// </summary>
        eTempFicheParameters _Parameters;
        /// <summary>
        /// Handlers are attached before both segments are set to 0, but PageLoaded is still false
        /// here, so any load those assignments start returns at once and the first real load comes
        /// from OnAppearing.
        /// </summary>
        public  FicheList(eTempFicheParameters Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();

            Title = "Fiş Listesi";

            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            SegFicheTypeControl.ValueChanged += SegFicheTypeControl_ValueChanged;
            SegDateControl.SelectedSegment = 0;
            SegFicheTypeControl.SelectedSegment = 0;

            sData.hideIndicator(indicator);
        }
        private void SegFicheTypeControl_ValueChanged(object sender, EventArgs e)
        {
            GetFicheList();
        }
        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string BeginDate = "", EndDate = "";
            // Maps the selected segment index to begin and end date strings in screen format,
            // which DateTimeFromScreen turns back into DateTime values for the two pickers.
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out BeginDate, out EndDate);
            // DateSelected raised while the pickers are set does not reload, so one segment
            // change starts one load.
            var pageLoaded = PageLoaded;
            PageLoaded = false;
            dtBeginDate.Date = sData.DateTimeFromScreen(BeginDate);
            dtEndDate.Date = sData.DateTimeFromScreen(EndDate);
            // Restores the earlier value rather than setting true, so a segment change raised
            // before OnAppearing still loads nothing.
            PageLoaded = pageLoaded;

            GetFicheList();
        }
        /// <summary>
        /// Last loaded voucher list, null until a load assigns it or when the source returns null;
        /// after loading, each item's DATE holds screen format, not database format.
        /// </summary>
        private List<eTempStockFiche> _TempFicheList;
        /// <summary>
        /// Set true by the first OnAppearing and never set back to false except for the brief
        /// window in SegDateControl_ValueChanged.
        /// </summary>
        bool PageLoaded;
        protected override void OnAppearing()
        {
            PageLoaded = true;
            // When the page reappears with a non-empty cached list, it binds a new List built by
            // ToList, so the BindingContext receives a different reference, without querying
            // again.
            if (_TempFicheList != null && _TempFicheList.Count > 0)
            {
                lstFicheList.BindingContext = _TempFicheList.ToList();
            }
            else
            {
                GetFicheList();
            }
            sData.hideIndicator(indicator);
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
        /// Runs as async void, so callers do not wait for it and a second call can start while a
        /// server query is still pending; the indicator is shown before the query and hidden at the
        /// end.
        /// </summary>
        async void GetFicheList()
        {
            if (PageLoaded)
            {
                using (wStockFicheManager fService = new wStockFicheManager())
                {
                    using (StockFicheLocalDB fLocal = new StockFicheLocalDB())
                    {

                        sData.showIndicator(indicator);

                        // Segment 0 gives transaction code 25 and any other segment gives 50.
                        _Parameters.TRCODE = SegFicheTypeControl.SelectedSegment == 0 ? 25 : 50;
                        // The picker date is formatted with the screen format and then converted
                        // with DateStringForDatabase, the same screen-to-database conversion the
                        // item selection handler applies to a row's DATE.
                        _Parameters.BeginDate = sData.DateStringForDatabase(dtBeginDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
                        _Parameters.EndDate = sData.DateStringForDatabase(dtEndDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
                        _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                        _Parameters.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
                        _Parameters.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;

                        // For a Status other than Completed or Transferred neither branch runs, so
                        // _TempFicheList keeps its previous contents and that old list is bound
                        // again.
                        if (_Parameters.Status == (int)eFiche.Fiche_Status_Processing.Completed)
                        {
                            _TempFicheList = fLocal.GetStockFicheList(_Parameters);
                        }
                        else if (_Parameters.Status == (int)eFiche.Fiche_Status_Processing.Transferred)
                        {
                            _TempFicheList = await fService.FicheList(_Parameters);
                        }
                        lstFicheList.BindingContext = _TempFicheList;

                        if (_TempFicheList != null)
                        {
                            for (int i = 0; i < _TempFicheList.Count; i++)
                            {
                                // DATE arrives in database format and is rewritten in place to
                                // screen format on the same objects that were just bound to the
                                // list.
                                _TempFicheList[i].DATE = sData.DateStringFromDatabase(_TempFicheList[i].DATE);
                            }

                            int ItemCount = _TempFicheList.Count;
                            // Total adds GENERAL_TOTAL over all items, for example 100.5 and 49.5
                            // give 150, then formatted with TotalDecimal decimal places.
                            double Total = _TempFicheList.Sum(g => g.GENERAL_TOTAL);

                            lblItemCount.Text = $"{ItemCount } Adet  -  Toplam Tutar : {sData.convertStringFromDouble(sData.TotalDecimal(), Total)}";
                        }
                        else
                        {
                            lblItemCount.Text = $"0 Adet  -  Toplam Tutar : 0";
                        }
                        // TextChanged binds _TempFicheList again and writes the same count and
                        // total label, so it overwrites the text set just above with equal values.
                        TextChanged();
                        sData.hideIndicator(indicator);
                    }
                }
            }
        }
        private void lstFicheList_Refreshing(object sender, EventArgs e)
        {
            GetFicheList();
            // GetFicheList is not awaited, so the refresh spinner is cleared as soon as the load
            // starts, not when it ends.
            lstFicheList.IsRefreshing = false;
        }
        private async void lstFicheList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (lstFicheList.SelectedItem != null)
            {
                STOCKFICHE completedFiche = null;
                eTempStockFiche Fiche = null;

                // Action sheet with cancel "Vazgeç" and the options "İncele" (view) and "Sil"
                // (delete); the returned string is compared against these literals.
                string Ret = await DisplayActionSheet("Seçim.", "Vazgeç", null, "İncele", "Sil");
                // Only the two option strings enter this branch. Any other result, including null
                // from a dismissed sheet, goes to the else branch.
                if (Ret == "İncele" || Ret == "Sil")
                {
                    sData.showIndicator(indicator);
                    Fiche = lstFicheList.SelectedItem as eTempStockFiche;
                    if (Fiche != null)
                    {
                        // Converts the row's DATE back from screen format to database format on
                        // the list item itself before it is used.
                        Fiche.DATE = sData.DateStringForDatabase(Fiche.DATE);
                    
                        switch (Ret)
                        {
                            case "İncele":
                                using (wStockFicheManager fService = new wStockFicheManager())
                                {
                                    using (StockFicheLocalDB fLocal = new StockFicheLocalDB())
                                    {
                                        // These three values identify the voucher for the server
                                        // query; RefNo holds the local ID used by the local
                                        // branch.
                                        _Parameters.DorlevelRecRefNo = Fiche.DORLEVEL_REC_REFNO;
                                        _Parameters.RefNo = Fiche.ID;
                                        _Parameters.DorlevelDocumentNumber = Fiche.DOCUMENT_NUMBER;

                                        // Local vouchers are fetched by their local ID (RefNo).
                                        // Server vouchers are fetched using the Dorlevel reference
                                        // and document number set above.
                                        if (_Parameters.Status == (int)eFiche.Fiche_Status_Processing.Completed)
                                        {
                                            completedFiche = fLocal.GetStockFICHE(_Parameters.RefNo);
                                        }
                                        else
                                        {
                                            completedFiche = await fService.GetStockFiche(_Parameters);
                                        }

                                        if (completedFiche != null)
                                        {
                                            if (completedFiche.StockLine != null)
                                            {
                                                sData.hideIndicator(indicator);
                                                // Waits 50 ms after hiding the indicator before
                                                // pushing the popup or showing the message.
                                                await Task.Delay(50);
                                                await Navigation.PushPopupAsync(new popFicheDetail(completedFiche.StockLine));
                                            }
                                            else
                                            {
                                                sData.hideIndicator(indicator);
                                                await Task.Delay(50);
                                                sData.ShortMessage("Fiş hareketlerine ulaşılamadı.");
                                                GetFicheList();
                                            }
                                        }
                                        else
                                        {
                                            // Returns before clearing SelectedItem; the reload
                                            // just above binds the list again instead.
                                            sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                            sData.hideIndicator(indicator);
                                            GetFicheList();
                                            return;
                                        }
                                    }
                                }
                                // Clearing the selection raises ItemSelected again with a null
                                // SelectedItem, which the null check at the top of this handler
                                // ignores, and lets the same row be picked again.
                                lstFicheList.SelectedItem = null;
                                break;
                            case "Sil":

                                // Uses the row's own STATUS, not _Parameters.Status, so a
                                // transferred voucher is refused here whichever source listed it.
                                if (Fiche.STATUS == (int)eFiche.Fiche_Status_Processing.Transferred)
                                {
                                    GetFicheList();
                                    // iOS shows a modal alert; other platforms show a
                                    // ShortMessage. The delete result messages below follow the
                                    // same split.
                                    if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        sData.hideIndicator(indicator);
                                        await DisplayAlert("UYARI !.", "Transfer edilmiş fişler silinemez.", "Tamam");
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Transfer edilmiş fişler silinemez.");
                                    }
                                    return;
                                }
                                else
                                {
                                    sData.hideIndicator(indicator);
                                    // The indicator is hidden before the confirmation, and
                                    // DisplayAlert returns true only for the "Sil" button.
                                    if (await DisplayAlert("UYARI !.", "Seçili fiş silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
                                    {
                                        using (StockFicheLocalDB fLocal = new StockFicheLocalDB())
                                        {
                                            // Deletion runs only against the local database, and
                                            // its outcome comes back through the out
                                            // eOperationResult rather than a return value.
                                            fLocal.DeleteFiche(Fiche, out eOperationResult<eTempStockFiche> deleteResult);

                                            if (deleteResult.IsSucceeded)
                                            {
                                                // After a successful delete, sData.ActiveFiche is
                                                // cleared before the message and reload.
                                                sData.ActiveFiche = null;
                                                if (Device.RuntimePlatform == Device.iOS)
                                                {
                                                    await DisplayAlert("BİLGİ !.", "Fiş başarıyla silindi.", "Tamam");
                                                }
                                                else
                                                {
                                                    sData.ShortMessage("Fiş başarıyla silindi.");
                                                }
                                                GetFicheList();
                                            }
                                            else
                                            {
                                                // On a failed delete the list is not reloaded; only
                                                // deleteResult.Message is shown.
                                                if (Device.RuntimePlatform == Device.iOS)
                                                {
                                                    await DisplayAlert("UYARI !.", deleteResult.Message, "Tamam");
                                                }
                                                else
                                                {
                                                    sData.ShortMessage(deleteResult.Message);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        GetFicheList();
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        sData.hideIndicator(indicator);
                        GetFicheList();
                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                    }
                }
                else
                {
                    // A dismissed or cancelled sheet hides the indicator and reloads the list,
                    // which also rebinds and so drops the row selection.
                    sData.hideIndicator(indicator);
                    GetFicheList();
                }
            }
        }
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextChanged();
        }
        /// <summary>
        /// Ignores the search text: it binds the whole _TempFicheList again and recomputes the
        /// count and GENERAL_TOTAL sum, writing "0 Adet" and a zero total when the list is null.
        /// </summary>
        private void TextChanged()
        {
            List<eTempStockFiche> Objects = _TempFicheList;
            lstFicheList.BindingContext = Objects;

            if (Objects != null)
            {
                int ItemCount = Objects.Count;
                double Total = Objects.Sum(g => g.GENERAL_TOTAL);

                lblItemCount.Text = $"{ItemCount } Adet  -  Toplam Tutar : {sData.convertStringFromDouble(sData.TotalDecimal(), Total)}";
            }
            else
            {
                lblItemCount.Text = $"0 Adet  -  Toplam Tutar : 0";
            }
        }
        /// <summary>
        /// Pads the voucher-type stack and the date stack horizontally from the allocated width;
        /// despite its name, stckHeight is the side padding of the date stack, and vertical padding
        /// stays fixed at 15/5 and 10/15.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            double stckWidth = 0;
            double stckHeight = 0;

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Tablet wider than 500: width 800 gives (800-350)/2 = 225 for the type stack and
                // (800-500)/2 = 150 for the date stack. At 500 or less, width 400 gives 15% = 60
                // and 5% = 20.
                if (width > 500)
                {
                    stckWidth = (width - 350) / 2;
                    stckHeight = (width - 500) / 2;
                    stackFicheType.Padding = new Thickness(stckWidth, 15, stckWidth, 5);
                    stackDateGroup.Padding = new Thickness(stckHeight, 10, stckHeight, 15);
                }
                else
                {
                    stckHeight = width * 5 / 100;
                    stckWidth = width * 15 / 100;
                    stackFicheType.Padding = new Thickness(stckWidth, 15, stckWidth, 5);
                    stackDateGroup.Padding = new Thickness(stckHeight, 10, stckHeight, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                // Phone portrait, width 360, gives 54 and 18; landscape, width 640, doubles the
                // ratios to 30% = 192 and 10% = 64. For other idioms no padding is set.
                if (width < height)
                {
                    stckHeight = width * 5 / 100;
                    stckWidth = width * 15 / 100;
                    stackFicheType.Padding = new Thickness(stckWidth, 15, stckWidth, 5);
                    stackDateGroup.Padding = new Thickness(stckHeight, 10, stckHeight, 15);
                }
                else
                {
                    stckHeight = width * 10 / 100;
                    stckWidth = width * 30 / 100;
                    stackFicheType.Padding = new Thickness(stckWidth, 15, stckWidth, 5);
                    stackDateGroup.Padding = new Thickness(stckHeight, 10, stckHeight, 15);
                }
            }


            base.OnSizeAllocated(width, height);
        }
        /// <summary>
        /// Runs as each cell appears and sets every row's visibility both ways, because a cell can
        /// show a different item than it last showed.
        /// </summary>
        private void viewFicheList_Appearing(object sender, EventArgs e)
        {
            var viewCell = (ViewCell)sender;
            var ent = viewCell.BindingContext as eTempStockFiche;

            if (ent != null)
            {
                var stk = viewCell.FindByName<StackLayout>("stackTransferred");
                if (stk != null)
                {
                    // New and Completed hide the transferred marker and Transferred shows it; any
                    // other STATUS leaves the marker as it already was.
                    switch (ent.STATUS)
                    {
                        case (int)eFiche.Fiche_Status_Processing.New:
                            stk.IsVisible = false;
                            break;
                        case (int)eFiche.Fiche_Status_Processing.Completed:
                            stk.IsVisible = false;
                            break;
                        case (int)eFiche.Fiche_Status_Processing.Transferred:
                            stk.IsVisible = true;
                            break;
                        default:
                            break;
                    }
                }

                var stk1 = viewCell.FindByName<StackLayout>("stackDocumentNumber");
                if (stk1 != null)
                {
                    var lbl = viewCell.FindByName<Label>("lblDocumentNumber");
                    if (lbl != null)
                    {
                        string st = "";
                        // A document number yields text such as "Fiş No : A12", and a
                        // DORLEVEL_REC_REFNO above 0 appends "    Kayıt Ref : 345"; a blank number
                        // clears the label and hides the row.
                        if (!string.IsNullOrWhiteSpace(ent.DOCUMENT_NUMBER))
                        {
                            stk1.IsVisible = true;
                            st = $"Fiş No : " + ent.DOCUMENT_NUMBER;
                            if (ent.DORLEVEL_REC_REFNO > 0)
                            {
                                st = $"{st}    Kayıt Ref : {ent.DORLEVEL_REC_REFNO}";
                            }
                            lbl.Text = st;
                        }
                        else
                        {
                            lbl.Text = "";
                            stk1.IsVisible = false;
                        }
                    }
                }


                // The error row starts hidden in XAML and is only made visible here when
                // TRANSFER_ERROR has text; otherwise it is hidden again.
                if (!string.IsNullOrWhiteSpace(ent.TRANSFER_ERROR))
                {
                    var stk2 = viewCell.FindByName<StackLayout>("stackTransferError");
                    if (stk2 != null)
                    {
                        stk2.IsVisible = true;
                        var lbl = viewCell.FindByName<Label>("lblTransferError");
                        if (lbl != null)
                        {
                            lbl.Text = " HATA !. " + ent.TRANSFER_ERROR;
                        }
                    }
                }
                else
                {
                    var stk2 = viewCell.FindByName<StackLayout>("stackTransferError");
                    if (stk2 != null)
                    {
                        stk2.IsVisible = false;
                    }
                }
            }
        }
    }
}
