/*
 * Shows how many locally saved records of each kind are still waiting to be sent, and sends one
 * kind at a time to the server when its row is tapped. The constructor calls
 * GetUntransfrerredFiche, which fills the list fields from the local databases and writes each
 * count into its label. The tap handlers check those same fields, ask for confirmation, await a
 * transfer method, then reload the lists so the counts match the database again. Each transfer
 * method checks the server connection, shows a progress dialog, sends records one by one through a
 * service, marks each record with the result, and ends with a summary message.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using System.Threading.Tasks;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Worker.Fiche;
using Acr.UserDialogs;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Services.Visit;
using GalnoLor.Mobile.Worker.Visit;
using GalnoLor.Mobile.Model.Visit;
using Newtonsoft.Json;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Worker.Customer;

namespace GalnoLor.Mobile.Views.Transfer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendData : CustomControls.mCntPage
    {
        /// <summary>
        /// Pending-record lists shared between GetUntransfrerredFiche, which fills them, and the
        /// tap handlers and transfer methods, which read them. Any of them can be null when a local
        /// query returns null; every reader checks for both null and empty before use.
        /// </summary>
        List<FICHE> _OrderList;
        List<FICHE> _InvoiceList;
        List<FICHE> _WaybillList;
        List<STOCKFICHE> _WarehouseList;
        List<STOCKFICHE> _CountList;        
        /// <summary>
        /// Record-type code passed to StockFicheLocalDB.FicheListWilBeSaved for the warehouse list.
        /// StockFicheTransfer also compares its argument with this field and with CountType to pick
        /// the list, the dialog title and whether the closing "Stock" file transfer runs.
        /// </summary>
        int WarehouseType = 25;
        /// <summary>
        /// Record-type code passed to the stock query for the count list. It must differ from
        /// WarehouseType, because StockFicheTransfer tests CountType first and would otherwise
        /// never reach the warehouse branch.
        /// </summary>
        int CountType = 50;
        List<eCollection> _CollectionList;
        /// <summary>
        /// Read by TapOrderDelivery_Tapped and DeliveryFicheTransfer. Within this class it is only
        /// read, so it stays null unless something else assigns it.
        /// </summary>
        List<FICHE> _OrderDeliveryList;
        List<eVisit> _VisitList;
        /// <summary>
        /// Loads the pending counts as soon as the page is built, so the labels and list fields are
        /// ready before any row can be tapped.
        /// </summary>
        public SendData ()
        {
			InitializeComponent ();
			Title = "Transfer Edilmemiş Fişler";
            GetUntransfrerredFiche();
		}

        /// <summary>
        /// Opens the four local databases in nested using blocks, so all of them are disposed in
        /// reverse order when the method ends, even if a query throws. It replaces every list field
        /// with fresh query results and sets each label to a fixed caption followed by the count in
        /// parentheses. A null result shows the same "( 0 )" text as an empty list. For example,
        /// three pending invoice records give "FATURA FİŞLERİ ( 3 )".
        /// </summary>
        void GetUntransfrerredFiche()
        {
            using (FicheLocalDB dbFiche = new FicheLocalDB())
            {
                using (StockFicheLocalDB dbStock = new StockFicheLocalDB())
                {
                    using (CollectionLocalDB dbCollection = new CollectionLocalDB())
                    {
                        using (VisitLocalDB dbVisit = new VisitLocalDB())
                        {
                            // The numbers 1, 2 and 3 passed here are the same Source values that
                            // FicheTransfer later uses to choose _InvoiceList, _WaybillList or
                            // _OrderList, so the two places must stay in step.
                            _InvoiceList = dbFiche.FicheListWilBeSaved(1);
                            if (_InvoiceList != null && _InvoiceList.Count > 0)
                            {
                                lblInvoice.Text = "FATURA FİŞLERİ ( " + _InvoiceList.Count + " )";
                            }
                            else
                            {
                                lblInvoice.Text = "FATURA FİŞLERİ ( 0 )";
                            }

                            _WaybillList = dbFiche.FicheListWilBeSaved(2);
                            if (_WaybillList != null && _WaybillList.Count > 0)
                            {
                                lblWaybill.Text = "İRSALİYE FİŞLERİ ( " + _WaybillList.Count + " )";
                            }
                            else
                            {
                                lblWaybill.Text = "İRSALİYE FİŞLERİ ( 0 )";
                            }
                            _OrderList = dbFiche.FicheListWilBeSaved(3);
                            if (_OrderList != null && _OrderList.Count > 0)
                            {
                                lblOrder.Text = "SİPARİŞ FİŞLERİ ( " + _OrderList.Count + " )";
                            }
                            else
                            {
                                lblOrder.Text = "SİPARİŞ FİŞLERİ ( 0 )";
                            }
                            // Both stock lists come from the same table helper and differ only in
                            // the type code passed in.
                            _WarehouseList = dbStock.FicheListWilBeSaved(WarehouseType);
                            if (_WarehouseList != null && _WarehouseList.Count > 0)
                            {
                                lblWarehouse.Text = "DEPO FİŞLERİ ( " + _WarehouseList.Count + " )";
                            }
                            else
                            {
                                lblWarehouse.Text = "DEPO FİŞLERİ ( 0 )";
                            }
                            _CountList = dbStock.FicheListWilBeSaved(CountType);
                            if (_CountList != null && _CountList.Count > 0)
                            {
                                lblCount.Text = "SAYIM FİŞLERİ ( " + _CountList.Count + " )";
                            }
                            else
                            {
                                lblCount.Text = "SAYIM FİŞLERİ ( 0 )";
                            }
                            // Collections and visits have their own queries with no type argument.
                            _CollectionList = dbCollection.CollectionListWilBeSaved();
                            if(_CollectionList != null && _CollectionList.Count > 0)
                            {
                                lblCollection.Text = "TAHSİLAT FİŞLERİ ( " + _CollectionList.Count + " )";
                            }
                            else
                            {
                                lblCollection.Text = "TAHSİLAT FİŞLERİ ( 0 )";
                            }
                            _VisitList = dbVisit.VisitListWilBeSaved();
                            if (_VisitList != null && _VisitList.Count > 0)
                            {
                                lblVisit.Text = "ZİYARET FİŞLERİ ( " + _VisitList.Count + " )";
                            }
                            else
                            {
                                lblVisit.Text = "ZİYARET FİŞLERİ ( 0 )";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// async void because it is an event handler; an exception that escapes here cannot be
        /// awaited by the caller. The empty check uses the list loaded by the last refresh, not a
        /// new database read.
        /// </summary>
        async void TapInvoice_Tapped(object sender, EventArgs e)
        {
            if (_InvoiceList != null && _InvoiceList.Count > 0)
            {                
                // DisplayAlert returns true only when the accept button ("Transfer Et") is
                // pressed. Choosing "Vazgeç" leaves the records untouched and skips the refresh.
                if (await DisplayAlert("UYARI.", "Fatura fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    // Source 1 selects the invoice list inside FicheTransfer.
                    await FicheTransfer(1);
                    // Reloads the lists and labels after the transfer, so records saved as
                    // completed drop out of the counts and failed ones stay listed.
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek fatura fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Same flow as TapInvoice_Tapped, but with the waybill list and Source 2.
        /// </summary>
        async void TapWaybill_Tapped(object sender, EventArgs e)
        {
            if (_WaybillList != null && _WaybillList.Count > 0)
            {                
                if (await DisplayAlert("UYARI.", "İrsaliye fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await FicheTransfer(2);
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek irsaliye fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Same flow as TapInvoice_Tapped, but with the order list and Source 3.
        /// </summary>
        async void TapOrder_Tapped(object sender, EventArgs e)
        {
            if (_OrderList != null && _OrderList.Count > 0)
            {                
                if (await DisplayAlert("UYARI.", "Sipariş fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await FicheTransfer(3);
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek sipariş fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Checks _OrderDeliveryList and, if it has entries, runs DeliveryFicheTransfer after
        /// confirmation. The empty branch shows the "no delivery record" message.
        /// </summary>
        async void TapOrderDelivery_Tapped(object sender, EventArgs e)
        {
            if (_OrderDeliveryList != null && _OrderDeliveryList.Count > 0)
            {
                if (await DisplayAlert("UYARI.", "Teslimat fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await DeliveryFicheTransfer();
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek teslimat fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Passes WarehouseType so StockFicheTransfer picks _WarehouseList and runs the "Stock"
        /// file transfer at the end.
        /// </summary>
        async void TapWarehouse_Tapped(object sender, EventArgs e)
        {
            if (_WarehouseList != null && _WarehouseList.Count > 0)
            {
                if (await DisplayAlert("UYARI.", "Depo fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await StockFicheTransfer(WarehouseType);
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek depo fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Passes CountType; StockFicheTransfer then uses _CountList and skips the file transfer
        /// step.
        /// </summary>
        async void TapCount_Tapped(object sender, EventArgs e)
        {
            if (_CountList != null && _CountList.Count > 0)
            {                
                if (await DisplayAlert("UYARI.", "Sayım fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await StockFicheTransfer(CountType);
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek sayım fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Same flow as the other handlers, but CollectionTransfer reloads _CollectionList itself
        /// after sending customer cards, so the list it sends can differ from the one checked here.
        /// </summary>
        async void TapCollection_Tapped(object sender, EventArgs e)
        {
            if (_CollectionList != null && _CollectionList.Count > 0)
            {                
                if (await DisplayAlert("UYARI.", "Tahsilat fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await CollectionTransfer();
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek tahsilat fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Same flow for visits; VisitTransfer reloads _VisitList itself before sending.
        /// </summary>
        async void TapVisit_Tapped(object sender, EventArgs e)
        {
            if (_VisitList != null && _VisitList.Count > 0)
            {
                if (await DisplayAlert("UYARI.", "Ziyaret fişleri transfer edilecektir.Emin misiniz ?.", "Transfer Et", "Vazgeç"))
                {
                    await VisitTransfer();
                    GetUntransfrerredFiche();
                }
            }
            else
            {
                sData.ShortMessage("Transfer edilecek ziyaret fişi bulunamadı.");
            }
        }

        /// <summary>
        /// Sends invoice, waybill or order records, chosen by Source (1, 2 or 3). Customer cards
        /// are sent first, and the method stops if that step fails. Each record is then posted with
        /// SaveFiche, and the local header row is updated with either the server's identifiers or
        /// the error text. The nested usings dispose the database, managers and service when the
        /// method returns, including the early returns.
        /// </summary>
        async Task FicheTransfer(int Source)            
        {
            using (FicheLocalDB dbFiche = new FicheLocalDB())
            {
                using (wCustomerManager cCard = new wCustomerManager())
                {
                    using (FicheService service = new FicheService())
                    {
                        using (wFicheManager fm = new wFicheManager())
                        {
                            // Without a connection the method returns before any dialog opens, so
                            // no local record is changed.
                            if (!await sData.isServerConnected())
                            {
                                sData.ShortMessage("Sunucu bağlatısı sağlanamadı."); return;
                            }

                            // Together with the dialog's percentage, this flag ends the while loop
                            // below. It becomes true only after the send loop finishes or its
                            // catch block runs.
                            bool isCompleted = false;                            
                            // The using block disposes the progress dialog on every exit,
                            // including the return after a failed customer-card step.
                            using (IProgressDialog dlg = UserDialogs.Instance.Progress("Transfer"))
                            {
                                // Each pass resets progress to 0 and starts over. The loop ends
                                // when isCompleted is set or the percentage reaches 100, which
                                // happens only together with isCompleted at the end of a send.
                                while (!isCompleted && dlg.PercentComplete < 100)
                                {
                                    dlg.PercentComplete = 0;
                                    dlg.Title = "Cari kartlar kontrol ediliyor.";
                                    // Customer cards are sent before the records themselves. If
                                    // this fails, the error message is shown and the method
                                    // returns with no record sent.
                                    var _Result = await cCard.transferCustomerCard();
                                    if (!_Result.IsSucceeded)
                                    {
                                        await DisplayAlert("HATA !.", _Result.Message, "Tamam");
                                        return;
                                    }
                                    // Reloads every list after the customer-card step. returnList
                                    // is chosen below from these refreshed fields, so it reflects
                                    // the database after that step rather than what the handler
                                    // checked.
                                    GetUntransfrerredFiche();
                                    await Task.Delay(TimeSpan.FromMilliseconds(500));

                                    // Maps Source to a list: 1 gives invoices, 2 waybills, 3
                                    // orders, and any other value null. With null nothing is sent.
                                    var returnList = Source == 1 ? _InvoiceList : Source == 2 ? _WaybillList : Source == 3 ? _OrderList : null;
                                    dlg.PercentComplete = 10;
                                    if (returnList != null && returnList.Count > 0)
                                    {
                                        dlg.Title = Source == 1 ? "Fatura fişleri transfer ediliyor." :
                                                       Source == 2 ? "İrsaliye fişleri transfer ediliyor." :
                                                       Source == 3 ? "Sipariş fişleri transfer ediliyor." : "";

                                        // Spreads the send loop over 80 points using integer
                                        // division. For 3 records, Carpan is 80 / 3 = 26, so after
                                        // each record the bar shows 26, 52 and 78. It is then set
                                        // to 90 and 100. With more than 80 records Carpan is 0,
                                        // and the bar stays at 0 until the jump to 90.
                                        int Carpan = 80 / returnList.Count; try
                                        {
                                            bool hasError = false; for (int i = 0; i < returnList.Count; i++)
                                            {
                                                var Fiche = returnList[i];

                                                // Records are sent one at a time, in list order,
                                                // each awaited before the next. A failure on one
                                                // record does not stop the others.
                                                var rslt = await service.SaveFiche(Fiche);
                                                if (rslt.IsSucceeded)
                                                {
                                                    // On success the header is marked with
                                                    // eFicheStatus.Tamamlandı and its error text is
                                                    // cleared. ReturnData is parsed as eTempFiche, and
                                                    // its reference number, document number and time are
                                                    // copied onto the header before UpdateFiche saves
                                                    // it. Because of this status, the next refresh
                                                    // leaves the record out of the pending list. If
                                                    // ReturnData cannot be parsed, the exception goes to
                                                    // the catch below.
                                                    var tmpFiche = Fiche.FicheHeader; tmpFiche.STATUS = (int)eFicheStatus.Tamamlandı; tmpFiche.TRANSFER_ERROR = ""; var rslt_ = JsonConvert.DeserializeObject<eTempFiche>(rslt.ReturnData.ToString());
                                                    tmpFiche.DORLEVEL_REC_REFNO = rslt_.DORLEVEL_REC_REFNO; tmpFiche.DOCUMENT_NUMBER = rslt_.DOCUMENT_NUMBER; tmpFiche.TIME = rslt_.TIME; dbFiche.UpdateFiche(tmpFiche, out _);
                                                }
                                                else
                                                {
                                                    // On failure the server message is saved as
                                                    // TRANSFER_ERROR, and the status is left unchanged,
                                                    // so the record still counts as pending.
                                                    var tmpFiche = Fiche.FicheHeader;
                                                    tmpFiche.TRANSFER_ERROR = rslt.Message;
                                                    dbFiche.UpdateFiche(tmpFiche, out _);
                                                    hasError = true;
                                                    // This alert is awaited, so the loop pauses on each
                                                    // failed record until the user dismisses it.
                                                    await DisplayAlert("HATA !.", "CARİ : " + Fiche.FicheHeader.CUSTOMERNAME + "\nHATA : " + rslt.Message, "Tamam");
                                                }
                                                // Progress is set from the 1-based position times
                                                // Carpan; see the example above.
                                                dlg.PercentComplete = ((i + 1) * Carpan);
                                            }
                                            dlg.PercentComplete = 90;
                                            // Runs after all records are sent, whether or not any
                                            // failed. The "Customer" argument and false are passed
                                            // to the file manager as they stand.
                                            await fm.FileTransfer(new List<string> { "Customer" }, false);
                                            dlg.PercentComplete = 100;
                                            isCompleted = true;
                                            // The summary depends on list size and the hasError
                                            // flag. With several records, an error gives the
                                            // "completed except some" message. With exactly one
                                            // record, an error gives the plain failure message.
                                            if (returnList.Count > 1)
                                            {
                                                if (hasError)
                                                    sData.ShortMessage("Fiş transfer işlemi bazı fişlerin dışında tamamlandı.");
                                                else
                                                    sData.ShortMessage("Tüm fişlerin transfer işlemi başarıyla tamamlandı.");
                                            }
                                            else
                                            {
                                                if (hasError)
                                                    sData.ShortMessage("Fiş transferi başarısız.");
                                                else
                                                    sData.ShortMessage("Fiş transfer işlemi başarıyla tamamlandı.");
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Any exception in the send loop, the parse or the
                                            // file transfer ends the loop with a generic failure
                                            // message. Records already saved before the exception
                                            // keep their new status.
                                            isCompleted = true;
                                            sData.ShortMessage("Fiş(ler) transfer edilemedi.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends _OrderDeliveryList with the same progress and summary scheme as FicheTransfer, but
        /// it does not call transferCustomerCard first. It has no local database open, so results
        /// are set on each record's header and the method itself never writes them to storage.
        /// </summary>
        async Task DeliveryFicheTransfer()
        {
            using (wCustomerManager cCard = new wCustomerManager())
            {
                using (FicheService service = new FicheService())
                {
                    using (wFicheManager fm = new wFicheManager())
                    {
                        if (!await sData.isServerConnected())
                        {
                            sData.ShortMessage("Sunucu bağlatısı sağlanamadı."); return;
                        }

                        bool isCompleted = false;
                        using (IProgressDialog dlg = UserDialogs.Instance.Progress("Transfer"))
                        {
                            while (!isCompleted && dlg.PercentComplete < 100)
                            {
                                dlg.PercentComplete = 0;
                                dlg.Title = "Hazırlanıyor.";
                                // Reloads every list field before reading _OrderDeliveryList. The
                                // list used below is whatever that field holds after the refresh.
                                GetUntransfrerredFiche();
                                await Task.Delay(TimeSpan.FromMilliseconds(500));

                                // With a null or empty list nothing is sent on this pass.
                                List<FICHE> returnList = _OrderDeliveryList;
                                dlg.PercentComplete = 10;
                                if (returnList != null && returnList.Count > 0)
                                {
                                    dlg.Title = "Sipariş teslimat fişleri transfer ediliyor.";
                                    int Carpan = 80 / returnList.Count; try
                                    {
                                        bool hasError = false; for (int i = 0; i < returnList.Count; i++)
                                        {
                                            var Fiche = returnList[i];
                                            // Uses the same SaveFiche call as the invoice, waybill
                                            // and order path.
                                            var rslt = await service.SaveFiche(Fiche);
                                            if (rslt.IsSucceeded)
                                            {
                                                // On success the header gets the completed status
                                                // and the identifiers parsed from ReturnData, as in
                                                // FicheTransfer, but no UpdateFiche call follows.
                                                var tmpFiche = Fiche.FicheHeader; tmpFiche.STATUS = (int)eFicheStatus.Tamamlandı; tmpFiche.TRANSFER_ERROR = ""; var rslt_ = JsonConvert.DeserializeObject<eTempFiche>(rslt.ReturnData.ToString());
                                                tmpFiche.DORLEVEL_REC_REFNO = rslt_.DORLEVEL_REC_REFNO; tmpFiche.DOCUMENT_NUMBER = rslt_.DOCUMENT_NUMBER; tmpFiche.TIME = rslt_.TIME;
                                            }
                                            else
                                            {
                                                // On failure only the in-memory header's
                                                // TRANSFER_ERROR is set before the error alert is
                                                // shown.
                                                Fiche.FicheHeader.TRANSFER_ERROR = rslt.Message; hasError = true;
                                                await DisplayAlert("HATA !.", "CARİ : " + Fiche.FicheHeader.CUSTOMERNAME + "\nHATA : " + rslt.Message, "Tamam");
                                            }
                                            dlg.PercentComplete = ((i + 1) * Carpan);
                                        }
                                        dlg.PercentComplete = 90;
                                        await fm.FileTransfer(new List<string> { "Customer" }, false);
                                        dlg.PercentComplete = 100;
                                        isCompleted = true;
                                        if (returnList.Count > 1)
                                        {
                                            if (hasError)
                                                sData.ShortMessage("Fiş transfer işlemi bazı fişlerin dışında tamamlandı.");
                                            else
                                                sData.ShortMessage("Tüm fişlerin transfer işlemi başarıyla tamamlandı.");
                                        }
                                        else
                                        {
                                            if (hasError)
                                                sData.ShortMessage("Fiş transferi başarısız.");
                                            else
                                                sData.ShortMessage("Fiş transfer işlemi başarıyla tamamlandı.");
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        isCompleted = true;
                                        sData.ShortMessage("Fiş(ler) transfer edilemedi.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends warehouse or count stock records, chosen by comparing Type with CountType and
        /// WarehouseType. It does not send customer cards first and does not reload the lists, so
        /// it uses whatever GetUntransfrerredFiche last loaded. Each record goes through
        /// SaveStockFiche and is updated in StockFicheLocalDB with the outcome.
        /// </summary>
        async Task StockFicheTransfer(int Type)
        {
            using (StockFicheLocalDB dbStock = new StockFicheLocalDB())
            {
                using (FicheService service = new FicheService())
                {
                    using (wFicheManager fm = new wFicheManager())
                    {
                        if (!await sData.isServerConnected())
                        {
                            sData.ShortMessage("Sunucu bağlatısı sağlanamadı."); return;
                        }

                        bool isCompleted = false;
                        using (IProgressDialog dlg = UserDialogs.Instance.Progress("Transfer"))
                        {
                            while (!isCompleted && dlg.PercentComplete < 100)
                            {
                                dlg.PercentComplete = 0;
                                dlg.Title = "Fişler transfer için hazırlanıyor.";
                                // The pause keeps the "preparing" title on screen before the list
                                // is chosen.
                                await Task.Delay(TimeSpan.FromMilliseconds(500));

                                // CountType is checked first. Any Type other than the two fields
                                // gives null, and nothing is sent.
                                var returnList = Type == CountType ? _CountList : Type == WarehouseType ? _WarehouseList : null;
                                dlg.PercentComplete = 10;
                                if (returnList != null && returnList.Count > 0)
                                {
                                    dlg.Title = Type == CountType ? "Sayım fişleri transfer ediliyor." :
                                               Type == WarehouseType ? "Depo fişleri transfer ediliyor." : "";

                                    // Same 80-point progress split as in FicheTransfer. For
                                    // example, 4 records give Carpan 20 and steps of 20, 40, 60
                                    // and 80.
                                    int Carpan = 80 / returnList.Count; try
                                    {
                                        bool hasError = false; for (int i = 0; i < returnList.Count; i++)
                                        {
                                            var Fiche = returnList[i];
                                            var rslt = await service.SaveStockFiche(Fiche);
                                            if (rslt.IsSucceeded)
                                            {
                                                // On success STATUS is set to 3 and the error is
                                                // cleared. ReturnData is parsed as eTempStockFiche,
                                                // and only its reference number and document number
                                                // are copied before UpdateFiche; no time field is
                                                // taken here.
                                                var tmpFiche = Fiche.StockFiche; tmpFiche.STATUS = 3; tmpFiche.TRANSFER_ERROR = ""; var rslt_ = JsonConvert.DeserializeObject<eTempStockFiche>(rslt.ReturnData.ToString());
                                                tmpFiche.DORLEVEL_REC_REFNO = rslt_.DORLEVEL_REC_REFNO; tmpFiche.DOCUMENT_NUMBER = rslt_.DOCUMENT_NUMBER; dbStock.UpdateFiche(tmpFiche, out _);
                                            }
                                            else
                                            {
                                                // On failure the message is saved on the stock
                                                // record. The alert labels it with CUSTOMERCODE
                                                // rather than a customer name.
                                                var tmpFiche = Fiche.StockFiche; tmpFiche.TRANSFER_ERROR = rslt.Message; dbStock.UpdateFiche(tmpFiche, out _); hasError = true;
                                                await DisplayAlert("HATA !.", "FİŞ : " + Fiche.StockFiche.CUSTOMERCODE + "\nHATA : " + rslt.Message, "Tamam");
                                            }
                                            dlg.PercentComplete = ((i + 1) * Carpan);
                                        }
                                        dlg.PercentComplete = 90;
                                        // Only the warehouse type triggers the "Stock" file
                                        // transfer; for counts, progress goes straight from 90 to
                                        // 100.
                                        if (Type == WarehouseType) await fm.FileTransfer(new List<string> { "Stock" }, false);
                                        dlg.PercentComplete = 100;
                                        isCompleted = true;
                                        if (returnList.Count > 1)
                                        {
                                            if (hasError)
                                                sData.ShortMessage("Fiş transfer işlemi bazı fişlerin dışında tamamlandı.");
                                            else
                                                sData.ShortMessage("Tüm fişlerin transfer işlemi başarıyla tamamlandı.");
                                        }
                                        else
                                        {
                                            if (hasError)
                                                sData.ShortMessage("Fiş transferi başarısız.");
                                            else
                                                sData.ShortMessage("Fiş transfer işlemi başarıyla tamamlandı.");
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        isCompleted = true;
                                        sData.ShortMessage("Fiş(ler) transfer edilemedi.");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends collection records after first sending customer cards, which must succeed. It
        /// opens FicheLocalDB and CollectionLocalDB, but only CollectionLocalDB is read and updated
        /// here. Results are written back per record, and the summary wording speaks of collections
        /// rather than generic records.
        /// </summary>
        async Task CollectionTransfer()
        {
            using (FicheLocalDB dbFiche = new FicheLocalDB())
            {
                using (wCustomerManager cCard = new wCustomerManager())
                {
                    using (FicheService service = new FicheService())
                    {
                        using (wFicheManager fm = new wFicheManager())
                        {
                            using (CollectionLocalDB dbCollection = new CollectionLocalDB())
                            {
                                if (!await sData.isServerConnected())
                                {
                                    sData.ShortMessage("Sunucu bağlatısı sağlanamadı."); return;
                                }

                                bool isCompleted = false;                                
                                using (IProgressDialog dlg = UserDialogs.Instance.Progress("Transfer"))
                                {
                                    while (!isCompleted && dlg.PercentComplete < 100)
                                    {                                        
                                        dlg.PercentComplete = 0;
                                        dlg.Title = "Cari kartlar kontrol ediliyor.";
                                        var _Result = await cCard.transferCustomerCard();
                                        if (!_Result.IsSucceeded)
                                        {
                                            await DisplayAlert("HATA !.", _Result.Message, "Tamam");
                                            return;
                                        }
                                        // Reloads only _CollectionList after the customer-card
                                        // step. The other list fields, and the other labels, stay
                                        // as they were until the handler refreshes them.
                                        _CollectionList = dbCollection.CollectionListWilBeSaved();
                                        await Task.Delay(TimeSpan.FromMilliseconds(500));

                                        dlg.PercentComplete = 10;
                                        if (_CollectionList != null && _CollectionList.Count > 0)
                                        {
                                            dlg.Title = "Tahsilat fişleri transfer ediliyor.";
                                            // Same integer split over 80 points. For example, 5
                                            // collections give Carpan 16 and steps of 16, 32, 48,
                                            // 64 and 80.
                                            int Carpan = 80 / _CollectionList.Count; 
                                            try
                                            {
                                                bool hasError = false; for (int i = 0; i < _CollectionList.Count; i++)
                                                {
                                                    var Fiche = _CollectionList[i];

                                                    var rslt = await service.SaveCollection(Fiche);
                                                    if (rslt.IsSucceeded)
                                                    {
                                                        // On success STATUS becomes 2 and the error is
                                                        // cleared. ReturnData is parsed as eCollection, its
                                                        // LOGOREC_REFNO and DOCUMENT_NUMBER are copied, and
                                                        // the record is saved with Update.
                                                        var tmpFiche = Fiche; tmpFiche.STATUS = 2; tmpFiche.TRANSFER_ERROR = ""; 
                                                        var rslt_ = JsonConvert.DeserializeObject<eCollection>(rslt.ReturnData.ToString());
                                                        tmpFiche.LOGOREC_REFNO = rslt_.LOGOREC_REFNO;
                                                        tmpFiche.DOCUMENT_NUMBER = rslt_.DOCUMENT_NUMBER;
                                                        dbCollection.Update(tmpFiche, out _);
                                                    }
                                                    else
                                                    {
                                                        // On failure the server message is saved on the
                                                        // collection record, then an alert names the
                                                        // customer.
                                                        var tmpFiche = Fiche;
                                                        tmpFiche.TRANSFER_ERROR = rslt.Message;
                                                        dbCollection.Update(tmpFiche, out _);
                                                        hasError = true;
                                                        await DisplayAlert("HATA !.", "CARİ : " + Fiche.CUSTOMER_NAME + "\nHATA : " + rslt.Message, "Tamam");
                                                    }
                                                    dlg.PercentComplete = ((i + 1) * Carpan);
                                                }
                                                dlg.PercentComplete = 90;
                                                // Runs the same "Customer" file transfer as the
                                                // invoice, waybill and order path, after all
                                                // collections are sent.
                                                await fm.FileTransfer(new List<string> { "Customer" }, false);
                                                dlg.PercentComplete = 100;
                                                isCompleted = true;
                                                if (_CollectionList.Count > 1)
                                                {
                                                    if (hasError)
                                                        sData.ShortMessage("Tahsilat transfer işlemi bazı fişlerin dışında tamamlandı.");
                                                    else
                                                        sData.ShortMessage("Tüm tahsilatların transfer işlemi başarıyla tamamlandı.");
                                                }
                                                else
                                                {
                                                    if (hasError)
                                                        sData.ShortMessage("Tahsilat transferi başarısız.");
                                                    else
                                                        sData.ShortMessage("Tahsilat transfer işlemi başarıyla tamamlandı.");
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                isCompleted = true;
                                                sData.ShortMessage("Tahsilat fişleri transfer edilemedi.");
                                            }
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends visit records after first sending customer cards, using VisitService and
        /// wVisitManager instead of the record service. Only successful visits are saved back to
        /// VisitLocalDB. Failures set hasError but store no error text and show no per-visit alert,
        /// so only the summary message reports them.
        /// </summary>
        async Task VisitTransfer()
        {
            using (VisitLocalDB dbVisit = new VisitLocalDB())
            {
                using (wCustomerManager cCard = new wCustomerManager())
                {
                    using (VisitService service = new VisitService())
                    {
                        using (wVisitManager fm = new wVisitManager())
                        {
                            if (!await sData.isServerConnected())
                            {
                                sData.ShortMessage("Sunucu bağlatısı sağlanamadı.");
                                return;
                            }

                            bool isCompleted = false;
                            using (IProgressDialog dlg = UserDialogs.Instance.Progress("Transfer"))
                            {
                                while (!isCompleted && dlg.PercentComplete < 100)
                                {
                                    dlg.PercentComplete = 0;
                                    dlg.Title = "Cari kartlar kontrol ediliyor.";
                                    var _Result = await cCard.transferCustomerCard();
                                    if (!_Result.IsSucceeded)
                                    {
                                        await DisplayAlert("HATA !.", _Result.Message, "Tamam");
                                        return;
                                    }
                                    // Reloads just _VisitList after the customer-card step, so
                                    // visits saved by an earlier run are not sent again.
                                    _VisitList = dbVisit.VisitListWilBeSaved();
                                    await Task.Delay(TimeSpan.FromMilliseconds(500));

                                    dlg.PercentComplete = 10;
                                    if (_VisitList != null && _VisitList.Count > 0)
                                    {
                                        dlg.Title = "Ziyaret fişleri transfer ediliyor.";
                                        int Carpan = 80 / _VisitList.Count;
                                        try
                                        {
                                            bool hasError = false;
                                            for (int i = 0; i < _VisitList.Count; i++)
                                            {
                                                var visitFiche = _VisitList[i];
                                                // Visits are sent one at a time in list order; a
                                                // failure does not stop the rest.
                                                var rslt = await service.SaveVisit(visitFiche);
                                                if (rslt.IsSucceeded)
                                                {
                                                    // A visit is marked with Status 2 and saved only
                                                    // when SaveVisit succeeds. Nothing from ReturnData
                                                    // is read here.
                                                    var tmpFiche = visitFiche; tmpFiche.Status = 2; dbVisit.Update(tmpFiche, out _);
                                                }
                                                else
                                                {
                                                    // A failed visit keeps its stored status and stays
                                                    // pending for the next refresh.
                                                    hasError = true;
                                                }
                                                dlg.PercentComplete = ((i + 1) * Carpan);
                                            }                                            
                                            // There is no 90 step and no file transfer here.
                                            // Progress jumps from the last Carpan multiple
                                            // straight to 100.
                                            dlg.PercentComplete = 100;
                                            isCompleted = true;
                                            if (_VisitList.Count > 1)
                                            {
                                                if (hasError)
                                                    sData.ShortMessage("Ziyaret transfer işlemi bazı fişlerin dışında tamamlandı.");
                                                else
                                                    sData.ShortMessage("Tüm ziyaretlerin transfer işlemi başarıyla tamamlandı.");
                                            }
                                            else
                                            {
                                                if (hasError)
                                                    sData.ShortMessage("Ziyaret transferi başarısız.");
                                                else
                                                    sData.ShortMessage("Ziyaret transfer işlemi başarıyla tamamlandı.");
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Any exception during the visit loop ends the retry
                                            // loop with the visit-specific failure message. Visits
                                            // already saved keep Status 2.
                                            isCompleted = true;
                                            sData.ShortMessage("Ziyaret fişleri transfer edilemedi.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
