/*
 * Bundles the parameters for a visit query: a company and salesman id, a customer code, a date
 * range, an own-records flag and the Root ordering fields. The constructor sets both dates to
 * today's date at midnight, the ints to zero, the flags to false and the code to "".
 */
using System;

namespace GalnoLor.EntityMain.Root_VisitEntity.Visit
{
    public class eVisitSP
    {
        int _CompanyID;
        DateTime _Date1;
        DateTime _Date2;
        int _SalesmanID;
        string _CustomerCode;
        bool _OnlyOwnFiches;
        bool _RootEnable;
        bool _RootOrderEnable;
        int _RootOrderNumber;

        public eVisitSP()
        {
            // Date1 and Date2 both default to today, so an untouched instance spans one day;
            // nothing here keeps Date1 at or before Date2.
            Date1 = System.DateTime.Now.Date;
            Date2 = System.DateTime.Now.Date;
            CompanyID = 0;
            SalesmanID = 0;
            CustomerCode = "";
            OnlyOwnFiches = false;
            RootEnable = false;
            RootOrderEnable = false;
            RootOrderNumber = 0;

        }

        public int CompanyID { get { return _CompanyID; } set { _CompanyID = value; } }
        public DateTime Date1 { get { return _Date1; } set { _Date1 = value; } }
        public DateTime Date2 { get { return _Date2; } set { _Date2 = value; } }
        public int SalesmanID { get { return _SalesmanID; } set { _SalesmanID = value; } }
        /// <summary>
        /// CustomerCode is the only string here and the only null-guarded property: a null field
        /// reads as "" but the field stays null.
        /// </summary>
        public string CustomerCode { get { if (_CustomerCode != null) { return _CustomerCode; } else { return ""; } } set { _CustomerCode = value; } }
        public bool OnlyOwnFiches { get { return _OnlyOwnFiches; } set { _OnlyOwnFiches = value; } }
        public bool RootEnable { get { return _RootEnable; } set { _RootEnable = value; } }
        public bool RootOrderEnable { get { return _RootOrderEnable; } set { _RootOrderEnable = value; } }
        public int RootOrderNumber { get { return _RootOrderNumber; } set { _RootOrderNumber = value; } }
    }
}
