// Stand-in for the back-office server's reports: every report is computed from the seed data
// and the documents posted while the server runs.
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.DailySummary;
using GalnoLor.EntityMain.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.ItemLine;
using Newtonsoft.Json.Linq;
using static GalnoLor.Server.UserRoutes;

namespace GalnoLor.Server
{
    public class ReportRoutes
    {
        readonly Store store;
        public ReportRoutes(Store store) { this.store = store; }
        public readonly Dictionary<string, Func<eReportParameter, object>> Reports = new Dictionary<string, Func<eReportParameter, object>>(StringComparer.OrdinalIgnoreCase);

        public void Add(Dictionary<string, Func<JToken, object>> r)
        {
            Reports["CariExtre"] = p => Extre(p, false);
            Reports["StokluCariExtre"] = p => Extre(p, true);
            Reports["CariBakiyeListe"] = CustomerBalance;
            Reports["HareketGormeyenCariler"] = p => R(Period(p), store.Data.Customers.Where(c => !store.Movements(c.CODE).Any(m => m.Kind != "D" && Store.In(m.Date, p.Date1, p.Date2)))
                .Select(c => new { CariKodu = c.CODE, CariUnvan = c.DEFINITION_, Bakiye = store.Balance(c.CODE), Telefon1 = c.TELNRS1, Telefon2 = c.TELNRS2, Email = c.EMAILADDR, Yetkili = store.Data.Contacts.GetValueOrDefault(c.CODE, ""), Sehir = c.CITY }));
            Reports["EncokSatisYapilanCari"] = p => TopCustomers(p, true);
            Reports["EncokAlimYapilanCari"] = p => TopCustomers(p, false);
            Reports["CariStokTercih"] = p => R(Period(p), Lines(p, p.GCFlaq != "G").Where(x => x.h.CUSTOMERCODE == p.CustomerCode).GroupBy(x => x.l.STOCK_CODE)
                .Select(g => new { StokKodu = g.Key, StokCinsi = g.First().l.STOCK_NAME, Miktar = g.Sum(x => x.l.AMOUNT), Bakiye = store.StockBalances(g.Key).Sum(b => b.BALANCE), Fiyat = g.Last().l.PRICE, Tutar = g.Sum(x => x.l.TOTAL) })
                .OrderByDescending(x => x.Miktar));
            Reports["CariHareketListe"] = p => R(Period(p), store.Movements().Where(m => m.Kind != "D" && Store.In(m.Date, p.Date1, p.Date2) && Store.Like(m.Customer, p.CustomerCode))
                .Select(m => new { Tarih = m.Date, CariKodu = m.Customer, CariUnvan = store.Customer(m.Customer)?.DEFINITION_, IslemTipi = m.Kind, FisTipi = m.Type, EvrakNo = m.DocNo, Aciklama = m.Explain, Borc = m.Debit, Alacak = m.Credit, RefNo = m.RefNo }));
            Reports["MusteriCekSenetListe"] = p => R(Period(p), CheckBond(p, p.GeneralCode == "1" ? 1 : p.GeneralCode == "2" ? 2 : 0).Where(c => string.IsNullOrWhiteSpace(p.CustomerCode) || c.CariKodu == p.CustomerCode));
            Reports["CheckBondDetail"] = p => R(Period(p), CheckBond(p, p.GeneralCode == "1" ? 1 : 2));
            // A fiche's analysis (FicheRefNo, or FicheDocumentNumber with its source in GeneralCode) covers that one document; without one, the customer's sales invoices.
            Reports["FisMaliyet"] = p => R(Period(p), (p.FicheRefNo == 0 && string.IsNullOrWhiteSpace(p.FicheDocumentNumber) ? Lines(p, true).Where(x => Store.Like(x.h.CUSTOMERCODE, p.CustomerCode))
                : store.Data.Fiches.Where(f => f.FicheHeader.DORLEVEL_REC_REFNO == p.FicheRefNo || (f.FicheHeader.DOCUMENT_NUMBER == p.FicheDocumentNumber && f.FicheHeader.SOURCE.ToString() == p.GeneralCode)).Take(1)
                    .SelectMany(f => (f.FicheLines ?? new()).Select(l => (h: f.FicheHeader, l)))).Select(x =>
            {
                double cost = store.Stock(x.l.STOCK_CODE)?.PURCHASEPRICE1 ?? 0, net = x.l.TOTAL - x.l.DISC_TOTAL, costTotal = cost * x.l.AMOUNT;
                return new { Tarih = Store.Day(x.h.DATE), CariKodu = x.h.CUSTOMERCODE, CariUnvan = x.h.CUSTOMERNAME, FisNo = x.h.DOCUMENT_NUMBER, StokKodu = x.l.STOCK_CODE, StokAdi = x.l.STOCK_NAME, Miktar = x.l.AMOUNT, Fiyat = x.l.PRICE, Tutar = x.l.TOTAL,
                    NetFiyat = x.l.AMOUNT == 0 ? 0 : net / x.l.AMOUNT, NetTutar = net, ToplamIndirim = x.l.DISC_TOTAL, MaliyetFiyat = cost, MaliyetTutar = costTotal, KarZarar = net - costTotal, KarZararOran = costTotal == 0 ? 0 : Math.Round((net - costTotal) / costTotal * 100, 2) };
            }));
            Reports["StokBakiye"] = p => R(new { StokKodu = p.StockCode, StokCinsi = p.StockName }, Stocks(p).Select(s => new { StokKodu = s.CODE, StokCinsi = s.NAME, Bakiye = Bal(s.CODE, p.WarehouseNR) }));
            Reports["HareketGormeyenStoklar"] = p => R(new { StokKodu = p.StockCode, StokCinsi = p.StockName }, Stocks(p).Where(s => !store.StockMoves().Any(m => m.Stock == s.CODE && m.Date != DateTime.MinValue && Store.In(m.Date, p.Date1, p.Date2)))
                .Select(s => new { StokKodu = s.CODE, StokCinsi = s.NAME, Bakiye = Bal(s.CODE, p.WarehouseNR) }));
            Reports["DepodakiUrunler"] = p => R(new { DepoKod = p.WarehouseNR.ToString(), DepoAd = store.WarehouseName(p.WarehouseNR) },
                store.StockBalances().Where(b => b.WAREHOUESE_NR == p.WarehouseNR && b.BALANCE != 0).Select(b => new { StokKodu = b.STOCKCODE, StokCinsi = store.Stock(b.STOCKCODE)?.NAME, Bakiye = b.BALANCE }));
            Reports["UrunHangiDepolarda"] = p => R(new { StokKodu = p.StockCode, StokCinsi = store.Stock(p.StockCode)?.NAME },
                store.StockBalances(string.IsNullOrWhiteSpace(p.StockCode) ? null : p.StockCode).Select(b => new { StokKodu = b.STOCKCODE, StokCinsi = store.Stock(b.STOCKCODE)?.NAME, DepoKodu = b.WAREHOUESE_NR.ToString(), DepoAdi = b.WAREHOUSE_NAME, Bakiye = b.BALANCE }));
            Reports["EncokSatilanStok"] = p => TopStocks(p, true);
            Reports["EncokAlinanStok"] = p => TopStocks(p, false);
            Reports["StokEnvanter"] = p => R(new { StokKodu = p.StockCode, StokCinsi = p.StockName }, Stocks(p).Select(s =>
            {
                double bal = Bal(s.CODE, p.WarehouseNR), price = Cost(s, p.CostPrice, p.Date2);
                return new { StokKodu = s.CODE, StokCinsi = s.NAME, Bakiye = bal, Fiyat = price, Tutar = bal * price };
            }));
            Reports["BekleyenSiparisler"] = p => R(Period(p), store.SalesOrders.Where(f => Store.In(Store.Day(f.FicheHeader.DATE), p.Date1, p.Date2) && Store.Like(f.FicheHeader.CUSTOMERCODE, p.CustomerCode))
                .SelectMany(f => (f.FicheLines ?? new()).Where(l => l.AMOUNT > l.SHIPPED_AMOUNT).Select(l => new { Tarih = Store.Day(f.FicheHeader.DATE), EvrakNo = f.FicheHeader.DOCUMENT_NUMBER, CariKodu = f.FicheHeader.CUSTOMERCODE, CariUnvan = f.FicheHeader.CUSTOMERNAME,
                    StokKodu = l.STOCK_CODE, StokCinsi = l.STOCK_NAME, Miktar = l.AMOUNT, SevkEdilen = l.SHIPPED_AMOUNT, Bekleyen = l.AMOUNT - l.SHIPPED_AMOUNT, Fiyat = l.PRICE, Tutar = l.TOTAL })));
            Reports["CashLineDetail"] = p => Ok(store.Data.Collections.Where(c => (c.SOURCE == 38 || c.SOURCE == 40) && Store.Like(c.CARD_CODE, p.GeneralCode) && Store.In(Store.Day(c.DATE), p.Date1, p.Date2))
                .Select(c => new { CASHCODE = c.CARD_CODE, CASHNAME = c.CARD_NAME, DATE_ = c.DATE, PROCESSTYPE = Store.CollectionType(c), FICHENO = c.DOCUMENT_NUMBER, GEN_EXPLAIN = c.CUSTOMER_NAME, INPUT = c.SOURCE == 38 ? c.TOTAL : 0, OUTPUT = c.SOURCE == 40 ? c.TOTAL : 0, LINE_EXP = c.EXPLAIN1 }).ToList());
            // Credit card collections come into the bank (the app keeps the bank in CARD_CODE); the firm's bank transfers go out.
            Reports["BankLineDetail"] = p => Ok(store.Data.Collections.Concat(store.Data.Payments).Where(c => c.SOURCE == 39 && Store.Like(c.CARD_CODE, p.GeneralCode) && Store.In(Store.Day(c.DATE), p.Date1, p.Date2))
                .Select(c => { bool output = store.Data.Payments.Contains(c); return new { BANKCODE = c.CARD_CODE, BANKNAME = c.CARD_NAME, DATE_ = c.DATE, PROCESSTYPE = output ? "Banka Ödemesi" : Store.CollectionType(c), FICHENO = c.DOCUMENT_NUMBER,
                    INPUT = output ? 0 : c.TOTAL, OUTPUT = output ? c.TOTAL : 0, LINE_EXP = c.EXPLAIN1 }; }).ToList());
            Reports["CashCardList"] = p => Ok(store.Data.CashCards.Select(c => { c.BALANCE = CashBalance(c.CODE); return c; }).ToList());
            Reports["BankCardList"] = p => Ok(store.Data.BankCards);
            Reports["CheckSummary"] = p => CheckBondSummary(p, 1);
            Reports["BondSummary"] = p => CheckBondSummary(p, 2);
            Reports["ManagerMainReport"] = p =>
            {
                var coll = store.Data.Collections.Where(c => Store.In(Store.Day(c.DATE), p.Date1, p.Date2)).ToList();
                var paid = store.Data.Payments.Where(c => Store.In(Store.Day(c.DATE), p.Date1, p.Date2)).ToList();
                var heads = store.Invoices.Select(f => f.FicheHeader).Where(h => Store.In(Store.Day(h.DATE), p.Date1, p.Date2)).ToList();
                var orders = store.Data.Fiches.Select(f => f.FicheHeader).Where(h => h.SOURCE == 3 && Store.In(Store.Day(h.DATE), p.Date1, p.Date2)).ToList();
                double cashIn = coll.Where(c => c.SOURCE == 38).Sum(c => c.TOTAL), cashOut = coll.Where(c => c.SOURCE == 40).Sum(c => c.TOTAL), bankIn = coll.Where(c => c.SOURCE == 39).Sum(c => c.TOTAL), bankOut = paid.Where(c => c.SOURCE == 39).Sum(c => c.TOTAL);
                return Ok(new { CashInputTotal = cashIn, CashOutputTotal = cashOut, CashBalance = cashIn - cashOut, BankInputTotal = bankIn, BankOutputTotal = bankOut, BankBalance = bankIn - bankOut,
                    CheckInputTotal = CheckBond(p, 1).Sum(c => (double)c.Tutar), BondInputTotal = CheckBond(p, 2).Sum(c => (double)c.Tutar),
                    CheckOutputTotal = paid.Where(c => c.SOURCE == 5 && c.TRCODE == 1).Sum(c => c.TOTAL), BondOutputTotal = paid.Where(c => c.SOURCE == 5 && c.TRCODE == 2).Sum(c => c.TOTAL),
                    InvoiceOutputTotal = heads.Where(Store.IsSales).Sum(h => h.GENERAL_TOTAL), InvoiceInputTotal = heads.Where(h => !Store.IsSales(h)).Sum(h => h.GENERAL_TOTAL),
                    OrderOutputTotal = orders.Where(Store.IsSales).Sum(h => h.GENERAL_TOTAL), OrderInputTotal = orders.Where(h => !Store.IsSales(h)).Sum(h => h.GENERAL_TOTAL) });
            };
            foreach (var name in Reports.Keys.ToList()) r["Report/" + name] = b => Report(name, b);
            // The salesman's documents and collections of the day, by kind.
            r["Report/GetDailySummary"] = b =>
            {
                var p = b["Parameters"]?.ToObject<eDailySummarySP>() ?? new eDailySummarySP();
                var day = string.IsNullOrWhiteSpace(p.Date) ? DateTime.Today : Store.Day(p.Date);
                var fiches = store.Data.Fiches.Select(f => f.FicheHeader).Where(h => Store.Day(h.DATE) == day && Store.Like(h.SALESMAN_CODE, p.SalesmanCode))
                    .Select(h => (Kind: (Store.IsSales(h) ? "Satış " : "Alış ") + (h.SOURCE == 1 ? "Faturası" : h.SOURCE == 2 ? "İrsaliyesi" : h.SOURCE == 3 ? "Siparişi" : "Teklifi"), Total: h.GENERAL_TOTAL));
                var collections = store.Data.Collections.Where(c => Store.Day(c.DATE) == day && Store.Like(c.SALESMAN_CODE, p.SalesmanCode)).Select(c => (Kind: Store.CollectionType(c), Total: c.TOTAL));
                return Ok(fiches.Concat(collections).GroupBy(x => x.Kind).Select(g => new eDailySummary { Explanation = g.Key, Count = g.Count(), Total = g.Sum(x => x.Total) }).ToList());
            };
        }

