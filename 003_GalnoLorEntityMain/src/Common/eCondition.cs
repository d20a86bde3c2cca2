/*
 * Represents a department-level condition record: a code and a name, a validity window given as
 * begin and end date strings, and three discount rates. It only stores values. Nothing here parses
 * the dates, checks that the begin date comes before the end date, or checks that the rates fall
 * in any range.
 */
namespace GalnoLor.EntityMain.Common
{
    public class eCondition
    {
        private int _DEPARTMENT_NR;
        private string _CODE;
        private string _NAME;
        /// <summary>
        /// The dates are kept as text, so their format is whatever the caller writes; the default
        /// is an empty string.
        /// </summary>
        private string _BEGINDATE;
        private string _ENDDATE;
        private double _DISC1RATE;
        private double _DISC2RATE;
        private double _DISC3RATE;

        public eCondition()
        {
            this.DEPARTMENT_NR = 0;
            this.CODE = "";
            this.NAME = "";
            this.BEGINDATE = "";
            this.ENDDATE = "";
            // These three assignments also go through the properties, even without the this
            // prefix.
            DISC1RATE = 0;
            DISC2RATE = 0;
            DISC3RATE = 0;
        }

        #region Properties
        public int DEPARTMENT_NR
        {
            get { return this._DEPARTMENT_NR; }
            set { this._DEPARTMENT_NR = value; }
        }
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
        public string NAME
        {
            get
            {
                if (this._NAME != null)
                    return this._NAME;
                else
                    return "";
            }
            set { this._NAME = value; }
        }
        public string BEGINDATE
        {
            get
            {
                if (this._BEGINDATE != null)
                    return this._BEGINDATE;
                else
                    return "";
            }
            set { this._BEGINDATE = value; }
        }
        public string ENDDATE
        {
            get
            {
                if (this._ENDDATE != null)
                    return this._ENDDATE;
                else
                    return "";
            }
            set { this._ENDDATE = value; }
        }
        /// <summary>
        /// The three rates are separate doubles that default to 0; no code here combines or applies
        /// them.
        /// </summary>
        public double DISC1RATE
        {
            get { return this._DISC1RATE; }
            set { this._DISC1RATE = value; }
        }
        public double DISC2RATE
        {
            get { return this._DISC2RATE; }
            set { this._DISC2RATE = value; }
        }
        public double DISC3RATE
        {
            get { return this._DISC3RATE; }
            set { this._DISC3RATE = value; }
        }

        #endregion
    }
}
