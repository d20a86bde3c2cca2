/*
 * Customer card model. oCustomerCard wraps one oCustomerCardDefination, which starts as null. The
 * definition holds the customer's code, name, tax, address and contact fields plus two
 * coordinates, keyed by an SQLite auto-increment ID. Every string property except LATITUTE and
 * LONGITUDE returns "" when its backing field is null, so reading those fields never gives null,
 * even right after null is assigned. The two coordinate properties pass null through.
 */
namespace GalnoLor.Mobile.Model.Customer
{
    /// <summary>
    /// Wrapper for a single card definition. The constructor sets CardDefination to null, so it
    /// must be assigned before its members are read.
    /// </summary>
    public class oCustomerCard
    {
        public oCustomerCard()
        {
            CardDefination = null;
        }
        private oCustomerCardDefination _CardDefination;

        public oCustomerCardDefination CardDefination { get { return _CardDefination; } set { _CardDefination = value; } }
             
    }

    /// <summary>
    /// One customer record, stored as an SQLite row keyed by the ID property below.
    /// </summary>
    public class oCustomerCardDefination
    {
        /// <summary>
        /// Sets numbers to 0 and strings to "". LATITUTE and LONGITUDE are left unset, so a new
        /// card has null coordinates while every other string reads as empty.
        /// </summary>
        public oCustomerCardDefination()
        {
            ID = 0;
            LOGICALREF = 0;
            CODE = "";
            DEFINITION_ = "";
            TAXNR = "";
            TAXOFFICE = "";
            INCHARGE  = "";
            TCKNO  = "";
            ADDR1  = "";
            CITY  = "";
            COUNTRY = "";
            TELNRS1 = "";
            TELNRS2 = "";
            FAXNR = "";
            TOWN =  "";
            EMAILADDR = "";
        }
        /// <summary>
        /// Backing fields. The string ones can hold null, which the getters of every string
        /// property except the two coordinates turn into "".
        /// </summary>
        private int _ID;
        private int _LOGICALREF;
        private string _CODE;
        private string _DEFINITION_;
        private string _TAXNR;
        private string _TCKNO;
        private string _TAXOFFICE;
        private string _INCHARGE;
        private string _ADDR1;
        private string _TOWN;
        private string _CITY;
        private string _COUNTRY;
        private string _TELNRS1;
        private string _TELNRS2;
        private string _FAXNR;
        private string _EMAILADDR;
        private string _LATITUTE;
        private string _LONGITUDE;

        /// <summary>
        /// SQLite fills ID on insert because of AutoIncrement. LOGICALREF is a separate value that
        /// the constructor sets to 0, and nothing here links it to ID.
        /// </summary>
        [SQLite.AutoIncrement, SQLite.PrimaryKey]
        public int ID { get { return _ID; } set { _ID = value; } }

        public int LOGICALREF { get { return _LOGICALREF; } set { _LOGICALREF = value; } }
        /// <summary>
        /// This getter pattern repeats for each string property down to EMAILADDR. The setter
        /// stores whatever it is given, including null, and the getter swaps null for "". For
        /// example, setting CODE to null and then reading CODE.Length gives 0.
        /// </summary>
        public string CODE { 
            get
            {
                if (_CODE != null)
                {
                    return _CODE;
                }
                else
                {
                    return "";
                }
            } set { _CODE = value; } }

        public string DEFINITION_ { 
            get
            {
                if (_DEFINITION_ != null)
                {
                    return _DEFINITION_;
                }
                else
                {
                    return "";
                }
            } set { _DEFINITION_ = value; } }

        public string TAXNR { 
            get
            {
                if (_TAXNR != null)
                {
                    return _TAXNR;
                }
                else
                {
                    return "";
                }
            } set { _TAXNR = value; } }

        public string TCKNO { get
            {
                if (_TCKNO != null)
                {
                    return _TCKNO;
                }
                else
                {
                    return "";
                }
            } set { _TCKNO = value; } }

        public string TAXOFFICE { get
            {
                if (_TAXOFFICE != null)
                {
                    return _TAXOFFICE;
                }
                else
                {
                    return "";
                }
            } set { _TAXOFFICE = value; } }

        public string INCHARGE { get
            {
                if (_INCHARGE != null)
                {
                    return _INCHARGE;
                }
                else
                {
                    return "";
                }
            } set { _INCHARGE = value; } }

        public string ADDR1 { get
            {
                if (_ADDR1 != null)
                {
                    return _ADDR1;
                }
                else
                {
                    return "";
                }
            } set { _ADDR1 = value; } }

        public string TOWN { get
            {
                if (_TOWN != null)
                {
                    return _TOWN;
                }
                else
                {
                    return "";
                }
            } set { _TOWN = value; } }

        public string CITY { get
            {
                if (_CITY != null)
                {
                    return _CITY;
                }
                else
                {
                    return "";
                }
            } set { _CITY = value; } }

        public string COUNTRY { get
            {
                if (_COUNTRY != null)
                {
                    return _COUNTRY;
                }
                else
                {
                    return "";
                }
            } set { _COUNTRY = value; } }

        public string TELNRS1 { get
            {
                if (_TELNRS1 != null)
                {
                    return _TELNRS1;
                }
                else
                {
                    return "";
                }
            } set { _TELNRS1 = value; } }

        public string TELNRS2 { get
            {
                if (_TELNRS2 != null)
                {
                    return _TELNRS2;
                }
                else
                {
                    return "";
                }
            } set { _TELNRS2 = value; } }

        public string FAXNR { get
            {
                if (_FAXNR != null)
                {
                    return _FAXNR;
                }
                else
                {
                    return "";
                }
            } set { _FAXNR = value; } }

        /// <summary>
        /// This is the last property with the null-to-empty getter; a stored null email reads back
        /// as "".
        /// </summary>
        public string EMAILADDR { get
            {
                if (_EMAILADDR != null)
                {
                    return _EMAILADDR;
                }
                else
                {
                    return "";
                }
            } set { _EMAILADDR = value; } }

        /// <summary>
        /// These two return their field unchanged, so they can be null, including on a newly
        /// constructed card, and callers need to check them before use.
        /// </summary>
        public string LATITUTE { get { return _LATITUTE; } set { _LATITUTE = value; } }
        public string LONGITUDE { get { return _LONGITUDE; } set { _LONGITUDE = value; } }
    }
}