        object Report(string name, JToken b)
        {
            var p = (b["Parameters"] ?? b).ToObject<eReportParameter>();
            var result = Reports[name](p);
            return result is GalnoLor.EntityMain.Common.eOperationResult ? result : Ok(result);
        }

        static object R(object header, IEnumerable<object> rows) => new[] { new { FisBaslik = header, Hareketler = rows.ToList() } };
        static object Period(eReportParameter p) => new { BaslangicTarihi = p.Date1, BitisTarihi = p.Date2, CariKodu = p.CustomerCode, CariUnvan = p.CustomerName };

        IEnumerable<(eTempFiche h, eTempItemLine l)> Lines(eReportParameter p, bool sales) =>
            store.Invoices.Where(f => Store.IsSales(f.FicheHeader) == sales && Store.In(Store.Day(f.FicheHeader.DATE), p.Date1, p.Date2) && Store.Like(f.FicheHeader.SALESMAN_CODE, p.SalesmanCode))
                .SelectMany(f => (f.FicheLines ?? new()).Select(l => (f.FicheHeader, l)));

        IEnumerable<GalnoLor.EntityMain.Stock.eStockCard> Stocks(eReportParameter p) => store.Data.Stocks.Where(s =>
            (string.IsNullOrWhiteSpace(p.StockCode) || string.Compare(s.CODE, p.StockCode, StringComparison.Ordinal) >= 0)
            && (string.IsNullOrWhiteSpace(p.StockCode2) ? string.IsNullOrWhiteSpace(p.StockCode) || s.CODE == p.StockCode : string.Compare(s.CODE, p.StockCode2, StringComparison.Ordinal) <= 0)
            && Store.Like(s.SPECODE1, p.SSpecode1) && Store.Like(s.SPECODE2, p.SSpecode2) && Store.Like(s.SPECODE3, p.SSpecode3));

