/*
 * Describes one price entry for a stock item: type, name, customer and stock codes, amount,
 * currency, validity dates, price number, a second amount NEWPRICE, and group and special codes.
 * Every property only stores and returns its field. The code and group fields report null as "",
 * while NAME, CURRENCY_NAME, BEGDATE, ENDDATE and STOCKNAME return whatever was assigned, null
 * included.
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockPrice
    {
        /// <summary>
        /// Defaults are TYPE 2, PRICE_NO 1, CURRENCY 0 with CURRENCY_NAME "TL", and empty strings
        /// for the dates and codes. The two currency fields are set independently, so changing
        /// CURRENCY does not update CURRENCY_NAME.
        /// </summary>
        public eStockPrice()
        {
            TYPE = 2;
            NAME = "";
            CUSTOMERCODE = "";
            STOCKCODE = "";
            PRICE = 0;
            CURRENCY = 0;
            CURRENCY_NAME = "TL";
            BEGDATE = "";
            ENDDATE = "";
            STOCKNAME = "";
            NEWPRICE = 0;
            STGRPCODE  = "";
            SPECODE = "";
            SPECODE2  = "";
            SPECODE3  = "";
            SPECODE4  = "";
            SPECODE5 = "";

            PRICE_NO = 1;
        }

        private int _TYPE;
        public int TYPE
        {
            get { return _TYPE; }
            set { _TYPE = value; }
        }

        private string _NAME;
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }

        private String _CUSTOMERCODE;
        public String CUSTOMERCODE
        {
            get { return _CUSTOMERCODE != null ? _CUSTOMERCODE : ""; }
            set { _CUSTOMERCODE = value; }
        }

        private String _STOCKCODE;
        public String STOCKCODE
        {
            get { return _STOCKCODE != null ? _STOCKCODE : ""; }
            set { _STOCKCODE = value; }
        }

        private double _PRICE;
        public double PRICE
        {
            get { return _PRICE; }
            set { _PRICE = value; }
        }

        private int _CURRENCY;
        public int CURRENCY
        {
            get { return _CURRENCY; }
            set { _CURRENCY = value; }
        }

        private string _CURRENCY_NAME;
        public string CURRENCY_NAME
        {
            get { return _CURRENCY_NAME; }
            set { _CURRENCY_NAME = value; }
        }

        /// <summary>
        /// BEGDATE and ENDDATE are plain strings with no parsing or format check, and both are ""
        /// on a new price. Code that turns them into dates must handle empty text.
        /// </summary>
        private string _BEGDATE;
        public string BEGDATE
        {
            get { return _BEGDATE; }
            set { _BEGDATE = value; }
        }

        private string _ENDDATE;
        public string ENDDATE
        {
            get { return _ENDDATE; }
            set { _ENDDATE = value; }
        }

        private int _PRICE_NO;
        public int PRICE_NO
        {
            get { return _PRICE_NO; }
            set { _PRICE_NO = value; }
        }

        private string _STOCKNAME;
        public string STOCKNAME
        {
            get { return _STOCKNAME; }
            set { _STOCKNAME = value; }
        }

        /// <summary>
        /// NEWPRICE is a separate field from PRICE. Nothing in the class copies one into the other,
        /// so both must be set explicitly.
        /// </summary>
        private double _NEWPRICE;
        public double NEWPRICE
        {
            get { return _NEWPRICE; }
            set { _NEWPRICE = value; }
        }

        private string _STGRPCODE;
        public string STGRPCODE
        {
            get { return _STGRPCODE != null ? _STGRPCODE : ""; }
            set { _STGRPCODE = value; }
        }

        /// <summary>
        /// The first special code is named SPECODE here but SPECODE1 on eStockCard, so mapping
        /// between the two types must pair them by hand.
        /// </summary>
        private string _SPECODE;
        public string SPECODE
        {
            get { return _SPECODE != null ? _SPECODE : ""; }
            set { _SPECODE = value; }
        }

        private string _SPECODE2;
        public string SPECODE2
        {
            get { return _SPECODE2 != null ? _SPECODE2 : ""; }
            set { _SPECODE2 = value; }
        }

        private string _SPECODE3;
        public string SPECODE3
        {
            get { return _SPECODE3 != null ? _SPECODE3 : ""; }
            set { _SPECODE3 = value; }
        }

        private string _SPECODE4;
        public string SPECODE4
        {
            get { return _SPECODE4 != null ? _SPECODE4 : ""; }
            set { _SPECODE4 = value; }
        }

        private string _SPECODE5;
        public string SPECODE5
        {
            get { return _SPECODE5 != null ? _SPECODE5 : ""; }
            set { _SPECODE5 = value; }
        }

    }
}
