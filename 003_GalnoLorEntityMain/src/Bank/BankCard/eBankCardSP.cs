/*
 * Carries a single card code, and its getter turns a stored null into an empty string.
 */
namespace GalnoLor.EntityMain.Bank.BankCard
{
    public class eBankCardSP
    {
        string _CODE;
        public string CODE
        {
            get { if (_CODE != null) { return _CODE; } else { return ""; } }
            set { _CODE = value; }
        }

        public eBankCardSP() {

            _CODE = "";
        }

    }
}
