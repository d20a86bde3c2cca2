/*
 * Holds one cash card record: a code, a name, branch and currency numbers, and a balance. The
 * constructor starts every field at zero or an empty string, and the string getters return an
 * empty string in place of null.
 */
namespace GalnoLor.EntityMain.Cash.CashCard
{
    public class eCashCard
    {
        string _CODE;
        public string CODE
        {
            get { if (_CODE != null) { return _CODE; } else { return ""; } }
            set { _CODE = value; }
        }

        string _NAME;
        public string NAME
        {
            get { if (_NAME != null) { return _NAME; } else { return ""; } }
            set { _NAME = value; }
        }

        int _BRANCH;
        public int BRANCH
        {
            get { return _BRANCH; }
            set { _BRANCH = value; }
        }

        int _CURRENCY;
        public int CURRENCY
        {
            get { return _CURRENCY; }
            set { _CURRENCY = value; }
        }

        /// <summary>
        /// BALANCE is a binary double, so amounts such as 0.1 are stored approximately and repeated
        /// sums can drift by tiny fractions.
        /// </summary>
        double _BALANCE;
        public double BALANCE
        {
            get { return _BALANCE; }
            set { _BALANCE = value; }
        }

        public eCashCard()
        {

            _CODE = "";
            _NAME = "";
            _BRANCH = 0;
            _CURRENCY = 0;
            _BALANCE = 0;

        }

    }
}
