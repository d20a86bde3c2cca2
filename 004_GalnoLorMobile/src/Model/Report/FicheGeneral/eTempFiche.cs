/*
 * Holds one document header row: customer, salesman, location, totals, discounts, VAT, currency
 * and reference fields, each exposed through a property over a private field. The constructor
 * assigns defaults through those properties, stamps DATE and TIME from the local clock and sets
 * every numeric field to zero. Many string getters turn a null field into an empty string and
 * store it, while the rest return whatever was set, null included. Each property carries a
 * DevExpress.Mobile.DataGrid.Report attribute; eleven do not set IsVisible to false, and only
 * GENERAL_TOTAL and CURRENCY_TOTAL request a Sum total.
 */
using System;

namespace GalnoLor.Mobile.Model.Report.FicheGeneral
{
    public class eTempFiche
    {
        /// <summary>
        /// _DATE and _TIME are plain strings, not DateTime values; the constructor fills them with
        /// yyyy-MM-dd text and hour:minute text.
        /// </summary>
        private string _DATE;
        private string _CUSTOMERCODE;
        private string _CUSTOMERNAME;
        private string _SPECODE1;
        private string _SALESMAN_NAME;
        private string _DOCUMENT_NUMBER;
        private double _GENERAL_TOTAL;
        private string _CURRENCY_CODE;
        private double _CURRENCY_CURR;
        private double _CURRENCY_TOTAL;
        private string _COUNTRY;
        private string _CITY;
        private string _TOWN;
        private int _DORLEVEL_REC_REFNO;
        /// <summary>
        /// _PROJECT_CODE, _ORDER_DOCUMENT_TYPE and _VAT_STATUS have field initializers, which run
        /// before the constructor body; the constructor then assigns the same values again through
        /// the properties.
        /// </summary>
        private string _PROJECT_CODE = "";
        private string _PAYMENT_CASH_CODE;
        private int _IS_EINVOCE_CUSTOMER;
        private string _EMAIL;
        private string _GEN_EXPL1;
        private string _GEN_EXPL2;
        private string _GEN_EXPL3;
        private string _GEN_EXPL4;
        private string _GEN_EXPL5;
        private double _VAT_RATE;
        private double _VAT_TOTAL;
        private double _BRUT_TOTAL;
        private double _LINE_DISCOUNTS;
        private double _TOTAL_DISCOUNTS;
        private double _SUBTOTAL;
        private string _TAXOFFICE;
        private string _TAXNUMBER;
        private string _TCKNUMBER;
        private string _PAYMENT_CODE;
        private string _ADDRESS;
        private string _TIME;
        private int _BRANCH_NR;
        private int _DEPARTMENT_NR;
        private int _WAREHOUSE_NR;
        /// <summary>
        /// _WAREHOUSE_CODE is the backing field of the WAREHOUSE_NAME property, and no property
        /// named WAREHOUSE_CODE exists here.
        /// </summary>
        private string _WAREHOUSE_CODE;
        private string _SALESMAN_CODE;
        private string _GUID;
        private int _STATUS;
        private int _SOURCE;
        private int _TRCODE;
        private int _CURRENCY_ORDERNO;
        private int _COMMON_REFNO;
        private string _ORDER_DOCUMENT_TYPE = "X";
        private string _VAT_STATUS ="H";
        private double _GENDISC1RATE;
        private double _GENDISC1TOTAL;
        private double _GENDISC2RATE;
        private double _GENDISC2TOTAL;
        private double _GENDISC3RATE;
        private double _GENDISC3TOTAL;
        /// <summary>
        /// _DOCUMENT_TYPE is a double, while the other type and code numbers, such as _TRCODE, are
        /// ints.
        /// </summary>
        private double _DOCUMENT_TYPE;


