/*
 * Describes one company with an ID, system and company database names, a company name, period
 * begin and end dates kept as strings, and a previous company database name. The getters return
 * the stored values as they are, null included.
 */
namespace GalnoLor.EntityMain.Common.Company
{
    public class eCompanyInfo
    {
        int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        string _SysDatabase;
        public string SysDatabase
        {
            get { return _SysDatabase; }
            set { _SysDatabase = value; }
        }

        string _CompanyDatabase;
        public string CompanyDatabase
        {
            get { return _CompanyDatabase; }
            set { _CompanyDatabase = value; }
        }

        string _CompanyName;
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        string _PeriodBeginDate;
        public string PeriodBeginDate
        {
            get { return _PeriodBeginDate; }
            set { _PeriodBeginDate = value; }
        }

        string _PeriodEndDate;
        public string PeriodEndDate
        {
            get { return _PeriodEndDate; }
            set { _PeriodEndDate = value; }
        }

        string _PreviousCompanyDatabase;
        public string PreviousCompanyDatabase
        {
            get { return _PreviousCompanyDatabase; }
            set { _PreviousCompanyDatabase = value; }
        }

        /// <summary>
        /// Only four fields are preset here. The two period dates and the previous database name
        /// stay null until assigned, so code that reads them must handle null.
        /// </summary>
        public eCompanyInfo()
        {
            _SysDatabase = "";
            _CompanyDatabase = "";
            _CompanyName = "";
            _ID = 0;
        }

    }
}
