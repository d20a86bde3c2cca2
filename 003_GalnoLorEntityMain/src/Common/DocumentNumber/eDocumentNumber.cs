

/*
 * Four properties over private fields, defaulting to "" and 0; no code here builds a number string
 * from Prefix, OrderNr and Length or checks that Length is positive.
 */
namespace GalnoLor.EntityMain.Common.DocumentNumber
{
    public class eDocumentNumber
    {
        private string _ModuleName;
        private string _Prefix;
        private int _OrderNr;
        private int _Length;

        public eDocumentNumber()
        {
            ModuleName = "";
            Prefix = "";
            OrderNr = 0;
            Length = 0;
        } 


        public string ModuleName { get { return _ModuleName; } set { _ModuleName = value; } }
        public string Prefix { get { return _Prefix; } set { _Prefix = value; } }
        public int OrderNr { get { return _OrderNr; } set { _OrderNr = value; } }
        public int Length { get { return _Length; } set { _Length = value; } }
    }
}
