/*
 * Keeps documents that are still being edited in a local SQLite file, with headers stored as
 * eTempFiche rows and lines as eTempItemLine rows joined by FICHE_ID, and works out their
 * discounts and totals. PrepareTempFiche builds an unsaved header from a customer card and the
 * active user's settings. CreateFICHE stores a header and then its lines. Adding, changing or
 * deleting a line recomputes header totals through UpdateFicheTotals, which reads the document
 * named by sData.ActiveFiche, so that global must point at the document being edited. SaveFiche
 * moves a header to the transfer-pending status that FicheListWilBeSaved later collects.
 */
using GalnoLor.EntityMain.Common;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Customer;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.General;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using eOperationResultType = GalnoLor.Mobile.Model.eOperationResultType;

namespace GalnoLor.Mobile.SQLiteManager.Fiche
{
    /// <summary>
    /// Each instance opens its own connection and lock, so the lock below only orders calls made
    /// through the same instance.
    /// </summary>
    public class FicheLocalDB : WorkerBase
    {
        /// <summary>
        /// Connection to TempFiche.db3 used by every header and line method here. PrepareTempFiche
        /// and SetConditionGeneralDiscount open connections to other files and use those instead.
        /// </summary>
        private SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// Guards each individual database call, including the calls made on the extra connections.
        /// It is taken per statement, not across a whole method, so a sequence such as
        /// insert-then-recompute is not atomic.
        /// </summary>
        private readonly object locker = new object();

        /// <summary>
        /// Opens TempFiche.db3 under the company database path and makes sure both tables exist
        /// before any other method runs.
        /// </summary>
        public FicheLocalDB()
        {
            var sqLiteFilename = "TempFiche.db3";
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), sqLiteFilename);

