/*
 * Bundles the settings for a report run: dates, customer, stock, warehouse and branch codes,
 * special codes, printer and email fields, balance flags and query text. The constructor seeds
 * every property except ReportHeader, mostly with today's date, "" or zero, so a fresh instance
 * can be passed on with only the needed fields changed. Most string getters turn a null field into
 * "" and store it, a few return null as assigned, and CostPrice and GCFlaq each handle null in
 * their own way.
 */
using System;

namespace GalnoLor.EntityMain.Report
{
    public class eReportParameter
    {
        /// <summary>
        /// Backing fields for the public properties below; the constructor fills them through the
        /// setters, which only store the value, and _ReportHeader is the one field it leaves at its
        /// default null.
        /// </summary>
        DateTime _Date1;
        DateTime _Date2;
        DateTime _ReferenceDate;
        DateTime _TerminDate;

        /// <summary>
        /// Value-type fields can never be null, so only the string fields need the guarded getters
        /// further down.
        /// </summary>
        bool _isCurrencyReport;
        int _CustomerID;
        string _CustomerCode;
        string _CustomerCode2;
        string _CustomerName;
        string _ReportName;

        string _EmailAddress;
        string _InfoEmailAddress;

        string _ReportHeader;

        string _Specode1;
        string _Specode2;
        string _Specode3;
        string _Specode4;
        string _Specode5;

        string _SalesmanCode;
        string _StockCode;
        string _StockCode2;
        string _StockName;
        string _SSpecode1;
        string _SSpecode2;
        string _SSpecode3;
        string _SSpecode4;
        string _SSpecode5;
        /// <summary>
        /// Warehouse and branch are each held both as an int number and as code and name strings;
        /// nothing here keeps the number and the code in step.
        /// </summary>
        int _WarehouseNR;
        string _WarehouseCode;
        string _WarehouseName;
        string _CostPrice;
        string _GeneralCode;
        string _DesignName;
        int _BranchNR;
        string _BranchCode;
        string _PrinterName;
        int _PrinterCount;
        string _PrinterType;
        int _CollectionRefNo;
        int _CollectionModuleNumber;
        string _EmailNote;
        string _GCFlaq;
        /// <summary>
        /// The int reference and count fields all start at zero, which callers may read as "not
        /// set", since no other marker exists for them.
        /// </summary>
        int _FicheRefNo;
        bool _IsEMailVisible;
        bool _DebitBalance;
        bool _CreditBalance;
        bool _NoBalance;
        string _CyphCodes;
        string _FileType;
        bool _SendEmail;
        int _pPriceNo;
        int _DepartmentNR;

        string _FicheDocumentNumber;
        string _CSqlQuery;
        string _SSqlQuery;
        


        /// <summary>
        /// Gives every property except ReportHeader a starting value, so a fresh instance holds no
        /// null string apart from that one, and even it reads as "" through its getter.
        /// </summary>
        public eReportParameter()
        {
            //Şablonlama
            CustomerID = 0;
            CustomerCode = "";
            CustomerCode2 = "";
            CustomerName = "";
            // All four dates use DateTime.Now.Date, which keeps today's local date and sets the
            // time to midnight; with Date1 and Date2 equal, an untouched range covers a single
            // day, and nothing here keeps Date1 at or before Date2.
            Date1 = System.DateTime.Now.Date;
            Date2 = System.DateTime.Now.Date;
            ReferenceDate = System.DateTime.Now.Date;
            TerminDate = System.DateTime.Now.Date;
            isCurrencyReport = false;
            ReportName = "";
            EmailAddress = "";
            InfoEmailAddress = "";
            Specode1 = "";
            Specode2 = "";
            Specode3 = "";
            Specode4 = "";
            Specode5 = "";
            SalesmanCode = "";
            StockCode = "";
            StockCode2 = "";
            StockName = "";
            SSpecode1 = "";
            SSpecode2 = "";
            SSpecode3 = "";
            SSpecode4 = "";
            SSpecode5 = "";
            WarehouseNR = 0;
            WarehouseCode = "";
            WarehouseName = "";
            // CostPrice and GCFlaq are the only strings given non-empty defaults, "YOA" and "C";
            // their getters treat a later null differently from each other, as noted at each.
            CostPrice = "YOA";
            GeneralCode = "";
            DesignName = "";
            BranchNR = 0;
            BranchCode = "";
            PrinterName = "";
            PrinterCount = 0;
            PrinterType = "";
            CollectionModuleNumber = 0;
            CollectionRefNo = 0;
            EmailNote = "";
            GCFlaq = "C";
            FicheRefNo = 0;
            // IsEMailVisible, the three balance flags and SendEmail all start true, so a caller
            // that wants any of them off must clear it explicitly.
            IsEMailVisible = true;
            DebitBalance = true;
            CreditBalance = true;
            NoBalance = true;
            CyphCodes = "";
            FileType = "";
            SendEmail = true;
            // pPriceNo starts at 1, while every other int property starts at 0.
            pPriceNo = 1;
            DepartmentNR = 0;

            FicheDocumentNumber = "";
            CSqlQuery = "";
            SSqlQuery = "";

        }