        /// <summary>The stock's balance in one warehouse, or in all of them for -1 ("Tüm Depolar").</summary>
        double Bal(string stock, int warehouse) => store.StockBalances(stock).Where(b => warehouse == -1 || b.WAREHOUESE_NR == warehouse).Sum(b => b.BALANCE);

        /// <summary>
        /// The inventory's unit cost in TL by the method picked: YOA the average net price of the year's
        /// purchase invoice lines, SA-NET / SA-BRUT the last purchase's net / gross price, TA the card's
        /// purchase price (in its currency, at the day's rate); with no purchase, 0.
        /// </summary>
        double Cost(GalnoLor.EntityMain.Stock.eStockCard s, string method, DateTime day)
        {
            if (method == "TA")
                return s.PURCHASE_CURRENCYTYPE == 0 ? s.PURCHASEPRICE1
                    : s.PURCHASEPRICE1 * (store.Data.CurrencyRates.LastOrDefault(r => r.CURNUMBER == s.PURCHASE_CURRENCYTYPE && Store.Day(r.CURDATE) == DateTime.Today)?.CURVALUE ?? 0);
            var lines = store.Invoices.Where(f => !Store.IsSales(f.FicheHeader)).SelectMany(f => (f.FicheLines ?? new()).Where(l => l.STOCK_CODE == s.CODE && l.AMOUNT != 0)
                .Select(l => (Date: Store.Day(f.FicheHeader.DATE), Ref: f.FicheHeader.DORLEVEL_REC_REFNO, l))).OrderBy(x => x.Date).ThenBy(x => x.Ref).ToList();
            if (method == "YOA")
            {
                var year = lines.Where(x => x.Date.Year == (day == default ? DateTime.Today : day).Year).ToList();
                return year.Count == 0 ? 0 : year.Sum(x => x.l.TOTAL - x.l.DISC_TOTAL) / year.Sum(x => x.l.AMOUNT);
            }
            if (lines.Count == 0) return 0;
            var last = lines.Last().l;
            return (method == "SA-NET" ? last.TOTAL - last.DISC_TOTAL : last.TOTAL) / last.AMOUNT;
        }

