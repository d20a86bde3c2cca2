/*
 * Carries a text value and a numeric total as a simple pair, with no checks and no derived values.
 */
namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eCustomerAnalyze
    {        
        private string _EXPLANATION;
        private double _TOTAL;

        /// <summary>
        /// Starts with an empty string and zero, which readers see until a caller assigns something
        /// else.
        /// </summary>
        public eCustomerAnalyze() 
        {
            this.EXPLANATION = "";
            this.TOTAL = 0;
        }

        public string EXPLANATION
        {
            get { return _EXPLANATION; }
            set { _EXPLANATION = value; }
        }
        public double TOTAL
        {
            get { return _TOTAL; }
            set { _TOTAL = value; }
        }        
    }
}
