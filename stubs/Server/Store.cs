// Stand-in for the back-office server's database: the seed data file plus what the app sends
// while the server runs (kept in memory), and the balances computed from both.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using GalnoLor.EntityMain.Bank.BankCard;
using GalnoLor.EntityMain.Cash.CashCard;
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Department;
using GalnoLor.EntityMain.Common.PayPlan;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.lorlarixProcess.Collection;
using GalnoLor.EntityMain.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;
using GalnoLor.EntityMain.Printer.Objects.Local;
using GalnoLor.EntityMain.Root_VisitEntity.Visit;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalnoLor.Server
{
    public class UserRecord
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public eUser User { get; set; }
    }

    /// <summary>A currency rate row as the app's Currency.db3 keeps it (keyed by ID).</summary>
    public class eCurrencyRate : GalnoLor.EntityMain.Currency.eCurrencyRate
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
    }

    /// <summary>A route stop as the app's Rota.db3 holds it.</summary>
    public class eRoot
    {
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get; set; }
        public int CompanyID { get; set; }
        public int OrderNumber { get; set; }
        public string RootDate { get; set; }
        public string UserCode { get; set; }
        public string UserName { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public bool isCompleted { get; set; }
    }

    public class CommonFiche
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public FICHE Fiche { get; set; }
    }

    /// <summary>The seed data file (seed.json); the lists that the app posts to are kept here too.</summary>
    public class Seed
    {
        public List<UserRecord> Users { get; set; } = new();
        public List<eCompanyInfo> Companies { get; set; } = new();
        public List<eBranch> Branches { get; set; } = new();
        public List<eDepartment> Departments { get; set; } = new();
        public List<eWareHouse> Warehouses { get; set; } = new();
        public List<eSalesman> Salesmen { get; set; } = new();
        public List<ePayPlan> PayPlans { get; set; } = new();
        public List<eProject> Projects { get; set; } = new();
        public List<GalnoLor.EntityMain.Common.eCondition> Conditions { get; set; } = new();
        public List<GalnoLor.EntityMain.Common.Condition.eKosulMaster> KosulMaster { get; set; } = new();
        public List<GalnoLor.EntityMain.Common.Condition.eKosulGenel> KosulGenel { get; set; } = new();
        public List<GalnoLor.EntityMain.Common.Condition.eKosulDetay> KosulDetay { get; set; } = new();
        public List<GalnoLor.EntityMain.Common.Contract.eContract> Contracts { get; set; } = new();
        public List<eStockGroup> StockGroups { get; set; } = new();
        public List<eVisitType> VisitTypes { get; set; } = new();
        public List<eVisitDepartment> VisitDepartments { get; set; } = new();
        public List<eVisitCustomerType> VisitCustomerTypes { get; set; } = new();
        public List<eSpecodes> Specodes { get; set; } = new();
        public List<eCustomerCardDefination> Customers { get; set; } = new();
        public Dictionary<string, double> RiskLimits { get; set; } = new();
        /// <summary>The person in charge at each customer, by customer code.</summary>
        public Dictionary<string, string> Contacts { get; set; } = new();
        public List<eStockCard> Stocks { get; set; } = new();
        public List<eStockBarcode> Barcodes { get; set; } = new();
        public List<eStockBalance> OpeningBalances { get; set; } = new();
        public List<eStockSpecialPrice> SpecialPrices { get; set; } = new();
        public List<eCurrencyCode> CurrencyCodes { get; set; } = new();
        public List<eCurrencyRate> CurrencyRates { get; set; } = new();
        public List<eCashCard> CashCards { get; set; } = new();
        public List<eBankCard> BankCards { get; set; } = new();
        public List<ePrinter> Printers { get; set; } = new();
        public List<eDesign> Designs { get; set; } = new();
        public List<eBluetoothDesign> BluetoothDesigns { get; set; } = new();
        public List<eRoot> Routes { get; set; } = new();
        public List<JObject> EInvoiceUsers { get; set; } = new();
        public List<FICHE> Fiches { get; set; } = new();
        public List<eCollection> Collections { get; set; } = new();
        /// <summary>
        /// The firm's own payments, made at the back office: bank transfers (SOURCE 39, the bank in
        /// CARD_CODE) and the firm's cheques (SOURCE 5, TRCODE 1) and bonds (TRCODE 2) given. One with
        /// no DATE is dated the day the server starts, as an eCollection is.
        /// </summary>
        public List<eCollection> Payments { get; set; } = new();
        public List<STOCKFICHE> StockFiches { get; set; } = new();
        public List<JObject> Visits { get; set; } = new();
        public List<eGpsTrack> GpsTracks { get; set; } = new();
        public List<CommonFiche> CommonFiches { get; set; } = new();
    }

    /// <summary>One line of a customer's account: a posted invoice or a collection.</summary>
    public class Movement
    {
        public DateTime Date; public string Customer; public string Kind; public string Type;
        public string DocNo; public string Explain; public double Debit; public double Credit; public int RefNo;
    }

    public class Store
    {
        public Seed Data;
        public readonly string DataDir;
        int _refNo = 1000;

        public Store(string seedFile, string dataDir)
        {
            Data = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile));
            DataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            foreach (var f in Data.Fiches) Stamp(f.FicheHeader);
            // A seed route stop or currency rate with no date stands for the day the server starts.
            foreach (var t in Data.Routes.Where(t => string.IsNullOrEmpty(t.RootDate))) t.RootDate = DateTime.Today.ToString("yyyy-MM-dd");
            foreach (var t in Data.CurrencyRates.Where(t => string.IsNullOrEmpty(t.CURDATE))) t.CURDATE = DateTime.Today.ToString("yyyy-MM-dd");
        }

        public string Folder(string name) { var p = Path.Combine(DataDir, name); Directory.CreateDirectory(p); return p; }

        /// <summary>Gives a stored fiche its ERP reference and, when it has none, a document number of the 15 characters the app requires.</summary>
        public void Stamp(eTempFiche h)
        {
            h.DORLEVEL_REC_REFNO = ++_refNo;
            if (string.IsNullOrWhiteSpace(h.DOCUMENT_NUMBER)) h.DOCUMENT_NUMBER = "ABC" + h.SOURCE + _refNo.ToString("00000000000");
            if (string.IsNullOrWhiteSpace(h.TIME)) h.TIME = DateTime.Now.ToString("HH:mm");
            h.STATUS = 3;
        }
        public int NextRef() => ++_refNo;

        public static DateTime Day(string s) =>
            DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d.Date
            : DateTime.TryParse(s, new CultureInfo("tr-TR"), DateTimeStyles.None, out d) ? d.Date : DateTime.MinValue;
        public static bool In(DateTime d, DateTime from, DateTime to) => (from == default || d >= from.Date) && (to == default || d <= to.Date);
        public static bool Like(string value, string filter) => string.IsNullOrWhiteSpace(filter) || (value ?? "").IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;

        public static bool IsSales(eTempFiche h) => h.TRCODE == 1 || h.TRCODE == 3 || h.TRCODE == 6 || h.TRCODE == 90;
        public IEnumerable<FICHE> Invoices => Data.Fiches.Where(f => f.FicheHeader.SOURCE == 1);
        public IEnumerable<FICHE> SalesOrders => Data.Fiches.Where(f => f.FicheHeader.SOURCE == 3 && IsSales(f.FicheHeader));
        public eCustomerCardDefination Customer(string code) => Data.Customers.FirstOrDefault(c => c.CODE == code);
        public eStockCard Stock(string code) => Data.Stocks.FirstOrDefault(s => s.CODE == code);
        public string WarehouseName(int nr) => Data.Warehouses.FirstOrDefault(w => w.NR == nr)?.NAME ?? "";

        /// <summary>Opening balance (the seed card's BALANCE), invoices and collections, by date.</summary>
        public List<Movement> Movements(string customer = null)
        {
            var list = new List<Movement>();
            foreach (var c in Data.Customers.Where(c => customer == null || c.CODE == customer))
                if (c.BALANCE != 0)
                    list.Add(new Movement { Date = new DateTime(2000, 1, 1), Customer = c.CODE, Kind = "D", Type = "Devir", Explain = "Açılış bakiyesi", Debit = Math.Max(c.BALANCE, 0), Credit = Math.Max(-c.BALANCE, 0) });
            foreach (var f in Invoices.Where(f => customer == null || f.FicheHeader.CUSTOMERCODE == customer))
            {
                var h = f.FicheHeader; bool sales = IsSales(h);
                list.Add(new Movement { Date = Day(h.DATE), Customer = h.CUSTOMERCODE, Kind = "F", Type = sales ? "Satış Faturası" : "Alış Faturası", DocNo = h.DOCUMENT_NUMBER, Explain = h.GEN_EXPL1, Debit = sales ? h.GENERAL_TOTAL : 0, Credit = sales ? 0 : h.GENERAL_TOTAL, RefNo = h.DORLEVEL_REC_REFNO });
            }
            foreach (var c in Data.Collections.Where(c => customer == null || c.CUSTOMER_CODE == customer))
            {
                bool payment = c.SOURCE == 40;
                list.Add(new Movement { Date = Day(c.DATE), Customer = c.CUSTOMER_CODE, Kind = "T", Type = CollectionType(c), DocNo = c.DOCUMENT_NUMBER, Explain = c.EXPLAIN1, Debit = payment ? c.TOTAL : 0, Credit = payment ? 0 : c.TOTAL, RefNo = c.LOGOREC_REFNO });
            }
            return list.OrderBy(m => m.Date).ThenBy(m => m.RefNo).ToList();
        }
        public static string CollectionType(eCollection c) =>
            c.SOURCE == 38 ? "Nakit Tahsilat" : c.SOURCE == 39 ? "Kredi Kart Tahsilatı" : c.SOURCE == 40 ? "Nakit Ödeme" : c.TRCODE == 2 ? "Senet Tahsilatı" : "Çek Tahsilatı";

        public double Balance(string customer) => Movements(customer).Sum(m => m.Debit - m.Credit);

        /// <summary>Stock movements: opening balances, invoice and waybill lines, warehouse transfers; a line's AMOUNT is already in the main unit.</summary>
        public IEnumerable<(string Stock, int Warehouse, double Amount, DateTime Date)> StockMoves()
        {
            foreach (var b in Data.OpeningBalances) yield return (b.STOCKCODE, b.WAREHOUESE_NR, b.BALANCE, DateTime.MinValue);
            foreach (var f in Data.Fiches.Where(f => f.FicheHeader.SOURCE == 1 || f.FicheHeader.SOURCE == 2))
                foreach (var l in f.FicheLines ?? new List<GalnoLor.EntityMain.lorlarixProcess.ItemLine.eTempItemLine>())
                    yield return (l.STOCK_CODE, l.WAREHOUSE_NR != 0 ? l.WAREHOUSE_NR : f.FicheHeader.WAREHOUSE_NR, (IsSales(f.FicheHeader) ? -1 : 1) * l.AMOUNT, Day(f.FicheHeader.DATE));
            foreach (var s in Data.StockFiches.Where(s => s.StockFiche.TRCODE == 25))
                foreach (var l in s.StockLine ?? new List<eTempStockLine>())
                {
                    double amount = l.AMOUNT;
                    yield return (l.STOCK_CODE, s.StockFiche.MAIN_WAREHOUSE_NR, -amount, Day(s.StockFiche.DATE));
                    yield return (l.STOCK_CODE, s.StockFiche.TARGET_WAREHOUSE_NR, amount, Day(s.StockFiche.DATE));
                }
        }

        public List<eStockBalance> StockBalances(string stock = null)
        {
            return StockMoves().Where(m => stock == null || m.Stock == stock).GroupBy(m => (m.Stock, m.Warehouse)).Select(g =>
            {
                var wh = Data.Warehouses.FirstOrDefault(w => w.NR == g.Key.Warehouse);
                double reserved = OpenOrderAmount(g.Key.Stock, g.Key.Warehouse);
                double bal = g.Sum(m => m.Amount);
                return new eStockBalance { STOCKCODE = g.Key.Stock, WAREHOUESE_NR = g.Key.Warehouse, WAREHOUSE_NAME = wh?.NAME ?? "", BALANCE = bal, RESERVED = reserved, AVAILABLE_BALANCE = bal - reserved, BRANCH_NR = wh?.BRANCHNR ?? 0, DEPARTMENT_NR = Data.Branches.FirstOrDefault(b => b.NR == wh?.BRANCHNR)?.DEPARTMENT_NR ?? 0 };
            }).OrderBy(b => b.STOCKCODE).ThenBy(b => b.WAREHOUESE_NR).ToList();
        }

        /// <summary>
        /// The balance rows with, for each stock and department, the general row the app reads under
        /// warehouse 0 (any branch, -1): the totals of all the warehouses.
        /// </summary>
        public static List<eStockBalance> WithGeneralRows(List<eStockBalance> rows) => rows.Concat(rows.GroupBy(b => (b.STOCKCODE, b.DEPARTMENT_NR)).Select(g => new eStockBalance
            {
                STOCKCODE = g.Key.STOCKCODE, DEPARTMENT_NR = g.Key.DEPARTMENT_NR, BRANCH_NR = -1, WAREHOUESE_NR = 0, WAREHOUSE_NAME = "Tüm Depolar",
                BALANCE = g.Sum(b => b.BALANCE), RESERVED = g.Sum(b => b.RESERVED), AVAILABLE_BALANCE = g.Sum(b => b.AVAILABLE_BALANCE)
            })).OrderBy(b => b.STOCKCODE).ThenBy(b => b.WAREHOUESE_NR).ToList();

        /// <summary>Sales orders reserve what is still to be delivered of their lines, until they are deleted.</summary>
        public double OpenOrderAmount(string stock, int warehouse) =>
            SalesOrders.Where(f => f.FicheHeader.WAREHOUSE_NR == warehouse)
                .SelectMany(f => f.FicheLines ?? new()).Where(l => l.STOCK_CODE == stock).Sum(l => l.AMOUNT - l.SHIPPED_AMOUNT);

        /// <summary>What is left to deliver of the customer's sales orders, at each line's total per unit.</summary>
        public double OpenOrderTotal(string customer) =>
            SalesOrders.Where(f => f.FicheHeader.CUSTOMERCODE == customer)
                .SelectMany(f => f.FicheLines ?? new()).Where(l => l.AMOUNT != 0).Sum(l => l.GENERAL_TOTAL / l.AMOUNT * (l.AMOUNT - l.SHIPPED_AMOUNT));

        /// <summary>The customer card as the server holds it now: balance computed.</summary>
        public eCustomerCardDefination CustomerNow(eCustomerCardDefination c)
        {
            var copy = JObject.FromObject(c).ToObject<eCustomerCardDefination>();
            copy.BALANCE = Balance(c.CODE);
            return copy;
        }

        public eStockCardForList StockForList(eStockCard s, bool price, bool picture, int branch = -1)
        {
            var bal = StockBalances(s.CODE).Where(b => branch < 0 || b.BRANCH_NR == branch).ToList();
            return new eStockCardForList
            {
                CODE = s.CODE, NAME = s.NAME, BALANCE = bal.Sum(b => b.BALANCE), RESERVED = bal.Sum(b => b.RESERVED), AVAILABLE_BALANCE = bal.Sum(b => b.AVAILABLE_BALANCE),
                PRICE = price ? s.SALESPRICE1 : 0, PICTURE = picture ? s.PICTURE : null, QUICKAMOUNT = s.QUICKAMOUNT, DEPARTMENT_NR = s.DEPARTMENT_NR, BRANCH_NR = s.BRANCH_NR,
                GRUP_KODU = s.STGRPCODE, KOD_1 = s.SPECODE1, KOD_2 = s.SPECODE2, KOD_3 = s.SPECODE3, KOD_4 = s.SPECODE4, KOD_5 = s.SPECODE5
            };
        }
    }
}