        double CashBalance(string code) => store.Data.Collections.Where(c => c.CARD_CODE == code).Sum(c => c.SOURCE == 38 ? c.TOTAL : c.SOURCE == 40 ? -c.TOTAL : 0);

        /// <summary>The statement: a carried-over row for what came before Date1, then each movement with its running balance.</summary>
        object Extre(eReportParameter p, bool withLines)
        {
            var c = store.Customer(p.CustomerCode);
            if (c == null) return Fail(p.CustomerCode + " kodlu cari kart bulunamadı.");
            var all = store.Movements(c.CODE);
            double balance = all.Where(m => p.Date1 != default && m.Date < p.Date1.Date).Sum(m => m.Debit - m.Credit);
            var rows = new List<object>();
            if (balance != 0) rows.Add(new { Tarih = p.Date1, IslemTipi = "D", FisTipi = "Devir", Aciklama = "Önceki dönem bakiyesi", Borc = Math.Max(balance, 0), Alacak = Math.Max(-balance, 0), Bakiye = Math.Abs(balance), BakiyeTipi = Side(balance) });
            foreach (var m in all.Where(m => Store.In(m.Date, p.Date1, p.Date2) && !(p.Date1 != default && m.Date < p.Date1.Date)))
            {
                balance += m.Debit - m.Credit;
                rows.Add(new { Tarih = m.Date, IslemTipi = m.Kind, FisTipi = m.Type, EvrakNo = m.DocNo, DokumanNo = m.DocNo, Aciklama = m.Explain, Borc = m.Debit, Alacak = m.Credit, DovizAdi = "TL", Bakiye = Math.Abs(balance), BakiyeTipi = Side(balance), RefNo = m.RefNo });
            }
            var header = new { BaslangicTarihi = p.Date1, BitisTarihi = p.Date2, CariKodu = c.CODE, CariUnvan = c.DEFINITION_ };
            if (!withLines) return R(header, rows);
            var detail = store.Invoices.Where(f => f.FicheHeader.CUSTOMERCODE == c.CODE && Store.In(Store.Day(f.FicheHeader.DATE), p.Date1, p.Date2))
                .SelectMany(f => (f.FicheLines ?? new()).Select(l => new { RefNo = f.FicheHeader.DORLEVEL_REC_REFNO, StokKodu = l.STOCK_CODE, StokCinsi = l.STOCK_NAME, Birim = l.UNIT1_NAME, Miktar = l.AMOUNT, Fiyat = l.PRICE, Tutar = l.TOTAL,
                    IskOran1 = l.DISC1_RATE, IskOran2 = l.DISC2_RATE, IskOran3 = l.DISC3_RATE, IndirimToplam = l.DISC_TOTAL, NetFiyat = l.NET_PRICE, NetTutar = l.TOTAL - l.DISC_TOTAL, KdvTutar = l.VATAMNT, ToplamTutar = l.GENERAL_TOTAL, HareketTipi = l.IO_CODE })).ToList();
            return new[] { new { FisBaslik = header, Hareketler = rows, FaturaHareketleri = detail } };
        }
        static string Side(double balance) => balance > 0 ? "(B)" : balance < 0 ? "(A)" : "";

