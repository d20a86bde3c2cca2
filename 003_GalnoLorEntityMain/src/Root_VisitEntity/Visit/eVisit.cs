/*
 * Holds one visit record: company, salesman and customer identifiers, start and end dates and
 * times, location and address text, contact and classification fields, notes, ordering flags and
 * an optional byte-array content. Dates and times are kept as strings rather than DateTime, and
 * the constructor seeds both dates with today's date in "yyyy-MM-dd" form and every other string
 * with "". Most string getters return "" for a null field without writing it back, so the field
 * itself can still hold null.
 */
using System;

namespace GalnoLor.EntityMain.Root_VisitEntity.Visit
{
    public class eVisit
    {
        /// <summary>
        /// Content is the one field the constructor sets to null, so readers must expect a missing
        /// byte array.
        /// </summary>
        byte[] _Content;
        int _ID;
        int _CompanyID;
        /// <summary>
        /// Dates and times are plain strings; nothing here parses them or checks their format, so
        /// any assigned text is kept as is.
        /// </summary>
        string _StartDate;
        string _EndDate;
        int _SalesmanID;
        string _SalesmanName;
        string _CustomerCode;
        string _StartTime;
        string _EndTime;
        string _CustomerName;
        string _City;
        string _Town;
        string _Country;
        string _Address;
        /// <summary>
        /// Coordinates are text as well, so no numeric range or decimal separator is enforced.
        /// </summary>
        string _Latitude;
        string _Longtitude;
        string _Department;
        string _AuthorizedPerson;
        string _VisitType;
        string _CustomerType;
        string _Notes;
        bool _RootEnable;
        bool _RootOrderEnable;
        int _RootOrderNumber;
        string _RootUserCode;
        string _Attachments;

        public eVisit()
        {
            ID = 0;
            Content = null;
            CompanyID = 0;
            // The "yyyy-MM-dd" pattern gives a four-digit year, two-digit month and two-digit day
            // joined by hyphens; StartDate and EndDate get the same value, so a default visit
            // covers one day.
            StartDate = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
            EndDate = System.DateTime.Now.Date.ToString("yyyy-MM-dd");
            SalesmanID = 0;
            SalesmanName = "";
            CustomerCode = "";
            // StartTime and EndTime start empty rather than at the current time of day.
            StartTime = "";
            EndTime = "";
            CustomerName = "";
            City = "";
            Town = "";
            Country = "";
            Address = "";
            Latitude = "";
            Longtitude = "";
            Department = "";
            AuthorizedPerson = "";
            VisitType = "";
            CustomerType = "";
            Notes = "";
            // The Root fields start off: both flags false and RootOrderNumber zero.
            RootEnable = false;
            RootOrderEnable = false;
            RootOrderNumber = 0;
            RootUserCode = "";
            Attachments = "";
        }

        public byte[] Content { get { return _Content; } set { _Content = value; } }
        public int ID { get { return _ID; } set { _ID = value; } }
        public int CompanyID { get { return _CompanyID; } set { _CompanyID = value; } }
        /// <summary>
        /// StartDate and EndDate have no null guard, unlike most strings that follow, so a null
        /// assigned here reads back as null.
        /// </summary>
        public string StartDate { get { return _StartDate; } set { _StartDate = value; } }
        public string EndDate { get { return _EndDate; } set { _EndDate = value; } }
        public int SalesmanID { get { return _SalesmanID; } set { _SalesmanID = value; } }
        /// <summary>
        /// Returns "" for a null field but leaves the field null, so only reads through the
        /// property are free of null.
        /// </summary>
        public string SalesmanName { get { if (_SalesmanName != null) { return _SalesmanName; } else { return ""; } } set { _SalesmanName = value; } }
        public string CustomerCode { get { if (_CustomerCode != null) { return _CustomerCode; } else { return ""; } } set { _CustomerCode = value; } }
        public string StartTime { get { if (_StartTime != null) { return _StartTime; } else { return ""; } } set { _StartTime = value; } }
        public string EndTime { get { if (_EndTime != null) { return _EndTime; } else { return ""; } } set { _EndTime = value; } }
        public string CustomerName { get { if (_CustomerName != null) { return _CustomerName; } else { return ""; } } set { _CustomerName = value; } }
        public string City { get { if (_City != null) { return _City; } else { return ""; } } set { _City = value; } }
        public string Town { get { if (_Town != null) { return _Town; } else { return ""; } } set { _Town = value; } }
        public string Country { get { if (_Country != null) { return _Country; } else { return ""; } } set { _Country = value; } }
        public string Address { get { if (_Address != null) { return _Address; } else { return ""; } } set { _Address = value; } }
        public string Latitude { get { if (_Latitude != null) { return _Latitude; } else { return ""; } } set { _Latitude = value; } }
        public string Longtitude { get { if (_Longtitude != null) { return _Longtitude; } else { return ""; } } set { _Longtitude = value; } }
        public string Department { get { if (_Department != null) { return _Department; } else { return ""; } } set { _Department = value; } }
        public string AuthorizedPerson { get { if (_AuthorizedPerson != null) { return _AuthorizedPerson; } else { return ""; } } set { _AuthorizedPerson = value; } }
        public string VisitType { get { if (_VisitType != null) { return _VisitType; } else { return ""; } } set { _VisitType = value; } }
        public string CustomerType { get { if (_CustomerType != null) { return _CustomerType; } else { return ""; } } set { _CustomerType = value; } }
        public string Notes { get { if (_Notes != null) { return _Notes; } else { return ""; } } set { _Notes = value; } }
        public bool RootEnable { get { return _RootEnable; } set { _RootEnable = value; } }
        public bool RootOrderEnable { get { return _RootOrderEnable; } set { _RootOrderEnable = value; } }
        public int RootOrderNumber { get { return _RootOrderNumber; } set { _RootOrderNumber = value; } }
        /// <summary>
        /// RootUserCode and Attachments, like StartDate and EndDate, return null if null is
        /// assigned; the constructor's "" is their only default.
        /// </summary>
        public string RootUserCode { get { return _RootUserCode; } set { _RootUserCode = value; } }
        public string Attachments { get { return _Attachments; } set { _Attachments = value; } }
    }
}
