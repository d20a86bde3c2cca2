/*
 * Fiche header for local SQLite storage, derived from the shared entity type. The constructor sets
 * its fields to defaults: zeros, empty strings and false flags. DATE, DELIVERYDATE and EXP_DATE
 * get today's date as "yyyy-MM-dd" text, and TIME gets the current time as "HH:mm" text. A few
 * fields start with fixed codes instead of empty text: CURRENCY_CODE "TL", ORDER_DOCUMENT_TYPE "X"
 * and VAT_STATUS "H". ID is an auto-increment primary key.
 */
using System;

namespace GalnoLor.Mobile.Model.lorlarixProcess.Fiche
{
    public class eTempFiche : GalnoLor.EntityMain.lorlarixProcess.Fiche.eTempFiche
    {
        public eTempFiche()
        {
            ID = 0;
            GUID = "";
            STATUS = 0;
            SOURCE = 0;
            DORLEVEL_REC_REFNO = 0;
            COMMON_REFNO = 0;
            DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            // Hour and minute are padded to two digits by hand. For example, 9 hours 5 minutes
            // gives "09:05", while 14:30 stays "14:30".
            string Saat, Dakika;
            if (DateTime.Now.Hour.ToString().Length <= 1)
            {
                Saat = "0" + DateTime.Now.Hour.ToString();
            }
            else
            {
                Saat = DateTime.Now.Hour.ToString();
            }
            if (DateTime.Now.Minute.ToString().Length <= 1)
            {
                Dakika = "0" + DateTime.Now.Minute.ToString();
            }
            else
            {
                Dakika = DateTime.Now.Minute.ToString();
            }
            TIME = Saat + ":" + Dakika;
            DELIVERYDATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            TRCODE = 0;
            WAREHOUSE_NR = 0;
            WAREHOUSE_NAME = "";
            SALESMAN_CODE = "";
            CUSTOMERCODE = "";
            CUSTOMERNAME = "";
            ADDRESS = "";
            COUNTRY = "";
            CITY = "";
            TOWN = "";
            TAXOFFICE = "";
            TAXNUMBER = "";
            TCKNUMBER = "";
            PAYMENT_CODE = "";
            DOCUMENT_NUMBER = "";
            SPECODE1 = "";
            GEN_EXPL1 = "";
            GEN_EXPL2 = "";
            GEN_EXPL3 = "";
            GEN_EXPL4 = "";
            GEN_EXPL5 = "";
            VAT_RATE = 0;
            VAT_TOTAL = 0;
            BRUT_TOTAL = 0;
            TOTAL_DISCOUNTS = 0;
            SUBTOTAL = 0;
            LINE_DISCOUNTS = 0;
            GENERAL_TOTAL = 0;
            IS_EINVOCE_CUSTOMER = 0;
            EMAIL = "";
            BRANCH_NR = 0;
            TRANSFER_ERROR = "";
            CREATE_INVOICE_AFTERORDER = false;
            CREATE_WAYBILL_AFTERORDER = false;
            USER_CASH_CODE = "";
            CURRENCY_ORDERNO = 0;
            // The currency starts as "TL" rather than empty, unlike eTempItemLine, whose
            // CURRENCY_CODE starts as "".
            CURRENCY_CODE = "TL";
            CURRENCY_CURR = 0;
            CURRENCY_TOTAL = 0;
            SHIPPED_TYPE = 0;
            isORDER_CONFIRMED = false;
            ROOT_ENABLE = false;
            ROOT_ORDER_ENABLE = false;
            ROOT_ORDER_NUMBER = 0;
            ROOT_USERCODE = "";
            DEPARTMENT_NR = 0;
            GENDISC1RATE = 0;
            GENDISC1TOTAL = 0;
            GENDISC2RATE = 0;
            GENDISC2TOTAL = 0;
            GENDISC3RATE = 0;
            GENDISC3TOTAL = 0;
            DOCUMENT_TYPE = 0;
            PROJECT_CODE = "";
            ORDER_STATUS = 0;
            ORDER_DOCUMENT_TYPE = "X";
            VAT_STATUS = "H";
            EXP_DAY = 0;
            EXP_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            isORDERUPDATE = false;
            E_DOCUMENT_TYPE = 0;
        }
        private int _ID;

        /// <summary>
        /// SQLite replaces the constructor's 0 with a generated key on insert.
        /// </summary>
        [SQLite.PrimaryKey, SQLite.AutoIncrement]
        public int ID { get { return _ID; } set { _ID = value; } }
    }
}
