/*
 * Holds one bank card record as plain mutable fields: department and branch numbers, a code, a
 * name and a currency number. The constructor sets every field to zero or an empty string, and the
 * string getters also return an empty string if null is assigned later.
 */
namespace GalnoLor.EntityMain.Bank.BankCard
{
    public class eBankCard
    {
        int _DEPARTMENTNR;
        public int DEPARTMENTNR
        {
            get { return _DEPARTMENTNR; }
            set { _DEPARTMENTNR = value; }
        }

        int _BRANCHNR;
        public int BRANCHNR
        {
            get { return _BRANCHNR; }
            set { _BRANCHNR = value; }
        }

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

        int _CURRENCY;
        public int CURRENCY
        {
            get { return _CURRENCY; }
            set { _CURRENCY = value; }
        }

        public eBankCard() {

            _DEPARTMENTNR = 0;
            _BRANCHNR = 0;
            _CODE = "";
            _NAME = "";
            _CURRENCY = 0;

        }

    }
}