        public DateTime Date1 { get { return _Date1; } set { _Date1 = value; } }
        public DateTime Date2 { get { return _Date2; } set { _Date2 = value; } }
        public DateTime ReferenceDate { get { return _ReferenceDate; } set { _ReferenceDate = value; } }
        public DateTime TerminDate { get { return _TerminDate; } set { _TerminDate = value; } }

        public int CustomerID { get { return _CustomerID; } set { _CustomerID = value; } }
        /// <summary>
        /// Null-guarded getter: if the field is null, it writes "" back into the field and returns
        /// it, so later reads and the field both hold "". For example, assigning null to
        /// CustomerCode and then reading it yields "", and _CustomerCode is now "" as well; most
        /// string properties here follow this pattern.
        /// </summary>
        public string CustomerCode { get { if (_CustomerCode == null) { _CustomerCode = ""; } return _CustomerCode; } set { _CustomerCode = value; } }
        public string CustomerCode2 { get { if (_CustomerCode2 == null) { _CustomerCode2 = ""; } return _CustomerCode2; } set { _CustomerCode2 = value; } }
        public string CustomerName { get { if (_CustomerName == null) { _CustomerName = ""; } return _CustomerName; } set { _CustomerName = value; } }
        public bool isCurrencyReport { get { return _isCurrencyReport; } set { _isCurrencyReport = value; } }
        public string ReportName { get { if (_ReportName == null) { _ReportName = ""; } return _ReportName; } set { _ReportName = value; } }

        public string EmailAddress { get { if (_EmailAddress == null) { _EmailAddress = ""; } return _EmailAddress; } set { _EmailAddress = value; } }
        public string InfoEmailAddress { get { if (_InfoEmailAddress == null) { _InfoEmailAddress = ""; } return _InfoEmailAddress; } set { _InfoEmailAddress = value; } }

        /// <summary>
        /// The constructor never sets ReportHeader, so its first read turns the initial null into
        /// "" and stores it.
        /// </summary>
        public string ReportHeader { get { if (_ReportHeader == null) { _ReportHeader = ""; } return _ReportHeader; } set { _ReportHeader = value; } }

        public string Specode1 { get { if (_Specode1 == null) { _Specode1 = ""; } return _Specode1; } set { _Specode1 = value; } }
        public string Specode2 { get { if (_Specode2 == null) { _Specode2 = ""; } return _Specode2; } set { _Specode2 = value; } }
        public string Specode3 { get { if (_Specode3 == null) { _Specode3 = ""; } return _Specode3; } set { _Specode3 = value; } }
        public string Specode4 { get { if (_Specode4 == null) { _Specode4 = ""; } return _Specode4; } set { _Specode4 = value; } }
        public string Specode5 { get { if (_Specode5 == null) { _Specode5 = ""; } return _Specode5; } set { _Specode5 = value; } }

        public string SalesmanCode { get { if (_SalesmanCode == null) { _SalesmanCode = ""; } return _SalesmanCode; } set { _SalesmanCode = value; } }
        public string StockCode { get { if (_StockCode == null) { _StockCode = ""; } return _StockCode; } set { _StockCode = value; } }
        public string StockCode2 { get { if (_StockCode2 == null) { _StockCode2 = ""; } return _StockCode2; } set { _StockCode2 = value; } }
        public string StockName { get { if (_StockName == null) { _StockName = ""; } return _StockName; } set { _StockName = value; } }
        public string SSpecode1 { get { if (_SSpecode1 == null) { _SSpecode1 = ""; } return _SSpecode1; } set { _SSpecode1 = value; } }
        public string SSpecode2 { get { if (_SSpecode2 == null) { _SSpecode2 = ""; } return _SSpecode2; } set { _SSpecode2 = value; } }
        public string SSpecode3 { get { if (_SSpecode3 == null) { _SSpecode3 = ""; } return _SSpecode3; } set { _SSpecode3 = value; } }
        public string SSpecode4 { get { if (_SSpecode4 == null) { _SSpecode4 = ""; } return _SSpecode4; } set { _SSpecode4 = value; } }
        public string SSpecode5 { get { if (_SSpecode5 == null) { _SSpecode5 = ""; } return _SSpecode5; } set { _SSpecode5 = value; } }

