/*
 * Holds one fiche header as a mutable record of codes, names, address parts, money totals,
 * discount levels, currency values and flags, with no logic beyond defaults and null handling. The
 * constructor stamps today's local date into DATE, DELIVERYDATE and EXP_DATE and the current hour
 * and minute into TIME, then gives every other settable property a starting value. Many string
 * getters turn a null field into an empty string, some by writing "" back into the field and some
 * by only returning it. GEN_DISC_TOTAL is computed on each read from the three per-level discount
 * totals. No setter validates, converts or recomputes anything.
 */
namespace GalnoLor.EntityMain.lorlarixProcess.Fiche
{
    using System;
    using GalnoLor.EntityMain;
    using GalnoLor.EntityMain.lorlarixProcess.ItemLine;


    public class eTempFiche
    {
        /// <summary>
        /// After the constructor runs, every string field holds a non-null value except
        /// _SALESMAN_NAME, so a null can otherwise reappear only through an explicit null
        /// assignment.
        /// </summary>
        private string _GUID;
        private int _STATUS;
        private int _SOURCE;
        private int _TRCODE;

        /// <summary>
        /// Dates and time are kept as text, not DateTime, so their format is whatever the last
        /// setter wrote; the constructor writes yyyy-MM-dd for dates and HH:mm for the time.
        /// </summary>
        private string _DATE;
        private string _TIME;
        private string _DELIVERYDATE;

        private int _BRANCH_NR;
        private int _WAREHOUSE_NR;
        private string _WAREHOUSE_NAME;
        private string _SALESMAN_CODE;
        private string _SALESMAN_NAME;
        private string _CUSTOMERCODE;
        private string _CUSTOMERNAME;
        private string _ADDRESS;
        private string _COUNTRY;
        private string _CITY;
        private string _TOWN;
        private string _TAXOFFICE;
        private string _TAXNUMBER;
        private string _TCKNUMBER;
        private string _PAYMENT_CODE;
        private string _DOCUMENT_NUMBER;
        private string _SPECODE1;
        private string _GEN_EXPL1;
        private string _GEN_EXPL2;
        private string _GEN_EXPL3;
        private string _GEN_EXPL4;
        private string _GEN_EXPL5;
        /// <summary>
        /// Money and rate fields are double, so sums carry binary floating-point rounding, and
        /// nothing in this class rounds them or checks that they agree with each other.
        /// </summary>
        private double _VAT_RATE;
        private double _VAT_TOTAL;
        private double _BRUT_TOTAL;
        private double _LINE_DISCOUNTS;
        private double _TOTAL_DISCOUNTS;
        private double _SUBTOTAL;
        private double _GENERAL_TOTAL;
        /// <summary>
        /// These two flags are int rather than bool; any integer a caller sets is stored and
        /// returned unchanged.
        /// </summary>
        private int _IS_EINVOCE_CUSTOMER;
        private int _IS_EARCHIEVE_CUSTOMER;
        private string _EMAIL;
        private string _TRANSFER_ERROR;

        private bool _CREATE_INVOICE_AFTERORDER;
        private bool _CREATE_WAYBILL_AFTERORDER;

        /// <summary>
        /// Both reference numbers start at 0, and the class treats 0 like any other assigned value.
        /// </summary>
        private int _DORLEVEL_REC_REFNO;
        private int _COMMON_REFNO;

        /// <summary>
        /// _USER_CASH_CODE is read through a null guard, while _CURRENCY_CODE is not, so
        /// CURRENCY_CODE can return null after a null assignment even though it starts as "TL".
        /// </summary>
        private string _USER_CASH_CODE;
        private int _CURRENCY_ORDERNO;
        private string _CURRENCY_CODE;
        private double _CURRENCY_CURR;
        private double _CURRENCY_TOTAL;


        private int _SHIPPED_TYPE;
        private bool _isORDER_CONFIRMED;

        private bool _ROOT_ENABLE;
        private bool _ROOT_ORDER_ENABLE;
        private int _ROOT_ORDER_NUMBER;
        private string _ROOT_USERCODE;
        private int _DEPARTMENT_NR;

