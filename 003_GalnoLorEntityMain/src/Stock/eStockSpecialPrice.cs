/*
 * Holds one special price entry for a stock code: a type, four prices, a currency number and name,
 * begin and end dates as text, a price group and six discount values. The constructor yields a
 * record ready to fill, with TYPE 2, CURRENCY 0 named "TL", zero prices and discounts, and empty
 * strings. Only STOCKCODE and PRICE_GROUP return "" for a null field; the other strings return
 * whatever was assigned.
 */
namespace GalnoLor.EntityMain.Stock
{
    public class eStockSpecialPrice
    {
        int _TYPE;
        string _STOCKCODE;
        double _PRICE1;
        double _PRICE2;
        double _PRICE3;
        double _PRICE4;
        int _CURRENCY;
        string _CURRENCY_NAME;
        /// <summary>
        /// BEGDATE and ENDDATE are strings that start empty; no date format or ordering between
        /// them is checked here.
        /// </summary>
        string _BEGDATE;
        string _ENDDATE;
        string _PRICE_GROUP;
        /// <summary>
        /// Discounts are plain doubles with no range check, so negative values or values above 100
        /// are stored as given.
        /// </summary>
        double _DISCOUNT1;
        double _DISCOUNT2;
        double _DISCOUNT3;
        double _DISCOUNT4;
        double _DISCOUNT5;
        double _DISCOUNT6;
        
        

        /// <summary>
        /// The currency number and currency name are separate fields; the constructor pairs 0 with
        /// "TL", but nothing keeps them in step when either changes later.
        /// </summary>
        public eStockSpecialPrice()
        {
            //Şablonlama
            TYPE = 2;
            STOCKCODE = "";
            PRICE1 = 0;
            PRICE2 = 0;
            PRICE3 = 0;
            PRICE4 = 0;
            CURRENCY = 0;
            CURRENCY_NAME = "TL";
            BEGDATE="";
            ENDDATE="";
            PRICE_GROUP = "";
            DISCOUNT1 = 0;
            DISCOUNT2 = 0;
            DISCOUNT3 = 0;
            DISCOUNT4 = 0;
            DISCOUNT5 = 0;
            DISCOUNT6=0;




        }


        public int TYPE { get { return _TYPE; } set { _TYPE = value; } }
        public string STOCKCODE { get { if (_STOCKCODE != null) { return _STOCKCODE; } else { return ""; } } set { _STOCKCODE = value; } }
        public double PRICE1 { get { return _PRICE1; } set { _PRICE1 = value; } }
        public double PRICE2 { get { return _PRICE2; } set { _PRICE2 = value; } }
        public double PRICE3 { get { return _PRICE3; } set { _PRICE3 = value; } }
        public double PRICE4 { get { return _PRICE4; } set { _PRICE4 = value; } }
        public int CURRENCY { get { return _CURRENCY; } set { _CURRENCY = value; } }
        /// <summary>
        /// CURRENCY_NAME, BEGDATE and ENDDATE have no null guard and read back null if null is
        /// assigned.
        /// </summary>
        public string CURRENCY_NAME { get { return _CURRENCY_NAME; } set { _CURRENCY_NAME = value; } }
        public string BEGDATE { get { return _BEGDATE; } set { _BEGDATE = value; } }
        public string ENDDATE { get { return _ENDDATE; } set { _ENDDATE = value; } }
        public string PRICE_GROUP { get { if (_PRICE_GROUP != null) { return _PRICE_GROUP; } else { return ""; } } set { _PRICE_GROUP = value; } }
        public double DISCOUNT1 { get { return _DISCOUNT1; } set { _DISCOUNT1 = value; } }
        public double DISCOUNT2 { get { return _DISCOUNT2; } set { _DISCOUNT2 = value; } }
        public double DISCOUNT3 { get { return _DISCOUNT3; } set { _DISCOUNT3 = value; } }
        public double DISCOUNT4 { get { return _DISCOUNT4; } set { _DISCOUNT4 = value; } }
        public double DISCOUNT5 { get { return _DISCOUNT5; } set { _DISCOUNT5 = value; } }
        public double DISCOUNT6 { get { return _DISCOUNT6; } set { _DISCOUNT6 = value; } }
       



    }
}
