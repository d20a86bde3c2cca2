/*
 * Holds the header of a stock fiche kept in the local store: status, reference number, date and
 * time, transaction code, customer, branch and warehouse numbers and codes, salesman, document
 * number, notes, three totals, a transfer error text, and department, project and user cash codes.
 * It is a plain data holder, and the totals are stored as given, not derived here. The constructor
 * zeroes the numbers, sets DATE to today and empties most strings, and most string getters turn
 * null into an empty string, so only GUID, DATE and TIME can read back as null.
 */
using System;

namespace GalnoLor.EntityMain.lorlarixProcess.Stock
{
    public class eTempStockFiche
    {
        /// <summary>
        /// Backing fields; the string ones may hold null, and each getter below decides whether
        /// null is replaced on read.
        /// </summary>
        private String _GUID;
        private int _STATUS;
        private int _DORLEVEL_REC_REFNO;
        /// <summary>
        /// DATE and TIME are kept as strings rather than DateTime, so their format is whatever the
        /// setter passes in.
        /// </summary>
        private String _DATE;
        private String _TIME;
        private int _TRCODE;
        private String _CUSTOMERCODE;
        private int _MAIN_BRANCH_NR;
        private String _MAIN_BRANCH_CODE;
        private int _TARGET_BRANCH_NR;
        private String _TARGET_BRANCH_CODE;
        private int _MAIN_WAREHOUSE_NR;
        private int _TARGET_WAREHOUSE_NR;
        private String _SALESMAN_CODE;
        private String _SALESMANNAME;
        private String _DOCUMENT_NUMBER;
        private String _SPECODE1;
        private String _EXPL1;
        private String _EXPL2;
        private Double _BRUT_TOTAL;
        private Double _TOTALDISCOUNTED;
        private Double _GENERAL_TOTAL;
        private String _TRANSFER_ERROR;
        private int _DEPARTMENT_NR;
        private String _PROJECT_CODE;
        private String _USER_CASH_CODE;

        /// <summary>
        /// TIME, MAIN_BRANCH_CODE, TARGET_BRANCH_CODE and PROJECT_CODE are not set here; the three
        /// codes still read as empty through their getters, but TIME stays null until assigned.
        /// </summary>
        public eTempStockFiche()
        {
            GUID = "";
            // STATUS and DORLEVEL_REC_REFNO start at zero; nothing here limits the values they may
            // take.
            STATUS = 0;
            DORLEVEL_REC_REFNO = 0;
            // Today's local date at midnight, written as four-digit year, two-digit month and
            // two-digit day joined by dashes, ten characters in all; no time part is kept.
            DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            TRCODE = 0;
            MAIN_WAREHOUSE_NR = 0;
            TARGET_WAREHOUSE_NR = 0;
            SALESMAN_CODE = "";
            SALESMANNAME = "";
            CUSTOMERCODE = "";
            DOCUMENT_NUMBER = "";
            SPECODE1 = "";
            EXPL1 = "";
            EXPL2 = "";
            BRUT_TOTAL = 0;
            TOTALDISCOUNTED = 0;
            GENERAL_TOTAL = 0;
            MAIN_BRANCH_NR = 0;
            TARGET_BRANCH_NR = 0;
            TRANSFER_ERROR = "";
            DEPARTMENT_NR = 0;
            USER_CASH_CODE = "";
        }

