using System;

namespace GalnoLor.EntityMain.Report.Bank
{
    /// <summary>
    /// One bank movement row, built like the cash row; unlike it, there is no general explanation
    /// field.
    /// </summary>
    public class eBankLine
    {
        public eBankLine()
        {
            BANKCODE = "";
            BANKNAME = "";
            // Same fixed early date as the cash row for an unset date.
            DATE_ = new DateTime(1900, 01, 01);
            PROCESSTYPE = "";
            FICHENO = "";
            LINE_EXP = "";
            // Incoming and outgoing amounts stay in two fields; a balance must be worked out from
            // both.
            INPUT = 0;
            OUTPUT = 0;
        }

        private String _BANKCODE;
        private String _BANKNAME;
        private DateTime _DATE;
        private String _PROCESSTYPE;
        private String _FICHENO;
        private Double _INPUT;
        private Double _OUTPUT;
        

        public String BANKCODE
        {
            get
            {
                return _BANKCODE;
            }
            set
            {
                _BANKCODE = value;
            }
        }
        public String BANKNAME
        {
            get
            {
                return _BANKNAME;
            }
            set
            {
                _BANKNAME = value;
            }
        }
        public DateTime DATE_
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
        public String PROCESSTYPE
        {
            get
            {
                return _PROCESSTYPE;
            }
            set
            {
                _PROCESSTYPE = value;
            }
        }
        public String FICHENO
        {
            get
            {
                return _FICHENO;
            }
            set
            {
                _FICHENO = value;
            }
        }
        public Double INPUT
        {
            get
            {
                return _INPUT;
            }
            set
            {
                _INPUT = value;
            }
        }
        public Double OUTPUT
        {
            get
            {
                return _OUTPUT;
            }
            set
            {
                _OUTPUT = value;
            }
        }

        public String LINE_EXP { get; set; }
    }
}
