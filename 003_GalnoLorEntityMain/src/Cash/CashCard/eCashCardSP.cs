/*
 * Carries one cash card code, and a null assigned to CODE reads back as an empty string.
 */
namespace GalnoLor.EntityMain.Cash.CashCard
{
    public class eCashCardSP
    { 
        string _CODE;
        public string CODE
        {
            get { if (_CODE != null) { return _CODE; } else { return ""; } }
            set { _CODE = value; }
        }

        public eCashCardSP() {

            _CODE = "";

        }

    }
}
