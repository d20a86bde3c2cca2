/*
 * Stores one currency code entry: an order number, a currency number, the code and name, and a
 * currency type code and type name.
 */
namespace GalnoLor.EntityMain.Currency
{
    public class eCurrencyCode
    {
        private int _ORDERNUMBER;
        private int _CURNUMBER;
        private string _CURCODE;
        private string _CURNAME;
        private string _CURTYPECODE;
        private string _CURTYPENAME;


        /// <summary>
        /// Numbers start at 0 and all four strings start empty.
        /// </summary>
        public eCurrencyCode()
        {
            this.ORDERNUMBER = 0;
            this.CURNUMBER = 0;
            this.CURCODE = "";
            this.CURNAME = "";
            this.CURTYPECODE = "";
            this.CURTYPENAME = "";
        }

        #region Properties
        /// <summary>
        /// ORDERNUMBER and CURNUMBER are separate integers; nothing here ties one to the other.
        /// </summary>
        public int ORDERNUMBER
        {
            get { return this._ORDERNUMBER; }
            set { this._ORDERNUMBER = value; }
        }
        public int CURNUMBER
        {
            get { return this._CURNUMBER; }
            set { this._CURNUMBER = value; }
        }
        /// <summary>
        /// None of the string getters here guard against null, unlike eCurrencyManagement, so a
        /// null assignment reads back as null.
        /// </summary>
        public string CURCODE
        {
            get { return this._CURCODE; }
            set { this._CURCODE =   value; }
        }
        public string CURNAME
        {
            get { return this._CURNAME; }
            set { this._CURNAME =   value; }
        }
        public string CURTYPECODE
        {
            get { return this._CURTYPECODE; }
            set { this._CURTYPECODE = value; }
        }
        public string CURTYPENAME
        {
            get { return this._CURTYPENAME; }
            set { this._CURTYPENAME =   value; }
        }
        #endregion
    }
}