        /// <summary>
        /// Local row key; the local store makes it the auto-increment primary key.
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// GUID starts empty but has no null fallback, so assigning null makes it read back as
        /// null.
        /// </summary>
        public String GUID
        {
            get
            {
                return _GUID;
            }
            set
            {
                _GUID = value;
            }
        }
        public int STATUS
        {
            get
            {
                return _STATUS;
            }
            set
            {
                _STATUS = value;
            }
        }
        public int DORLEVEL_REC_REFNO
        {
            get
            {
                return _DORLEVEL_REC_REFNO;
            }
            set
            {
                _DORLEVEL_REC_REFNO = value;
            }
        }
        /// <summary>
        /// No null fallback here either: assigning null to DATE makes it read back as null.
        /// </summary>
        public String DATE
        {
            get
            {
                return _DATE;
            }
            set
            {
                _DATE = value;
            }
        }
        /// <summary>
        /// TIME has no fallback and is not set by the constructor, so it reads null until a caller
        /// assigns it.
        /// </summary>
        public String TIME
        {
            get
            {
                return _TIME;
            }
            set
            {
                _TIME = value;
            }
        }
        public int TRCODE
        {
            get
            {
                return _TRCODE;
            }
            set
            {
                _TRCODE = value;
            }
        }
        /// <summary>
        /// Null is replaced by an empty string and that string is written back to the field, so
        /// after the first read the field itself is no longer null.
        /// </summary>
        public String CUSTOMERCODE
        {
            get
            {
                if(_CUSTOMERCODE==null)
                    _CUSTOMERCODE="";
                return _CUSTOMERCODE;
            }
            set
            {
                _CUSTOMERCODE = value;
            }
        }
        /// <summary>
        /// Branch and warehouse numbers start at zero; the branch codes are separate strings and
        /// are not kept in step with the numbers.
        /// </summary>
        public int MAIN_BRANCH_NR
        {
            get
            {
                return _MAIN_BRANCH_NR;
            }
            set
            {
                _MAIN_BRANCH_NR = value;
            }
        }
        /// <summary>
        /// Not set by the constructor; like TARGET_BRANCH_CODE, its getter stores an empty string
        /// on the first read.
        /// </summary>
        public String MAIN_BRANCH_CODE
        {
            get
            {
                if(_MAIN_BRANCH_CODE==null)
                    _MAIN_BRANCH_CODE="";
                return _MAIN_BRANCH_CODE;
            }
            set
            {
                _MAIN_BRANCH_CODE = value;
            }
        }
        public int TARGET_BRANCH_NR
        {
            get
            {
                return _TARGET_BRANCH_NR;
            }
            set
            {
                _TARGET_BRANCH_NR = value;
            }
        }
        public String TARGET_BRANCH_CODE
        {
            get
            {
                if (_TARGET_BRANCH_CODE == null)
                    _TARGET_BRANCH_CODE = "";
                return _TARGET_BRANCH_CODE;
            }
            set
            {
                _TARGET_BRANCH_CODE = value;
            }
        }
        public int MAIN_WAREHOUSE_NR
        {
            get
            {
                return _MAIN_WAREHOUSE_NR;
            }
            set
            {
                _MAIN_WAREHOUSE_NR = value;
            }
        }
        public int TARGET_WAREHOUSE_NR
        {
            get
            {
                return _TARGET_WAREHOUSE_NR;
            }
            set
            {
                _TARGET_WAREHOUSE_NR = value;
            }
        }
        /// <summary>
        /// Unlike CUSTOMERCODE, a null here yields an empty string without writing it back, so the
        /// field stays null while callers still see an empty string.
        /// </summary>
        public String SALESMAN_CODE
        {
            get
            {
                if (_SALESMAN_CODE == null)
                    return "";
                return _SALESMAN_CODE;
            }
            set
            {
                _SALESMAN_CODE = value;
            }
        }
        public String SALESMANNAME
        {
            get
            {
                if (_SALESMANNAME == null)
                    _SALESMANNAME = "";
                return _SALESMANNAME;
            }
            set
            {
                _SALESMANNAME = value;
            }
        }
        public String DOCUMENT_NUMBER
        {
            get
            {
                if(_DOCUMENT_NUMBER==null)
                    _DOCUMENT_NUMBER="";
                return _DOCUMENT_NUMBER;
            }
            set
            {
                _DOCUMENT_NUMBER = value;
            }
        }
        public String SPECODE1
        {
            get
            {
                if (_SPECODE1 == null)
                    _SPECODE1 = "";
                return _SPECODE1;
            }
            set
            {
                _SPECODE1 = value;
            }
        }
        public String EXPL1
        {
            get
            {
                if (_EXPL1 == null)
                    _EXPL1 = "";
                return _EXPL1;
            }
            set
            {
                _EXPL1 = value;
            }
        }
        public String EXPL2
        {
            get
            {
                if (_EXPL2 == null)
                    _EXPL2 = "";
                return _EXPL2;
            }
            set
            {
                _EXPL2 = value;
            }
        }
        /// <summary>
        /// The three totals are independent doubles starting at zero; nothing here keeps
        /// BRUT_TOTAL, TOTALDISCOUNTED and GENERAL_TOTAL consistent with each other or with any
        /// line.
        /// </summary>
        public Double BRUT_TOTAL
        {
            get
            {
                return _BRUT_TOTAL;
            }
            set
            {
                _BRUT_TOTAL = value;
            }
        }
        public Double TOTALDISCOUNTED
        {
            get
            {
                return _TOTALDISCOUNTED;
            }
            set
            {
                _TOTALDISCOUNTED = value;
            }
        }
        public Double GENERAL_TOTAL
        {
            get
            {
                return _GENERAL_TOTAL;
            }
            set
            {
                _GENERAL_TOTAL = value;
            }
        }
        /// <summary>
        /// Starts empty from the constructor and reads as empty when null, so a caller checking it
        /// never meets null.
        /// </summary>
        public String TRANSFER_ERROR
        {
            get
            {
                if(_TRANSFER_ERROR==null)
                    _TRANSFER_ERROR="";
                return _TRANSFER_ERROR;
            }
            set
            {
                _TRANSFER_ERROR = value;
            }
        }
        public int DEPARTMENT_NR
        {
            get
            {
                return _DEPARTMENT_NR;
            }
            set
            {
                _DEPARTMENT_NR = value;
            }
        }
        /// <summary>
        /// Not set by the constructor, so the first read turns the null field into a stored empty
        /// string.
        /// </summary>
        public String PROJECT_CODE
        {
            get
            {
                if (_PROJECT_CODE == null)
                    _PROJECT_CODE = "";
                return _PROJECT_CODE;
            }
            set
            {
                _PROJECT_CODE = value;
            }
        }
        /// <summary>
        /// Same read-only fallback as SALESMAN_CODE: null is returned as an empty string without
        /// changing the field.
        /// </summary>
        public String USER_CASH_CODE
        {
            get
            {
                if (_USER_CASH_CODE == null)
                    return "";
                return _USER_CASH_CODE;
            }
            set
            {
                _USER_CASH_CODE = value;
            }
        }
    }
}
