// Stand-in for the back-office server's customer and stock card services.
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.lorlarixProcess.Fiche;
using Newtonsoft.Json.Linq;
using static GalnoLor.Server.UserRoutes;

namespace GalnoLor.Server
{
    public class CardRoutes
    {
        readonly Store store;
        public CardRoutes(Store store) { this.store = store; }

        public void Add(Dictionary<string, Func<JToken, object>> r)
        {
            r["Customer/CustomerList"] = b => CustomerList(b["Parameters"].ToObject<eCustomerCardSP>());
            r["Customer/CustomerCardDetail"] = b =>
            {
                var c = store.Customer((string)b["Parameters"]?["CustomerCode"]);
                return c == null ? Fail("Cari kart bulunamadı.") : Ok(CustomerCard(c));
            };
            r["Customer/UpdateCustomerGPSCoordinates"] = b =>
            {
                var g = b.ToObject<eGPS>();
                var c = store.Customer(g.CustomerCode);
                if (c == null) return Fail("Cari kart bulunamadı.");
                c.LATITUTE = g.Latitude; c.LONGITUDE = g.Longtitude;
                return Ok(null, "Cari konumu güncellendi.");
            };
            r["Customer/SaveCustomerCard"] = b =>
            {
                var card = b["Customer"]?["CardDefination"]?.ToObject<eCustomerCardDefination>();
                if (card == null || string.IsNullOrWhiteSpace(card.DEFINITION_)) return Fail("Cari ünvanı boş bırakılamaz.");
                // A card made offline comes with the phone's temporary "M-" key and gets a server code too.
                if (string.IsNullOrWhiteSpace(card.CODE) || card.CODE.StartsWith("M-") || store.Customer(card.CODE) != null)
                    card.CODE = "120.M." + (store.Data.Customers.Count + 1).ToString("0000");
                card.ID = store.NextRef();
                card.BALANCE = 0;
                store.Data.Customers.Add(card);
                return Ok(card.CODE, card.CODE + " kodu ile cari kart kaydedildi.");
            };

            r["Stock/StockCardList"] = b => StockList(b["Parameters"].ToObject<eStockCardSP>());
            r["Stock/GetStockCard"] = b =>
            {
                var sp = b["Parameters"].ToObject<eStockCardSP>();
                var s = !string.IsNullOrWhiteSpace(sp.BarcodeCode) ? ByBarcode(sp.BarcodeCode) : store.Stock(sp.Code);
                return s == null ? Fail("Stok kartı bulunamadı.") : Ok(StockCard(s, sp));
            };
            r["Stock/SaveBarcode"] = b =>
            {
                var bc = b["BarCode"].ToObject<eStockBarcode>();
                if (store.Stock(bc.ITEMCODE) == null) return Fail("Stok kartı bulunamadı.");
                if (ByBarcode(bc.BARCODE) != null) return Fail(bc.BARCODE + " barkodu başka bir stok kartında kayıtlı.");
                store.Data.Barcodes.Add(bc);
                return Ok(bc.BARCODE, "Barkod kaydedildi.");
            };
        }

        object CustomerList(eCustomerCardSP sp)
        {
            IEnumerable<eCustomerCardDefination> list = store.Data.Customers.Where(c =>
                (Store.Like(c.CODE, sp.CustomerCode) || Store.Like(c.DEFINITION_, sp.CustomerCode))
                && (sp.IsCenterBranch || c.BRANCH_NR == sp.BranchNR || c.BRANCH_NR == 0)
                && Store.Like(c.SPECODE, sp.Specode1) && Store.Like(c.SPECODE2, sp.Specode2) && Store.Like(c.SPECODE3, sp.Specode3)
                && Store.Like(c.SPECODE4, sp.Specode4) && Store.Like(c.SPECODE5, sp.Specode5) && Store.Like(c.SALESMAN_CODE, sp.SalesmanCode));
            if (sp.RootEnable)
            {
                // Route tracking: only the customers on the user's route for the day, in route order.
                var stops = store.Data.Routes.Where(t => t.UserCode == sp.RootUserCode && Store.Day(t.RootDate) == sp.RootDate.Date).ToList();
                list = list.Where(c => stops.Any(t => t.CustomerCode == c.CODE)).Select(c =>
                {
                    var stop = stops.First(t => t.CustomerCode == c.CODE);
                    var copy = store.CustomerNow(c); copy.ROOT_ORDERNUMBER = stop.OrderNumber; copy.ROOT_USERCODE = stop.UserCode; return copy;
                }).OrderBy(c => c.ROOT_ORDERNUMBER);
            }
            else list = list.Select(store.CustomerNow);
            var result = list.ToList();
            return result.Count > 0 ? Ok(result) : Fail("Cari kart bulunamadı.");
        }

