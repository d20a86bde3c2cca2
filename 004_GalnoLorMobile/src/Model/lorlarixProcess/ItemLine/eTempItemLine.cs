/*
 * Fiche line for local SQLite storage, derived from the shared entity type. The constructor sets
 * defaults, and ID is an auto-increment primary key.
 */
using System;

namespace GalnoLor.Mobile.Model.lorlarixProcess.ItemLine
{
    public class eTempItemLine : GalnoLor.EntityMain.lorlarixProcess.ItemLine.eTempItemLine
    {
        public eTempItemLine()
        {
            ID = 0;
            FICHE_ID = 0;
            // IO_CODE starts as "C" and ACTIVEUNITNR as 1; the other numbers start at 0 and the
            // strings at "".
            IO_CODE = "C";
            SOURCE_ = 0;
            TRACKTYPE = 0;
            STOCK_CODE="";
            STOCK_NAME = "";
            UNIT1_NAME="";
            UNIT1_AMOUNT = 0;
            UNIT2_NAME = "";
            UNIT2_AMOUNT = 0;
            UNIT2_MULTIPLE = 0;
            UNIT3_NAME = "";
            UNIT3_AMOUNT = 0;
            UNIT3_MULTIPLE = 0;
            ACTIVEUNITNR = 1;
            CEVRIM = 0;
            BARCODE="";
            // AMOUNT is first set to 1 here, but a later assignment resets it to 0, so a new line
            // ends construction with AMOUNT 0.
            AMOUNT = 1;
            PRICE = 0;
            TOTAL = 0;
            DISC1_RATE = 0;
            DISC2_RATE = 0;
            DISC3_RATE = 0;
            DISC4_RATE = 0;
            DISC5_RATE = 0;
            DISC6_RATE = 0;
            DISC1_TOTAL = 0;
            DISC2_TOTAL = 0;
            DISC3_TOTAL = 0;
            DISC4_TOTAL = 0;
            DISC5_TOTAL = 0;
            DISC6_TOTAL = 0;
            ITEM_DISC_TOTAL = 0;
            GEN_DISC_TOTAL = 0;
            DISC_TOTAL = 0;
            LINE_NUMBER = 0;
            GENERAL_TOTAL = 0;
            NET_PRICE = 0;
            // DELIVERY_DATE is today's date as "yyyy-MM-dd" text, the same format as the header's
            // date fields.
            DELIVERY_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            DetailForScreen = "";
            WAREHOUSE_NR = 0;
            WAREHOUSE_NAME = "";
            // These later assignments win: after construction, AMOUNT, PRICE and TOTAL are all 0.
            AMOUNT = 0;
            PRICE = 0;
            TOTAL = 0;
            LINEEXP = "";
            LINEEXP2 = "";
            LINEEXP3 = "";
            VATRATE = 0;
            VATAMNT = 0;
            VATMATRAH = 0;
            SERIAL_NUMBERS = "";
            ITEM_SIZE = 0;
            ITEM_WEIGHT = 0;
            CURRENCY_PRICE = 0;
            CURRENCY_ORDERNO = 0;
            CURRENCY_CODE = "";
            CURRENCY_CURR = 0;
            CURRENCY_NETTOTAL = 0;
            SHELFCODE = "";
            SALESMAN_CODE = "";
            SOURCE_FICHEREF = 0;
            REMAINED_AMOUNT = 0;
            SHIPPED_AMOUNT =  0;
            AMOUNT_TOBE_DELIVERED = 0;
        }
        private int _ID;

        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get { return _ID; } set { _ID = value; } }
    }
}
