/*
 * Defines two data holders. eCollection carries one collection record with party, card, bank,
 * document, currency and routing values. eCollectionSP carries a company reference, a reference
 * number, two codes, a begin and end date pair and a status. Dates are kept as yyyy-MM-dd strings
 * rather than DateTime, so comparing two of them as text follows date order only while that format
 * with four-digit years is kept. Every string getter in eCollection except GUID and RootUserCode
 * replaces a stored null; DATE and EXPIRY_DATE use today's date string for this, and the rest use
 * an empty string.
 */
using System;
using GalnoLor.EntityMain.Common.Company;

namespace GalnoLor.EntityMain.lorlarixProcess.Collection
{
    /// <summary>
    /// Every value is settable with no validation. Integer codes such as STATUS, SOURCE, TRCODE and
    /// DOC_TYPE start at 0, and nothing here restricts them to a fixed set of values.
    /// </summary>
    public class eCollection
    {
        /// <summary>
        /// A plain string: nothing here generates a GUID or checks its format, and it starts empty.
        /// </summary>
        private string _GUID;
        private int _STATUS;
        private int _CUSTOMER_ID;
        private string _CUSTOMER_CODE;
        private string _CUSTOMER_NAME;
        /// <summary>
        /// Kept as text. Parsing it back to DateTime is left to callers, and a value in another
        /// format is stored unchanged.
        /// </summary>
        private string _DATE;
        private int _SOURCE;
        private int _MAIN_CARD_ID;
        private string _CARD_CODE;
        private string _CARD_NAME;
        private string _SPECODE;
        private string _DOCUMENT_NUMBER;
        private double _TOTAL;
        private string _CREDITCARD_NUMBER;
        private string _EXPLAIN1;
        private string _EXPLAIN2;
        private string _EXPIRY_DATE;
        private string _BANK_CODE;
        private string _BANK_BRANCH_CODE;
        private string _CHECK_BOND_NUMBER;
        private string _BANK_ACOUNT_NUMBER;
        private int _TRCODE;
        private int _DOC_TYPE;
        /// <summary>
        /// An int rather than a bool; the constructor sets 0, and any integer may be stored.
        /// </summary>
        private int _isCIRO;
        private string _EMAIL;
        private string _COLLECTION_HEADER;
        private int _BRANCH_NR;
        private int _DEPARTMENT_NR;
        private string _SALESMAN_CODE;
        private int _LOGOREC_REFNO;
        private string _TRANSFER_ERROR;
        private string _ORIGINAL_PAYER;
        private Boolean _RootEnable;
        private Boolean _RootOrderEnable;
        private int _RootOrderNumber;
        private string _RootUserCode;
        private string _PROJECT_CODE;
        /// <summary>
        /// Unlike DATE, not set by the constructor; its getter returns an empty string until a
        /// value is assigned.
        /// </summary>
        private string _TIME;
        /// <summary>
        /// Stored independently of TOTAL; nothing here multiplies or divides one by the other.
        /// </summary>
        private double _CURRENCYTOTAL;
        private double _CURRENCYCURR;
        private int _CURRENCYNO;   
        private string _CONTRACT_CODE;
        private int _INSTALLMENTCOUNT;

        /// <summary>
        /// CUSTOMER_ID, MAIN_CARD_ID, COLLECTION_HEADER and TIME are not assigned here. The two
        /// ints stay at their default of 0, and the two strings read as empty through their
        /// getters, so a fresh object shows the same values either way.
        /// </summary>
        public eCollection() 
        {
            this.GUID = ""; 
            this.STATUS = 0; 
            this.CUSTOMER_CODE = ""; 
            this.CUSTOMER_NAME = ""; 
            // Formats today's local date with a custom pattern. The dashes in it are literal
            // rather than the culture's date separator, so year, month and day are joined by
            // dashes.
            this.DATE = DateTime.Now.Date.ToString("yyyy-MM-dd"); 
            this.SOURCE = 0; 
            this.CARD_CODE = ""; 
            this.CARD_NAME = ""; 
            this.SPECODE = ""; 
            this.DOCUMENT_NUMBER = ""; 
            this.TOTAL = 0; 
            this.CREDITCARD_NUMBER = ""; 
            this.EXPLAIN1 = ""; 
            this.EXPLAIN2 = ""; 
            // Also starts at today's date, not at a date in the future.
            this.EXPIRY_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd"); 
            this.BANK_CODE = ""; 
            this.BANK_BRANCH_CODE = ""; 
            this.CHECK_BOND_NUMBER = ""; 
            this.BANK_ACOUNT_NUMBER = ""; 
            this.TRCODE = 0; 
            this.DOC_TYPE = 0; 
            this.isCIRO = 0; 
            this.EMAIL = ""; 
            this.BRANCH_NR = 0; 
            this.DEPARTMENT_NR = 0; 
            this.SALESMAN_CODE = ""; 
            this.LOGOREC_REFNO = 0; 
            this.TRANSFER_ERROR = ""; 
            this.ORIGINAL_PAYER = ""; 
            this.RootEnable = false; 
            this.RootOrderEnable = false;
            this.RootOrderNumber = 0;
            this.RootUserCode="";
            this.PROJECT_CODE = "";
            this.CURRENCYTOTAL = 0.0;
            this.CURRENCYCURR = 0.0;
            this.CURRENCYNO = 0;
            this.CONTRACT_CODE = "";
            this.INSTALLMENTCOUNT = 0; 
        }

