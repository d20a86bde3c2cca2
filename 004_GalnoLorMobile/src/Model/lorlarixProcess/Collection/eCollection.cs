/*
 * Collection record for local SQLite storage, derived from the shared entity type. The constructor
 * sets numbers to 0 and strings to "", and stamps DATE and EXPIRY_DATE with today's date. ID is an
 * auto-increment primary key.
 */
using System;

namespace GalnoLor.Mobile.Model.lorlarixProcess.Collection
{
    public class eCollection : GalnoLor.EntityMain.lorlarixProcess.Collection.eCollection
    {
        public eCollection()
        {
            ID = 0;
            GUID = "";
            STATUS = 0;
            CUSTOMER_CODE = "";
            CUSTOMER_NAME = "";
            // The date is the device's local date as "yyyy-MM-dd" text, with month and day
            // zero-padded by the format and the time of day dropped.
            DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            SOURCE = 0;
            CARD_CODE = "";
            CARD_NAME = "";
            SPECODE = "";
            DOCUMENT_NUMBER = "";
            TOTAL = 0;
            EXPLAIN1 = "";
            EXPLAIN2 = "";
            CREDITCARD_NUMBER = "";
            // EXPIRY_DATE starts as today rather than empty, so a record saved without setting it
            // carries its creation date.
            EXPIRY_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            BANK_CODE = "";
            BANK_BRANCH_CODE = "";
            CHECK_BOND_NUMBER = "";
            BANK_ACOUNT_NUMBER = "";
            TRCODE = 0;
            DOC_TYPE = 0;
            isCIRO = 0;
            EMAIL = "";
            BRANCH_NR = 0;
            DEPARTMENT_NR = 0;
            SALESMAN_CODE = "";
            LOGOREC_REFNO = 0;
            TRANSFER_ERROR = "";
            ORIGINAL_PAYER = "";
            PROJECT_CODE = "";
            CURRENCYTOTAL = 0;
            CURRENCYCURR = 0;
            CURRENCYNO = 0;
            CONTRACT_CODE = "";
            INSTALLMENTCOUNT= 0;
        }
        private int _ID;

        /// <summary>
        /// The 0 set in the constructor is replaced by SQLite on insert because of AutoIncrement.
        /// </summary>
        [SQLite.AutoIncrement, SQLite.PrimaryKey]
        public int ID { get { return _ID; } set { _ID = value; } }
    }
}