        /// <summary>
        /// Gives a new instance empty strings, zero amounts, the current local date and time,
        /// currency code TL, ORDER_DOCUMENT_TYPE X and VAT_STATUS H. Every assignment goes through
        /// a setter, so none of these defaults depends on the getters' null handling.
        /// </summary>
        public eTempFiche()
        {

            // GUID starts empty, and nothing here generates a value for it. Its getter has no null
            // guard, so it returns null if null is assigned later.
            GUID = "";
            STATUS = 0;
            SOURCE = 0;
            DORLEVEL_REC_REFNO = 0;
            COMMON_REFNO = 0;
            // DateTime.Now.Date drops the time of day and follows the device's local time zone.
            // The format then writes a four-digit year, month and day joined by hyphens.
            DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");

            // Pads hour and minute to two digits each. At hour 9 and minute 5, "9" has length 1
            // and becomes "09" and "5" becomes "05", giving "09:05". At 14:30 both parts already
            // have two digits and pass through unchanged.
            TIME = ((DateTime.Now.Hour.ToString().Length <= 1) ? ("0" + DateTime.Now.Hour.ToString()) : DateTime.Now.Hour.ToString()) + ":" + ((DateTime.Now.Minute.ToString().Length <= 1) ? ("0" + DateTime.Now.Minute.ToString()) : DateTime.Now.Minute.ToString());

            TRCODE = 0;
            WAREHOUSE_NR = 0;
            WAREHOUSE_NAME = "";
            SALESMAN_CODE = "";
            SALESMAN_NAME = "";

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
            PAYMENT_CASH_CODE = "";

            CURRENCY_ORDERNO = 0;
            // The currency defaults pair the code TL with a zero rate and a zero total; nothing in
            // this class derives CURRENCY_TOTAL from GENERAL_TOTAL and CURRENCY_CURR.
            CURRENCY_CODE = "TL";
            CURRENCY_CURR = 0;
            CURRENCY_TOTAL = 0;

            DEPARTMENT_NR = 0;

            GENDISC1RATE = 0;
            GENDISC1TOTAL = 0;

            GENDISC2RATE = 0;
            GENDISC2TOTAL = 0;

            GENDISC3RATE = 0;
            GENDISC3TOTAL = 0;

            DOCUMENT_TYPE = 0;
            PROJECT_CODE = "";

            ORDER_DOCUMENT_TYPE = "X";
            VAT_STATUS = "H";
        }
        /// <summary>
        /// The attribute gives the caption Tarih, the pattern dd-MM-yyyy and left-fixed placement,
        /// while the stored value is the yyyy-MM-dd text set by the constructor.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, DisplayFormat = "dd-MM-yyyy")]
        public string DATE
        {
            get { return _DATE; }
            set { _DATE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kod")]
        public string CUSTOMERCODE
        {
            // A null field is replaced by an empty string and kept, so the first read after
            // assigning null also changes the stored value. CUSTOMERNAME, SPECODE1, SALESMAN_NAME,
            // DOCUMENT_NUMBER, COUNTRY, CITY, TOWN, EMAIL, the GEN_EXPL properties, TAXOFFICE,
            // TAXNUMBER, TCKNUMBER, ADDRESS and WAREHOUSE_NAME follow the same pattern.
            get { if (_CUSTOMERCODE == null) _CUSTOMERCODE = ""; return _CUSTOMERCODE; }
            set { _CUSTOMERCODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CUSTOMERNAME
        {
            get { if (_CUSTOMERNAME == null) _CUSTOMERNAME = ""; return _CUSTOMERNAME; }
            set { _CUSTOMERNAME = value; }
        }
        /// <summary>
        /// Before DORLEVEL_REC_REFNO only SPECODE1 and CURRENCY_CURR are hidden; from
        /// DORLEVEL_REC_REFNO onward every property sets IsVisible to false.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "ÖzelKod", IsVisible = false)]
        public string SPECODE1
        {
            get { if (_SPECODE1 == null) _SPECODE1 = ""; return _SPECODE1; }
            set { _SPECODE1 = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Plasiyer")]
        public string SALESMAN_NAME
        {
            get { if (_SALESMAN_NAME == null) _SALESMAN_NAME = ""; return _SALESMAN_NAME; }
            set { _SALESMAN_NAME = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "EvrakNo")]
        public string DOCUMENT_NUMBER
        {
            get { if (_DOCUMENT_NUMBER == null) _DOCUMENT_NUMBER = ""; return _DOCUMENT_NUMBER; }
            set { _DOCUMENT_NUMBER = value; }
        }
        /// <summary>
        /// GENERAL_TOTAL and CURRENCY_TOTAL both use {0:N2}, so 1234.5 shows as 1,234.50 in an
        /// English culture.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Gen.Topl.", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double GENERAL_TOTAL
        {
            get { return _GENERAL_TOTAL; }
            set { _GENERAL_TOTAL = value; }
        }
        /// <summary>
        /// CURRENCY_CODE has no null guard and returns null if null is assigned, unlike the
        /// customer text properties.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Döviz")]
        public string CURRENCY_CODE
        {
            get { return _CURRENCY_CODE; }
            set { _CURRENCY_CODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kur", IsVisible = false)]
        public double CURRENCY_CURR
        {
            get { return _CURRENCY_CURR; }
            set { _CURRENCY_CURR = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Döv.Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double CURRENCY_TOTAL
        {
            get { return _CURRENCY_TOTAL; }
            set { _CURRENCY_TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ülke")]
        public string COUNTRY
        {
            get { if (_COUNTRY == null) _COUNTRY = ""; return _COUNTRY; }
            set { _COUNTRY = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "İL")]
        public string CITY
        {
            get { if (_CITY == null) _CITY = ""; return _CITY; }
            set { _CITY = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "İLÇE")]
        public string TOWN
        {
            get { if (_TOWN == null) _TOWN = ""; return _TOWN; }
            set { _TOWN = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ref", Width = 60, IsVisible = false)]
        public int DORLEVEL_REC_REFNO
        {
            get { return _DORLEVEL_REC_REFNO; }
            set { _DORLEVEL_REC_REFNO = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Proje", IsVisible = false)]
        public string PROJECT_CODE
        {
            // PROJECT_CODE, PAYMENT_CASH_CODE and PAYMENT_CODE also pass null through, although
            // the constructor starts them as empty strings.
            get { return _PROJECT_CODE; }
            set { _PROJECT_CODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string PAYMENT_CASH_CODE
        {
            get { return _PAYMENT_CASH_CODE; }
            set { _PAYMENT_CASH_CODE = value; }
        }
        /// <summary>
        /// IS_EINVOCE_CUSTOMER is an int starting at 0 rather than a bool, and this class places no
        /// limit on its value.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int IS_EINVOCE_CUSTOMER
        {
            get { return _IS_EINVOCE_CUSTOMER; }
            set { _IS_EINVOCE_CUSTOMER = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string EMAIL
        {
            get { if (_EMAIL == null) _EMAIL = ""; return _EMAIL; }
            set { _EMAIL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GEN_EXPL1
        {
            get { if (_GEN_EXPL1 == null) _GEN_EXPL1 = ""; return _GEN_EXPL1; }
            set { _GEN_EXPL1 = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GEN_EXPL2
        {
            get { if (_GEN_EXPL2 == null) _GEN_EXPL2 = ""; return _GEN_EXPL2; }
            set { _GEN_EXPL2 = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GEN_EXPL3
        {
            get { if (_GEN_EXPL3 == null) _GEN_EXPL3 = ""; return _GEN_EXPL3; }
            set { _GEN_EXPL3 = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GEN_EXPL4
        {
            get { if (_GEN_EXPL4 == null) _GEN_EXPL4 = ""; return _GEN_EXPL4; }
            set { _GEN_EXPL4 = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GEN_EXPL5
        {
            get { if (_GEN_EXPL5 == null) _GEN_EXPL5 = ""; return _GEN_EXPL5; }
            set { _GEN_EXPL5 = value; }
        }
        /// <summary>
        /// VAT, gross, line discount, total discount and subtotal amounts are each stored on their
        /// own; no property here computes one from the others.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double VAT_RATE
        {
            get { return _VAT_RATE; }
            set { _VAT_RATE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double VAT_TOTAL
        {
            get { return _VAT_TOTAL; }
            set { _VAT_TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double BRUT_TOTAL
        {
            get { return _BRUT_TOTAL; }
            set { _BRUT_TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double LINE_DISCOUNTS
        {
            get { return _LINE_DISCOUNTS; }
            set { _LINE_DISCOUNTS = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double TOTAL_DISCOUNTS
        {
            get { return _TOTAL_DISCOUNTS; }
            set { _TOTAL_DISCOUNTS = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double SUBTOTAL
        {
            get { return _SUBTOTAL; }
            set { _SUBTOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string TAXOFFICE
        {
            get { if (_TAXOFFICE == null) _TAXOFFICE = ""; return _TAXOFFICE; }
            set { _TAXOFFICE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string TAXNUMBER
        {
            get { if (_TAXNUMBER == null) _TAXNUMBER = ""; return _TAXNUMBER; }
            set { _TAXNUMBER = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string TCKNUMBER
        {
            get { if (_TCKNUMBER == null) _TCKNUMBER = ""; return _TCKNUMBER; }
            set { _TCKNUMBER = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string PAYMENT_CODE
        {
            get { return _PAYMENT_CODE; }
            set { _PAYMENT_CODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string ADDRESS
        {
            get { if (_ADDRESS == null) _ADDRESS = ""; return _ADDRESS; }
            set { _ADDRESS = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string TIME
        {
            get { return _TIME; }
            set { _TIME = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int BRANCH_NR
        {
            get { return _BRANCH_NR; }
            set { _BRANCH_NR = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int DEPARTMENT_NR
        {
            get { return _DEPARTMENT_NR; }
            set { _DEPARTMENT_NR = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int WAREHOUSE_NR
        {
            get { return _WAREHOUSE_NR; }
            set { _WAREHOUSE_NR = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string WAREHOUSE_NAME
        {
            // Reads and writes _WAREHOUSE_CODE with the same null-to-empty guard as the other text
            // properties.
            get { if (_WAREHOUSE_CODE == null) _WAREHOUSE_CODE = ""; return _WAREHOUSE_CODE; }
            set { _WAREHOUSE_CODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string SALESMAN_CODE
        {
            // Returns an empty string for a null field but, unlike the other guarded getters, does
            // not store it, so the field itself stays null.
            get { if (_SALESMAN_CODE == null) return ""; return _SALESMAN_CODE; }
            set { _SALESMAN_CODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }
        /// <summary>
        /// STATUS, SOURCE, TRCODE, COMMON_REFNO and DORLEVEL_REC_REFNO all start at 0 and have no
        /// range checks in their setters.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int SOURCE
        {
            get { return _SOURCE; }
            set { _SOURCE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int TRCODE
        {
            get { return _TRCODE; }
            set { _TRCODE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int CURRENCY_ORDERNO
        {
            get { return _CURRENCY_ORDERNO; }
            set { _CURRENCY_ORDERNO = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public int COMMON_REFNO
        {
            get { return _COMMON_REFNO; }
            set { _COMMON_REFNO = value; }
        }
        /// <summary>
        /// Each of the three general discount levels keeps a rate and a total side by side, and
        /// this class derives neither from the other.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC1RATE
        {
            get { return _GENDISC1RATE; }
            set { _GENDISC1RATE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC1TOTAL
        {
            get { return _GENDISC1TOTAL; }
            set { _GENDISC1TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC2RATE
        {
            get { return _GENDISC2RATE; }
            set { _GENDISC2RATE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC2TOTAL
        {
            get { return _GENDISC2TOTAL; }
            set { _GENDISC2TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC3RATE
        {
            get { return _GENDISC3RATE; }
            set { _GENDISC3RATE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double GENDISC3TOTAL
        {
            get { return _GENDISC3TOTAL; }
            set { _GENDISC3TOTAL = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public double DOCUMENT_TYPE
        {
            get { return _DOCUMENT_TYPE; }
            set { _DOCUMENT_TYPE = value; }
        }
        /// <summary>
        /// ORDER_DOCUMENT_TYPE and VAT_STATUS start as X and H from both the field initializers and
        /// the constructor, and they pass null through if null is assigned.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string ORDER_DOCUMENT_TYPE
        {
            get { return _ORDER_DOCUMENT_TYPE; }
            set { _ORDER_DOCUMENT_TYPE = value; }
        }
        [DevExpress.Mobile.DataGrid.Report(IsVisible = false)]
        public string VAT_STATUS
        {
            get { return _VAT_STATUS; }
            set { _VAT_STATUS = value; }
        }

    }
}