        /// <summary>
        /// Three discount levels, each a rate plus a total; only the totals feed GEN_DISC_TOTAL,
        /// and nothing here derives a total from its rate or a rate from its total.
        /// </summary>
        private double _GENDISC1RATE;
        private double _GENDISC1TOTAL;
        private double _GENDISC2RATE;
        private double _GENDISC2TOTAL;
        private double _GENDISC3RATE;
        private double _GENDISC3TOTAL;
        private int _DOCUMENT_TYPE;

        private string _PROJECT_CODE;
        private int _ORDER_STATUS;
        private string _ORDER_DOCUMENT_TYPE;
        private string _VAT_STATUS;

        /// <summary>
        /// _EXP_DAY and _EXP_DATE are stored independently, so changing one never recomputes the
        /// other.
        /// </summary>
        private int _EXP_DAY;
        private string _EXP_DATE;
        private double _GEN_DISC_TOTAL;
        private bool _isORDERUPDATE;

        /// <summary>
        /// _LISTPRICE_NO is, with _DOCUMENT_TYPE, one of the two numeric fields the constructor
        /// starts at a non-zero value.
        /// </summary>
        private string _CONDITION_CODE;
        private int _E_DOCUMENT_TYPE;
        private int _LISTPRICE_NO;
        #region Properties

        /// <summary>
        /// Assigns through the public setters; since each setter is a bare assignment with no side
        /// effects, the order of these statements does not change the result.
        /// </summary>
        public eTempFiche()
        {
            this.GUID = "";
            this.STATUS = 0;
            this.SOURCE = 0;

            this.DORLEVEL_REC_REFNO = 0;
            this.COMMON_REFNO = 0;

            // hour and minute are padded by hand so TIME always has the two-digit HH:mm shape.
            string hour;
            string minute;


            // DateTime.Now is local time; the yyyy-MM-dd format keeps only the date part, so DATE,
            // DELIVERYDATE and EXP_DATE all begin as today's text.
            this.DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");

            // Hour runs 0 to 23, so its string has one or two characters and only a single
            // character gets a "0" prefix: at 9 the string "9" has length 1 and becomes "09",
            // while 14 stays "14".
            hour = DateTime.Now.Hour.ToString().Length <= 1 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
            // Same padding for minutes 0 to 59: 5 becomes "05", 30 stays "30".
            minute = DateTime.Now.Minute.ToString().Length <= 1 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
            // Example: 9 hours and 5 minutes give "09:05"; seconds are not kept.
            this.TIME = hour + ":" + minute;

            // Delivery date starts on the same day as DATE; a caller needing a later delivery must
            // overwrite it.
            this.DELIVERYDATE = DateTime.Now.Date.ToString("yyyy-MM-dd");

            // Numbers start at 0 and strings at "", so the getters' null guards do not come into
            // play right after construction.
            this.TRCODE = 0;
            this.WAREHOUSE_NR = 0;
            this.WAREHOUSE_NAME = "";
            this.SALESMAN_CODE = "";
            this.CUSTOMERCODE = "";
            this.CUSTOMERNAME = "";
            this.ADDRESS = "";
            this.COUNTRY = "";
            this.CITY = "";
            this.TOWN = "";
            this.TAXOFFICE = "";
            this.TAXNUMBER = "";
            this.TCKNUMBER = "";
            this.PAYMENT_CODE = "";
            this.DOCUMENT_NUMBER = "";
            this.SPECODE1 = "";
            this.GEN_EXPL1 = "";
            this.GEN_EXPL2 = "";
            this.GEN_EXPL3 = "";
            this.GEN_EXPL4 = "";
            this.GEN_EXPL5 = "";
            this.VAT_RATE = 0;
            this.VAT_TOTAL = 0;
            this.BRUT_TOTAL = 0;
            this.TOTAL_DISCOUNTS = 0;
            this.SUBTOTAL = 0;
            this.LINE_DISCOUNTS = 0;
            this.GENERAL_TOTAL = 0;
            this.IS_EINVOCE_CUSTOMER = 0;
            this.IS_EARCHIEVE_CUSTOMER = 0;
            this.EMAIL = "";

            this.BRANCH_NR = 0;
            this.TRANSFER_ERROR = "";

            // Both after-order flags start false and are independent; the class allows both to be
            // true at once.
            this.CREATE_INVOICE_AFTERORDER = false;
            this.CREATE_WAYBILL_AFTERORDER = false;

            this.USER_CASH_CODE = "";
            this.CURRENCY_ORDERNO = 0;
            // CURRENCY_CODE starts as the literal "TL" with CURRENCY_CURR at 0; the class does not
            // tie the code to a rate or recompute CURRENCY_TOTAL when either changes.
            this.CURRENCY_CODE = "TL";
            this.CURRENCY_CURR = 0;
            this.CURRENCY_TOTAL = 0;

            this.SHIPPED_TYPE = 0;
            this.isORDER_CONFIRMED = false;

            this.ROOT_ENABLE = false;
            this.ROOT_ORDER_ENABLE = false;
            this.ROOT_ORDER_NUMBER = 0;
            this.ROOT_USERCODE = "";
            this.DEPARTMENT_NR = 0;

            // All six discount values start at 0, so GEN_DISC_TOTAL of a fresh instance is 0.
            this.GENDISC1RATE = 0;
            this.GENDISC1TOTAL = 0;
            this.GENDISC2RATE = 0;
            this.GENDISC2TOTAL = 0;
            this.GENDISC3RATE = 0;
            this.GENDISC3TOTAL = 0;
            // DOCUMENT_TYPE starts at 2 while E_DOCUMENT_TYPE starts at 0; code relying on
            // defaults must allow for the difference.
            this.DOCUMENT_TYPE = 2;

            this.PROJECT_CODE = "";
            this.ORDER_STATUS = 0;
            // These two get the one-letter literals "X" and "H" rather than "", so a fresh
            // instance is never blank here; their getters return "" only after an explicit null
            // assignment.
            this.ORDER_DOCUMENT_TYPE = "X";
            this.VAT_STATUS = "H";

            
            // EXP_DATE is stored as today here, so its getter's own today fallback applies only
            // after a caller assigns null.
            this.EXP_DAY = 0;
            this.EXP_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            this.isORDERUPDATE = false;

            this.CONDITION_CODE = "";
            this.E_DOCUMENT_TYPE = 0;
            // LISTPRICE_NO starts at 1, not 0.
            this.LISTPRICE_NO = 1;
        }