        public int WarehouseNR { get { return _WarehouseNR; } set { _WarehouseNR = value; } }
        public string WarehouseCode { get { if (_WarehouseCode == null) { _WarehouseCode = ""; } return _WarehouseCode; } set { _WarehouseCode = value; } }
        public string WarehouseName { get { if (_WarehouseName == null) { _WarehouseName = ""; } return _WarehouseName; } set { _WarehouseName = value; } }
           
        /// <summary>
        /// A null CostPrice is repaired to "YOA" rather than "", matching its constructor default,
        /// and the repaired value is stored.
        /// </summary>
        public string CostPrice { get { if (_CostPrice == null) { _CostPrice = "YOA"; } return _CostPrice; } set { _CostPrice = value; } }

        public string GeneralCode { get { if (_GeneralCode == null) { _GeneralCode = ""; } return _GeneralCode; } set { _GeneralCode = value; } }

        public string DesignName { get { if (_DesignName == null) { _DesignName = ""; } return _DesignName; } set { _DesignName = value; } }
           
        public int BranchNR { get { return _BranchNR; } set { _BranchNR = value; } }
        public string BranchCode { get { if (_BranchCode == null) { _BranchCode = ""; } return _BranchCode; } set { _BranchCode = value; } }

        public string PrinterName { get { if (_PrinterName == null) { _PrinterName = ""; } return _PrinterName; } set { _PrinterName = value; } }
        public int PrinterCount { get { return _PrinterCount; } set { _PrinterCount = value; } }
        /// <summary>
        /// PrinterType has no null guard, unlike PrinterName just above, so assigning null makes it
        /// read back null.
        /// </summary>
        public string PrinterType { get { return _PrinterType; } set { _PrinterType = value; } }

        public int CollectionRefNo { get { return _CollectionRefNo; } set { _CollectionRefNo = value; } }
        public int CollectionModuleNumber { get { return _CollectionModuleNumber; } set { _CollectionModuleNumber = value; } }

        public string EmailNote { get { if (_EmailNote == null) { _EmailNote = ""; } return _EmailNote; } set { _EmailNote = value; } }
        /// <summary>
        /// GCFlaq returns "" for a null field without storing it and does not fall back to its
        /// default "C": after assigning null, the property reads "" while _GCFlaq stays null.
        /// </summary>
        public string GCFlaq { get { if (_GCFlaq != null ) { return _GCFlaq; } else { return ""; } } set { _GCFlaq = value; } }


        public int FicheRefNo { get { return _FicheRefNo; } set { _FicheRefNo = value; } }
        public bool IsEMailVisible { get { return _IsEMailVisible; } set { _IsEMailVisible = value; } }

        /// <summary>
        /// The three balance flags are independent; nothing here requires any of them to be true or
        /// rules out any combination.
        /// </summary>
        public bool DebitBalance { get { return _DebitBalance; } set { _DebitBalance = value; } }
        public bool CreditBalance { get { return _CreditBalance; } set { _CreditBalance = value; } }
        public bool NoBalance { get { return _NoBalance; } set { _NoBalance = value; } }

        /// <summary>
        /// CyphCodes, FileType, FicheDocumentNumber, CSqlQuery and SSqlQuery have plain getters, so
        /// a null assigned to any of them is returned as null; they are non-null only because the
        /// constructor sets them to "".
        /// </summary>
        public string CyphCodes { get { return _CyphCodes; } set { _CyphCodes = value; } }
        public string FileType { get { return _FileType; } set { _FileType = value; } }

        public bool SendEmail { get { return _SendEmail; } set { _SendEmail = value; } }
        public int pPriceNo { get { return _pPriceNo; } set { _pPriceNo = value; } }
        public int DepartmentNR { get { return _DepartmentNR; } set { _DepartmentNR = value; } }

        public string FicheDocumentNumber  { get { return _FicheDocumentNumber; } set { _FicheDocumentNumber = value; } }
        /// <summary>
        /// Query text is stored and returned exactly as given; nothing in this class builds, checks
        /// or escapes it.
        /// </summary>
        public string CSqlQuery { get { return _CSqlQuery; } set { _CSqlQuery = value; } }
        public string SSqlQuery { get { return _SSqlQuery; } set { _SSqlQuery = value; } }
        
    }
}
