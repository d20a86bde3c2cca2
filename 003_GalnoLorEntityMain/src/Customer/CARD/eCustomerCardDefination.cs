/*
 * Holds one customer card: ID and code, definition, five special codes, tax and TCKNO fields,
 * balance and discount rate, payment code, ROOT order number and user code, address and contact
 * strings, coordinates, salesman code, currency order number, EXPDAY, department and branch
 * numbers, an e-invoice marker, a price group and a condition code. The constructor fills every
 * field except _ROOT_USERCODE with 0 or empty. Most string getters turn a stored null into an
 * empty string. No member computes or validates anything.
 */
namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eCustomerCardDefination
    {
        private int _ID;//CLCARD TablosundanID alannı NR
        private string _CODE;
        private string _DEFINITION_;
        private string _SPECODE;
        private string _SPECODE2;
        private string _SPECODE3;
        private string _SPECODE4;
        private string _SPECODE5;
        private string _TAXNR;
        private string _TCKNO;
        private string _TAXOFFICE;
        /// <summary>
        /// BALANCE and DISCRATE are doubles with no range check, so any value, including a negative
        /// one, is stored as given.
        /// </summary>
        private double _BALANCE;
        private double _DISCRATE;
        private string _PAYMENTCODE;
        private int _ROOT_ORDERNUMBER;
        private string _ROOT_USERCODE;//KullanıcıAdı
        private string _ADDR1;
        private string _TOWN;
        private string _CITY;
        private string _COUNTRY;
        private string _TELNRS1;
        private string _TELNRS2;
        private string _FAXNR;
        private string _EMAILADDR;
        /// <summary>
        /// The coordinates are held as strings, not numbers, so nothing here parses or range-checks
        /// them.
        /// </summary>
        private string _LATITUTE;
        private string _LONGITUDE;
        private string _SALESMAN_CODE;
        private int _CURRENCY_ORDERNR;
        private int _EXPDAY;
        private int _DEPARTMENT_NR;
        private int _BRANCH_NR;
        /// <summary>
        /// IS_EINVOICE is an int rather than a bool, so any integer can be stored; the default is
        /// 0.
        /// </summary>
        private int _IS_EINVOICE;
        private string _PRICE_GROUP;
        private string _CONDITION_CODE;

        public eCustomerCardDefination()
        {
            // Every field except _ROOT_USERCODE is assigned here. That field stays null, but its
            // getter still reads back as empty.
            this.ID = 0;
            this.CODE = "";
            this.DEFINITION_ = "";
            this.SPECODE = "";
            this.SPECODE2 = "";
            this.SPECODE3 = "";
            this.SPECODE4 = "";
            this.SPECODE5 = "";
            this.TAXNR = "";
            this.TAXOFFICE = "";
            this.TCKNO = "";
            this.BALANCE = 0;
            this.DISCRATE = 0;
            this.PAYMENTCODE = "";
            this.ROOT_ORDERNUMBER = 0;
            this.ADDR1 = "";
            this.CITY = "";
            this.COUNTRY = "";
            this.TELNRS1 = "";
            this.TELNRS2 = "";
            this.FAXNR = "";
            this.TOWN = "";
            this.EMAILADDR = "";
            this.LATITUTE = "";
            this.LONGITUDE = "";
            this.SALESMAN_CODE = "";
            this.CURRENCY_ORDERNR = 0;
            this.EXPDAY = 0;
            this.DEPARTMENT_NR = 0;
            this.BRANCH_NR = 0;
            this.IS_EINVOICE = 0;
            this.PRICE_GROUP = "";
            this.CONDITION_CODE = "";

        }

        #region Properties
        public int ID {
            get { return this._ID; }
            set { this._ID = value; }
        }
        /// <summary>
        /// Most string properties here use this getter pattern: a null field reads as an empty
        /// string, yet the setter keeps null, so the field and the property can differ. For
        /// example, after CODE = null the property returns empty while _CODE holds null.
        /// </summary>
        public string CODE {
            get
            {
                if (this._CODE != null)
                    return this._CODE;
                else
                    return "";
            }
            set { this._CODE = value; }
        }
        public string DEFINITION_ {
            get
            {
                if (this._DEFINITION_ != null)
                    return this._DEFINITION_;
                else
                    return "";
            }
            set { this._DEFINITION_ = value; }
        }
        /// <summary>
        /// SPECODE through SPECODE5 are five independent code slots, each guarded against null in
        /// the same way.
        /// </summary>
        public string SPECODE {
            get
            {
                if (this._SPECODE != null)
                    return this._SPECODE;
                else
                    return "";
            }
            set { this._SPECODE = value; }
        }
        public string SPECODE2 {
            get
            {
                if (this._SPECODE2 != null)
                    return this._SPECODE2;
                else
                    return "";
            }
            set { this._SPECODE2 = value; }
        }
        public string SPECODE3 {
            get
            {
                if (this._SPECODE3 != null)
                    return this._SPECODE3;
                else
                    return "";
            }
            set { this._SPECODE3 = value; }
        }
        public string SPECODE4 {
            get
            {
                if (this._SPECODE4 != null)
                    return this._SPECODE4;
                else
                    return "";
            }
            set { this._SPECODE4 = value; }
        }
        public string SPECODE5 {
            get
            {
                if (this._SPECODE5 != null)
                    return this._SPECODE5;
                else
                    return "";
            }
            set { this._SPECODE5 = value; }
        }
        /// <summary>
        /// TAXNR, TCKNO and TAXOFFICE are text, so leading zeros and letters are kept exactly as
        /// typed.
        /// </summary>
        public string TAXNR {
            get
            {
                if (this._TAXNR != null)
                    return this._TAXNR;
                else
                    return "";
            }
            set { this._TAXNR = value; }
        }
        public string TCKNO {
            get
            {
                if (this._TCKNO != null)
                    return this._TCKNO;
                else
                    return "";
            }
            set { this._TCKNO = value; }
        }
        public string TAXOFFICE {
            get
            {
                if (this._TAXOFFICE != null)
                    return this._TAXOFFICE;
                else
                    return "";
            }
            set { this._TAXOFFICE = value; }
        }
        public double BALANCE {
            get { return this._BALANCE; }
            set { this._BALANCE = value; }
        }
        public double DISCRATE {
            get { return this._DISCRATE; }
            set { this._DISCRATE = value; }
        }
        /// <summary>
        /// PAYMENTCODE has no null guard, unlike the strings around it, so a null assignment reads
        /// back as null.
        /// </summary>
        public string PAYMENTCODE {
            get { return this._PAYMENTCODE; }
            set { this._PAYMENTCODE = value; }
        }

        /// <summary>
        /// ROOT_ORDERNUMBER and ROOT_USERCODE are stored separately; nothing here requires one when
        /// the other is set.
        /// </summary>
        public int ROOT_ORDERNUMBER {
            get { return this._ROOT_ORDERNUMBER; }
            set { this._ROOT_ORDERNUMBER = value; }
        }
        /// <summary>
        /// Reads as empty even right after construction, because the null guard covers the field
        /// that the constructor leaves unset.
        /// </summary>
        public string ROOT_USERCODE {
            get
            {
                if (this._ROOT_USERCODE != null)
                    return this._ROOT_USERCODE;
                else
                    return "";
            }
            set { this._ROOT_USERCODE = value; }
        }
        /// <summary>
        /// The address and contact strings from ADDR1 through EMAILADDR all use the same
        /// null-to-empty getter.
        /// </summary>
        public string ADDR1 {
            get
            {
                if (this._ADDR1 != null)
                    return this._ADDR1;
                else
                    return "";
            }
            set { this._ADDR1 = value; }
        }
        public string TOWN {
            get
            {
                if (this._TOWN != null)
                    return this._TOWN;
                else
                    return "";
            }
            set { this._TOWN = value; }
        }
        public string CITY {
            get
            {
                if (this._CITY != null)
                    return this._CITY;
                else
                    return "";
            }
            set { this._CITY = value; }
        }
        public string COUNTRY {
            get
            {
                if (this._COUNTRY != null)
                    return this._COUNTRY;
                else
                    return "";
            }
            set { this._COUNTRY = value; }
        }
        public string TELNRS1 {
            get
            {
                if (this._TELNRS1 != null)
                    return this._TELNRS1;
                else
                    return "";
            }
            set { this._TELNRS1 = value; }
        }
        public string TELNRS2 {
            get
            {
                if (this._TELNRS2 != null)
                    return this._TELNRS2;
                else
                    return "";
            }
            set { this._TELNRS2 = value; }
        }
        public string FAXNR {
            get
            {
                if (this._FAXNR != null)
                    return this._FAXNR;
                else
                    return "";
            }
            set { this._FAXNR = value; }
        }
        /// <summary>
        /// EMAILADDR is stored as typed, with no format check.
        /// </summary>
        public string EMAILADDR {
            get
            {
                if (this._EMAILADDR != null)
                    return this._EMAILADDR;
                else
                    return "";
            }
            set { this._EMAILADDR = value; }
        }
        /// <summary>
        /// LATITUTE and LONGITUDE, unlike the address fields, have no null guard, so a null
        /// coordinate reads back as null.
        /// </summary>
        public string LATITUTE {
            get { return this._LATITUTE; }
            set { this._LATITUTE = value; }
        }
        public string LONGITUDE {
            get { return this._LONGITUDE; }
            set { this._LONGITUDE = value; }
        }
        /// <summary>
        /// SALESMAN_CODE follows the null-to-empty rule when read; its setter stores the value
        /// unchanged.
        /// </summary>
        public string SALESMAN_CODE {
            get
            {
                if (this._SALESMAN_CODE != null)
                    return this._SALESMAN_CODE;
                else
                    return "";
            }
            set
            {
                this._SALESMAN_CODE = value;
            }
        }
        /// <summary>
        /// CURRENCY_ORDERNR, EXPDAY, DEPARTMENT_NR and BRANCH_NR are plain ints with 0 as the
        /// default and no range check.
        /// </summary>
        public int CURRENCY_ORDERNR {
            get { return this._CURRENCY_ORDERNR; }
            set { this._CURRENCY_ORDERNR = value; }
        }
        public int EXPDAY {
            get { return this._EXPDAY; }
            set { this._EXPDAY = value; }
        }
        public int DEPARTMENT_NR {
            get { return this._DEPARTMENT_NR; }
            set { this._DEPARTMENT_NR = value; }
        }
        public int BRANCH_NR {
            get { return this._BRANCH_NR; }
            set { this._BRANCH_NR = value; }
        }
        public int IS_EINVOICE {
            get { return this._IS_EINVOICE; }
            set { this._IS_EINVOICE = value; }
        }
        /// <summary>
        /// PRICE_GROUP and CONDITION_CODE are kept as text codes and guarded against null; nothing
        /// here checks that they match an existing group or condition.
        /// </summary>
        public string PRICE_GROUP {
            get
            {
                if (this._PRICE_GROUP != null)
                    return this._PRICE_GROUP;
                else
                    return "";
            }
            set { this._PRICE_GROUP = value; }
        }
        public string CONDITION_CODE {
            get
            {
                if (this._CONDITION_CODE != null)
                    return this._CONDITION_CODE;
                else
                    return "";
            }
            set { this._CONDITION_CODE = value; }
        }
        #endregion

    }
}