        object CustomerBalance(eReportParameter p)
        {
            var rows = store.Data.Customers.Where(c => (string.IsNullOrWhiteSpace(p.CustomerCode) || string.Compare(c.CODE, p.CustomerCode, StringComparison.Ordinal) >= 0)
                    && (string.IsNullOrWhiteSpace(p.CustomerCode2) || string.Compare(c.CODE, p.CustomerCode2, StringComparison.Ordinal) <= 0) && Store.Like(c.SALESMAN_CODE, p.SalesmanCode))
                .Select(c =>
                {
                    var m = store.Movements(c.CODE).Where(x => p.ReferenceDate == default || x.Date <= p.ReferenceDate.Date).ToList();
                    double debit = m.Sum(x => x.Debit), credit = m.Sum(x => x.Credit);
                    return new { CariKodu = c.CODE, CariUnvan = c.DEFINITION_, Borc = debit, Alacak = credit, Bakiye = Math.Abs(debit - credit), BakiyeTipi = Side(debit - credit), Net = debit - credit };
                })
                .Where(x => !(p.DebitBalance || p.CreditBalance || p.NoBalance) || (p.DebitBalance && x.Net > 0) || (p.CreditBalance && x.Net < 0) || (p.NoBalance && x.Net == 0))
                .Select(x => new { x.CariKodu, x.CariUnvan, x.Borc, x.Alacak, x.Bakiye, x.BakiyeTipi });
            return R(new { Tarih = p.ReferenceDate == default ? DateTime.Today : p.ReferenceDate }, rows);
        }

