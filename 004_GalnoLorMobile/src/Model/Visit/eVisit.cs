/*
 * Visit data in two forms. eVisit is one customer visit, mapped to a SQLite table by its key
 * attributes and to grid columns by [Report] settings. Internal fields such as the key, codes,
 * coordinates, notes and route settings are hidden, and the dates, times, salesman, customer and
 * location are shown. eVisitSP is a parameter object for selecting visits: a status, a date range,
 * company, salesman, customer and address, plus route switches like those on eVisit. Most string
 * getters on both classes turn a null field into "", so callers can concatenate or compare them
 * without null checks.
 */
using DevExpress.Mobile.DataGrid;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Report;
using SQLite;
using System;

namespace GalnoLor.Mobile.Model.Visit
{
    /// <summary>
    /// Dates and times are strings, not DateTime, so they reach the grid and the table as text, in
    /// whatever format was written into them.
    /// </summary>
    public class eVisit
    {
        private int _ID;
        private int _Status;
        private string _StartDate;
        private string _StartTime;
        private string _EndDate;
        private string _EndTime;
        private int _CompanyID;
        private string _SalesmanCode;
        private string _SalesmanName;
        private string _CustomerCode;
        private string _CustomerName;
        private string _City;
        private string _Town;
        private string _Country;
        private string _Address;
        private string _Latitude;
        private string _Longtitude;
        private string _VisitType;
        private string _CustomerType;
        private string _Department;
        private string _AuthorizedPerson;
        private string _Notes;
        private bool _RootEnable;
        private bool _RootOrderEnable;
        private int _RootOrderNumber;
        private string _RootUserCode;
        private string _Attachments;

        /// <summary>
        /// A new visit starts and ends today, with empty times and strings. The route flags,
        /// RootOrderNumber and RootUserCode are not set here, so they start as false, 0 and null.
        /// </summary>
        public eVisit()
        {
            ID = 0;
            Status = 0;
            // Both dates take today's date at midnight, formatted by
            // sData.DateStringFormatForDatabase(), so new records follow whatever format that
            // method returns.
            StartDate = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
            EndDate = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
            CompanyID = 0;
            SalesmanCode = "";
            SalesmanName = "";
            CustomerCode = "";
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
            Notes = "";
            Attachments = "";
            CustomerType = "";
        }
     /// <summary>
     /// Primary key generated by SQLite on insert, and hidden from the grid.
     /// </summary>
     [PrimaryKey, Report(IsVisible =false), AutoIncrement]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
     [Report(IsVisible = false)]
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        /// <summary>
        /// First visible column, pinned to the near edge so it stays in view while the grid scrolls
        /// sideways.
        /// </summary>
        [Report(Caption = "Baş.Tarih", FixedStyle = FixedStyle.Near,DisplayFormat ="dd-MM-yyyy")]
        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }
        [Report(Caption = "Baş.Saat")]
        public string StartTime
        {
            // Null-guarded getter: a null time reads as "". The same pattern repeats for most
            // string properties below.
            get { if (_StartTime != null) return _StartTime; return ""; }
            set { _StartTime = value; }
        }
        [Report(Caption = "Bit.Tarih",DisplayFormat = "dd-MM-yyyy")]
        public string EndDate
        {
            get { return _EndDate; }
            set { _EndDate = value; }
        }
        [Report(Caption = "Bit.Saat")]
        public string EndTime
        {
            get { if (_EndTime != null) return _EndTime; return ""; }
            set { _EndTime = value; }
        }
        [Report(IsVisible = false)]
        public int CompanyID
        {
            get { return _CompanyID; }
            set { _CompanyID = value; }
        }
        [Report(IsVisible = false)]
        public string SalesmanCode
        {
            // The salesman code is hidden and only the name is shown, whereas the customer gets
            // both a code column and a name column.
            get { if (_SalesmanCode != null) return _SalesmanCode; return ""; }
            set { _SalesmanCode = value; }
        }
        [Report(Caption = "Plasiyer")]
        public string SalesmanName
        {
            get { if (_SalesmanName != null) return _SalesmanName; return ""; }
            set { _SalesmanName = value; }
        }
        [Report(Caption = "CariKodu")]
        public string CustomerCode
        {
            get { if (_CustomerCode != null) return _CustomerCode; return ""; }
            set { _CustomerCode = value; }
        }
        /// <summary>
        /// Customer name gets a column 200 wide, where columns without a Width keep the attribute's
        /// default of 0.
        /// </summary>
        [Report(Caption = "Cari Ünvanı",Width =200)]
        public string CustomerName
        {
            get { if (_CustomerName != null) return _CustomerName; return ""; }
            set { _CustomerName = value; }
        }
        [Report(Caption = "İL")]
        public string City
        {
            get { if (_City != null) return _City; return ""; }
            set { _City = value; }
        }
        [Report(Caption = "İLÇE")]
        public string Town
        {
            get { if (_Town != null) return _Town; return ""; }
            set { _Town = value; }
        }
        [Report(Caption = "ÜLKE")]
        public string Country
        {
            get { if (_Country != null) return _Country; return ""; }
            set { _Country = value; }
        }
        [Report(IsVisible = false)]
        public string Address
        {
            get { if (_Address != null) return _Address; return ""; }
            set { _Address = value; }
        }
        /// <summary>
        /// Coordinates are kept as strings, not numbers, and are hidden like the address.
        /// </summary>
        [Report(IsVisible = false)]
        public string Latitude
        {
            get { if (_Latitude != null) return _Latitude; return ""; }
            set { _Latitude = value; }
        }
        [Report(IsVisible = false)]
        public string Longtitude
        {
            get { if (_Longtitude != null) return _Longtitude; return ""; }
            set { _Longtitude = value; }
        }
        [Report(Caption = "ZİY. TİPİ")]
        public string VisitType
        {
            get { if (_VisitType != null) return _VisitType; return ""; }
            set { _VisitType = value; }
        }
        [Report(Caption = "MÜŞ. TİPİ")]
        public string CustomerType
        {
            get { if (_CustomerType != null) return _CustomerType; return ""; }
            set { _CustomerType = value; }
        }
        [Report(Caption = "DEPARTMAN")]
        public string Department
        {
            get { if (_Department != null) return _Department; return ""; }
            set { _Department = value; }
        }
        [Report(IsVisible = false)]
        public string AuthorizedPerson
        {
            get { if (_AuthorizedPerson != null) return _AuthorizedPerson; return ""; }
            set { _AuthorizedPerson = value; }
        }
        [Report(IsVisible = false)]
        public string Notes
        {
            get { if (_Notes != null) return _Notes; return ""; }
            set { _Notes = value; }
        }