        /// <summary>
        /// Returns null if null is assigned; unlike most string properties here, it has no
        /// empty-string fallback.
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }
        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        public int CUSTOMER_ID
        {
            get { return _CUSTOMER_ID; }
            set { _CUSTOMER_ID = value; }
        }
        public string CUSTOMER_CODE
        {
            get { return _CUSTOMER_CODE == null ? "" : _CUSTOMER_CODE; }
            set { _CUSTOMER_CODE = value; }
        }
        public string CUSTOMER_NAME
        {
            get { return _CUSTOMER_NAME == null ? "" : _CUSTOMER_NAME; }
            set { _CUSTOMER_NAME = value; }
        }
        public string DATE
        {
            // A stored null reads as today's date string, computed at each read. Two reads either
            // side of midnight therefore return different days, and after a null assignment the
            // property never returns null.
            get { return _DATE == null ? DateTime.Now.Date.ToString("yyyy-MM-dd") : _DATE; }
            set { _DATE = value; }
        }
        public int SOURCE
        {
            get { return _SOURCE; }
            set { _SOURCE = value; }
        }
        public int MAIN_CARD_ID
        {
            get { return _MAIN_CARD_ID; }
            set { _MAIN_CARD_ID = value; }
        }
        public string CARD_CODE
        {
            get { return _CARD_CODE == null ? "" : _CARD_CODE; }
            set { _CARD_CODE = value; }
        }
        public string CARD_NAME
        {
            get { return _CARD_NAME == null ? "" : _CARD_NAME; }
            set { _CARD_NAME = value; }
        }
        public string SPECODE
        {
            get { return _SPECODE == null ? "" : _SPECODE; }
            set { _SPECODE = value; }
        }
        public string DOCUMENT_NUMBER
        {
            get { return _DOCUMENT_NUMBER == null ? "" : _DOCUMENT_NUMBER; }
            set { _DOCUMENT_NUMBER = value; }
        }
        public double TOTAL
        {
            get { return _TOTAL; }
            set { _TOTAL = value; }
        }
        public string CREDITCARD_NUMBER
        {
            get { return _CREDITCARD_NUMBER == null ? "" : _CREDITCARD_NUMBER; }
            set { _CREDITCARD_NUMBER = value; }
        }
        public string EXPLAIN1
        {
            get { return _EXPLAIN1 == null ? "" : _EXPLAIN1; }
            set { _EXPLAIN1 = value; }
        }
        public string EXPLAIN2
        {
            get { return _EXPLAIN2 == null ? "" : _EXPLAIN2; }
            set { _EXPLAIN2 = value; }
        }
        public string EXPIRY_DATE
        {
            get { return _EXPIRY_DATE == null ? DateTime.Now.Date.ToString("yyyy-MM-dd") : _EXPIRY_DATE; }
            set { _EXPIRY_DATE = value; }
        }
        public string BANK_CODE
        {
            get { return _BANK_CODE == null ? "" : _BANK_CODE; }
            set { _BANK_CODE = value; }
        }
        public string BANK_BRANCH_CODE
        {
            get { return _BANK_BRANCH_CODE == null ? "" : _BANK_BRANCH_CODE; }
            set { _BANK_BRANCH_CODE = value; }
        }
        public string CHECK_BOND_NUMBER
        {
            get { return _CHECK_BOND_NUMBER == null ? "" : _CHECK_BOND_NUMBER; }
            set { _CHECK_BOND_NUMBER = value; }
        }
        public string BANK_ACOUNT_NUMBER
        {
            get { return _BANK_ACOUNT_NUMBER == null ? "" : _BANK_ACOUNT_NUMBER; }
            set { _BANK_ACOUNT_NUMBER = value; }
        }
        public int TRCODE
        {
            get { return _TRCODE; }
            set { _TRCODE = value; }
        }
        public int DOC_TYPE
        {
            get { return _DOC_TYPE; }
            set { _DOC_TYPE = value; }
        }
        public int isCIRO
        {
            get { return _isCIRO; }
            set { _isCIRO = value; }
        }
        public string EMAIL
        {
            get { return _EMAIL == null ? "" : _EMAIL; }
            set { _EMAIL = value; }
        }
        public string COLLECTION_HEADER
        {
            get { return _COLLECTION_HEADER == null ? "" : _COLLECTION_HEADER; }
            set { _COLLECTION_HEADER = value; }
        }
        public int BRANCH_NR
        {
            get { return _BRANCH_NR; }
            set { _BRANCH_NR = value; }
        }
        public int DEPARTMENT_NR
        {
            get { return _DEPARTMENT_NR; }
            set { _DEPARTMENT_NR = value; }
        }
        public string SALESMAN_CODE
        {
            get { return _SALESMAN_CODE == null ? "" : _SALESMAN_CODE; }
            set { _SALESMAN_CODE = value; }
        }
        public int LOGOREC_REFNO
        {
            get { return _LOGOREC_REFNO; }
            set { _LOGOREC_REFNO = value; }
        }
        public string TRANSFER_ERROR
        {
            get { return _TRANSFER_ERROR == null ? "" : _TRANSFER_ERROR; }
            set { _TRANSFER_ERROR = value; }
        }
        public string ORIGINAL_PAYER
        {
            get { return _ORIGINAL_PAYER == null ? "" : _ORIGINAL_PAYER; }
            set { _ORIGINAL_PAYER = value; }
        }
        /// <summary>
        /// RootEnable and RootOrderEnable are independent flags; nothing here requires
        /// RootOrderNumber to be nonzero when either is true.
        /// </summary>
        public Boolean RootEnable
        {
            get { return _RootEnable; }
            set { _RootEnable = value; }
        }
        public Boolean RootOrderEnable
        {
            get { return _RootOrderEnable; }
            set { _RootOrderEnable = value; }
        }
        public int RootOrderNumber
        {
            get { return _RootOrderNumber; }
            set { _RootOrderNumber = value; }
        }
        /// <summary>
        /// Like GUID, returns a stored null as null.
        /// </summary>
        public string RootUserCode
        {
            get { return _RootUserCode; }
            set { _RootUserCode = value; }
        }
        public string PROJECT_CODE
        {
            get { return _PROJECT_CODE == null ? "" : _PROJECT_CODE; }
            set { _PROJECT_CODE = value; }
        }
        public string TIME
        {
            get { return _TIME == null ? "" : _TIME; }
            set { _TIME = value; }
        }
        public double CURRENCYTOTAL
        {
            get { return _CURRENCYTOTAL; }
            set { _CURRENCYTOTAL = value; }
        }
        public double CURRENCYCURR
        {
            get { return _CURRENCYCURR; }
            set { _CURRENCYCURR = value; }
        }
        public int CURRENCYNO
        {
            get { return _CURRENCYNO; }
            set { _CURRENCYNO = value; }
        }
        public string CONTRACT_CODE
        {
            get { return _CONTRACT_CODE == null ? "" : _CONTRACT_CODE; }
            set { _CONTRACT_CODE = value; }
        }
        /// <summary>
        /// Starts at 0; nothing here rejects zero or negative counts.
        /// </summary>
        public int INSTALLMENTCOUNT
        {
            get { return _INSTALLMENTCOUNT; }
            set { _INSTALLMENTCOUNT = value; }
        }   
    }
    /// <summary>
    /// A separate holder whose Company starts null. Code that reads Company's members must assign
    /// it first, or it will throw a NullReferenceException.
    /// </summary>
    public class eCollectionSP 
    {
        private eCompanyInfo _Company;
        private int _RefNo;
        private string _CustomerCode;
        private string _SalesmanCode;
        private string _BeginDate;
        private string _EndDate;
        private int _Status;

        public eCollectionSP() 
        {
        this.Company = null;
        this.RefNo = 0;
        this.CustomerCode = "";
        this.SalesmanCode = "" ;
        // Both ends start at today's date string, so a fresh instance holds a pair whose start
        // equals its end.
        this.BeginDate = DateTime.Now.Date.ToString("yyyy-MM-dd") ;
        this.EndDate = DateTime.Now.Date.ToString("yyyy-MM-dd") ;
        this.Status = 0 ; 
        }
        public eCompanyInfo Company
        {
            get { return _Company; }
            set { _Company = value; }
        }
        public int RefNo
        {
            get { return _RefNo; }
            set { _RefNo = value; }
        }
        /// <summary>
        /// Has no null fallback, while SalesmanCode below does; assigning null here reads back as
        /// null.
        /// </summary>
        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }
        public string SalesmanCode
        {
            get { return _SalesmanCode == null ? "" : _SalesmanCode; }
            set {_SalesmanCode = value; }
        }
        /// <summary>
        /// Stored as text, with no check that BeginDate is not after EndDate.
        /// </summary>
        public string BeginDate
        {
            get { return _BeginDate; }
            set { _BeginDate = value; }
        }
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }
}
