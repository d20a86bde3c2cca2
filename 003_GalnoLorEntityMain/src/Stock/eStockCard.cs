/*
 * Holds one stock card as a plain data object: scalar fields for codes, quantities, unit names,
 * prices and currency types, plus nine list properties that attach related rows. No member
 * computes anything. Every property only reads or writes its own backing field, so a value such as
 * AVAILABLE_BALANCE stays as assigned and is not kept in step with BALANCE or RESERVED. The
 * constructor leaves every list null and gives the scalars defaults, so callers must create a list
 * before adding to it. Most string getters turn a stored null into "", QUICKAMOUNT turns it into
 * "0", and PICTURE hands back null as stored.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockCard
    {
        /// <summary>
        /// Sets every list to null and every scalar to a fixed default. Numeric fields mostly start
        /// at 0, but PRICE_UNIT, SALES_CURRENCYTYPE and PURCHASE_CURRENCYTYPE start at 1, and
        /// QUICKAMOUNT starts as the text "0". ID is not assigned here and keeps the int default 0.
        /// </summary>
        public eStockCard()
        {
            // The lists are set to null rather than to empty lists, so code that reads a fresh
            // card must check each list for null before iterating it or calling Add.
            Price = null;
            Units = null;
            WarehouseBalance = null;
            CustomerLastPrice = null;
            Top10PurchasePrice = null;
            Top10SalesPrice = null;
            PrefferedTop5Customer = null;
            MonthlySalesAmount = null;
            SpecialCampaignPrice = null;
            // Assigning "" goes through the setters into the backing fields, so the fields
            // themselves hold "" rather than null until a caller assigns null.
            CODE = "";
            NAME = "";
            TRACKTYPE = 0;
            STGRPCODE ="";
            SPECODE1 = "";
            pVAT = 0;
            sVAT = 0;
            SPECODE2 = "";
            SPECODE3 = "";
            SPECODE4 = "";
            SPECODE5 = "";
            BALANCE = 0;
            RESERVED = 0;
            AVAILABLE_BALANCE = 0;
            PICTURE = "";
            SHELFCODE = "";
            // QUICKAMOUNT is a string, so its default is the text "0", the same value its getter
            // returns for a stored null.
            QUICKAMOUNT = "0";
            BARCODE1 = "";
            BARCODE2 = "";
            BARCODE3 = "";
            EN = 0;
            BOY = 0;
            GENISLIK = 0;
            AGIRLIK = 0;
            DEPARTMENT_NR = 0;
            BRANCH_NR = 0;
            UNIT1NAME = "";
            UNIT2NAME = "";
            UNIT2_PAY = 0;
            UNIT2_PAYDA = 0;
            UNIT3NAME = "";
            UNIT3_PAY = 0;
            UNIT3_PAYDA = 0;
            // These three start at 1 while the other numeric fields start at 0, so code that
            // expects a zero default on a new card will see 1 here.
            PRICE_UNIT = 1;

            SALESPRICE1 = 0;
            SALESPRICE2 = 0;
            SALESPRICE3 = 0;
            SALESPRICE4 = 0;

            SALES_CURRENCYTYPE = 1;
            CURRENCY_SALESPRICE = 0;
            
            PURCHASEPRICE1 = 0;
            PURCHASEPRICE2 = 0;
            PURCHASEPRICE3 = 0;
            PURCHASEPRICE4 = 0;

            PURCHASE_CURRENCYTYPE = 1;
            CURRENCY_PURCHASEPRICE = 0;
        }

        /// <summary>
        /// Each list property stores and returns the caller's List object itself, so items added
        /// through the getter change the list the caller still holds. Assigning null is accepted
        /// with no guard.
        /// </summary>
        private List<eStockUnit> _Units;
        public List<eStockUnit> Units
        {
            get { return _Units; }
            set { _Units = value; }
        }

        private List<eStockPrice> _Price;
        public List<eStockPrice> Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        private List<eStockBalance> _WarehouseBalance;
        public List<eStockBalance> WarehouseBalance
        {
            get { return _WarehouseBalance; }
            set { _WarehouseBalance = value; }
        }

        private List<eCustomerLastPrice> _CustomerLastPrice;
        public List<eCustomerLastPrice> CustomerLastPrice
        {
            get { return _CustomerLastPrice; }
            set { _CustomerLastPrice = value; }
        }

        /// <summary>
        /// Top10SalesPrice, Top10PurchasePrice, PrefferedTop5Customer and MonthlySalesAmount all
        /// reuse eCustomerLastPrice rows. The class puts no limit on how many items each list
        /// holds, so the counts in the names are not enforced here.
        /// </summary>
        private List<eCustomerLastPrice> _Top10SalesPrice;
        public List<eCustomerLastPrice> Top10SalesPrice
        {
            get { return _Top10SalesPrice; }
            set { _Top10SalesPrice = value; }
        }

        private List<eCustomerLastPrice> _Top10PurchasePrice;
        public List<eCustomerLastPrice> Top10PurchasePrice
        {
            get { return _Top10PurchasePrice; }
            set { _Top10PurchasePrice = value; }
        }

        private List<eCustomerLastPrice> _PrefferedTop5Customer;
        public List<eCustomerLastPrice> PrefferedTop5Customer
        {
            get { return _PrefferedTop5Customer; }
            set { _PrefferedTop5Customer = value; }
        }

        private List<eCustomerLastPrice> _MonthlySalesAmount;
        public List<eCustomerLastPrice> MonthlySalesAmount
        {
            get { return _MonthlySalesAmount; }
            set { _MonthlySalesAmount = value; }
        }

        private List<eStockSpecialPrice> _SpecialCampaignPrice;
        public List<eStockSpecialPrice> SpecialCampaignPrice
        {
            get { return _SpecialCampaignPrice; }
            set { _SpecialCampaignPrice = value; }
        }

        /// <summary>
        /// ID has no default in the constructor, so a new card carries 0 until someone sets it.
        /// </summary>
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// CODE and most other string properties never return null: the getter maps a stored null
        /// to "", so callers can compare or concatenate without a null check, but they cannot tell
        /// a null from an empty value.
        /// </summary>
        private String _CODE;
        public String CODE
        {
            get { return _CODE != null ? _CODE : ""; }
            set { _CODE = value; }
        }

        private String _NAME;
        public String NAME
        {
            get { return _NAME != null ? _NAME : ""; }
            set { _NAME = value; }
        }

        private int _TRACKTYPE;
        public int TRACKTYPE
        {
            get { return _TRACKTYPE; }
            set { _TRACKTYPE = value; }
        }

        /// <summary>
        /// pVAT and sVAT are separate doubles stored as given, with no range check, and both start
        /// at 0.
        /// </summary>
        private double _pVAT;
        public double pVAT
        {
            get { return _pVAT; }
            set { _pVAT = value; }
        }


        private double _sVAT;
        public double sVAT
        {
            get { return _sVAT; }
            set { _sVAT = value; }
        }

        private String _STGRPCODE;
        public String STGRPCODE
        {
            get { return _STGRPCODE != null ? _STGRPCODE : ""; }
            set { _STGRPCODE = value; }
        }

        private String _SPECODE1;
        public String SPECODE1
        {
            get { return _SPECODE1 != null ? _SPECODE1 : ""; }
            set { _SPECODE1 = value; }
        }

        private String _SPECODE2;
        public String SPECODE2
        {
            get { return _SPECODE2 != null ? _SPECODE2 : ""; }
            set { _SPECODE2 = value; }
        }

        private String _SPECODE3;
        public String SPECODE3
        {
            get { return _SPECODE3 != null ? _SPECODE3 : ""; }
            set { _SPECODE3 = value; }
        }

        private String _SPECODE4;
        public String SPECODE4
        {
            get { return _SPECODE4 != null ? _SPECODE4 : ""; }
            set { _SPECODE4 = value; }
        }

        private String _SPECODE5;
        public String SPECODE5
        {
            get { return _SPECODE5 != null ? _SPECODE5 : ""; }
            set { _SPECODE5 = value; }
        }

        /// <summary>
        /// BALANCE, RESERVED and AVAILABLE_BALANCE are three independent stored values. For
        /// example, setting BALANCE to 10 and RESERVED to 3 leaves AVAILABLE_BALANCE at its
        /// previous value (0 on a new card) rather than 7, so whoever fills the card must set it
        /// too.
        /// </summary>
        private double _BALANCE;
        public double BALANCE
        {
            get { return _BALANCE; }
            set { _BALANCE = value; }
        }

        private double _RESERVED;
        public double RESERVED
        {
            get { return _RESERVED; }
            set { _RESERVED = value; }
        }

        private double _AVAILABLE_BALANCE;
        public double AVAILABLE_BALANCE
        {
            get { return _AVAILABLE_BALANCE; }
            set { _AVAILABLE_BALANCE = value; }
        }

        /// <summary>
        /// PICTURE has no null fallback, unlike the code and name strings. It starts as "" but
        /// returns null if null is assigned, so readers should check for null.
        /// </summary>
        private string _PICTURE;
        public string PICTURE
        {
            get { return _PICTURE; }
            set { _PICTURE = value; }
        }



        private String _SHELFCODE;
        public String SHELFCODE
        {
            get { return _SHELFCODE != null ? _SHELFCODE : ""; }
            set { _SHELFCODE = value; }
        }

         /// <summary>
         /// A stored null reads back as "0", the same text the constructor sets, so the property
         /// always yields a string. It still holds text, so any numeric use must parse it.
         /// </summary>
         private string _QUICKAMOUNT;
        public string QUICKAMOUNT
        {
            get { return _QUICKAMOUNT != null ? _QUICKAMOUNT : "0"; }
            set { _QUICKAMOUNT = value; }
        }

        private String _BARCODE1;
        public String BARCODE1
        {
            get { return _BARCODE1 != null ? _BARCODE1 : ""; }
            set { _BARCODE1 = value; }
        }

        private String _BARCODE2;
        public String BARCODE2
        {
            get { return _BARCODE2 != null ? _BARCODE2 : ""; }
            set { _BARCODE2 = value; }
        }
        private String _BARCODE3;
        public String BARCODE3
        {
            get { return _BARCODE3 != null ? _BARCODE3 : ""; }
            set { _BARCODE3 = value; }
        }

        /// <summary>
        /// EN, BOY, GENISLIK and AGIRLIK are stored exactly as assigned. Nothing here rejects zero
        /// or negative values, and all four start at 0.
        /// </summary>
        private double _EN;
        public double EN
        {
            get { return _EN; }
            set { _EN = value; }
        }

        private double _BOY;
        public double BOY
        {
            get { return _BOY; }
            set { _BOY = value; }
        }

        private double _GENISLIK;
        public double GENISLIK
        {
            get { return _GENISLIK; }
            set { _GENISLIK = value; }
        }

        private double _AGIRLIK;
        public double AGIRLIK
        {
            get { return _AGIRLIK; }
            set { _AGIRLIK = value; }
        }

        /// <summary>
        /// DEPARTMENT_NR and BRANCH_NR are plain ints that start at 0. The class does not check
        /// them against anything.
        /// </summary>
        private int _DEPARTMENT_NR;
        public int DEPARTMENT_NR
        {
            get { return _DEPARTMENT_NR; }
            set { _DEPARTMENT_NR = value; }
        }

        private int _BRANCH_NR;
        public int BRANCH_NR
        {
            get { return _BRANCH_NR; }
            set { _BRANCH_NR = value; }
        }

        /// <summary>
        /// UNIT1NAME to UNIT3NAME each report a stored null as "". Their numeric companions have no
        /// such fallback and start at 0.
        /// </summary>
        private String _UNIT1NAME;
        public String UNIT1NAME
        {
            get { return _UNIT1NAME != null ? _UNIT1NAME : ""; }
            set { _UNIT1NAME = value; }
        }

        private String _UNIT2NAME;
        public String UNIT2NAME
        {
            get { return _UNIT2NAME != null ? _UNIT2NAME : ""; }
            set { _UNIT2NAME = value; }
        }

        /// <summary>
        /// UNIT2_PAY and UNIT2_PAYDA are two separate doubles. Nothing here ties one to the other
        /// or rejects 0; the same holds for the UNIT3 pair.
        /// </summary>
        private double _UNIT2_PAY;
        public double UNIT2_PAY
        {
            get { return _UNIT2_PAY; }
            set { _UNIT2_PAY = value; }
        }

        private double _UNIT2_PAYDA;
        public double UNIT2_PAYDA
        {
            get { return _UNIT2_PAYDA; }
            set { _UNIT2_PAYDA = value; }
        }

        private String _UNIT3NAME;
        public String UNIT3NAME
        {
            get { return _UNIT3NAME != null ? _UNIT3NAME : ""; }
            set { _UNIT3NAME = value; }
        }

        private double _UNIT3_PAY;
        public double UNIT3_PAY
        {
            get { return _UNIT3_PAY; }
            set { _UNIT3_PAY = value; }
        }

        private double _UNIT3_PAYDA;
        public double UNIT3_PAYDA
        {
            get { return _UNIT3_PAYDA; }
            set { _UNIT3_PAYDA = value; }
        }

        /// <summary>
        /// PRICE_UNIT is an int that the constructor sets to 1, not 0.
        /// </summary>
        private int _PRICE_UNIT;
        public int PRICE_UNIT
        {
            get { return _PRICE_UNIT; }
            set { _PRICE_UNIT = value; }
        }
        
        /// <summary>
        /// SALESPRICE1 to SALESPRICE4 are four independent fields, all 0 on a new card. Nothing
        /// here relates them to the Price list, so the scalars and the list entries can differ.
        /// </summary>
        private double _SALESPRICE1;
        public double SALESPRICE1
        {
            get { return _SALESPRICE1; }
            set { _SALESPRICE1 = value; }
        }

        private double _SALESPRICE2;
        public double SALESPRICE2
        {
            get { return _SALESPRICE2; }
            set { _SALESPRICE2 = value; }
        }

        private double _SALESPRICE3;
        public double SALESPRICE3
        {
            get { return _SALESPRICE3; }
            set { _SALESPRICE3 = value; }
        }

        private double _SALESPRICE4;
        public double SALESPRICE4
        {
            get { return _SALESPRICE4; }
            set { _SALESPRICE4 = value; }
        }
        
        private int _SALES_CURRENCYTYPE;
        public int SALES_CURRENCYTYPE
        {
            get { return _SALES_CURRENCYTYPE; }
            set { _SALES_CURRENCYTYPE = value; }
        }

        /// <summary>
        /// CURRENCY_PURCHASEPRICE is declared among the sales members but is set in the constructor
        /// with the purchase fields. Member order has no effect on behavior.
        /// </summary>
        private double _CURRENCY_PURCHASEPRICE;
        public double CURRENCY_PURCHASEPRICE
        {
            get { return _CURRENCY_PURCHASEPRICE; }
            set { _CURRENCY_PURCHASEPRICE = value; }
        }

        private double _CURRENCY_SALESPRICE;
        public double CURRENCY_SALESPRICE
        {
            get { return _CURRENCY_SALESPRICE; }
            set { _CURRENCY_SALESPRICE = value; }
        }


        /// <summary>
        /// PURCHASE_CURRENCYTYPE starts at 1 like SALES_CURRENCYTYPE. The two are set
        /// independently, so a card can carry different values for sales and purchase.
        /// </summary>
        private int _PURCHASE_CURRENCYTYPE;
        public int PURCHASE_CURRENCYTYPE
        {
            get { return _PURCHASE_CURRENCYTYPE; }
            set { _PURCHASE_CURRENCYTYPE = value; }
        }

        /// <summary>
        /// PURCHASEPRICE1 to PURCHASEPRICE4 mirror the four sales prices: independent doubles, 0 on
        /// a new card, not derived from any list.
        /// </summary>
        private double _PURCHASEPRICE1;
        public double PURCHASEPRICE1
        {
            get { return _PURCHASEPRICE1; }
            set { _PURCHASEPRICE1 = value; }
        }

        private double _PURCHASEPRICE2;
        public double PURCHASEPRICE2
        {
            get { return _PURCHASEPRICE2; }
            set { _PURCHASEPRICE2 = value; }
        }

        private double _PURCHASEPRICE3;
        public double PURCHASEPRICE3
        {
            get { return _PURCHASEPRICE3; }
            set { _PURCHASEPRICE3 = value; }
        }

        private double _PURCHASEPRICE4;
        public double PURCHASEPRICE4
        {
            get { return _PURCHASEPRICE4; }
            set { _PURCHASEPRICE4 = value; }
        }

    }
}