        /// <summary>The card with its last purchases, monthly sales and risk figures, computed from the posted fiches.</summary>
        public eCustomerCard CustomerCard(eCustomerCardDefination c)
        {
            var sales = store.Invoices.Where(f => f.FicheHeader.CUSTOMERCODE == c.CODE && Store.IsSales(f.FicheHeader)).ToList();
            double balance = store.Balance(c.CODE), orders = store.OpenOrderTotal(c.CODE);
            store.Data.RiskLimits.TryGetValue(c.CODE, out double limit);
            return new eCustomerCard
            {
                CardDefination = store.CustomerNow(c),
                Top5Products = sales.SelectMany(f => (f.FicheLines ?? new()).Select(l => LastPrice(f.FicheHeader, l))).OrderByDescending(p => Store.Day(p.DATE_)).Take(5).ToList(),
                SalesPerMonth = sales.GroupBy(f => Store.Day(f.FicheHeader.DATE).ToString("yyyy-MM")).OrderBy(g => g.Key)
                    .Select(g => new eCustomerLastPrice { CUSTOMER_CODE = c.CODE, DATE_ = g.Key, AMOUNT = g.Count(), NET_PRICE = g.Sum(f => f.FicheHeader.GENERAL_TOTAL) }).ToList(),
                CustomerRisk = new List<eCustomerAnalyze>
                {
                    new eCustomerAnalyze { EXPLANATION = "BAKİYE", TOTAL = balance },
                    new eCustomerAnalyze { EXPLANATION = "AÇIK SİPARİŞ", TOTAL = orders },
                    new eCustomerAnalyze { EXPLANATION = "RİSK LİMİTİ", TOTAL = limit },
                    // What is left of the limit shows as a negative total risk.
                    new eCustomerAnalyze { EXPLANATION = "TOPLAM RİSKİ", TOTAL = balance + orders - limit },
                }
            };
        }

        public static eCustomerLastPrice LastPrice(eTempFiche h, GalnoLor.EntityMain.lorlarixProcess.ItemLine.eTempItemLine l) => new eCustomerLastPrice
        {
            ITEM_CODE = l.STOCK_CODE, CUSTOMER_CODE = h.CUSTOMERCODE, CUSTOMER_NAME = h.CUSTOMERNAME, DATE_ = h.DATE, BRUT_PRICE = l.PRICE, NET_PRICE = l.NET_PRICE,
            AMOUNT = l.AMOUNT, ORDERNR = l.LINE_NUMBER, UNITNAME = l.UNIT1_NAME, DISC1RATE = l.DISC1_RATE, DISC2RATE = l.DISC2_RATE, DISC3RATE = l.DISC3_RATE
        };

        eStockCard ByBarcode(string code)
        {
            var s = store.Data.Stocks.FirstOrDefault(x => x.BARCODE1 == code || x.BARCODE2 == code || x.BARCODE3 == code);
            return s ?? store.Stock(store.Data.Barcodes.FirstOrDefault(x => x.BARCODE == code)?.ITEMCODE);
        }

        object StockList(eStockCardSP sp)
        {
            var list = store.Data.Stocks.Where(s =>
                    (Store.Like(s.CODE, sp.Code) || Store.Like(s.NAME, sp.Code) || s.BARCODE1 == sp.Code || store.Data.Barcodes.Any(x => x.BARCODE == sp.Code && x.ITEMCODE == s.CODE))
                    && (string.IsNullOrWhiteSpace(sp.StockGroup) || Group(s, sp.StockGroupArea) == sp.StockGroup)
                    && Store.Like(s.SPECODE1, sp.Specode1) && Store.Like(s.SPECODE2, sp.Specode2) && Store.Like(s.SPECODE3, sp.Specode3)
                    && Store.Like(s.SPECODE4, sp.Specode4) && Store.Like(s.SPECODE5, sp.Specode5))
                .Select(s => store.StockForList(s, sp.ShowSalesPriceInCardList, sp.GetStockPicture, sp.IsCenterBranch ? -1 : sp.BranchNR)).ToList();
            return list.Count > 0 ? Ok(list) : Fail("Stok kartı bulunamadı.");
        }

        /// <summary>The group column named by StockGroupArea, as in the app's local stock list.</summary>
        static string Group(eStockCard s, string area)
        {
            switch ((area ?? "").ToUpperInvariant())
            {
                case "KOD_1": return s.SPECODE1;
                case "KOD_2": return s.SPECODE2;
                case "KOD_3": return s.SPECODE3;
                case "KOD_4": return s.SPECODE4;
                case "KOD_5": return s.SPECODE5;
                default: return s.STGRPCODE;
            }
        }

