/*
 * Holds one stock group record: a department number, a branch number, a code and a name. The
 * constructor sets both numbers to 0 and both strings to "". The string getters report a stored
 * null as "" without writing it back, so the field itself can still hold null.
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockGroup
    {
        public eStockGroup()
        {
            DEPARTMENT_NR = 0;
            BRANCH_NR = 0;
            CODE = "";
            NAME = "";
        }

        private int _DEPARTMENT_NR;
        public int DEPARTMENT_NR
        {
            get { return _DEPARTMENT_NR; }
            set { _DEPARTMENT_NR = value; }
        }

        private int _BRANCH_NR;
        public int BRANCH_NR
        {
            get { return _BRANCH_NR; }
            set { _BRANCH_NR = value; }
        }

        private String _CODE;
        public String CODE
        {
            get { return _CODE != null ? _CODE : ""; }
            set { _CODE = value; }
        }

        private string _NAME;
        public string NAME
        {
            get { return _NAME != null ? _NAME : ""; }
            set { _NAME = value; }
        }
    }
}
