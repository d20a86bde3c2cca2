
/*
 * Contract record of six properties over private fields, with no logic beyond constructor
 * defaults.
 */
namespace GalnoLor.EntityMain.Common.Contract
{
    public class eContract
    {
        private string _CODE;
        private string _NAME;
        private int _DEPARTMENT_NR;
        private int _BRANCH_NR;
        private string _BEGINDATE;
        private string _ENDDATE;

        public eContract()
        {
            CODE = "";
            NAME = "";
            // DEPARTMENT_NR defaults to 1, not 0 as on eBranch and eDepartment, so a new contract
            // already refers to department number 1 unless reset.
            DEPARTMENT_NR = 1;
            BRANCH_NR = 0;
            BEGINDATE = "";
            ENDDATE = "";
        }

        public string CODE { get { return _CODE; } set { _CODE = value; } }
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public int DEPARTMENT_NR { get { return _DEPARTMENT_NR; } set { _DEPARTMENT_NR = value; } }
        public int BRANCH_NR { get { return _BRANCH_NR; } set { _BRANCH_NR = value; } }
        /// <summary>
        /// Dates are plain strings, never parsed, so any text is accepted and BEGINDATE need not
        /// precede ENDDATE.
        /// </summary>
        public string BEGINDATE { get { return _BEGINDATE; } set { _BEGINDATE = value; } }
        public string ENDDATE { get { return _ENDDATE; } set { _ENDDATE = value; } }
    }
}
