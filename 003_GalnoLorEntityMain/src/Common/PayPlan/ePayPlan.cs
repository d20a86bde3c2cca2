/*
 * Carries a payment plan record made of a department number, a branch number, a code and its
 * definition text, and only stores those values.
 */
namespace GalnoLor.EntityMain.Common.PayPlan
{
    public class ePayPlan
    {
        private int _DEPARTMENTNR;
        private int _BRANCHNR;
        private string _CODE;
        private string _DEFINITION_;

        /// <summary>
        /// Sets both numbers to 0 and both strings to empty through the properties, so a new
        /// instance never reports null.
        /// </summary>
        public ePayPlan()
        {

            DEPARTMENTNR = 0;
            BRANCHNR = 0;
            CODE = "";
            DEFINITION_ = "";
        }


        #region Properties

        public int DEPARTMENTNR
        {
            get { return this._DEPARTMENTNR; }
            set { this._DEPARTMENTNR = value; }
        }
        public int BRANCHNR
        {
            get { return this._BRANCHNR; }
            set { this._BRANCHNR = value; }
        }
        /// <summary>
        /// The getter returns an empty string when the field is null, but the setter stores null
        /// unchanged; after CODE = null the property still reads as empty. DEFINITION_ below
        /// follows the same rule.
        /// </summary>
        public string CODE
        {
            get
            {
                if (this._CODE != null)
                    return this._CODE;
                else
                    return "";
            }
            set { this._CODE = value; }
        }
        public string DEFINITION_
        {
            get
            {
                if (this._DEFINITION_ != null)
                    return this._DEFINITION_;
                else
                    return "";
            }
            set { this._DEFINITION_ = value; }
        }
        #endregion
    }
}