        /// <summary>
        /// Route settings carried on the visit; all four are hidden from the grid.
        /// </summary>
        [Report(IsVisible = false)]
        public bool RootEnable
        {
            get { return _RootEnable; }
            set { _RootEnable = value; }
        }

        [Report(IsVisible = false)]
        public bool RootOrderEnable
        {
            get { return _RootOrderEnable; }
            set { _RootOrderEnable = value; }
        }

        [Report(IsVisible = false)]
        public int RootOrderNumber
        {
            get { return _RootOrderNumber; }
            set { _RootOrderNumber = value; }
        }

        /// <summary>
        /// No null guard: RootUserCode can read as null, because the constructor never sets it.
        /// </summary>
        [Report(IsVisible = false)]
        public string RootUserCode
        {
            get { return _RootUserCode; }
            set { _RootUserCode = value; }
        }

        /// <summary>
        /// No null guard either, but the constructor sets "", so it is null only if null is
        /// assigned later.
        /// </summary>
        [Report(IsVisible =false)]
        public string Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

    }

    /// <summary>
    /// Filter parameters for selecting visits. It has no SQLite attributes and no [Report]
    /// settings, so it is neither mapped to a table nor shown as grid columns.
    /// </summary>
    public class eVisitSP
    {
        private int _Status;
        private DateTime _Date1;
        private DateTime _Date2;
        private int _CompanyID;
        private string _SalesmanCode;
        private int _CustomerID;
        private string _CustomerCode;
        private int _AddressID;
        private bool _OnlyOwnFiches;
        private bool _RootEnable;
        private bool _RootOrderEnable;
        private int _RootOrderNumber;

        /// <summary>
        /// Defaults select today only (Date1 and Date2 both today at midnight), status 0, company
        /// 0, empty salesman and customer codes, and address 1. CustomerID and OnlyOwnFiches are
        /// left at 0 and false.
        /// </summary>
        public eVisitSP()
        {
            Status = 0;
            Date1 = DateTime.Now.Date;
            Date2 = DateTime.Now.Date;
            CompanyID = 0;
            SalesmanCode = "";
            CustomerCode = "";
            // AddressID defaults to 1, not 0, unlike the other numeric parameters.
            AddressID = 1;
            RootEnable = false;
            RootOrderEnable = false;
            RootOrderNumber = 0;
    }

        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        /// <summary>
        /// Date1 and Date2 stay DateTime here, unlike the string dates on eVisit, so no format
        /// string is applied to them in this class.
        /// </summary>
        public DateTime Date1
        {
            get { return _Date1; }
            set { _Date1 = value; }
        }
        public DateTime Date2
        {
            get { return _Date2; }
            set { _Date2 = value; }
        }
        public int CompanyID
        {
            get { return _CompanyID; }
            set { _CompanyID = value; }
        }
        public string SalesmanCode
        {
            get { if (_SalesmanCode != null) return _SalesmanCode; return ""; }
            set { _SalesmanCode = value; }
        }
        public int CustomerID
        {
            get { return _CustomerID; }
            set { _CustomerID = value; }
        }
        public string CustomerCode
        {
            get { if (_CustomerCode != null) return _CustomerCode; return ""; }
            set { _CustomerCode = value; }
        }
        public int AddressID
        {
            get { return _AddressID; }
            set { _AddressID = value; }
        }
        /// <summary>
        /// OnlyOwnFiches is the only flag the constructor leaves untouched, so it starts false.
        /// </summary>
        public bool OnlyOwnFiches
        {
            get { return _OnlyOwnFiches; }
            set { _OnlyOwnFiches = value; }
        }

        public bool RootEnable
        {
            get { return _RootEnable; }
            set { _RootEnable = value; }
        }

        public bool RootOrderEnable
        {
            get { return _RootOrderEnable; }
            set { _RootOrderEnable = value; }
        }

        public int RootOrderNumber
        {
            get { return _RootOrderNumber; }
            set { _RootOrderNumber = value; }
        }
    }
}
