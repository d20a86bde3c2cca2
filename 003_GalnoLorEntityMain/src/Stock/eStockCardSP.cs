/*
 * Bundles the options for a stock query into one object: text filters such as code, name, group,
 * barcode, shelf and special codes, numeric selectors for warehouse, module, price type,
 * department and branch, boolean switches, a date and a query string. The constructor gives every
 * member a default, with inputOutput set to "C", PriceType to 2 and Date to today. Most string
 * getters replace a null field with "" and store that "" back, so reading a property can change
 * the object's state.
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockCardSP
    {
        public eStockCardSP()
        {
            // Every boolean switch starts false and every numeric selector starts at 0, except
            // PriceType, which starts at 2.
            isDetailPage = false;
            WarehouseNumber = 0;
            ActiveModule = 0;
            Code = "";
            Code2 = "";
            Name = "";
            StockGroup = "";
            StockGroupArea = "";
            inputOutput = "C";
            CustomerCode = "";
            CombineSameCode = false;
            BarcodeCode = "";
            Specode1 = "";
            Specode2 = "";
            Specode3 = "";
            Specode4 = "";
            Specode5 = "";
            // PriceType starts at 2, the same default eStockPrice gives its TYPE field. Nothing
            // here checks the value against a range.
            PriceType = 2;
            GetStockPicture = false;
            TRCODE = 0;
            MultiWarehouse = false;
            ForReport = false;
            ShelfArea = "";
            ShowSalesPriceInCardList = false;
            FromCardPriceUpdate = false;

            IsCenterBranch = false;

            DepartmentNR = 0;
            BranchNR = 0;

            // DateTime.Now.Date takes the local date with the time set to midnight, captured once
            // at construction. An object kept past midnight still carries the earlier day.
            Date = DateTime.Now.Date;
            // SSqlQuery starts as "" but its getter has no null fallback, so it reads null after
            // null is assigned.
            SSqlQuery = "";

        }

        private string _Code;
        public string Code
        {
            // When the getter finds null it writes "" into the field, so after the first read the
            // field is no longer null. The caller sees the same result as with a read-only
            // fallback, but the object changes on a get.
            get { if (_Code == null) _Code = ""; return _Code; }
            set { _Code = value; }
        }

        private string _Code2;
        public string Code2
        {
            get { if (_Code2 == null) _Code2 = ""; return _Code2; }
            set { _Code2 = value; }
        }

        private string _Name;
        public string Name
        {
            get { if (_Name == null) _Name = ""; return _Name; }
            set { _Name = value; }
        }

        private string _StockGroup;
        public string StockGroup
        {
            get { if (_StockGroup == null) _StockGroup = ""; return _StockGroup; }
            set { _StockGroup = value; }
        }

        private string _StockGroupArea;
        public string StockGroupArea
        {
            // StockGroupArea uses the non-writing form: a null stays in the field and is only
            // reported as "".
            get { return _StockGroupArea != null ? _StockGroupArea : ""; }
            set { _StockGroupArea = value; }
        }

        private string _CustomerCode;
        public string CustomerCode
        {
            // IsNullOrWhiteSpace also treats whitespace-only text as empty. A value such as "  "
            // is replaced by "" on the next read, while the other string filters keep whitespace
            // as given.
            get { if (string.IsNullOrWhiteSpace(_CustomerCode)) _CustomerCode = ""; return _CustomerCode; }
            set { _CustomerCode = value; }
        }

        private bool _isDetailPage;
        public bool isDetailPage
        {
            get { return _isDetailPage; }
            set { _isDetailPage = value; }
        }

        private int _ActiveModule;
        public int ActiveModule
        {
            get { return _ActiveModule; }
            set { _ActiveModule = value; }
        }

        private string _inputOutput;
        public string inputOutput
        {
            // inputOutput defaults to "C" in the constructor, but a null assigned later reads back
            // as "", not as "C".
            get { return _inputOutput != null ? _inputOutput : ""; }
            set { _inputOutput = value; }
        }

        private int _WarehouseNumber;
        public int WarehouseNumber
        {
            get { return _WarehouseNumber; }
            set { _WarehouseNumber = value; }
        }

        private bool _CombineSameCode;
        public bool CombineSameCode
        {
            get { return _CombineSameCode; }
            set { _CombineSameCode = value; }
        }

        private string _BarcodeCode;
        public string BarcodeCode
        {
            get { if (_BarcodeCode == null) _BarcodeCode = ""; return _BarcodeCode; }
            set { _BarcodeCode = value; }
        }

        private string _Specode1;
        public string Specode1
        {
            get { if (_Specode1 == null) _Specode1 = ""; return _Specode1; }
            set { _Specode1 = value; }
        }

        private string _Specode2;
        public string Specode2
        {
            get { if (_Specode2 == null) _Specode2 = ""; return _Specode2; }
            set { _Specode2 = value; }
        }

        private string _Specode3;
        public string Specode3
        {
            get { if (_Specode3 == null) _Specode3 = ""; return _Specode3; }
            set { _Specode3 = value; }
        }

        private string _Specode4;
        public string Specode4
        {
            get { if (_Specode4 == null) _Specode4 = ""; return _Specode4; }
            set { _Specode4 = value; }
        }

        private string _Specode5;
        public string Specode5
        {
            get { if (_Specode5 == null) _Specode5 = ""; return _Specode5; }
            set { _Specode5 = value; }
        }

        private int _PriceType;
        public int PriceType
        {
            get { return _PriceType; }
            set { _PriceType = value; }
        }

        private bool _GetStockPicture;
        public bool GetStockPicture
        {
            get { return _GetStockPicture; }
            set { _GetStockPicture = value; }
        }

        private int _TRCODE;
        public int TRCODE
        {
            get { return _TRCODE; }
            set { _TRCODE = value; }
        }

        private bool _MultiWarehouse;
        public bool MultiWarehouse
        {
            get { return _MultiWarehouse; }
            set { _MultiWarehouse = value; }
        }

        private bool _ForReport;
        public bool ForReport
        {
            get { return _ForReport; }
            set { _ForReport = value; }
        }


        private string _ShelfArea;
        public string ShelfArea
        {
            get { if (_ShelfArea == null) _ShelfArea = ""; return _ShelfArea; }
            set { _ShelfArea = value; }
        }

        private bool _ShowSalesPriceInCardList;
        public bool ShowSalesPriceInCardList
        {
            get { return _ShowSalesPriceInCardList; }
            set { _ShowSalesPriceInCardList = value; }
        }

        private bool _FromCardPriceUpdate;
        public bool FromCardPriceUpdate
        {
            get { return _FromCardPriceUpdate; }
            set { _FromCardPriceUpdate = value; }
        }

        /// <summary>
        /// The backing field is _isCenterBranch while the property is IsCenterBranch. The
        /// constructor sets it through the property.
        /// </summary>
        private bool _isCenterBranch;
        public bool IsCenterBranch
        {
            get { return _isCenterBranch; }
            set { _isCenterBranch = value; }
        }

        private int _DepartmentNR;
        public int DepartmentNR
        {
            get { return _DepartmentNR; }
            set { _DepartmentNR = value; }
        }

        private int _BranchNR;
        public int BranchNR
        {
            get { return _BranchNR; }
            set { _BranchNR = value; }
        }

        private DateTime _Date;
        public DateTime Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        private String _SSqlQuery;
        public String SSqlQuery
        {
            get { return _SSqlQuery; }
            set { _SSqlQuery = value; }
        }
    }
}
