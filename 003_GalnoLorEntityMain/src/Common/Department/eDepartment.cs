

/*
 * Department record of three properties over private fields; a new instance has NR and FIRMNR 0
 * and NAME "", and the setters accept any value.
 */
namespace GalnoLor.EntityMain.Common.Department
{
    public class eDepartment
    {
        private int _NR;
        private string _NAME;
        private int _FIRMNR;

        public eDepartment()
        {
            NR = 0;
            NAME = "";
            FIRMNR = 0;
        }

        public int NR { get { return _NR; } set { _NR = value; } }
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public int FIRMNR { get { return _FIRMNR; } set { _FIRMNR = value; } }
    }
}
