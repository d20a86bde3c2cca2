// Stand-in for the back-office server's document services: fiches, orders, collections, stock
// fiches, common fiches and visits, kept in memory while the server runs.
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.lorlarixProcess.Collection;
using GalnoLor.EntityMain.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.EntityMain.User;
using Newtonsoft.Json.Linq;
using static GalnoLor.Server.UserRoutes;

namespace GalnoLor.Server
{
    /// <summary>
    /// Registers route handlers in a dictionary keyed by route name; each handler takes the JSON
    /// body and answers with Ok or Fail, and the handlers read and change the lists in store.Data.
    /// P turns the body's "Parameters" into eTempFicheParameters, with an empty one when it is
    /// absent. List routes filter with FicheList, which FileRoutes also calls for its list reports.
    /// SaveFiche checks the customer and the lines, drops the earlier copy of an order or offer
    /// being edited, and stamps the header. It then adds each delivering line's amount to the order
    /// line it names, marks a linked common fiche with status 3 and stores the fiche. Reference
    /// numbers and document numbers made here come from store.NextRef.
    /// </summary>
    public class FicheRoutes
    {
        readonly Store store;
        public FicheRoutes(Store store) { this.store = store; }

        public void Add(Dictionary<string, Func<JToken, object>> r)
        {
            r["Fiche/PrepareTempFiche"] = b => Prepare(P(b), b["User"]?.ToObject<eUser>());
            r["Fiche/FicheList"] = b => List(FicheList(P(b)), "Fiş bulunamadı.");
            r["Fiche/NotDeliveredOrders"] = b =>
            {
                var p = P(b); p.FicheSource = 3;
                var open = store.Data.Fiches.Where(f => (f.FicheLines ?? new()).Any(l => l.SHIPPED_AMOUNT < l.AMOUNT)).Select(f => f.FicheHeader).ToList();
                return List(FicheList(p).Where(open.Contains).ToList(), "Bekleyen sipariş bulunamadı.");
            };
            r["Fiche/GetFiche"] = b => Found(Find(P(b)));
            r["Fiche/GetOrderDeliveryFiche"] = b => Found(Find(P(b)));
            r["Fiche/isFicheCancelled"] = b =>
            {
                var p = P(b);
                bool exists = store.Data.Fiches.Any(f => f.FicheHeader.DOCUMENT_NUMBER == p.DorlevelDocumentNumber && (p.TRCODE == 0 || f.FicheHeader.TRCODE == p.TRCODE));
                return exists ? Fail("Fiş sistemde kayıtlı.") : Ok(true, "Fiş sistemde bulunmuyor.");
            };
            r["Fiche/SaveFiche"] = b =>
            {
                var f = b["Fiche"].ToObject<FICHE>();
                if (f?.FicheHeader == null) return Fail("Fiş bilgisi boş.");
                if (store.Customer(f.FicheHeader.CUSTOMERCODE) == null) return Fail(f.FicheHeader.CUSTOMERCODE + " kodlu cari kart bulunamadı.");
                if (f.FicheLines == null || f.FicheLines.Count == 0) return Fail("Fişte satır bulunmuyor.");
                // An order or offer taken back for editing comes again under its document number and replaces the stored one.
                var h = f.FicheHeader;
                if (h.isORDERUPDATE) store.Data.Fiches.RemoveAll(x => x.FicheHeader.DOCUMENT_NUMBER == h.DOCUMENT_NUMBER && x.FicheHeader.SOURCE == h.SOURCE && x.FicheHeader.CUSTOMERCODE == h.CUSTOMERCODE);
                store.Stamp(h);
                // An order line keeps what is left to deliver; an invoice or waybill line that delivers one names the order
                // (SOURCE_FICHEREF: its DORLEVEL_REC_REFNO) and the line (SHIPPED_LOGICALREF: its LINE_NUMBER).
                foreach (var l in f.FicheLines)
                {
                    if (h.SOURCE == 3) l.REMAINED_AMOUNT = l.AMOUNT - l.SHIPPED_AMOUNT;
                    var o = l.SOURCE_FICHEREF == 0 ? null : store.Data.Fiches.FirstOrDefault(x => x.FicheHeader.SOURCE == 3 && x.FicheHeader.DORLEVEL_REC_REFNO == l.SOURCE_FICHEREF)?.FicheLines.FirstOrDefault(x => x.LINE_NUMBER == l.SHIPPED_LOGICALREF);
                    if (o != null) { o.SHIPPED_AMOUNT += l.AMOUNT; o.REMAINED_AMOUNT = o.AMOUNT - o.SHIPPED_AMOUNT; }
                }
                // A common fiche made into a document leaves the common area.
                var common = store.Data.CommonFiches.FirstOrDefault(x => h.COMMON_REFNO != 0 && x.ID == h.COMMON_REFNO);
                if (common != null) common.Status = common.Fiche.FicheHeader.STATUS = 3;
                store.Data.Fiches.Add(f);
                return Ok(f.FicheHeader, f.FicheHeader.DOCUMENT_NUMBER + " numaralı fiş kaydedildi.");
            };
            r["Fiche/ChangeFicheStatus"] = b =>
            {
                var numbers = ((string)b["DocNumber"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                // FTIRSIP is the fiche type asked: its TRCODE, or "H" for 90 and "D" for 91.
                string type = (string)b["FTIRSIP"];
                int trcode = type == "H" ? 90 : type == "D" ? 91 : int.TryParse(type, out var t) ? t : 0;
                var list = store.Data.Fiches.Where(f => numbers.Contains(f.FicheHeader.DOCUMENT_NUMBER) && f.FicheHeader.TRCODE == trcode).ToList();
                if (list.Count == 0) return Fail("Fiş bulunamadı.");
                foreach (var f in list) { f.FicheHeader.isORDER_CONFIRMED = true; f.FicheHeader.ORDER_STATUS = 1; f.FicheHeader.GEN_EXPL5 = (string)b["Info"]; }
                return Ok(true, "Fiş durumu güncellendi.");
            };
            r["Fiche/DeleteOrderOffer"] = b =>
            {
                int n = store.Data.Fiches.RemoveAll(f => f.FicheHeader.DOCUMENT_NUMBER == (string)b["DocNumber"] && f.FicheHeader.TRCODE == (int)b["TRCODE"] && f.FicheHeader.CUSTOMERCODE == (string)b["CUSTOMERCODE"]);
                return n > 0 ? Ok(true, "Fiş silindi.") : Fail("Fiş bulunamadı.");
            };
            r["Fiche/SaveCollection"] = b =>
            {
                var c = b["Collect"].ToObject<eCollection>();
                if (store.Customer(c.CUSTOMER_CODE) == null) return Fail(c.CUSTOMER_CODE + " kodlu cari kart bulunamadı.");
                if (c.TOTAL <= 0) return Fail("Tahsilat tutarı sıfır olamaz.");
                c.LOGOREC_REFNO = store.NextRef();
                if (string.IsNullOrWhiteSpace(c.DOCUMENT_NUMBER)) c.DOCUMENT_NUMBER = "TAH" + c.LOGOREC_REFNO.ToString("000000");
                c.STATUS = 2;
                store.Data.Collections.Add(c);
                return Ok(c, c.DOCUMENT_NUMBER + " numaralı tahsilat kaydedildi.");
            };
            r["Fiche/SaveStockFiche"] = SaveStockFiche;
            r["Fiche/SaveCountFicheToGalnoLor"] = SaveStockFiche;
            r["Fiche/StockFicheList"] = b =>
            {
                var p = P(b);
                var list = store.Data.StockFiches.Select(s => s.StockFiche).Where(h => (p.TRCODE == 0 || h.TRCODE == p.TRCODE)
                    && Store.In(Store.Day(h.DATE), Store.Day(p.BeginDate), Store.Day(p.EndDate)) && (!p.OnlyOwnFiches || h.SALESMAN_CODE == p.SalesmanCode)).ToList();
                return List(list, "Fiş bulunamadı.");
            };
            r["Fiche/GetStockFiche"] = b =>
            {
                var p = P(b);
                var s = store.Data.StockFiches.FirstOrDefault(x => x.StockFiche.DORLEVEL_REC_REFNO == (p.DorlevelRecRefNo != 0 ? p.DorlevelRecRefNo : p.RefNo) || x.StockFiche.DOCUMENT_NUMBER == p.DorlevelDocumentNumber);
                return s == null ? Fail("Fiş bulunamadı.") : Ok(s);
            };

            // Common ("ortak") fiches: a shared parking area keyed by ID.
            r["Fiche/SaveCommonFiche"] = b =>
            {
                var f = b["Fiche"].ToObject<FICHE>();
                var c = store.Data.CommonFiches.FirstOrDefault(x => x.ID == f.FicheHeader.COMMON_REFNO);
                if (c == null) store.Data.CommonFiches.Add(c = new CommonFiche { ID = store.NextRef() });
                f.FicheHeader.COMMON_REFNO = c.ID;
                c.Fiche = f; c.Status = 0;
                return Ok(true, "Ortak fiş kaydedildi.");
            };
            r["Fiche/CommonFicheList"] = b =>
            {
                var p = P(b);
                // Status 4 lists the common fiches still waiting to be made into a document; any other status, those of that status.
                var list = store.Data.CommonFiches.Where(c => p.Status == 4 ? c.Status != 3 : c.Status == p.Status).Select(c => c.Fiche.FicheHeader)
                    .Where(h => (p.FicheSource == 0 || h.SOURCE == p.FicheSource) && Store.Like(h.CUSTOMERCODE, p.CustomerCode)).ToList();
                return List(list, "Ortak fiş bulunamadı.");
            };
            r["Fiche/GetCommonFiche"] = b => Common(b, c => Ok(c.Fiche));
            r["Fiche/UpdateCommonStatus"] = b => Common(b, c => { c.Status = (int)b["Status"]; c.Fiche.FicheHeader.STATUS = c.Status; return Ok(true); });
            r["Fiche/DeleteCommonFiche"] = b => Common(b, c => { store.Data.CommonFiches.Remove(c); return Ok(true, "Ortak fiş silindi."); });

            r["RootVisit/SaveVisit"] = b =>
            {
                var v = (JObject)b;
                // A visit for a customer outside the records comes with an empty code.
                if (!string.IsNullOrEmpty((string)v["CustomerCode"]) && store.Customer((string)v["CustomerCode"]) == null) return Fail("Cari kart bulunamadı.");
                v["ID"] = store.NextRef(); v["Status"] = 2;
                store.Data.Visits.Add(v);
                return Ok(v, "Ziyaret kaydedildi.");
            };
            // Status 0 (or none) asks for visits of every status.
            r["RootVisit/VisitList"] = b =>
            {
                DateTime d1 = (DateTime?)b["Date1"] ?? default, d2 = (DateTime?)b["Date2"] ?? default;
                var list = store.Data.Visits.Where(v => Store.In(Store.Day((string)v["StartDate"]), d1, d2) && Store.Like((string)v["CustomerCode"], (string)b["CustomerCode"])
                    && (!((bool?)b["OnlyOwnFiches"] ?? false) || (string)v["SalesmanCode"] == (string)b["SalesmanCode"]) && (((int?)b["Status"] ?? 0) == 0 || (int)v["Status"] == (int)b["Status"])).ToList();
                return List(list, "Ziyaret bulunamadı.");
            };
        }

        static eTempFicheParameters P(JToken b) => b["Parameters"]?.ToObject<eTempFicheParameters>() ?? new eTempFicheParameters();
        static object List<T>(List<T> list, string empty) => list.Count > 0 ? Ok(list) : Fail(empty);
        static object Found(FICHE f) => f == null ? Fail("Fiş bulunamadı.") : Ok(f);
        object Common(JToken b, Func<CommonFiche, object> then)
        {
            var c = store.Data.CommonFiches.FirstOrDefault(x => x.ID == (int)b["ID"]);
            return c == null ? Fail("Ortak fiş bulunamadı.") : then(c);
        }

        FICHE Find(eTempFicheParameters p) => store.Data.Fiches.FirstOrDefault(f =>
            (p.DorlevelRecRefNo != 0 && f.FicheHeader.DORLEVEL_REC_REFNO == p.DorlevelRecRefNo) || (p.RefNo != 0 && f.FicheHeader.DORLEVEL_REC_REFNO == p.RefNo)
            || (!string.IsNullOrWhiteSpace(p.DorlevelDocumentNumber) && f.FicheHeader.DOCUMENT_NUMBER == p.DorlevelDocumentNumber));

        /// <summary>Stored fiche headers by source, type, customer, dates and salesman; Status 4 lists orders and offers awaiting approval.</summary>
        public List<eTempFiche> FicheList(eTempFicheParameters p)
        {
            DateTime from = Store.Day(p.BeginDate), to = Store.Day(p.EndDate);
            return store.Data.Fiches.Select(f => f.FicheHeader).Where(h =>
                (p.FicheSource == 0 || h.SOURCE == p.FicheSource) && (p.TRCODE == 0 || h.TRCODE == p.TRCODE)
                && (string.IsNullOrWhiteSpace(p.InputOutput) || Store.IsSales(h) == (p.InputOutput == "C"))
                && (string.IsNullOrWhiteSpace(p.CustomerCode) || (string.IsNullOrWhiteSpace(p.CustomerCode2) ? h.CUSTOMERCODE == p.CustomerCode
                    : string.CompareOrdinal(h.CUSTOMERCODE, p.CustomerCode) >= 0 && string.CompareOrdinal(h.CUSTOMERCODE, p.CustomerCode2) <= 0))
                && Store.In(Store.Day(h.DATE), from, to) && (!p.OnlyOwnFiches || h.SALESMAN_CODE == p.SalesmanCode)
                && (p.Status != 4 || !h.isORDER_CONFIRMED)).OrderBy(h => Store.Day(h.DATE)).ThenBy(h => h.DORLEVEL_REC_REFNO).ToList();
        }

        object Prepare(eTempFicheParameters p, eUser user)
        {
            var c = store.Customer(p.CustomerCode);
            if (c == null) return Fail(p.CustomerCode + " kodlu cari kart bulunamadı.");
            if (user?.UserDetail == null) return Fail("Kullanıcı bilgisi bulunamadı.");
            var d = user.UserDetail;
            int wh = p.WarehouseNR != 0 ? p.WarehouseNR : d.Warehouse?.NR ?? 0;
            // With conditions in use, the condition, payment term and price list are those the app sends (picked on the phone).
            bool cond = user.GeneralSettings?.UseCondition ?? false;
            var h = new eTempFiche
            {
                GUID = Guid.NewGuid().ToString(), SOURCE = p.FicheSource, TRCODE = p.TRCODE, STATUS = 0, DATE = DateTime.Today.ToString("yyyy-MM-dd"), TIME = DateTime.Now.ToString("HH:mm"),
                CUSTOMERCODE = c.CODE, CUSTOMERNAME = c.DEFINITION_, ADDRESS = c.ADDR1, CITY = c.CITY, TOWN = c.TOWN, COUNTRY = c.COUNTRY, EMAIL = c.EMAILADDR,
                TAXOFFICE = c.TAXOFFICE, TAXNUMBER = c.TAXNR, TCKNUMBER = c.TCKNO, PAYMENT_CODE = c.PAYMENTCODE, IS_EINVOCE_CUSTOMER = c.IS_EINVOICE, GENDISC1RATE = c.DISCRATE,
                BRANCH_NR = d.Branch?.NR ?? 0, DEPARTMENT_NR = d.Department?.NR ?? 0, WAREHOUSE_NR = wh, WAREHOUSE_NAME = store.WarehouseName(wh),
                SALESMAN_CODE = d.Salesman?.CODE, SALESMAN_NAME = d.Salesman?.DEFINITION_, USER_CASH_CODE = d.DefaultPaymentCash, PROJECT_CODE = d.ProjectCode,
                VAT_RATE = user.GeneralSettings?.GeneralVat ?? 0, VAT_STATUS = user.AuthorizationDetail?.InvoiceVatStatus,
                ROOT_ENABLE = p.RootEnabled, ROOT_ORDER_ENABLE = p.RootOrderEnabled, ROOT_ORDER_NUMBER = p.RootOrderNumber, ROOT_USERCODE = user.SysUser?.Code,
                EXP_DAY = cond ? p.ExpiryDay : c.EXPDAY, EXP_DATE = DateTime.Today.AddDays(cond ? p.ExpiryDay : c.EXPDAY).ToString("yyyy-MM-dd"), CONDITION_CODE = cond ? p.ConditionCode : c.CONDITION_CODE,
                DOCUMENT_TYPE = p.FicheSource == 1 ? user.AuthorizationDetail?.InvoiceDocumentType ?? 0 : p.FicheSource == 2 ? user.AuthorizationDetail?.WaybillDocumentType ?? 0 : 0,
                LISTPRICE_NO = cond ? p.ListPriceNo : p.InputOutput == "C" ? user.GeneralSettings?.sPriceNo ?? 1 : user.GeneralSettings?.pPriceNo ?? 1,
                CURRENCY_CODE = "TL", CURRENCY_CURR = 1, DOCUMENT_NUMBER = "", TRANSFER_ERROR = ""
            };
            return Ok(h);
        }

        object SaveStockFiche(JToken b)
        {
            var s = b["Fiche"].ToObject<STOCKFICHE>();
            if (s?.StockFiche == null || s.StockLine == null || s.StockLine.Count == 0) return Fail("Fişte satır bulunmuyor.");
            var h = s.StockFiche;
            if (h.TRCODE == 25 && h.MAIN_WAREHOUSE_NR == h.TARGET_WAREHOUSE_NR) return Fail("Çıkış ve giriş ambarı aynı olamaz.");
            h.DORLEVEL_REC_REFNO = store.NextRef();
            if (string.IsNullOrWhiteSpace(h.DOCUMENT_NUMBER)) h.DOCUMENT_NUMBER = (h.TRCODE == 25 ? "AMB" : "SAY") + h.DORLEVEL_REC_REFNO.ToString("000000");
            h.STATUS = 3;
            store.Data.StockFiches.Add(s);
            return Ok(h, h.DOCUMENT_NUMBER + " numaralı fiş kaydedildi.");
        }
    }
}