        object TopCustomers(eReportParameter p, bool sales) => R(new { BaslangicTarihi = p.Date1, BitisTarihi = p.Date2 },
            store.Invoices.Select(f => f.FicheHeader).Where(h => Store.IsSales(h) == sales && Store.In(Store.Day(h.DATE), p.Date1, p.Date2)).GroupBy(h => h.CUSTOMERCODE)
                .Select(g => new { CariKodu = g.Key, CariUnvan = g.First().CUSTOMERNAME, Tutar = g.Sum(h => h.GENERAL_TOTAL), HareketAdet = g.Count() }).OrderByDescending(x => x.Tutar));

        object TopStocks(eReportParameter p, bool sales) => R(new { BaslangicTarihi = p.Date1, BitisTarihi = p.Date2 },
            Lines(p, sales).GroupBy(x => x.l.STOCK_CODE).Select(g => new { StokKodu = g.Key, StokCinsi = g.First().l.STOCK_NAME, MiktarToplam = g.Sum(x => x.l.AMOUNT), NetTutar = g.Sum(x => x.l.TOTAL - x.l.DISC_TOTAL), HareketAdet = g.Count() })
                .OrderByDescending(x => x.MiktarToplam));

        /// <summary>Check (TRCODE 1) and bond (TRCODE 2) collections; kind 0 takes both.</summary>
        IEnumerable<dynamic> CheckBond(eReportParameter p, int kind) => store.Data.Collections.Where(c => c.SOURCE == 5 && (kind == 0 || c.TRCODE == kind) && Store.In(Store.Day(c.DATE), p.Date1, p.Date2))
            .Select(c => new { Tarih = Store.Day(c.DATE), VadeTarihi = Store.Day(c.EXPIRY_DATE), CariKodu = c.CUSTOMER_CODE, CariUnvan = c.CUSTOMER_NAME, Tur = Store.CollectionType(c), EvrakNo = c.DOCUMENT_NUMBER,
                CekNo = c.CHECK_BOND_NUMBER, BankaAd = c.BANK_CODE, BankaSube = c.BANK_BRANCH_CODE, HesapNo = c.BANK_ACOUNT_NUMBER, Borclu = c.ORIGINAL_PAYER, Tutar = c.TOTAL });

        object CheckBondSummary(eReportParameter p, int kind) => Ok(CheckBond(p, kind).GroupBy(c => ((DateTime)c.VadeTarihi).ToString("yyyy-MM"))
            .Select(g => new { Donem = g.Key, Adet = g.Count(), Tutar = g.Sum(c => (double)c.Tutar) }).ToList());
    }
}