        eStockCard StockCard(eStockCard s, eStockCardSP sp)
        {
            var card = JObject.FromObject(s).ToObject<eStockCard>();
            var balances = store.StockBalances(s.CODE);
            card.WarehouseBalance = Store.WithGeneralRows(balances);
            card.BALANCE = balances.Sum(b => b.BALANCE); card.RESERVED = balances.Sum(b => b.RESERVED); card.AVAILABLE_BALANCE = balances.Sum(b => b.AVAILABLE_BALANCE);
            card.Units = new List<eStockUnit> { new eStockUnit { BRMNO = 1, BRMPAY = 1, BRMPAYDA = 1, NAME = s.UNIT1NAME } };
            if (!string.IsNullOrWhiteSpace(s.UNIT2NAME)) card.Units.Add(new eStockUnit { BRMNO = 2, BRMPAY = s.UNIT2_PAY, BRMPAYDA = s.UNIT2_PAYDA, NAME = s.UNIT2NAME });
            if (!string.IsNullOrWhiteSpace(s.UNIT3NAME)) card.Units.Add(new eStockUnit { BRMNO = 3, BRMPAY = s.UNIT3_PAY, BRMPAYDA = s.UNIT3_PAYDA, NAME = s.UNIT3NAME });
            // PriceType 1 purchase prices, 2 sales prices, 0 both (sales first).
            card.Price = new List<eStockPrice>();
            var sales = new[] { s.SALESPRICE1, s.SALESPRICE2, s.SALESPRICE3, s.SALESPRICE4 };
            var purchase = new[] { s.PURCHASEPRICE1, s.PURCHASEPRICE2, s.PURCHASEPRICE3, s.PURCHASEPRICE4 };
            if (sp.PriceType != 1) AddPrices(card, s, sales, 2, "Satış Fiyatı", s.SALES_CURRENCYTYPE);
            if (sp.PriceType != 2) AddPrices(card, s, purchase, 1, "Alış Fiyatı", s.PURCHASE_CURRENCYTYPE);
            var lines = store.Invoices.SelectMany(f => (f.FicheLines ?? new()).Where(l => l.STOCK_CODE == s.CODE).Select(l => (f.FicheHeader, l))).ToList();
            var saleLines = lines.Where(x => Store.IsSales(x.FicheHeader)).ToList();
            card.CustomerLastPrice = lines.Where(x => x.FicheHeader.CUSTOMERCODE == sp.CustomerCode).Select(x => CardRoutes.LastPrice(x.FicheHeader, x.l)).OrderByDescending(p => Store.Day(p.DATE_)).Take(5).ToList();
            card.Top10SalesPrice = saleLines.Select(x => LastPrice(x.FicheHeader, x.l)).OrderByDescending(p => Store.Day(p.DATE_)).Take(10).ToList();
            card.Top10PurchasePrice = lines.Where(x => !Store.IsSales(x.FicheHeader)).Select(x => LastPrice(x.FicheHeader, x.l)).OrderByDescending(p => Store.Day(p.DATE_)).Take(10).ToList();
            card.PrefferedTop5Customer = saleLines.GroupBy(x => x.FicheHeader.CUSTOMERCODE)
                .Select(g => new eCustomerLastPrice { ITEM_CODE = s.CODE, CUSTOMER_CODE = g.Key, CUSTOMER_NAME = g.First().FicheHeader.CUSTOMERNAME, AMOUNT = g.Sum(x => x.l.AMOUNT), NET_PRICE = g.Sum(x => x.l.TOTAL) })
                .OrderByDescending(p => p.AMOUNT).Take(5).ToList();
            card.MonthlySalesAmount = saleLines.GroupBy(x => Store.Day(x.FicheHeader.DATE).ToString("yyyy-MM")).OrderBy(g => g.Key)
                .Select(g => new eCustomerLastPrice { ITEM_CODE = s.CODE, DATE_ = g.Key, AMOUNT = g.Sum(x => x.l.AMOUNT), NET_PRICE = g.Sum(x => x.l.TOTAL) }).ToList();
            var customer = store.Customer(sp.CustomerCode);
            card.SpecialCampaignPrice = store.Data.SpecialPrices.Where(p => p.STOCKCODE == s.CODE && (string.IsNullOrEmpty(p.PRICE_GROUP) || p.PRICE_GROUP == customer?.PRICE_GROUP)).ToList();
            return card;
        }

        void AddPrices(eStockCard card, eStockCard s, double[] prices, int type, string name, int currency)
        {
            string curName = store.Data.CurrencyCodes.FirstOrDefault(c => c.CURNUMBER == currency)?.CURCODE ?? "TL";
            for (int i = 0; i < prices.Length; i++)
                if (prices[i] != 0)
                    card.Price.Add(new eStockPrice { TYPE = type, NAME = name + " " + (i + 1), STOCKCODE = s.CODE, STOCKNAME = s.NAME, PRICE = prices[i], PRICE_NO = i + 1, CURRENCY = currency, CURRENCY_NAME = curName, STGRPCODE = s.STGRPCODE });
        }
    }
}
