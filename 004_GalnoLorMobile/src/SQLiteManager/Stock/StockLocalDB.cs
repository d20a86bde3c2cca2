/*
 * Reads stock data for the mobile app from local SQLite files kept under the company database
 * path. It covers searching stock cards, loading one card with its units, price choices and
 * warehouse balance, working out condition-based special prices, and attaching item pictures to a
 * list. The constructor opens the stock file once, while the customer, general and picture files
 * are opened inside the methods that need them, through the same platform connection service. Each
 * query this class runs on those connections is wrapped in a lock on one per-instance object. Most
 * query failures are caught and turned into a null result or a skipped step rather than thrown to
 * the caller.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.General;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace GalnoLor.Mobile.SQLiteManager.Stock
{
    /// <summary>
    /// Holds one connection to the stock file for its whole lifetime. The prices, balances,
    /// customer data and pages it builds depend on the static active user, active fiche and company
    /// path held in sData.
    /// </summary>
    public class StockLocalDB : WorkerBase
    {
        /// <summary>
        /// Connection to Stock.db3, opened once in the constructor. It serves the card, list,
        /// balance and special-price queries.
        /// </summary>
        SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// One lock object per instance. It serializes queries made through this instance on the
        /// stock, customer, general and picture connections alike. Two separate instances do not
        /// block each other.
        /// </summary>
        object locker = new object();

        public StockLocalDB()
        {
            string DatabaseName = "Stock.db3";
            string DatabasePath = sData.CompanyDBPath();
            // The SQLite connection is obtained from a platform service registered with
            // Xamarin.Forms DependencyService, so the file location comes from sData.CompanyDBPath
            // at construction time.
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(DatabasePath, DatabaseName);
        }

        #region Stock List
        /// <summary>
        /// Searches the stock card list on a background task. Results are filtered to the active
        /// user's department and branch and to any segment codes set on the user. The results are
        /// then sorted by NAME in memory. A blank or failed query yields null rather than an empty
        /// list.
        /// </summary>
        public Task<IList<eStockCardForList>> stockCardList(string Code, string GroupCode, string GroupCodeArea, bool fromAutoComplete = false)
        {
            return Task.Run(() =>
            {
                eUser activeuser = sData.ActiveUser == null ? null : sData.ActiveUser;
                string SelectQuery = "";
                List<object> parameters = new List<object>();
                // Branch rows stored with '-1' match every branch, so shared cards show alongside
                // the user's own branch.
                string segmentative = " AND DEPARTMENT_NR= ? AND (BRANCH_NR= ? OR BRANCH_NR='-1') ";
                // Parameters are positional, so they must be added in the same order as the '?'
                // markers appear in the final query: department, branch, then each active segment
                // code, then the group or search values.
                parameters.Add(sData.ActiveUser.UserDetail.Department.NR);
                parameters.Add(sData.ActiveUser.UserDetail.Branch.NR);
                string ssSegmentative = "";
                // Each segment code that is set adds one more AND on the matching KOD_n column.
                // For example, setting only SSpecode2 and SSpecode4 appends KOD_2 and KOD_4
                // filters with two parameters.
                if (activeuser.UserDetail.isActiveSSpecodes)
                {
                    if (!string.IsNullOrWhiteSpace(activeuser.UserDetail.SSpecode1))
                    {
                        ssSegmentative += " AND KOD_1= ?";
                        parameters.Add(activeuser.UserDetail.SSpecode1);
                    }
                    if (!string.IsNullOrWhiteSpace(activeuser.UserDetail.SSpecode2))
                    {
                        ssSegmentative += " AND KOD_2= ?";
                        parameters.Add(activeuser.UserDetail.SSpecode2);

                    }
                    if (!string.IsNullOrWhiteSpace(activeuser.UserDetail.SSpecode3))
                    {
                        ssSegmentative += " AND KOD_3= ?";
                        parameters.Add(activeuser.UserDetail.SSpecode3);
                    }
                    if (!string.IsNullOrWhiteSpace(activeuser.UserDetail.SSpecode4))
                    {
                        ssSegmentative += " AND KOD_4= ?";
                        parameters.Add(activeuser.UserDetail.SSpecode4);
                    }
                    if (!string.IsNullOrWhiteSpace(activeuser.UserDetail.SSpecode5))
                    {
                        ssSegmentative += " AND KOD_5= ?";
                        parameters.Add(activeuser.UserDetail.SSpecode5);
                    }
                }

                // Group mode is used only when both the value and the column name are given. The
                // column name is placed directly into the SQL text and only the value is bound.
                // This path has no LIMIT.
                if (!string.IsNullOrWhiteSpace(GroupCode) && !string.IsNullOrWhiteSpace(GroupCodeArea))
                {
                    SelectQuery = "SELECT * FROM eStockCardForList WHERE 1=1 " + segmentative + ssSegmentative + " AND " + GroupCodeArea + "= ? ";
                    parameters.Add(GroupCode);
                }
                else
                {
                    // Sets the row cap: 50 when no search text is given, and 500 when there is
                    // text or the call comes from autocomplete.
                    string Limit = string.IsNullOrWhiteSpace(Code) ? " LIMIT 50" : " LIMIT 500";
                    if (fromAutoComplete)
                    {
                        Limit = " LIMIT 500 ";
                    }
                    string temp1 = Code;
                    bool endisequal = false;
                    string kontrol = temp1;
                    // A trailing '=' asks for an exact code match. For example, "AB12=" becomes
                    // CODE = 'AB12' with the '=' removed, instead of a LIKE search.
                    if (!string.IsNullOrWhiteSpace(kontrol))
                    {
                        if (kontrol[kontrol.Length - 1] == '=')
                        {
                            endisequal = true;
                        }
                    }
                    if (endisequal)
                    {
                        kontrol = kontrol.Substring(0, kontrol.Length - 1);
                        parameters.Add(kontrol);
                        SelectQuery = "SELECT * FROM eStockCardForList  WHERE 1=1 " + segmentative + ssSegmentative + " AND CODE = ? " + Limit ?? "";
                    }
                    else
                    {
                        // The text is expanded into spellings with Turkish accented letters folded
                        // to plain ASCII (A1, B1) and plain letters turned into accented ones (A2,
                        // B2), in upper and lower case. SQLite NOCASE only folds ASCII letters, so
                        // these variants let a search typed with or without accents, in either
                        // case, still match.
                        string A1 = temp1.ToUpper().Replace('Ü', 'U').Replace('İ', 'I').Replace('Ö', 'O').Replace('Ç', 'C').Replace('Ş', 'S').Replace('Ğ', 'G');
                        string A2 = temp1.ToUpper().Replace('U', 'Ü').Replace('I', 'İ').Replace('O', 'Ö').Replace('C', 'Ç').Replace('S', 'Ş').Replace('G', 'Ğ');
                        string B1 = temp1.ToLower().Replace('ü', 'u').Replace('i', 'ı').Replace('ö', 'o').Replace('ç', 'c').Replace('ş', 's').Replace('ğ', 'g');
                        string B2 = temp1.ToLower().Replace('u', 'ü').Replace('ı', 'i').Replace('o', 'ö').Replace('c', 'ç').Replace('s', 'ş').Replace('g', 'ğ');
                        string C1 = temp1.ToUpper();
                        string C2 = temp1.ToLower();
                        // The 14 values line up one-to-one with the 14 LIKE markers below. In
                        // order: raw text for NAME and CODE, A1/A2/B1/B2 for NAME, the same four
                        // for CODE, C1/C2 for CODE, and C1/C2 for NAME. An empty Code gives '%%',
                        // which matches every row within the 50-row cap.
                        parameters.Add("%" + temp1 + "%");
                        parameters.Add("%" + temp1 + "%");
                        parameters.Add("%" + A1 + "%");
                        parameters.Add("%" + A2 + "%");
                        parameters.Add("%" + B1 + "%");
                        parameters.Add("%" + B2 + "%");
                        parameters.Add("%" + A1 + "%");
                        parameters.Add("%" + A2 + "%");
                        parameters.Add("%" + B1 + "%");
                        parameters.Add("%" + B2 + "%");
                        parameters.Add("%" + C1 + "%");
                        parameters.Add("%" + C2 + "%");
                        parameters.Add("%" + C1 + "%");
                        parameters.Add("%" + C2 + "%");
                        SelectQuery = "SELECT * FROM eStockCardForList  WHERE 1=1 " + segmentative + ssSegmentative + " AND (NAME LIKE ?  COLLATE NOCASE OR  CODE LIKE ?  COLLATE NOCASE OR NAME LIKE ?  COLLATE NOCASE OR NAME LIKE ?  COLLATE NOCASE OR NAME LIKE ?  COLLATE NOCASE OR NAME LIKE ?  COLLATE NOCASE OR  CODE LIKE ?  COLLATE NOCASE OR  CODE LIKE ?  COLLATE NOCASE OR  CODE LIKE ?  COLLATE NOCASE OR  CODE LIKE ? COLLATE NOCASE  OR  CODE LIKE ?  COLLATE NOCASE OR  CODE LIKE ? COLLATE NOCASE  OR NAME LIKE ?  COLLATE NOCASE OR NAME LIKE ?  COLLATE NOCASE ) " + Limit ?? "";
                    }
                }

                try
                {
                    List<eStockCardForList> tempdbList = null;
                    // Queries on the shared connection are serialized through the instance lock.
                    lock (locker)
                    {
                        tempdbList = _sqLiteConnection.Query<eStockCardForList>(SelectQuery, parameters.ToArray());

                    }
                    IList<eStockCardForList> orderedList = new ObservableCollection<eStockCardForList>();
                    orderedList = tempdbList == null ? null : tempdbList.ToList();
                    // Ordering by NAME happens after the LIMIT has been applied in SQL, so the
                    // sort only rearranges the rows already returned.
                    orderedList = orderedList == null ? null : orderedList.OrderBy(f => f.NAME).ToList();
                    return orderedList;
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }
        #endregion

        #region Stock Card
        /// <summary>
        /// Loads one card by item code or barcode on a background task, then attaches its units,
        /// price list and warehouse balances. Returns null when no card is found or a step throws.
        /// </summary>
        public Task<eStockCard> GetStockCard(string ItemCode, string BarcodeCode, string CustomerCode, bool isDetailPage)
        {
            return Task.Run(() =>
            {
                eStockCard Card = null;
                eActiveFiche Fiche = sData.ActiveFiche == null ? null : sData.ActiveFiche;
                eUser User = sData.ActiveUser == null ? null : sData.ActiveUser;
                int PriceType = 0;
                if (Fiche != null)
                {
                    // PriceType selects which prices CreatePriceList builds. 0 means both sales
                    // and purchase, 1 means purchase only (fiche direction "G"), and 2 means sales
                    // only (any other direction).
                    PriceType = Fiche.InputOutput == "G" ? 1 : 2;
                }

                if (isDetailPage)
                {
                    // The detail page always gets both price groups, whatever the active fiche
                    // direction.
                    PriceType = 0;
                }

                try
                {
                    lock (locker)
                    {
                        try
                        {
                            if (!string.IsNullOrWhiteSpace(ItemCode))
                            {
                                // SQLite-net Get throws when no row matches. An unknown item code
                                // therefore jumps to the outer catch, leaving Card null and
                                // skipping the barcode lookup.
                                Card = _sqLiteConnection.Get<eStockCard>(s => s.CODE == ItemCode);
                            }
                            // When both codes are given, the barcode result replaces any card
                            // already found by item code.
                            if (!string.IsNullOrWhiteSpace(BarcodeCode))
                            {
                                try
                                {
                                    // Matches any of the three barcode columns on the card. A miss
                                    // throws and is turned into null so the fallback below can
                                    // run.
                                    Card = _sqLiteConnection.Get<eStockCard>(s => s.BARCODE1 == BarcodeCode || s.BARCODE2 == BarcodeCode || s.BARCODE3 == BarcodeCode);
                                }
                                catch (Exception)
                                {
                                    Card = null;
                                }
                                if (Card == null)
                                {
                                    // Fallback: the general database maps the barcode to a stock
                                    // code, and the card is then fetched by that code. This call
                                    // runs while the stock lock is held.
                                    using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
                                    {
                                        string StockCode = generalLocalDB.GetStockCodeFromBarcode(BarcodeCode);
                                        if (!string.IsNullOrWhiteSpace(StockCode))
                                        {
                                            Card = _sqLiteConnection.Get<eStockCard>(s => s.CODE == StockCode);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Card = null;
                        }
                    }
                    // Units, prices and balance are built only after the lock is released. Each of
                    // those helpers takes the lock again on its own.
                    if (Card != null)
                    {
                        Card.Units = CreateStockUnitList(Card);
                        // The customer code is passed on so that customer price-group special
                        // prices can be added at the front of the list.
                        Card.Price = CreatePriceList(Card, User.GeneralSettings, PriceType, CustomerCode);
                        Card.CustomerLastPrice = null;
                        Card.Top10PurchasePrice = null;
                        // Balance rows are scoped to the user's department and to the user's
                        // branch or to all-branch rows (-1).
                        Card.WarehouseBalance = GetStockBalance(new eStockCardSP() { Code = Card.CODE, DepartmentNR = User.UserDetail.Department.NR, BranchNR = User.UserDetail.Branch.NR });
                        if (isDetailPage)
                        {
                            Card.Top10SalesPrice = null;
                            Card.PrefferedTop5Customer = null;
                            Card.MonthlySalesAmount = null;
                        }

                    }
                    return Card;
                }
                catch (Exception)
                {
                    return null;
                }
            });
        }
        /// <summary>
        /// Builds the selectable units for a card. The base unit is always present with a 1:1
        /// ratio. Units 2 and 3 are added only when their names are set, using the card's ratio
        /// fields. For example, a UNIT2NAME of "BOX" with ratio 12 and 1 gives "BOX (12:1)".
        /// Returns null only for a null card.
        /// </summary>
        List<eStockUnit> CreateStockUnitList(eStockCard Card)
        {
            List<eStockUnit> list = null;
            if (Card != null)
            {
                list = new List<eStockUnit>();
                eStockUnit unit = new eStockUnit();
                unit.BRMNO = 1;
                unit.BRMPAY = 1;
                unit.BRMPAYDA = 1;
                unit.NAME = Card.UNIT1NAME + " (" + unit.BRMPAY + ":" + unit.BRMPAYDA + ")";
                list.Add(unit);
                if (!string.IsNullOrWhiteSpace(Card.UNIT2NAME))
                {
                    unit = new eStockUnit();
                    unit.BRMNO = 2;
                    unit.BRMPAY = Card.UNIT2_PAY;
                    unit.BRMPAYDA = Card.UNIT2_PAYDA;
                    unit.NAME = Card.UNIT2NAME + " (" + unit.BRMPAY + ":" + unit.BRMPAYDA + ")";
                    list.Add(unit);
                }
                if (!string.IsNullOrWhiteSpace(Card.UNIT3NAME))
                {
                    unit = new eStockUnit();
                    unit.BRMNO = 3;
                    unit.BRMPAY = Card.UNIT3_PAY;
                    unit.BRMPAYDA = Card.UNIT3_PAYDA;
                    unit.NAME = Card.UNIT3NAME + " (" + unit.BRMPAY + ":" + unit.BRMPAYDA + ")";
                    list.Add(unit);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds the price choices shown for a card. It adds fixed-currency sales and purchase
        /// prices that are nonzero, a foreign-currency price per side, and customer price-group
        /// special prices placed ahead of everything else. The currency list is loaded once up
        /// front to name foreign-currency rows.
        /// </summary>
        List<eStockPrice> CreatePriceList(eStockCard Card, eGeneralSettings GeneralSettings, int PriceType, string CustomerCode)
        {

            using (CurrencyLocalDB currencylocaldb = new CurrencyLocalDB())
            {
                List<EntityMain.Currency.eCurrencyCode> CurrencyList = currencylocaldb.GetCurrencyCodes();
                List<eStockPrice> PriceList = new List<eStockPrice>();
                List<eStockPrice> ConditionPriceList = new List<eStockPrice>();
                eStockPrice pricerow = null;
                // Sales rows (TYPE 2) are added unless only purchase prices are wanted (PriceType
                // 1).
                if (PriceType != 1)
                {
                    // Zero prices are treated as unset and left out. PRICE_NO keeps the card's
                    // price slot number (1 to 4), so the remaining rows may be numbered 1, 3, 4 if
                    // slot 2 is zero.
                    if (Card.SALESPRICE1 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.SALESPRICE1;
                        pricerow.NAME = "1-SATIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 2;
                        pricerow.PRICE_NO = 1;
                        PriceList.Add(pricerow);
                    }
                    if (Card.SALESPRICE2 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.SALESPRICE2;
                        pricerow.NAME = "2-SATIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 2;
                        pricerow.PRICE_NO = 2;
                        PriceList.Add(pricerow);
                    }
                    if (Card.SALESPRICE3 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.SALESPRICE3;
                        pricerow.NAME = "3-SATIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 2;
                        pricerow.PRICE_NO = 3;
                        PriceList.Add(pricerow);
                    }
                    if (Card.SALESPRICE4 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.SALESPRICE4;
                        pricerow.NAME = "4-SATIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 2;
                        pricerow.PRICE_NO = 4;
                        PriceList.Add(pricerow);
                    }
                    if (Card.CURRENCY_SALESPRICE != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = Card.SALES_CURRENCYTYPE;
                        // The currency name is looked up by matching the card's currency type to
                        // ORDERNUMBER in the currency list. If there is no match or the list is
                        // empty, the name is left blank.
                        EntityMain.Currency.eCurrencyCode currencyrow = CurrencyList == null || CurrencyList.Count == 0 ? null : CurrencyList.FirstOrDefault(x => x.ORDERNUMBER == pricerow.CURRENCY);
                        pricerow.CURRENCY_NAME = currencyrow == null ? "" : currencyrow.CURCODE;
                        pricerow.PRICE = Card.CURRENCY_SALESPRICE;
                        pricerow.NAME = "DÖVİZ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 2;
                        pricerow.PRICE_NO = 5;
                        // With the currency-priority setting on, the foreign-currency price moves
                        // to the front. If both sides are built, the purchase currency row is
                        // inserted later and ends up ahead of the sales one.
                        if (GeneralSettings.CurrencyPricePriority)
                        {
                            PriceList.Insert(0, pricerow);
                        }
                        else
                        {
                            PriceList.Add(pricerow);
                        }

                    }
                }

                // Purchase rows (TYPE 1) are added unless only sales prices are wanted (PriceType
                // 2). PriceType 0 builds both groups.
                if (PriceType != 2)
                {
                    if (Card.PURCHASEPRICE1 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.PURCHASEPRICE1;
                        pricerow.NAME = "1-ALIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 1;
                        pricerow.PRICE_NO = 1;
                        PriceList.Add(pricerow);
                    }
                    if (Card.PURCHASEPRICE2 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.PURCHASEPRICE2;
                        pricerow.NAME = "2-ALIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 1;
                        pricerow.PRICE_NO = 2;
                        PriceList.Add(pricerow);
                    }
                    if (Card.PURCHASEPRICE3 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.PURCHASEPRICE3;
                        pricerow.NAME = "3-ALIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 1;
                        pricerow.PRICE_NO = 3;
                        PriceList.Add(pricerow);
                    }
                    if (Card.PURCHASEPRICE4 != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = 0;
                        pricerow.CURRENCY_NAME = "TL";
                        pricerow.PRICE = Card.PURCHASEPRICE4;
                        pricerow.NAME = "4-ALIŞ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 1;
                        pricerow.PRICE_NO = 4;
                        PriceList.Add(pricerow);
                    }
                    if (Card.CURRENCY_PURCHASEPRICE != 0)
                    {
                        pricerow = new eStockPrice();
                        pricerow.CURRENCY = Card.PURCHASE_CURRENCYTYPE;
                        EntityMain.Currency.eCurrencyCode currencyrow = CurrencyList == null || CurrencyList.Count == 0 ? null : CurrencyList.FirstOrDefault(x => x.ORDERNUMBER == pricerow.CURRENCY);
                        pricerow.CURRENCY_NAME = currencyrow == null ? "" : currencyrow.CURCODE;
                        pricerow.PRICE = Card.CURRENCY_PURCHASEPRICE;
                        pricerow.NAME = "DÖVİZ - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                        pricerow.TYPE = 1;
                        pricerow.PRICE_NO = 5;
                        if (GeneralSettings.CurrencyPricePriority)
                        {
                            PriceList.Insert(0, pricerow);
                        }
                        else
                        {
                            PriceList.Add(pricerow);
                        }
                    }
                }
                // Customer data sits in its own file, opened here per call. It is queried under
                // the same instance lock.
                SQLiteConnection _sqlCustomerLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Customer.db3");
                string CustomerQuery = "SELECT * FROM eCustomerCardDefination WHERE CODE= ?";
                EntityMain.Customer.CARD.eCustomerCardDefination Customer = null;
                try
                {
                    lock (locker)
                    {
                        // A lookup failure is swallowed, leaving Customer null, so no special
                        // prices are added.
                        Customer = _sqlCustomerLiteConnection.Query<EntityMain.Customer.CARD.eCustomerCardDefination>(CustomerQuery, CustomerCode).FirstOrDefault();
                    }
                }
                catch (Exception)
                {


                }
                if (Customer != null)
                {
                    // Valid rows have started on or before today and either have not ended or
                    // carry the '1900-01-01' end date, which is treated as open-ended. Dates are
                    // compared as yyyy-MM-dd strings, whose text order matches date order.
                    string SpecialPriceQuery = "SELECT * FROM eStockSpecialPrice WHERE STOCKCODE= ? AND BEGDATE <= ? AND (ENDDATE>= ? OR ENDDATE= '1900-01-01') ";
                    string Today = DateTime.Now.Date.ToString("yyyy-MM-dd");
                    List<object> parameters = new List<object>();
                    parameters.Add(Card.CODE);
                    parameters.Add(Today);
                    parameters.Add(Today);
                    // Special prices are read only when the customer has a price group. Without
                    // one, the list contains only the card's own prices.
                    if (!string.IsNullOrWhiteSpace(Customer.PRICE_GROUP))
                    {
                        SpecialPriceQuery += " AND PRICE_GROUP= ?";
                        parameters.Add(Customer.PRICE_GROUP);
                        List<eStockSpecialPrice> list = null;
                        try
                        {
                            lock (locker)
                            {
                                list = _sqLiteConnection.Query<eStockSpecialPrice>(SpecialPriceQuery, parameters.ToArray());
                            }
                        }
                        catch (Exception)
                        {

                        }
                        if (list != null && list.Count > 0)
                        {
                            for (int i = 0; i < list.Count; i++)
                            {
                                eStockSpecialPrice item = list[i];
                                pricerow = new eStockPrice();
                                pricerow.CURRENCY = item.CURRENCY;
                                pricerow.CURRENCY_NAME = item.CURRENCY_NAME;
                                // The general settings pick which of the four special-price
                                // columns is used: sPriceNo for sales-only lists and pPriceNo
                                // otherwise, including PriceType 0. A setting outside 1 to 4
                                // leaves the price at zero, and the row is then dropped.
                                switch (PriceType == 2 ? GeneralSettings.sPriceNo : GeneralSettings.pPriceNo)
                                {
                                    case 1:
                                        pricerow.PRICE = item.PRICE1;
                                        break;
                                    case 2:
                                        pricerow.PRICE = item.PRICE2;
                                        break;
                                    case 3:
                                        pricerow.PRICE = item.PRICE3;
                                        break;
                                    case 4:
                                        pricerow.PRICE = item.PRICE4;
                                        break;
                                }
                                pricerow.NAME = "ÖF" + (i + 1) + " - ( " + pricerow.PRICE + " " + pricerow.CURRENCY_NAME + " )";
                                pricerow.TYPE = 2;
                                // Special rows are labelled and numbered by their position in the
                                // query result, starting at 1, not by a stored slot. Each of them
                                // gets TYPE 2.
                                pricerow.PRICE_NO = i + 1;
                                if (pricerow.PRICE != 0)
                                {
                                    ConditionPriceList.Add(pricerow);
                                }
                            }
                        }
                    }
                }

                if (ConditionPriceList.Count > 0)
                {
                    // Special prices go ahead of every other row, in query order, after any
                    // currency-priority insertions have already been made.
                    PriceList.InsertRange(0, ConditionPriceList);
                }
                return PriceList;
            }
        }

        /// <summary>
        /// Works out a condition-based special price for a card. It runs a chain of lookups: the
        /// condition master for the user's department, its general record, the detail row for the
        /// card's report code, and then the stock special price. It returns the detail discounts
        /// with the chosen price in PRICE1, converted by today's rate when foreign. Returns null
        /// when conditions are off, no code is given, or any link in the chain is missing.
        /// </summary>
        public eStockSpecialPrice GetConditionPrice(eStockCard Card, int PriceType, string ConditionCode, int ListPriceNo, double Amount)
        {
            eStockSpecialPrice specialprice = null;
            if (sData.ActiveUser.GeneralSettings.UseCondition && !string.IsNullOrWhiteSpace(ConditionCode))
            {
                // Condition tables live in the general file, opened here per call and queried
                // under the instance lock.
                SQLiteConnection _sqlGeneralLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "General.db3");
                string Query = "SELECT * FROM eKosulMaster WHERE KOSUL_KOD= ? AND ISLETME_KODU=?";
                EntityMain.Common.Condition.eKosulMaster Master = null;
                try
                {
                    lock (locker)
                    {
                        Master = _sqlGeneralLiteConnection.Query<EntityMain.Common.Condition.eKosulMaster>(Query, ConditionCode, sData.ActiveUser.UserDetail.Department.NR).FirstOrDefault();
                    }
                }
                catch (Exception)
                {

                }
                // Each step runs only if the previous lookup found a row. A swallowed query
                // failure counts the same as no row.
                if (Master != null)
                {
                    Query = "SELECT * FROM eKosulGenel WHERE KOSUL_KOD= ?";
                    EntityMain.Common.Condition.eKosulGenel General = null;
                    try
                    {
                        lock (locker)
                        {
                            General = _sqlGeneralLiteConnection.Query<EntityMain.Common.Condition.eKosulGenel>(Query, Master.KOSUL_KOD).FirstOrDefault();
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // The general record is only checked for existence. None of its fields are
                    // read.
                    if (General != null)
                    {
                        Query = "SELECT * FROM eKosulDetay WHERE KOSUL_KOD= ? AND RAPORKODU=?";
                        List<object> parameters = new List<object>();
                        parameters.Add(Master.KOSUL_KOD);
                        // KOSRAPORKODU picks which card field is matched against RAPORKODU. Any
                        // value not listed, 4 included, falls back to the stock group code.
                        switch (Master.KOSRAPORKODU)
                        {
                            case 1:
                                parameters.Add(Card.STGRPCODE);
                                break;
                            case 2:
                                parameters.Add(Card.SPECODE1);
                                break;
                            case 3:
                                parameters.Add(Card.SPECODE2);
                                break;
                            case 5:
                                parameters.Add(Card.SPECODE3);
                                break;
                            case 6:
                                parameters.Add(Card.SPECODE4);
                                break;
                            case 7:
                                parameters.Add(Card.SPECODE5);
                                break;
                            default:
                                parameters.Add(Card.STGRPCODE);
                                break;
                        }
                        EntityMain.Common.Condition.eKosulDetay Module = null;
                        try
                        {
                            lock (locker)
                            {
                                Module = _sqlGeneralLiteConnection.Query<EntityMain.Common.Condition.eKosulDetay>(Query, parameters.ToArray()).FirstOrDefault();
                            }
                        }
                        catch (Exception)
                        {

                        }

                        if (Module != null)
                        {
                            // The six discount rates are copied from the detail row even if no
                            // matching special price is found later. In that case PRICE1 stays
                            // unset.
                            specialprice = new eStockSpecialPrice();
                            specialprice.DISCOUNT1 = Module.DEGERI;
                            specialprice.DISCOUNT2 = Module.ISKORAN2;
                            specialprice.DISCOUNT3 = Module.ISKORAN3;
                            specialprice.DISCOUNT4 = Module.ISKORAN4;
                            specialprice.DISCOUNT5 = Module.ISKORAN5;
                            specialprice.DISCOUNT6 = Module.ISKORAN6;
                            // This query applies only a start-date check, with no end date, and
                            // uses the first matching row. It is narrowed by the detail row's
                            // price group when one is set.
                            Query = "SELECT * FROM eStockSpecialPrice WHERE STOCKCODE= ? AND TYPE= ? AND BEGDATE <= ? ";
                            string Today = DateTime.Now.Date.ToString("yyyy-MM-dd");
                            List<object> priceParameters = new List<object>();
                            priceParameters.Add(Card.CODE);
                            priceParameters.Add(PriceType);
                            priceParameters.Add(Today);
                            if (!string.IsNullOrWhiteSpace(Module.FIYATGRUBU))
                            {
                                Query += " AND PRICE_GROUP= ?";
                                priceParameters.Add(Module.FIYATGRUBU);
                            }
                            eStockSpecialPrice price = null;
                            try
                            {
                                lock (locker)
                                {
                                    price = _sqLiteConnection.Query<eStockSpecialPrice>(Query, priceParameters.ToArray()).FirstOrDefault();
                                }
                            }
                            catch (Exception)
                            {

                            }
                            if (price != null)
                            {
                                specialprice.CURRENCY = price.CURRENCY;
                                // Quantity tiers apply when any tier limit is set. For limits 10,
                                // 50 and 100, an amount of 5 picks PRICE1, 30 picks PRICE2, 80
                                // picks PRICE3, and 150 picks PRICE4. An amount of zero or less
                                // fails every range and also picks PRICE4.
                                if ((Module.MIKTAR1 != 0 || Module.MIKTAR2 != 0 || Module.MIKTAR3 != 0) == true)
                                {
                                    if (Amount > 0 && Amount <= Module.MIKTAR1)
                                    {
                                        specialprice.PRICE1 = price.PRICE1;
                                    }
                                    else if (Amount > Module.MIKTAR1 && Amount <= Module.MIKTAR2)
                                    {
                                        specialprice.PRICE1 = price.PRICE2;
                                    }
                                    else if (Amount > Module.MIKTAR2 && Amount <= Module.MIKTAR3)
                                    {
                                        specialprice.PRICE1 = price.PRICE3;
                                    }
                                    else
                                    {
                                        specialprice.PRICE1 = price.PRICE4;
                                    }
                                }
                                else
                                {
                                    // Without tiers, a master flag of "E" means the caller's list
                                    // price number chooses the column. Otherwise the detail row's
                                    // LISTEFIATI chooses it. Unknown numbers fall back to PRICE1.
                                    if (Master.VADEBAZLISTEFIATI == "E")
                                    {
                                        switch (ListPriceNo)
                                        {
                                            case 1:
                                                specialprice.PRICE1 = price.PRICE1;
                                                break;
                                            case 2:
                                                specialprice.PRICE1 = price.PRICE2;
                                                break;
                                            case 3:
                                                specialprice.PRICE1 = price.PRICE3;
                                                break;
                                            case 4:
                                                specialprice.PRICE1 = price.PRICE4;
                                                break;
                                            default:
                                                specialprice.PRICE1 = price.PRICE1;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        switch (Module.LISTEFIATI)
                                        {
                                            case 1:
                                                specialprice.PRICE1 = price.PRICE1;
                                                break;
                                            case 2:
                                                specialprice.PRICE1 = price.PRICE2;
                                                break;
                                            case 3:
                                                specialprice.PRICE1 = price.PRICE3;
                                                break;
                                            case 4:
                                                specialprice.PRICE1 = price.PRICE4;
                                                break;
                                            default:
                                                specialprice.PRICE1 = price.PRICE1;
                                                break;
                                        }
                                    }

                                }
                                // Nonzero foreign-currency prices are converted to the local
                                // amount with today's rate. For example, 2.5 at a rate of 30 gives
                                // 75. If no rate is found, a message is shown and the unconverted
                                // price is returned.
                                if (specialprice.PRICE1 != 0 && specialprice.CURRENCY != 0)
                                {
                                    using (CurrencyLocalDB currencyLocalDB = new CurrencyLocalDB())
                                    {
                                        EntityMain.Currency.eCurrencyCode currency = currencyLocalDB.GetCurrency(specialprice.CURRENCY);
                                        double rate = currencyLocalDB.GetCurrencyRate(DateTime.Now.Date, currency.CURNUMBER);
                                        if (rate != 0)
                                        {
                                            specialprice.PRICE1 = specialprice.PRICE1 * rate;
                                        }
                                        else
                                        {
                                            sData.LongMessage(currency.CURCODE + " kodlu dövizin kurlarına ulaşılamadı.");
                                        }
                                    }
                                }
                            }
                        }


                    }
                }
            }
            return specialprice;
        }
        #endregion

        /// <summary>
        /// Returns the balance rows for a stock code in a department, covering the given branch
        /// plus rows stored with branch -1. Returns null if the query throws.
        /// </summary>
        public List<eStockBalance> GetStockBalance(eStockCardSP Parameters)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eStockBalance>().Where(w => w.STOCKCODE == Parameters.Code && w.DEPARTMENT_NR == Parameters.DepartmentNR && (w.BRANCH_NR == Parameters.BranchNR || w.BRANCH_NR == -1)).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Fills the PICTURE field of each list item in place from the picture file, using the
        /// first picture found for each code. The same list is returned. Items without a picture
        /// keep their current value.
        /// </summary>
        public IList<eStockCardForList> AddPictureStockCardList(IList<eStockCardForList> list)
        {
            if (list != null && list.Count > 0)
            {
                List<string> CodeList = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    CodeList.Add(list[i].CODE);
                }
                // All codes are fetched in a single query rather than one query per item.
                IList<eStockPicture> pictureList = GetPictureForItem(CodeList);
                if (pictureList != null && pictureList.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        eStockCardForList stockcodefl = list[i];
                        eStockPicture currentpicture = pictureList.FirstOrDefault(z => z.STOCKCODE == stockcodefl.CODE);
                        if (currentpicture != null)
                        {
                            stockcodefl.PICTURE = currentpicture.PICTURE;
                        }
                    }
                }
            }
            return list;

        }
        /// <summary>
        /// Loads the pictures whose stock code is in the given list. The Contains call is turned by
        /// SQLite-net into an IN filter. Returns null if the query throws.
        /// </summary>
        public IList<eStockPicture> GetPictureForItem(List<string> itemsCode)
        {
            // The picture file is opened per call and queried under the same instance lock as the
            // other connections.
            SQLiteConnection _sqlPictureLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Picture.db3");
            lock (locker)
            {
                try
                {
                    return _sqlPictureLiteConnection.Table<eStockPicture>().Where(v => itemsCode.Contains(v.STOCKCODE)).ToList();
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