            lock (locker)
            {
                // sqlite-net's CreateTable only creates a table when it is absent, so building
                // this class again keeps existing rows.
                _sqLiteConnection.CreateTable<eTempFiche>();
                _sqLiteConnection.CreateTable<eTempItemLine>();
            }
        }

        #region FICHE

        /// <summary>
        /// Builds a new header in memory and does not store it; InsertFiche and CreateFICHE are the
        /// methods here that write a header. The outcome goes to Result: Failed with a message and
        /// a null return when there is no active user, no customer card or an exception, and
        /// otherwise Succeeded with the filled header.
        /// </summary>
        public eTempFiche PrepareTempFiche(eTempFicheParameters Parameters, out eOperationResult<eTempFiche> Result)
        {
            // The using block disposes the customer card helper on every path, including the early
            // return when no user is active.
            using (CustomerCard CCard = new CustomerCard())
            {
                if (sData.ActiveUser == null)
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "Aktif kullanıcı bulunamadı.");
                    return null;
                }
                eUser User = sData.ActiveUser;

                eTempFiche TempFiche = null;

                try
                {
                    // The customer is first looked up by CODE in the local Customer.db3 table.
                    // Only a miss falls back to CCard.GetCustomer.
                    SQLiteConnection conn = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Customer.db3");
                    string sqlQuery = "SELECT * FROM eCustomerCardDefination WHERE CODE= ?";
                    eCustomerCardDefination CardDefination = null;

                    lock (locker)
                    {
                        CardDefination = conn.Query<eCustomerCardDefination>(sqlQuery, Parameters.CustomerCode).FirstOrDefault();
                    }

                    if (CardDefination == null)
                    {
                        CardDefination = CCard.GetCustomer(Parameters.CustomerCode);
                    }

                    // Every field below needs a customer card; without one the method falls
                    // through to the failure result at the end of the try block.
                    if (CardDefination != null)
                    {
                        TempFiche = new eTempFiche();

                        // Each prepared header gets a fresh GUID from sData.
                        // CreateOrderFicheForUpdate later replaces it when an older copy of the
                        // document exists.
                        TempFiche.GUID = sData.GUID();
                        TempFiche.SOURCE = Parameters.FicheSource;
                        TempFiche.TRCODE = Parameters.TRCODE;
                        TempFiche.STATUS = (int)eFicheStatus.Aktif;
                        TempFiche.DORLEVEL_REC_REFNO = 0;
                        TempFiche.COMMON_REFNO = 0;

                        TempFiche.ADDRESS = CardDefination.ADDR1;
                        TempFiche.CITY = CardDefination.CITY;
                        TempFiche.TOWN = CardDefination.TOWN;
                        TempFiche.COUNTRY = CardDefination.COUNTRY;
                        TempFiche.EMAIL = CardDefination.EMAILADDR;

                        TempFiche.CUSTOMERCODE = CardDefination.CODE;
                        TempFiche.CUSTOMERNAME = CardDefination.DEFINITION_;
                        TempFiche.TAXOFFICE = CardDefination.TAXOFFICE;
                        TempFiche.TAXNUMBER = CardDefination.TAXNR;
                        TempFiche.TCKNUMBER = CardDefination.TCKNO;

                        // Branch, Warehouse and Salesman on the user detail are dereferenced
                        // directly, so a null one throws and ends in the catch as a Failed result.
                        // A null Department only yields 0.
                        TempFiche.BRANCH_NR = User.UserDetail.Branch.NR;
                        TempFiche.DEPARTMENT_NR = User.UserDetail.Department == null ? 0 : User.UserDetail.Department.NR;
                        TempFiche.WAREHOUSE_NR = User.UserDetail.Warehouse.NR;
                        TempFiche.WAREHOUSE_NAME = User.UserDetail.Warehouse.NAME;
                        TempFiche.PAYMENT_CODE = CardDefination.PAYMENTCODE;
                        TempFiche.SHIPPED_TYPE = 0;

                        TempFiche.ROOT_ENABLE = Parameters.RootEnabled;
                        TempFiche.ROOT_ORDER_ENABLE = Parameters.RootOrderEnabled;
                        TempFiche.ROOT_ORDER_NUMBER = Parameters.RootOrderNumber;
                        TempFiche.ROOT_USERCODE = User.SysUser.Code;

                        // A CURRENCY_ORDERNR of 0 or below leaves every currency field at its
                        // default. Otherwise the currency whose ORDERNUMBER matches is looked up.
                        if (CardDefination.CURRENCY_ORDERNR > 0)
                        {
                            using (CurrencyLocalDB Currency = new CurrencyLocalDB())
                            {
                                List<eCurrencyCode> curcodeList = Currency.GetCurrencyCodes();
                                if (curcodeList != null && curcodeList.Count > 0)
                                {
                                    eCurrencyCode CurCode = curcodeList.FirstOrDefault(x => x.ORDERNUMBER == CardDefination.CURRENCY_ORDERNR);

                                    if (CurCode != null)
                                    {
                                        TempFiche.CURRENCY_CODE = CurCode.CURCODE;
                                        TempFiche.CURRENCY_ORDERNO = CurCode.ORDERNUMBER;
                                        // The rate starts at 1 and is replaced only by a positive
                                        // rate for today. For example, a stored rate of 0 keeps 1,
                                        // while 32.5 gives 32.5.
                                        TempFiche.CURRENCY_CURR = 1;

                                        double curRate = Currency.GetCurrencyRate(DateTime.Now.Date, CurCode.CURNUMBER);

                                        if (curRate > 0)
                                        {
                                            TempFiche.CURRENCY_CURR = curRate;
                                        }
                                    }
                                }
                            }
                        }
                        TempFiche.DEPARTMENT_NR = User.UserDetail.Department == null ? 0 : User.UserDetail.Department.NR;

                        // Source 1 takes the invoice document type and source 2 the waybill type;
                        // both fill DOCUMENT_TYPE. Sources 3 and 5 fill ORDER_DOCUMENT_TYPE
                        // instead. Any other source leaves both fields unset.
                        switch (TempFiche.SOURCE)
                        {
                            case 1:
                                TempFiche.DOCUMENT_TYPE = User.AuthorizationDetail.InvoiceDocumentType;
                                break;
                            case 2:
                                TempFiche.DOCUMENT_TYPE = User.AuthorizationDetail.WaybillDocumentType;
                                break;
                            case 3:
                                TempFiche.ORDER_DOCUMENT_TYPE = User.AuthorizationDetail.OrderOfferDocumentType;
                                break;
                            case 5:
                                TempFiche.ORDER_DOCUMENT_TYPE = User.AuthorizationDetail.OrderOfferDocumentType;
                                break;
                        }

                        // The card's discount rate is the default first general discount. The
                        // condition lookup further down can overwrite it together with the second
                        // and third rates.
                        TempFiche.GENDISC1RATE = CardDefination.DISCRATE;
                        TempFiche.SALESMAN_CODE = User.UserDetail.Salesman.CODE;
                        TempFiche.SALESMAN_NAME = User.UserDetail.Salesman.DEFINITION_;

                        TempFiche.VAT_RATE = User.GeneralSettings.GeneralVat;
                        TempFiche.VAT_STATUS = User.AuthorizationDetail.InvoiceVatStatus;
                        TempFiche.USER_CASH_CODE = User.UserDetail.DefaultPaymentCash;

                        // With conditions enabled, expiry, condition and price list come from the
                        // caller's parameters. Without them they come from the customer card and
                        // the user's price list numbers.
                        if (User.GeneralSettings.UseCondition)
                        {
                            TempFiche.EXP_DAY = Parameters.ExpiryDay;
                            // EXP_DATE is stored as text derived from EXP_DAY. For example, an
                            // EXP_DAY of 30 gives today's date plus 30 days, written as
                            // yyyy-MM-dd.
                            TempFiche.EXP_DATE = DateTime.Now.Date.AddDays(TempFiche.EXP_DAY).ToString("yyyy-MM-dd");
                            TempFiche.CONDITION_CODE = Parameters.ConditionCode;
                            TempFiche.LISTPRICE_NO = Parameters.ListPriceNo;
                        }
                        else
                        {
                            TempFiche.EXP_DAY = CardDefination.EXPDAY;
                            TempFiche.EXP_DATE = DateTime.Now.Date.AddDays(TempFiche.EXP_DAY).ToString("yyyy-MM-dd");
                            TempFiche.CONDITION_CODE = CardDefination.CONDITION_CODE;
                            // Direction "C" selects the user's sPriceNo; any other value,
                            // including null, selects pPriceNo.
                            TempFiche.LISTPRICE_NO = Parameters.InputOutput == "C" ?
                                User.GeneralSettings.sPriceNo : User.GeneralSettings.pPriceNo;

                            // A blank condition code keeps the card's discount rate. A code found
                            // in the condition list replaces it with that condition's three rates:
                            // a card rate of 5 and a condition with 10, 5 and 0 give GENDISC1RATE
                            // 10, GENDISC2RATE 5 and GENDISC3RATE 0.
                            if (!string.IsNullOrWhiteSpace(TempFiche.CONDITION_CODE))
                            {
                                using (GeneralLocalDB General = new GeneralLocalDB())
                                {
                                    List<eCondition> conditionList = General.GetConditionList();
                                    if (conditionList != null && conditionList.Count > 0)
                                    {
                                        eCondition activeCondition = conditionList.FirstOrDefault(x => x.CODE == TempFiche.CONDITION_CODE);

                                        if (activeCondition != null)
                                        {
                                            TempFiche.GENDISC1RATE = activeCondition.DISC1RATE;
                                            TempFiche.GENDISC2RATE = activeCondition.DISC2RATE;
                                            TempFiche.GENDISC3RATE = activeCondition.DISC3RATE;
                                        }
                                    }
                                }
                            }
                        }

                        TempFiche.IS_EINVOCE_CUSTOMER = CardDefination.IS_EINVOICE;
                        // The && binds before ?:, so the flag is 1 only when e-archive is in use
                        // and the card is not marked IS_EINVOICE 0 → 1 means card value 0.
                        TempFiche.IS_EARCHIEVE_CUSTOMER = User.GeneralSettings.UsingEArchieve && CardDefination.IS_EINVOICE == 0 ? 1 : 0;

                        // E_DOCUMENT_TYPE depends on the settings and the card. With both
                        // e-invoice and e-archive on, it is 1 for an e-invoice customer and 2
                        // otherwise. With only e-invoice on, it is 1 or 0. With only e-archive on,
                        // it is 2. With neither on, the field keeps its default.
                        if (User.GeneralSettings.UsingEinvoice || User.GeneralSettings.UsingEArchieve)
                        {
                            if (User.GeneralSettings.UsingEinvoice && User.GeneralSettings.UsingEArchieve)
                            {
                                if (CardDefination.IS_EINVOICE == 1)
                                {
                                    TempFiche.E_DOCUMENT_TYPE = 1;
                                }
                                else
                                {
                                    TempFiche.E_DOCUMENT_TYPE = 2;
                                }
                            }
                            else if (User.GeneralSettings.UsingEinvoice && !User.GeneralSettings.UsingEArchieve)
                            {
                                if (CardDefination.IS_EINVOICE == 1)
                                {
                                    TempFiche.E_DOCUMENT_TYPE = 1;
                                }
                                else
                                {
                                    TempFiche.E_DOCUMENT_TYPE = 0;
                                }
                            }
                            else if (!User.GeneralSettings.UsingEinvoice && User.GeneralSettings.UsingEArchieve)
                                TempFiche.E_DOCUMENT_TYPE = 2;
                        }

                        Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "PrepareTempInvoice", "Fiş başarıyla oluşturuldu");
                        return TempFiche;
                    }
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", Parameters.CustomerCode + " koduna sahip cari karta ulaşılamadı");
                    return null;
                }
                catch (Exception ex)
                {
                    // The whole exception text becomes the message, and the method returns null
                    // rather than rethrowing.
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "PrepareTempFiche", ex.ToString());

                    return null;
                }
            }
        }

        /// <summary>
        /// Stores a complete document. The header is inserted first, and the lines are then written
        /// with FICHE_ID set to the header's ID. CommonFiche keeps the callers' line numbers.
        /// FromOrderUpdate defers the totals recomputation until the last line is written.
        /// </summary>
        public void CreateFICHE(FICHE Fiche, bool CommonFiche, bool FromOrderUpdate, out eOperationResult<FICHE> Result)
        {
            // The checks run in order, and each failure returns before anything is written, so a
            // document without lines never reaches the database.
            if (Fiche == null)
            {
                Result = new eOperationResult<FICHE>(eOperationResultType.Failed, "", "Fiş bulunamadı");
                return;
            }

            if (Fiche.FicheHeader == null)
            {
                Result = new eOperationResult<FICHE>(eOperationResultType.Failed, "", "Fiş başlık bilgileri bulunamadı");
                return;
            }

            if (Fiche.FicheLines == null || Fiche.FicheLines.Count == 0)
            {
                Result = new eOperationResult<FICHE>(eOperationResultType.Failed, "", "Fiş satır bilgileri bulunamadı");
                return;
            }

            eTempFiche TempFiche = Fiche.FicheHeader;
            // Whatever status the incoming header had, it is stored as open (Aktif), which is the
            // status isExistActiveFiche searches for.
            TempFiche.STATUS = (int)eFicheStatus.Aktif;
            if (FromOrderUpdate)
            {
                // This reads sData.ActiveUser without a null check and outside any try block, so a
                // missing user throws to the caller.
                TempFiche.ROOT_USERCODE = sData.ActiveUser.SysUser.Code;
            }
            eOperationResult<eTempFiche> FicheResult;

            // A failed header insert stops the method before any line is written, so no lines can
            // be stored without a header.
            InsertFiche(TempFiche, out FicheResult);

            if (!FicheResult.IsSucceeded)
            {
                Result = new eOperationResult<FICHE>(eOperationResultType.Failed, "", FicheResult.Message);
                return;
            }

            Fiche.FicheHeader = TempFiche;

            if (Fiche.FicheLines != null && Fiche.FicheLines.Count > 0)
            {
                eOperationResult<eTempItemLine> ItemLineResult = null;
                for (int i = 0; i < Fiche.FicheLines.Count; i++)
                {
                    eTempItemLine fLine = Fiche.FicheLines[i];
                    // Lines are tied to the header's ID as it reads after InsertFiche, so a line
                    // list reused from another document is reassigned here.
                    fLine.FICHE_ID = Fiche.FicheHeader.ID;

                    // During an order update, every line except the last is inserted with totals
                    // skipped and its line number kept. The last line goes through the normal
                    // path, so totals are recomputed once. If CommonFiche is false, that last
                    // line's LINE_NUMBER is also replaced by the next free number.
                    if (FromOrderUpdate)
                    {
                        if (i == Fiche.FicheLines.Count - 1)
                        {
                            AddOrUpdateItemLine(fLine, false, false, CommonFiche, false, out ItemLineResult);
                        }
                        else
                        {
                            AddOrUpdateItemLine(fLine, false, false, CommonFiche, FromOrderUpdate, out ItemLineResult);
                        }
                    }
                    else
                    {
                        // Outside order updates, each line gets the next free line number unless
                        // CommonFiche is set, and each insert triggers a totals recomputation.
                        AddOrUpdateItemLine(fLine, false, false, CommonFiche, FromOrderUpdate, out ItemLineResult);
                    }
                }
            }

            // The per-line results are not inspected. Success is reported once the header is
            // stored, even if some line inserts failed.
            Result = new eOperationResult<FICHE>(eOperationResultType.Succeeded, "", "Fiş başarıyla oluşturuldu");
            Result.ReturnData = Fiche.FicheHeader;
        }

        /// <summary>
        /// Replaces a stored order with a new copy. A header matching the document number, source
        /// and customer code passes its GUID to the incoming header and is then deleted with its
        /// lines, before CreateFICHE stores the new version as an order update.
        /// </summary>
        public void CreateOrderFicheForUpdate(FICHE Fiche, out eOperationResult<FICHE> Result)
        {
            eTempFiche ExistFiche = null;

            try
            {
                // sqlite-net's Get throws when no row matches, so a document not stored yet
                // normally reaches the catch below and gets a new GUID there.
                ExistFiche = _sqLiteConnection.Get<eTempFiche>(s => s.DOCUMENT_NUMBER == Fiche.FicheHeader.DOCUMENT_NUMBER
                   && s.SOURCE == Fiche.FicheHeader.SOURCE && s.CUSTOMERCODE == Fiche.FicheHeader.CUSTOMERCODE);

                if (ExistFiche != null)
                {
                    Fiche.FicheHeader.GUID = ExistFiche.GUID;
                    eOperationResult<eTempFiche> FicheResult;
                    DeleteFiche(ExistFiche, out FicheResult);
                }
                else
                {
                    Fiche.FicheHeader.GUID = sData.GUID();
                }
            }
            catch (Exception)
            {
                Fiche.FicheHeader.GUID = sData.GUID();
            }

            // The flag is set before CreateFICHE, so the stored header carries it.
            Fiche.FicheHeader.isORDERUPDATE = true;
            CreateFICHE(Fiche, false, true, out Result);
        }

        /// <summary>
        /// Removes a stored header and its lines by document number and source alone, whatever the
        /// customer code. A missing document or any error is silently ignored, and nothing is
        /// reported to the caller.
        /// </summary>
        public void DeleteOrderFicheFromLocalDB(string DocumentNumber, int Source)
        {
            eTempFiche ExistFiche = null;
            try
            {
                ExistFiche = _sqLiteConnection.Get<eTempFiche>(s => s.DOCUMENT_NUMBER == DocumentNumber
                   && s.SOURCE == Source);

                if (ExistFiche != null)
                {                   
                    eOperationResult<eTempFiche> FicheResult;
                    DeleteFiche(ExistFiche, out FicheResult);                
                }
            }
            catch (Exception)
            {
              
            }
        }

     

        /// <summary>
        /// Inserts one header row. Failures are reported through Result with the exception text and
        /// are never rethrown.
        /// </summary>
        public void InsertFiche(eTempFiche s, out eOperationResult<eTempFiche> Result)
        {
            try
            {
                lock (locker)
                {

                    _sqLiteConnection.Insert(s);
                }

                Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla eklendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Writes every column of the header row matched by its primary key, so all in-memory
        /// changes on s are saved together.
        /// </summary>
        public void UpdateFiche(eTempFiche s, out eOperationResult<eTempFiche> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Update(s);
                }

                Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "Güncelleme başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Deletes a header by ID and then all lines whose FICHE_ID matches it. The ID is copied
        /// first so the line delete uses the same key.
        /// </summary>
        public void DeleteFiche(eTempFiche s, out eOperationResult<eTempFiche> Result)
        {
            int fID = s.ID;
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Delete<eTempFiche>(fID);
                }
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla silindi.");
                eOperationResult<eTempItemLine> LiteItemLineResult;
                // The lines are removed only after the header is gone. If the line delete fails,
                // Result switches to Failed, but the header stays deleted.
                DeleteAllLine(fID, out LiteItemLineResult);

                if (!LiteItemLineResult.IsSucceeded)
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "Stok kalemleri Silme", LiteItemLineResult.Message);
                }
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Refuses to save a document without lines. Otherwise it marks the header STATUS 2 and,
        /// for an invoice, writes the customer's new balance.
        /// </summary>
        public void SaveFiche(eTempFiche s, out eOperationResult<eTempFiche> Result)
        {
            try
            {
                // The line check uses s.ID. A header whose ID was never set by an insert finds no
                // lines and is refused.
                List<eTempItemLine> LineList = GetLineList(s.ID);
                if (LineList != null && LineList.Count > 0)
                {
                    lock (locker)
                    {
                        //Burada fiş statusu 1 yapılıp özet tablosuna geçilirse normal bir fiş boyutunda veritabanı büyüyor.
                        //Kontrol ederken  direkt 2 status li olarak listeyler.
                        s.STATUS = (int)eFicheStatus.TransferEdilemedi;

                        // Update writes the whole object, so any other unsaved changes made to s
                        // by the caller are stored together with the new status.
                        _sqLiteConnection.Update(s);
                    }

                    using (CustomerLocalDB CLocal = new CustomerLocalDB())
                    {
                        // A customer missing from the local customer table leaves the balance
                        // untouched, and the save still reports success.
                        double balance = 0;
                        eCustomerCardDefination activeCustomer = CLocal.GetCustomerCard(s.CUSTOMERCODE);

                        if (activeCustomer != null)
                        {
                            // Only invoices (source 1) move the balance, as the print page reads it:
                            // a "C" direction adds GENERAL_TOTAL and any other direction subtracts
                            // it. For example, a balance of 500 with a total of 120 becomes 620 or
                            // 380. The direction is read from sData.ActiveFiche, not from the
                            // header passed in.
                            if (s.SOURCE == 1)
                            {
                                if (sData.ActiveFiche.InputOutput == "C")
                                {
                                    balance = activeCustomer.BALANCE + s.GENERAL_TOTAL;
                                }
                                else
                                {
                                    balance = activeCustomer.BALANCE - s.GENERAL_TOTAL;
                                }
                                CLocal.UpdateCustomerCardBalance(s.CUSTOMERCODE, balance);
                            }
                        }
                    }

                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla eklendi..");
                }
                else
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "Ürün listesi boş. Fiş kaydı yapılamaz.");
                }
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Lists headers that match source, an inclusive DATE range, status and TRCODE, and
        /// optionally the salesman. The values are added in the same order as the ? placeholders,
        /// so a new filter must append its value and its SQL clause together.
        /// </summary>
        public List<eTempFiche> GetFicheList(eTempFicheParameters Parameters)
        {
            List<object> Params = new List<object>();
            Params.Add(Parameters.FicheSource);
            Params.Add(Parameters.BeginDate);
            Params.Add(Parameters.EndDate);
            Params.Add(Parameters.Status);
            Params.Add(Parameters.TRCODE);

            string sqlQuery = "SELECT * FROM eTempFiche  WHERE SOURCE=?  AND DATE >=? AND DATE <=? AND STATUS=? AND TRCODE=? ";

            // With OnlyOwnFiches set, SalesmanCode is appended last to match the trailing
            // placeholder.
            if (Parameters.OnlyOwnFiches)
            {
                Params.Add(Parameters.SalesmanCode);
                sqlQuery += " AND SALESMAN_CODE=? ";
            }

            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Query<eTempFiche>(sqlQuery, Params.ToArray());
                }
            }
            catch (Exception)
            {
                // A query error returns null, while no match returns an empty list, so callers can
                // tell the two apart.
                return null;
            }
        }

        /// <summary>
        /// Looks for an open (Aktif) header with the given source and TRCODE and shows a short
        /// message when one is found. The query has no ORDER BY, so with several open headers
        /// SQLite decides which one is returned. Errors return null, the same as no match.
        /// </summary>
        public eTempFiche isExistActiveFiche(eTempFicheParameters Parameters)
        {         
            try
            {
                lock (locker)
                {
                    eTempFiche tempFiche = _sqLiteConnection.Table<eTempFiche>().Where(f => f.SOURCE == Parameters.FicheSource &&
          f.TRCODE == Parameters.TRCODE &&
          f.STATUS == (int)eFicheStatus.Aktif
        ).FirstOrDefault();

                   


                    if (tempFiche!=null)
                    {
                        sData.ShortMessage("Tamamlanmamış fiş bulundu.");
                        System.Threading.Tasks.Task.Delay(50);
                    }

                    return tempFiche;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Both ID and source must match. Since Get throws when nothing matches, a missing row
        /// comes back as null through the catch.
        /// </summary>
        public eTempFiche GetFicheLocalDB(int Source, int ID)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Get<eTempFiche>(s => s.ID == ID && s.SOURCE == Source);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns every header for the customer code, whatever its source or status. An error
        /// returns null.
        /// </summary>
        public List<eTempFiche> GetAllFicheForCustCodeUpdate(eTempFicheParameters Parameters)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eTempFiche>().Where(s => s.CUSTOMERCODE == Parameters.CustomerCode).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Collects the documents of one source that SaveFiche moved to transfer-pending status,
        /// each paired with its lines. It returns null rather than an empty list when there are
        /// none or the query fails.
        /// </summary>
        public List<FICHE> FicheListWilBeSaved(int Source)
        {
            List<FICHE> fiches = null;
            List<eTempFiche> tempFicheList = null;
            try
            {
                lock (locker)
                {
                    tempFicheList = _sqLiteConnection.Table<eTempFiche>().Where(s => s.SOURCE == Source && s.STATUS == (int)eFicheStatus.TransferEdilemedi).ToList();
                }
            }
            catch (Exception)
            {
                tempFicheList = null;
            }

            if (tempFicheList != null && tempFicheList.Count > 0)
            {
                fiches = new List<FICHE>();
                for (int i = 0; i < tempFicheList.Count; i++)
                {
                    FICHE fiche = new FICHE();
                    fiche.FicheHeader = tempFicheList[i];

                    List<eTempItemLine> LineList = GetLineList(fiche.FicheHeader.ID);

                    // sData.ActiveUser is read outside any try block, so a missing user throws to
                    // the caller.
                    if (sData.ActiveUser.GeneralSettings.OrderByShelfCode)
                    {
                        // OrderBy keeps the stored order among equal shelf codes, and lines with a
                        // null SHELFCODE come first.
                        fiche.FicheLines = LineList == null ? null : LineList.OrderBy(z => z.SHELFCODE).ToList();
                    }
                    else
                    {
                        fiche.FicheLines = LineList;
                    }

                    fiches.Add(fiche);
                }
            }

            return fiches;
        }

        /// <summary>
        /// Always returns a FICHE object. When the header is not found, FicheHeader is null and
        /// FicheLines stays unset, so callers must test FicheHeader rather than the return value.
        /// </summary>
        public FICHE GetFICHE(int Source, int ID)
        {
            FICHE fiche = new FICHE();
            fiche.FicheHeader = GetFicheLocalDB(Source, ID);

            if (fiche.FicheHeader != null)
            {
                List<eTempItemLine> LineList = GetLineList(ID);
                if (sData.ActiveUser.GeneralSettings.OrderByShelfCode)
                {
                    fiche.FicheLines = LineList == null ? null : LineList.OrderBy(z => z.SHELFCODE).ToList();
                }
                else
                {
                    fiche.FicheLines = LineList;
                }
            }


            return fiche;
        }
        #endregion

        #region LINE

        /// <summary>
        /// Routes a line either to UpdateLine or to numbering plus InsertLine. FromSalesmanCode
        /// applies only to updates, and FromCommonFiche only to inserts.
        /// </summary>
        public void AddOrUpdateItemLine(eTempItemLine e, bool isUpdate, bool FromSalesmanCode, bool FromCommonFiche, bool FromOrderUpdate, out eOperationResult<eTempItemLine> Result)
        {

            eTempItemLine fLine = e;
            if (isUpdate)
            {
                UpdateLine(fLine, FromSalesmanCode, out Result);
            }
            else
            {
                // Line numbers are assigned here only for plain inserts. Common documents and
                // order updates keep the LINE_NUMBER the caller set.
                if (!FromCommonFiche && !FromOrderUpdate)
                {
                    fLine.LINE_NUMBER = MaxOrderNumber(fLine.SOURCE_, fLine.FICHE_ID);
                }
                InsertLine(fLine, FromOrderUpdate, out Result);
            }

        }

        /// <summary>
        /// Inserts one line and, outside order updates, recomputes the active document's totals.
        /// The totals result is discarded, so Result only reflects the insert. An exception from
        /// the recomputation lands in this catch and is reported as an insert failure, although the
        /// row is already stored.
        /// </summary>
        private void InsertLine(eTempItemLine s, bool FromOrderUpdate, out eOperationResult<eTempItemLine> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Insert(s);
                }

                if (!FromOrderUpdate)
                {
                    eOperationResult<eTempFiche> FicheTotalResult;

                    UpdateFicheTotals(out FicheTotalResult);
                }

                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "Kayıt başarıyla eklendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Writes a line by primary key. FromSalesmanCode set to true skips the totals
        /// recomputation, which CalculateGeneralDiscountAndFicheTotal relies on to recompute only
        /// once after its loop.
        /// </summary>
        public void UpdateLine(eTempItemLine s, bool FromSalesmanCode, out eOperationResult<eTempItemLine> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Update(s);
                }

                if (!FromSalesmanCode)
                {
                    eOperationResult<eTempFiche> FicheTotalResult;

                    UpdateFicheTotals(out FicheTotalResult);

                    Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
                }
                else
                {
                    Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
                }
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "Güncelleme başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Deletes one line by ID and recomputes the totals of the document sData.ActiveFiche
        /// points at. A null line is reported as Failed without touching the database.
        /// </summary>
        public void DeleteLine(eTempItemLine TempLine, out eOperationResult<eTempItemLine> Result)
        {
            try
            {
                if (TempLine != null)
                {
                    lock (locker)
                    {
                        _sqLiteConnection.Delete<eTempItemLine>(TempLine.ID);
                    }

                    eOperationResult<eTempFiche> FicheTotalResult;

                    UpdateFicheTotals(out FicheTotalResult);

                    Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "Kayıt başarıyla silindi.");
                }
                else
                {
                    Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "Silinecek kayıt bilgisine ulaşılamadı.");
                }
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Removes a document's lines one row at a time, taking the lock for each delete. An empty
        /// list, or the null that GetLineList returns on error, counts as nothing to delete and
        /// still reports success.
        /// </summary>
        private void DeleteAllLine(int FicheID, out eOperationResult<eTempItemLine> Result)
        {
            try
            {
                List<eTempItemLine> tempLineList = GetLineList(FicheID);
                if (tempLineList != null && tempLineList.Count > 0)
                {
                    for (int i = 0; i < tempLineList.Count; i++)
                    {
                        lock (locker)
                        {
                            _sqLiteConnection.Delete<eTempItemLine>(tempLineList[i].ID);
                        }
                    }
                }
                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Returns the lines whose FICHE_ID matches, in no specified order. Errors return null.
        /// </summary>
        public List<eTempItemLine> GetLineList(int FicheID)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eTempItemLine>().Where(s => s.FICHE_ID == FicheID).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns one line with the given stock code on the document. Duplicate stock codes are
        /// possible, since totalAmountInList sums over them. No match or an error returns null.
        /// </summary>
        public eTempItemLine GetLine(int FicheID, string ItemCode)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Get<eTempItemLine>(s => s.FICHE_ID == FicheID && s.STOCK_CODE == ItemCode);
                }

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the quantity of an item already on the active document in the main unit, as the
        /// balances are: AMOUNT summed over matching lines. For example, 2 plus 1 gives 3.
        /// It returns 0 when there are no matching lines or on error.
        /// </summary>
        public double totalAmountInList(string ItemCode)
        {
            try
            {
                List<eTempItemLine> Lines = null;
                lock (locker)
                {
                    Lines = _sqLiteConnection.Table<eTempItemLine>().Where(s => s.FICHE_ID == sData.ActiveFiche.FicheID &&
                                             s.STOCK_CODE == ItemCode).ToList();
                }
                if (Lines != null && Lines.Count > 0)
                {
                    return Lines.Sum(s => s.AMOUNT);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the next line number for a document: the highest LINE_NUMBER among its lines of
        /// the same source, plus one. For example, numbers 1, 2 and 5 give 6, and no lines give 1.
        /// Nothing here catches exceptions, so a query error propagates to the caller.
        /// </summary>
        private int MaxOrderNumber(int Source, int RefNo)
        {
            List<eTempItemLine> LineList = null;
            lock (locker)
            {
                LineList = _sqLiteConnection.Table<eTempItemLine>().Where(f => f.FICHE_ID == RefNo && f.SOURCE_ == Source).ToList();
            }
            if (LineList != null && LineList.Count > 0)
            {
                return LineList.Max(f => f.LINE_NUMBER) + 1;
            }
            return 1;
        }

        /// <summary>
        /// Rebuilds the header totals of the document sData.ActiveFiche points at from its stored
        /// lines and saves the header. The result is Failed when there is no active document or its
        /// header cannot be read. This method has no catch of its own, so an exception while
        /// summing propagates.
        /// </summary>
        public void UpdateFicheTotals(out eOperationResult<eTempFiche> Result)
        {
            eActiveFiche ActiveFiche = sData.ActiveFiche;

            if (ActiveFiche == null)
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "Aktif fiş bulunamadı.");
                return;
            }

            eGeneralSettings genSetting = sData.ActiveUser.GeneralSettings;
            eTempFiche fiche = GetFicheLocalDB(ActiveFiche.Source, ActiveFiche.FicheID);

            if (fiche != null)
            {
                List<eTempItemLine> LineList = GetLineList(ActiveFiche.FicheID);
                if (LineList != null && LineList.Count > 0)
                {

                    // The line fields are summed as already computed and rounded by
                    // CalculateGeneralDiscountAndFicheTotal. The header's SUBTOTAL and
                    // GENERAL_TOTAL are therefore net of general discounts.
                    double TotalDiscount = LineList.Sum(s => s.ITEM_DISC_TOTAL);
                    double SubTotal = LineList.Sum(s => s.VATMATRAH);
                    double VatTotal = LineList.Sum(s => s.VATAMNT);
                    double GeneralTotal = LineList.Sum(s => s.GENERAL_TOTAL);
                    double generalDiscount = LineList.Sum(s => s.GEN_DISC_TOTAL);

                    // Adding the lines' general discounts back to their net bases restores the
                    // amount before general discounts. That amount is the base for the header's
                    // discount totals.
                    double tempRawTotal = SubTotal + generalDiscount;
                    double CurrencyTotal = LineList.Sum(s => s.CURRENCY_NETTOTAL);

                    // For VAT-included documents whose discount is taken on the gross price, the
                    // base also includes VAT. This matches how the line discounts were computed in
                    // that case.
                    if (fiche.VAT_STATUS == "E" && !genSetting.VatBeforeDiscount)
                    {
                        tempRawTotal = SubTotal + generalDiscount + VatTotal;
                    }

                    fiche.CURRENCY_TOTAL = CurrencyTotal;
                    fiche.LINE_DISCOUNTS = TotalDiscount;
                    fiche.SUBTOTAL = SubTotal;
                    fiche.VAT_TOTAL = VatTotal;
                    fiche.GENERAL_TOTAL = GeneralTotal;


                    // The rates cascade, each applying to what the earlier ones left. For example,
                    // a base of 1000 with rates 10 and 5 gives 100, then 5% of 900, which is 45. A
                    // rate of 0 leaves its stored total unchanged rather than zeroing it.
                    if (fiche.GENDISC1RATE > 0)
                    {
                        fiche.GENDISC1TOTAL = tempRawTotal * fiche.GENDISC1RATE / 100;
                        tempRawTotal = tempRawTotal - fiche.GENDISC1TOTAL;
                    }

                    if (fiche.GENDISC2RATE > 0)
                    {
                        fiche.GENDISC2TOTAL = tempRawTotal * fiche.GENDISC2RATE / 100;
                        tempRawTotal = tempRawTotal - fiche.GENDISC2TOTAL;
                    }

                    if (fiche.GENDISC3RATE > 0)
                    {
                        fiche.GENDISC3TOTAL = tempRawTotal * fiche.GENDISC3RATE / 100;
                        tempRawTotal = tempRawTotal - fiche.GENDISC3TOTAL;
                    }

                    genSetting = sData.ActiveUser.GeneralSettings;
                    // Decimal rounding to TotalDecimal places rounds midpoints to even, so with
                    // two places 2.345 becomes 2.34.
                    fiche.GENDISC1TOTAL = (double)Math.Round((decimal)fiche.GENDISC1TOTAL, genSetting.TotalDecimal);
                    fiche.GENDISC2TOTAL = (double)Math.Round((decimal)fiche.GENDISC2TOTAL, genSetting.TotalDecimal);
                    fiche.GENDISC3TOTAL = (double)Math.Round((decimal)fiche.GENDISC3TOTAL, genSetting.TotalDecimal);

                    // Example: line discounts of 50, general totals of 100 and 45, and SUBTOTAL
                    // 855 give TOTAL_DISCOUNTS 195 and BRUT_TOTAL 1050, the gross amount before
                    // any discount.
                    fiche.TOTAL_DISCOUNTS = TotalDiscount + fiche.GENDISC1TOTAL + fiche.GENDISC2TOTAL + fiche.GENDISC3TOTAL;
                    fiche.BRUT_TOTAL = SubTotal + fiche.TOTAL_DISCOUNTS;
                    UpdateFiche(fiche, out Result);
                }
                else
                {
                    // A document with no lines gets every total zeroed and saved. Its discount
                    // rates are kept.
                    fiche.CURRENCY_TOTAL = 0;
                    fiche.BRUT_TOTAL = 0;
                    fiche.LINE_DISCOUNTS = 0;
                    fiche.SUBTOTAL = 0;
                    fiche.TOTAL_DISCOUNTS = 0;
                    fiche.VAT_TOTAL = 0;
                    fiche.GENERAL_TOTAL = 0;
                    fiche.GENDISC1TOTAL = 0;
                    fiche.GENDISC2TOTAL = 0;
                    fiche.GENDISC3TOTAL = 0;
                    UpdateFiche(fiche, out Result);
                }
            }
            else
            {
                Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, "", "Fiş bulunamadı.");
            }
        }

        /// <summary>
        /// Recomputes every line of the given header for the header's three general discount rates,
        /// then recomputes the header totals. The totals step reads sData.ActiveFiche, not Fiche,
        /// so both must refer to the same document. Without lines, only the totals step runs.
        /// </summary>
        public void CalculateGeneralDiscountAndFicheTotal(eTempFiche Fiche, out eOperationResult<eTempFiche> Result)
        {
            List<eTempItemLine> LineList = GetLineList(Fiche.ID);
            if (LineList != null && LineList.Count > 0)
            {
                eGeneralSettings genSetting = sData.ActiveUser.GeneralSettings;
                for (int i = 0; i < LineList.Count; i++)
                {
                    eTempItemLine line = LineList[i];

                    double PRICE = line.PRICE;

                    // The currency price takes the line's six discount rates in cascade. For
                    // example, 100 with 10 and 10 gives 90, then 81.
                    double CurrencyNetPrice = line.CURRENCY_PRICE;
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC1_RATE / 100);
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC2_RATE / 100);
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC3_RATE / 100);
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC4_RATE / 100);
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC5_RATE / 100);
                    CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * line.DISC6_RATE / 100);

                    // When prices include VAT and discounts apply before VAT, VAT is stripped
                    // first. For example, 118 at 18% becomes 100.
                    if (Fiche.VAT_STATUS == "E" && genSetting.VatBeforeDiscount)
                    {
                        PRICE = PRICE / (1 + line.VATRATE / 100d);
                    }
                    // The line's own discount is subtracted per unit. For example, a total of 20
                    // over an AMOUNT of 2 takes 10 off the unit price. An AMOUNT of 0 makes PRICE
                    // NaN or infinite, and the decimal cast for VATMATRAH below then throws an
                    // OverflowException that leaves this method.
                    PRICE = PRICE - line.ITEM_DISC_TOTAL / line.AMOUNT;

                    // Disc collects the per-unit amount of each general discount, measured on the
                    // price left after the earlier ones.
                    double Disc = 0;
                    if (Fiche.GENDISC1RATE > 0)
                    {
                        Disc += PRICE * Fiche.GENDISC1RATE / 100;

                        PRICE = PRICE - (PRICE * Fiche.GENDISC1RATE / 100);
                        CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * Fiche.GENDISC1RATE / 100);
                    }
                    if (Fiche.GENDISC2RATE > 0)
                    {
                        Disc += PRICE * Fiche.GENDISC2RATE / 100;
                        PRICE = PRICE - (PRICE * Fiche.GENDISC2RATE / 100);
                        CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * Fiche.GENDISC2RATE / 100);
                    }
                    if (Fiche.GENDISC3RATE > 0)
                    {
                        Disc += PRICE * Fiche.GENDISC3RATE / 100;
                        PRICE = PRICE - (PRICE * Fiche.GENDISC3RATE / 100);
                        CurrencyNetPrice = CurrencyNetPrice - (CurrencyNetPrice * Fiche.GENDISC3RATE / 100);
                    }

                    // When VAT is included and discounted gross, VAT is stripped only after the
                    // discounts. Without included VAT, the currency net price is made
                    // VAT-inclusive instead.
                    if (Fiche.VAT_STATUS == "E")
                    {
                        if (!genSetting.VatBeforeDiscount)
                        {
                            PRICE = PRICE / (1 + line.VATRATE / 100d);
                        }
                    }
                    else
                    {
                        CurrencyNetPrice = CurrencyNetPrice * (1 + line.VATRATE / 100d);
                    }

                    line.NET_PRICE = PRICE;

                    // Example: a net unit price of 81, 2 units and 18% VAT give GEN_DISC_TOTAL 18
                    // (from a Disc of 9), VATMATRAH 162, VATAMNT 29.16 and GENERAL_TOTAL 191.16.
                    line.GEN_DISC_TOTAL = (double)Math.Round((decimal)(Disc * line.AMOUNT), genSetting.TotalDecimal);
                    line.DISC_TOTAL = (double)Math.Round((decimal)(line.ITEM_DISC_TOTAL + line.GEN_DISC_TOTAL), genSetting.TotalDecimal);
                    line.VATMATRAH = (double)Math.Round((decimal)(line.NET_PRICE * line.AMOUNT), genSetting.TotalDecimal);
                    line.VATAMNT = (double)Math.Round((decimal)(line.VATMATRAH * line.VATRATE / 100), genSetting.TotalDecimal);
                    line.GENERAL_TOTAL = line.VATMATRAH + line.VATAMNT;

                    line.CURRENCY_NETTOTAL = (double)Math.Round((decimal)(CurrencyNetPrice * line.AMOUNT), genSetting.TotalDecimal);

                    eOperationResult<eTempItemLine> defResult;
                    // Passing true skips the per-line totals recomputation. The result of each
                    // line update is discarded.
                    UpdateLine(line, true, out defResult);
                }

                // A single recomputation after the loop rebuilds the header from the updated
                // lines. Its message is replaced by a short completion text on success, and kept
                // on failure.
                UpdateFicheTotals(out Result);

                if (Result.IsSucceeded)
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "İşlem tamamlandı.");
                }
                else
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, Result.Message);
                }
            }
            else
            {
                UpdateFicheTotals(out Result);

                if (Result.IsSucceeded)
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Succeeded, "İşlem tamamlandı.");
                }
                else
                {
                    Result = new eOperationResult<eTempFiche>(eOperationResultType.Failed, Result.Message);
                }
            }
        }

        /// <summary>
        /// Reads the general discount rates of the header's condition code for the user's
        /// department from General.db3. When both condition rows exist, it applies the rates,
        /// stores the header and recomputes all lines. Query errors are swallowed, and when either
        /// row is missing nothing changes.
        /// </summary>
        public void SetConditionGeneralDiscount(eTempFiche Fiche)
        {
            SQLiteConnection connection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "General.db3");

            string sqlQuery = "SELECT * FROM eKosulMaster WHERE KOSUL_KOD= ? AND ISLETME_KODU=?";
            eKosulMaster Conditions = null;
            try
            {
                lock (locker)
                {
                    // A null Department throws inside this try, is swallowed, and leaves
                    // Conditions null, so the method ends without changes.
                    Conditions = connection.Query<eKosulMaster>(sqlQuery, Fiche.CONDITION_CODE, sData.ActiveUser.UserDetail.Department.NR).FirstOrDefault();
                }
            }
            catch (Exception)
            {

            }

            if (Conditions != null)
            {
                sqlQuery = "SELECT * FROM eKosulGenel WHERE KOSUL_KOD= ?";
                eKosulGenel ConditionGeneral = null;
                try
                {
                    lock (locker)
                    {
                        ConditionGeneral = connection.Query<eKosulGenel>(sqlQuery, Conditions.KOSUL_KOD).FirstOrDefault();
                    }
                }
                catch (Exception)
                {
                }
                if (ConditionGeneral != null)
                {
                    Fiche.GENDISC1RATE = ConditionGeneral.ISKORANI;
                    Fiche.GENDISC2RATE = ConditionGeneral.ISKORANI2;
                    Fiche.GENDISC3RATE = ConditionGeneral.ISKORANI3;
                    // The old discount totals are zeroed, because UpdateFicheTotals leaves a total
                    // unchanged when its rate is 0.
                    Fiche.GENDISC1TOTAL = 0;
                    Fiche.GENDISC2TOTAL = 0;
                    Fiche.GENDISC3TOTAL = 0;
                    eOperationResult<eTempFiche> Result;
                    // The header is stored before the lines are recomputed, because
                    // CalculateGeneralDiscountAndFicheTotal reloads the header by ID through
                    // UpdateFicheTotals.
                    UpdateFiche(Fiche, out Result);
                    CalculateGeneralDiscountAndFicheTotal(Fiche, out Result);
                }
            }
        }


        #endregion
    }
}
