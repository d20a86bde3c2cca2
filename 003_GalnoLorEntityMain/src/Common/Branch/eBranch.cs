

/*
 * Plain branch record: four properties over private fields, defaulting to 0, "" and false.
 */
namespace GalnoLor.EntityMain.Common.Branch
{
    public class eBranch
    {
        private int _NR;
        private string _NAME;
        private int _DEPARTMENT_NR;
        private bool _IS_CENTEROFFICE;

        public eBranch()
        {
            NR = 0;
            NAME = "";
            DEPARTMENT_NR = 0;
            IS_CENTEROFFICE = false;
        }

        public int NR { get { return _NR; } set { _NR = value; } }
        /// <summary>
        /// The getter returns the field as is, so assigning null makes NAME read null, unlike the
        /// null-to-empty string getters in the condition classes.
        /// </summary>
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public int DEPARTMENT_NR { get { return _DEPARTMENT_NR; } set { _DEPARTMENT_NR = value; } }
        public bool IS_CENTEROFFICE { get { return _IS_CENTEROFFICE; } set { _IS_CENTEROFFICE = value; } }


    }
}
