/*
 * Currency rate row for local SQLite storage. The constructor sets zero and empty defaults and
 * today's date as "yyyy-MM-dd" text, and ID is an auto-increment primary key.
 */
using System;

namespace GalnoLor.Mobile.Model.Currency
{
    public class eCurrencyRate:GalnoLor.EntityMain.Currency.eCurrencyRate
    {
        public eCurrencyRate()
        {
            ID = 0;
            CURDATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            CURNUMBER = 0;
            CURCODE = "";
            CURNAME = "";
            CURVALUE = 0;
        }
        private int _ID;

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get { return _ID; } set { _ID = value; } }
    }
}
