/*
 * Describes a single currency rate: a date kept as text, the currency number, code and name, and
 * one rate value.
 */
using System;

namespace GalnoLor.EntityMain.Currency
{
    public class eCurrencyRate
    {
        private string _CURDATE;                                             //Döviz Fiyatı Tarihi   :   EXCHANGEDATE
        private int _CURNUMBER;                                     // Döviz Numarası       :   CURNUMBER
        private string _CURCODE;                                             // Döviz Kodu           :   CURCODE
        private string _CURNAME;                                             // Döviz Adı            :   ?
        private double _CURVALUE;                                           // Kur Değeri           :   FIRSTMONEYRATE && FIRSTMONEYAMOUNT

        public eCurrencyRate()
        {
            // The date defaults to the local current date at construction. Date drops the time
            // part, and the result is formatted as a four-digit year, two-digit month and
            // two-digit day joined by hyphens.
            this.CURDATE = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
            this.CURNUMBER = 0;
            this.CURCODE = "";
            this.CURNAME = "";
            this.CURVALUE = 0;
        }

        #region Properties
        /// <summary>
        /// CURDATE is a plain string, so later assignments are not checked against that format.
        /// </summary>
        public string CURDATE
        {
            get { return this._CURDATE; }
            set { this._CURDATE = value; }
        }
        public int CURNUMBER
        {
            get { return this._CURNUMBER; }
            set { this._CURNUMBER = value; }
        }
        public string CURCODE
        {
            get { return this._CURCODE; }
            set { this._CURCODE = value; }
        }
        public string CURNAME
        {
            get { return this._CURNAME; }
            set { this._CURNAME = value; }
        }
        /// <summary>
        /// CURVALUE is a single double, 0 by default; none of the string getters in this type guard
        /// against null.
        /// </summary>
        public double CURVALUE
        {
            get { return this._CURVALUE; }
            set { this._CURVALUE = value; }
        }
        #endregion
    }
}
