/*
 * Holds the exchange figures for one currency on one date: the currency number, code and name, and
 * four rates (forex buying and selling, banknote buying and selling). It is a plain container.
 * Nothing here checks that a selling rate is above a buying rate or that any rate is positive.
 */
namespace GalnoLor.EntityMain.Currency
{
    public class eCurrencyManagement
    {
        private System.DateTime _EXCHANGEDATE;
        private int _CURNUMBER;
        private string _CURCODE;
        private string _CURNAME;
        private double _MBFOREXBUYING;
        private double _MBFOREXSELLING;
        private double _MBBANKNOTEBUYING;
        private double _MBBANKNOTESELLING;
        public eCurrencyManagement()
        {
            // The default date is a fixed early date built from explicit year, month and day
            // values rather than DateTime's own default, so an unfilled record carries that value.
            this.EXCHANGEDATE = new System.DateTime(1900,1,1);
            this.CURNUMBER = 0;
            this.CURCODE = "";
            this.CURNAME = "";
            this.MBFOREXBUYING = 0;
            this.MBFOREXSELLING = 0;
            this.MBBANKNOTEBUYING = 0;
            this.MBBANKNOTESELLING = 0;
        }
        
        #region Properties
        public System.DateTime EXCHANGEDATE
        {
            get { return this._EXCHANGEDATE; }
            set { this._EXCHANGEDATE = value; }
        }
        public int CURNUMBER
        {
            get { return this._CURNUMBER; }
            set { this._CURNUMBER = value; }
        }
        /// <summary>
        /// CURCODE and CURNAME read back as empty whenever their fields hold null.
        /// </summary>
        public string CURCODE
        {
            get {
                if (this._CURCODE != null)
                    return this._CURCODE;
                else
                    return "";
            }
            set { this._CURCODE = value; }
        }
        public string CURNAME
        {
            get {
                if (this._CURNAME != null)
                    return this._CURNAME;
                else
                    return "";
            }
            set { this._CURNAME =   value; }
        }
        /// <summary>
        /// The four rates are independent doubles that stay 0 until set.
        /// </summary>
        public double MBFOREXBUYING
        {
            get { return this._MBFOREXBUYING; }
            set { this._MBFOREXBUYING = value; }
        }
        public double MBFOREXSELLING
        {
            get { return this._MBFOREXSELLING; }
            set { this._MBFOREXSELLING = value; }
        }
        public double MBBANKNOTEBUYING
        {
            get { return this._MBBANKNOTEBUYING; }
            set { this._MBBANKNOTEBUYING = value; }
        }
        public double MBBANKNOTESELLING
        {
            get { return this._MBBANKNOTESELLING; }
            set { this._MBBANKNOTESELLING = value; }
        }
        #endregion
    }
}