        /// <summary>
        /// Starts as "", not a generated identifier, and has no null guard; a caller must assign
        /// any identifier it needs.
        /// </summary>
        public string GUID
        {
            get
            {
                return this._GUID;
            }
            set
            {
                this._GUID = value;
            }
        }

        /// <summary>
        /// STATUS, SOURCE and TRCODE accept any int with no range check.
        /// </summary>
        public int STATUS
        {
            get
            {
                return this._STATUS;
            }
            set
            {
                this._STATUS = value;
            }
        }
        public int SOURCE
        {
            get
            {
                return this._SOURCE;
            }
            set
            {
                this._SOURCE = value;
            }
        }
        public int TRCODE
        {
            get
            {
                return this._TRCODE;
            }
            set
            {
                this._TRCODE = value;
            }
        }
        /// <summary>
        /// No null guard and no format check: any string set here, including null, is returned
        /// unchanged.
        /// </summary>
        public string DATE
        {
            get
            {
                return this._DATE;
            }
            set
            {
                this._DATE = value;
            }
        }

        /// <summary>
        /// A set value need not follow the HH:mm shape the constructor produces; nothing re-formats
        /// it.
        /// </summary>
        public string TIME
        {
            get
            {
                return this._TIME;
            }
            set
            {
                this._TIME = value;
            }
        }
        public string DELIVERYDATE
        {
            get
            {
                return this._DELIVERYDATE;
            }
            set
            {
                this._DELIVERYDATE = value;
            }
        }
        public int BRANCH_NR
        {
            get
            {
                return this._BRANCH_NR;
            }
            set
            {
                this._BRANCH_NR = value;
            }
        }
        public int WAREHOUSE_NR
        {
            get
            {
                return this._WAREHOUSE_NR;
            }
            set
            {
                this._WAREHOUSE_NR = value;
            }
        }
        /// <summary>
        /// Returns "" for a null field but leaves the field null, so every read repeats the check.
        /// </summary>
        public string WAREHOUSE_NAME
        {
            get
            {
                if (this._WAREHOUSE_NAME != null)
                {
                    return this._WAREHOUSE_NAME;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._WAREHOUSE_NAME = value;
            }
        }
        /// <summary>
        /// Same non-writing guard as WAREHOUSE_NAME.
        /// </summary>
        public string SALESMAN_CODE
        {
            get
            {
                if (this._SALESMAN_CODE != null)
                {
                    return this._SALESMAN_CODE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._SALESMAN_CODE = value;
            }
        }
        /// <summary>
        /// The one string the constructor skips, so a fresh instance holds null here; the first
        /// read stores "" in the field, which then stays "" until set again.
        /// </summary>
        public string SALESMAN_NAME
        {
            get
            {
                if (this._SALESMAN_NAME == null)
                {
                    this._SALESMAN_NAME = "";
                }
                return this._SALESMAN_NAME;
            }
            set
            {
                this._SALESMAN_NAME = value;
            }
        }
        /// <summary>
        /// Write-back guard: reading a null field stores "" in it, so this getter can change state;
        /// the name, address, tax, document-number, SPECODE1 and explanation properties that follow
        /// behave the same way.
        /// </summary>
        public string CUSTOMERCODE
        {
            get
            {
                if (this._CUSTOMERCODE == null)
                {
                    this._CUSTOMERCODE = "";
                }
                return this._CUSTOMERCODE;
            }
            set
            {
                this._CUSTOMERCODE = value;
            }
        }
        public string CUSTOMERNAME
        {
            get
            {
                if (this._CUSTOMERNAME == null)
                {

                    this._CUSTOMERNAME = "";

                }
                return this._CUSTOMERNAME;
            }
            set
            {
                this._CUSTOMERNAME = value;
            }
        }
        public string ADDRESS
        {
            get
            {
                if (this._ADDRESS == null)
                {
                    this._ADDRESS = "";
                }
                return this._ADDRESS;
            }
            set
            {
                this._ADDRESS = value;
            }
        }
        public string COUNTRY
        {
            get
            {
                if (this._COUNTRY == null)
                {
                    this._COUNTRY = "";
                }
                return this._COUNTRY;
            }
            set
            {
                this._COUNTRY = value;
            }
        }
        public string CITY
        {
            get
            {
                if (this._CITY == null)
                {
                    this._CITY = "";
                }
                return this._CITY;
            }
            set
            {
                this._CITY = value;
            }
        }
        public string TOWN
        {
            get
            {
                if (this._TOWN == null)
                {
                    this._TOWN = "";
                }
                return this._TOWN;
            }
            set
            {
                this._TOWN = value;
            }
        }
        public string TAXOFFICE
        {
            get
            {
                if (this._TAXOFFICE == null)
                {
                    this._TAXOFFICE = "";
                }
                return this._TAXOFFICE;
            }
            set
            {
                this._TAXOFFICE = value;
            }
        }
        public string TAXNUMBER
        {
            get
            {
                if (this._TAXNUMBER == null)
                {
                    this._TAXNUMBER = "";
                }
                return this._TAXNUMBER;
            }
            set
            {
                this._TAXNUMBER = value;
            }
        }
        public string TCKNUMBER
        {
            get
            {
                if (this._TCKNUMBER == null)
                {
                    this._TCKNUMBER = "";
                }
                return this._TCKNUMBER;
            }
            set
            {
                this._TCKNUMBER = value;
            }
        }
        /// <summary>
        /// Returns "" for null without storing it, unlike the write-back getters around it.
        /// </summary>
        public string PAYMENT_CODE
        {
            get
            {
                if (this._PAYMENT_CODE != null)
                {
                    return this._PAYMENT_CODE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._PAYMENT_CODE = value;
            }
        }
        public string DOCUMENT_NUMBER
        {
            get
            {
                if (this._DOCUMENT_NUMBER == null)
                {
                    this._DOCUMENT_NUMBER = "";
                }
                return this._DOCUMENT_NUMBER;
            }
            set
            {
                this._DOCUMENT_NUMBER = value;
            }
        }
        public string SPECODE1
        {
            get
            {
                if (this._SPECODE1 == null)
                {
                    this._SPECODE1 = "";
                }
                return this._SPECODE1;
            }
            set
            {
                this._SPECODE1 = value;
            }
        }
        /// <summary>
        /// The five explanation properties are independent and identical in behavior; no length
        /// limit is applied.
        /// </summary>
        public string GEN_EXPL1
        {
            get
            {
                if (this._GEN_EXPL1 == null)
                {
                    this._GEN_EXPL1 = "";
                }
                return this._GEN_EXPL1;
            }
            set
            {
                this._GEN_EXPL1 = value;
            }
        }
        public string GEN_EXPL2
        {
            get
            {
                if (this._GEN_EXPL2 == null)
                {
                    this._GEN_EXPL2 = "";
                }
                return this._GEN_EXPL2;
            }
            set
            {
                this._GEN_EXPL2 = value;
            }
        }
        public string GEN_EXPL3
        {
            get
            {
                if (this._GEN_EXPL3 == null)
                {
                    this._GEN_EXPL3 = "";
                }
                return this._GEN_EXPL3;
            }
            set
            {
                this._GEN_EXPL3 = value;
            }
        }
        public string GEN_EXPL4
        {
            get
            {
                if (this._GEN_EXPL4 == null)
                {
                    this._GEN_EXPL4 = "";
                }
                return this._GEN_EXPL4;
            }
            set
            {
                this._GEN_EXPL4 = value;
            }
        }
        public string GEN_EXPL5
        {
            get
            {
                if (this._GEN_EXPL5 == null)
                {
                    this._GEN_EXPL5 = "";
                }
                return this._GEN_EXPL5;
            }
            set
            {
                this._GEN_EXPL5 = value;
            }
        }
        /// <summary>
        /// VAT_RATE is stored apart from VAT_TOTAL; setting either never updates the other or any
        /// total.
        /// </summary>
        public double VAT_RATE
        {
            get
            {
                return this._VAT_RATE;
            }
            set
            {
                this._VAT_RATE = value;
            }
        }
        public double VAT_TOTAL
        {
            get
            {
                return this._VAT_TOTAL;
            }
            set
            {
                this._VAT_TOTAL = value;
            }
        }
        /// <summary>
        /// BRUT_TOTAL, LINE_DISCOUNTS, TOTAL_DISCOUNTS, SUBTOTAL and GENERAL_TOTAL are plain stored
        /// values; callers must keep them consistent, as no getter derives one from another.
        /// </summary>
        public double BRUT_TOTAL
        {
            get
            {
                return this._BRUT_TOTAL;
            }
            set
            {
                this._BRUT_TOTAL = value;
            }
        }
        public double LINE_DISCOUNTS
        {
            get
            {
                return this._LINE_DISCOUNTS;
            }
            set
            {
                this._LINE_DISCOUNTS = value;
            }
        }
        /// <summary>
        /// Separate from GEN_DISC_TOTAL, which sums the three level totals and never reads this
        /// value.
        /// </summary>
        public double TOTAL_DISCOUNTS
        {
            get
            {
                return this._TOTAL_DISCOUNTS;
            }
            set
            {
                this._TOTAL_DISCOUNTS = value;
            }
        }
        public double SUBTOTAL
        {
            get
            {
                return this._SUBTOTAL;
            }
            set
            {
                this._SUBTOTAL = value;
            }
        }
        public double GENERAL_TOTAL
        {
            get
            {
                return this._GENERAL_TOTAL;
            }
            set
            {
                this._GENERAL_TOTAL = value;
            }
        }
        /// <summary>
        /// Any int is accepted for both customer flags; the constructor starts each at 0.
        /// </summary>
        public int IS_EINVOCE_CUSTOMER
        {
            get
            {
                return this._IS_EINVOCE_CUSTOMER;
            }
            set
            {
                this._IS_EINVOCE_CUSTOMER = value;
            }
        }
        public int IS_EARCHIEVE_CUSTOMER
        {
            get
            {
                return this._IS_EARCHIEVE_CUSTOMER;
            }
            set
            {
                this._IS_EARCHIEVE_CUSTOMER = value;
            }
        }

        /// <summary>
        /// Write-back null guard; no format check is made on the address text.
        /// </summary>
        public string EMAIL
        {
            get
            {
                if (this._EMAIL == null)
                {
                    this._EMAIL = "";
                }
                return this._EMAIL;
            }
            set
            {
                this._EMAIL = value;
            }
        }
        /// <summary>
        /// Starts as "" and a null assignment turns back into "" on the next read, so callers can
        /// test it for emptiness without a null check.
        /// </summary>
        public string TRANSFER_ERROR
        {
            get
            {
                if (this._TRANSFER_ERROR == null)
                {
                    this._TRANSFER_ERROR = "";
                }
                return this._TRANSFER_ERROR;
            }
            set
            {
                this._TRANSFER_ERROR = value;
            }
        }
        public bool CREATE_INVOICE_AFTERORDER
        {
            get
            {
                return this._CREATE_INVOICE_AFTERORDER;
            }
            set
            {
                this._CREATE_INVOICE_AFTERORDER = value;
            }
        }
        public bool CREATE_WAYBILL_AFTERORDER
        {
            get
            {
                return this._CREATE_WAYBILL_AFTERORDER;
            }
            set
            {
                this._CREATE_WAYBILL_AFTERORDER = value;
            }
        }
        public int DORLEVEL_REC_REFNO
        {
            get
            {
                return this._DORLEVEL_REC_REFNO;
            }
            set
            {
                this._DORLEVEL_REC_REFNO = value;
            }
        }
        public int COMMON_REFNO
        {
            get
            {
                return this._COMMON_REFNO;
            }
            set
            {
                this._COMMON_REFNO = value;
            }
        }
        /// <summary>
        /// Returns "" for null without storing it.
        /// </summary>
        public string USER_CASH_CODE
        {
            get
            {
                if (this._USER_CASH_CODE != null)
                {
                    return this._USER_CASH_CODE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._USER_CASH_CODE = value;
            }
        }
        public int CURRENCY_ORDERNO
        {
            get
            {
                return this._CURRENCY_ORDERNO;
            }
            set
            {
                this._CURRENCY_ORDERNO = value;
            }
        }
        /// <summary>
        /// No null guard: unlike most strings here, a null assignment is returned as null.
        /// </summary>
        public string CURRENCY_CODE
        {
            get
            {
                return this._CURRENCY_CODE;
            }
            set
            {
                this._CURRENCY_CODE = value;
            }
        }
        public double CURRENCY_CURR
        {
            get
            {
                return this._CURRENCY_CURR;
            }
            set
            {
                this._CURRENCY_CURR = value;
            }
        }
        public double CURRENCY_TOTAL
        {
            get
            {
                return this._CURRENCY_TOTAL;
            }
            set
            {
                this._CURRENCY_TOTAL = value;
            }
        }
        public int SHIPPED_TYPE
        {
            get
            {
                return this._SHIPPED_TYPE;
            }
            set
            {
                this._SHIPPED_TYPE = value;
            }
        }
        public bool isORDER_CONFIRMED
        {
            get
            {
                return this._isORDER_CONFIRMED;
            }
            set
            {
                this._isORDER_CONFIRMED = value;
            }
        }
        public bool ROOT_ENABLE
        {
            get
            {
                return this._ROOT_ENABLE;
            }
            set
            {
                this._ROOT_ENABLE = value;
            }
        }
        public bool ROOT_ORDER_ENABLE
        {
            get
            {
                return this._ROOT_ORDER_ENABLE;
            }
            set
            {
                this._ROOT_ORDER_ENABLE = value;
            }
        }
        public int ROOT_ORDER_NUMBER
        {
            get
            {
                return this._ROOT_ORDER_NUMBER;
            }
            set
            {
                this._ROOT_ORDER_NUMBER = value;
            }
        }
        /// <summary>
        /// Also unguarded, so null can come back from this getter.
        /// </summary>
        public string ROOT_USERCODE
        {
            get
            {
                return this._ROOT_USERCODE;
            }
            set
            {
                this._ROOT_USERCODE = value;
            }
        }
        public int DEPARTMENT_NR
        {
            get
            {
                return this._DEPARTMENT_NR;
            }
            set
            {
                this._DEPARTMENT_NR = value;
            }
        }
        /// <summary>
        /// Rate and total of each level are independent: a rate of 10 with its total left at 0
        /// still adds 0 to GEN_DISC_TOTAL.
        /// </summary>
        public double GENDISC1RATE
        {
            get
            {
                return this._GENDISC1RATE;
            }
            set
            {
                this._GENDISC1RATE = value;
            }
        }
        public double GENDISC1TOTAL
        {
            get
            {
                return this._GENDISC1TOTAL;
            }
            set
            {
                this._GENDISC1TOTAL = value;
            }
        }
        public double GENDISC2RATE
        {
            get
            {
                return this._GENDISC2RATE;
            }
            set
            {
                this._GENDISC2RATE = value;
            }
        }
        public double GENDISC2TOTAL
        {
            get
            {
                return this._GENDISC2TOTAL;
            }
            set
            {
                this._GENDISC2TOTAL = value;
            }
        }
        public double GENDISC3RATE
        {
            get
            {
                return this._GENDISC3RATE;
            }
            set
            {
                this._GENDISC3RATE = value;
            }
        }
        public double GENDISC3TOTAL
        {
            get
            {
                return this._GENDISC3TOTAL;
            }
            set
            {
                this._GENDISC3TOTAL = value;
            }
        }
        /// <summary>
        /// Defaults to 2 from the constructor; any int is accepted.
        /// </summary>
        public int DOCUMENT_TYPE
        {
            get
            {
                return this._DOCUMENT_TYPE;
            }
            set
            {
                this._DOCUMENT_TYPE = value;
            }
        }
        /// <summary>
        /// Returns "" for null without storing it.
        /// </summary>
        public string PROJECT_CODE
        {
            get
            {
                if (this._PROJECT_CODE != null)
                {
                    return this._PROJECT_CODE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._PROJECT_CODE = value;
            }
        }
        public int ORDER_STATUS
        {
            get
            {
                return this._ORDER_STATUS;
            }
            set
            {
                this._ORDER_STATUS = value;
            }
        }
        /// <summary>
        /// Starts as "X"; returns "" only if null was assigned, and the field itself stays null.
        /// </summary>
        public string ORDER_DOCUMENT_TYPE
        {
            get
            {
                if (this._ORDER_DOCUMENT_TYPE != null)
                {
                    return this._ORDER_DOCUMENT_TYPE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._ORDER_DOCUMENT_TYPE = value;
            }
        }
        /// <summary>
        /// Starts as "H"; same non-writing guard as ORDER_DOCUMENT_TYPE.
        /// </summary>
        public string VAT_STATUS
        {
            get
            {
                if (this._VAT_STATUS != null)
                {
                    return this._VAT_STATUS;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._VAT_STATUS = value;
            }
        }
        /// <summary>
        /// Setting this does not move EXP_DATE: setting 30 leaves EXP_DATE at whatever it held.
        /// </summary>
        public int EXP_DAY
        {
            get
            {
                return this._EXP_DAY;
            }
            set
            {
                this._EXP_DAY = value;
            }
        }
        /// <summary>
        /// Unlike the other guarded strings, a null field yields today's local date rather than "",
        /// and that value is computed on each read without being stored, so two reads either side
        /// of midnight return different dates.
        /// </summary>
        public string EXP_DATE
        {
            get
            {
                if (this._EXP_DATE != null)
                {
                    return this._EXP_DATE;
                }
                else
                {
                    // Uses DateTime.Now rather than its Date part, but the yyyy-MM-dd format drops
                    // the time, so the text matches the constructor's default.
                    return DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
            set
            {
                this._EXP_DATE = value;
            }
        }
        /// <summary>
        /// Get-only and computed on each read from the three level totals; rates are ignored and
        /// the sum is not rounded. Example: totals 10, 2.5 and 0 give 12.5.
        /// </summary>
        public double GEN_DISC_TOTAL
        {
            get
            {
                return this._GENDISC1TOTAL + this._GENDISC2TOTAL + this._GENDISC3TOTAL;
            }
        }
        /// <summary>
        /// Starts false; a plain stored flag with no effect on other properties.
        /// </summary>
        public bool isORDERUPDATE
        {
            get
            {
                return this._isORDERUPDATE;
            }
            set
            {
                this._isORDERUPDATE = value;
            }
        }


        /// <summary>
        /// Returns "" for null without storing it.
        /// </summary>
        public string CONDITION_CODE
        {
            get
            {
                if (this._CONDITION_CODE != null)
                {
                    return this._CONDITION_CODE;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this._CONDITION_CODE = value;
            }
        }
        /// <summary>
        /// Starts at 0, unlike DOCUMENT_TYPE.
        /// </summary>
        public int E_DOCUMENT_TYPE
        {
            get
            {
                return this._E_DOCUMENT_TYPE;
            }
            set
            {
                this._E_DOCUMENT_TYPE = value;
            }
        }

        /// <summary>
        /// No range check; note eTempFicheParameters.ListPriceNo starts at 0 while this starts at
        /// 1.
        /// </summary>
        public int LISTPRICE_NO
        {
            get
            {
                return this._LISTPRICE_NO;
            }
            set
            {
                this._LISTPRICE_NO = value;
            }
        }


      

        #endregion

      

    
    }
}
