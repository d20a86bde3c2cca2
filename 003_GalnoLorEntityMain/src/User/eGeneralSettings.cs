/*
 * Holds one set of general application settings as plain mutable properties: currency and VAT
 * values, decimal-place counts, negative-balance and empty-price control codes, e-document
 * serials, search column lists, price numbers and feature switches. Each property only reads or
 * writes its private field, with no validation. The constructor fixes every starting value, and
 * nothing in the class links one setting to another, so callers keep related values consistent
 * themselves.
 */
namespace GalnoLor.EntityMain.User
{
    public class eGeneralSettings
    {
        /// <summary>
        /// Raw content bytes, null after construction; the getter returns this same array
        /// reference.
        /// </summary>
        private byte[] _Content;
        private bool _EnableCurrencyProcess;
        private string _CurrencyType;
        /// <summary>
        /// General VAT and the four decimal counts below all start at 0 and accept any value,
        /// including negatives; nothing here rounds with them.
        /// </summary>
        private double _GeneralVat;
        private int _UnitDecimal;
        private int _PriceDecimal;
        private int _CurrencyDecimal;
        private int _TotalDecimal;
        private bool _CombineSameCode;
        /// <summary>
        /// _NegativeBalCont, _NegativeBalanceControlType and _NegativeBalanceControlArea are three
        /// separate ints, each 0 by default; setting one does not change the others.
        /// </summary>
        private int _NegativeBalCont;
        private int _EmptyPriceControl;
        private int _PrinterCount;
        /// <summary>
        /// The e-invoice and e-archive switches start false while both serial strings start as
        /// "NOR", so the serials hold a value even when the switches are off.
        /// </summary>
        private bool _UsingEinvoice;
        private bool _UsingEArchieve;
        private string _NormalEInvoiceSerial;
        private string _NormalEArchieveSerial;
        /// <summary>
        /// CompanyLogo and WarehouseShelfArea start as empty strings rather than null.
        /// </summary>
        private string _CompanyLogo;
        private bool _OutOfPeriodProcess;
        private bool _GetStockPictures;
        private bool _UseUpperCase;
        private bool _OrderByShelfCode;
        private string _WarehouseShelfArea;
        private bool _DifferentSalesmanCode;
        private int _NegativeBalanceControlType;
        private int _NegativeBalanceControlArea;
        /// <summary>
        /// Comma-separated lists of column names: the default StockSearchCriteria holds "STOK_KODU"
        /// and "STOK_ADI", and CustomerSearchCriteria holds "CARI_KOD" and "CARI_ISIM". Nothing
        /// here parses or checks them.
        /// </summary>
        private string _StockSearchCriteria;
        private string _StockCategoryCriteria;
        private string _CustomerSearchCriteria;
        /// <summary>
        /// Hyphen-separated string whose default has three parts; the class stores it unparsed.
        /// </summary>
        private string _CostPriceOrder;
        private bool _CalculateItemSize;
        private bool _CurrencyPricePriority;
        /// <summary>
        /// ItemSizeMultiple defaults to 1, where most other numeric settings here start at 0.
        /// </summary>
        private double _ItemSizeMultiple;
        /// <summary>
        /// pPriceNo and sPriceNo both default to 1 and accept any int.
        /// </summary>
        private int _pPriceNo;
        private int _sPriceNo;
        private bool _VatBeforeDiscount;
        private bool _CustomerTransForWaybill;
        private bool _UseSerialsForDocuments;
        private bool _UseProject;
        private bool _UseCondition;

        /// <summary>
        /// Assigns all 39 fields through their properties. The strings get non-null defaults, so
        /// only Content reads null on a new instance; UseUpperCase is the one switch set true, and
        /// ItemSizeMultiple, pPriceNo and sPriceNo are the only numbers not set to 0.
        /// </summary>
        public eGeneralSettings()
        {
            // CurrencyType starts as the fixed code "MBFOREXSELLING"; the setter takes any string.
            Content = null; EnableCurrencyProcess = false; CurrencyType = "MBFOREXSELLING";
            GeneralVat = 0; UnitDecimal = 0; PriceDecimal = 0;
            CurrencyDecimal = 0; TotalDecimal = 0; CombineSameCode = false; NegativeBalCont = 0;
            EmptyPriceControl = 0; PrinterCount = 0; UsingEinvoice = false; UsingEArchieve = false;
            NormalEInvoiceSerial = "NOR"; NormalEArchieveSerial = "NOR"; CompanyLogo = "";
            OutOfPeriodProcess = false; GetStockPictures = false; UseUpperCase = true; OrderByShelfCode = false;
            WarehouseShelfArea = ""; DifferentSalesmanCode = false; NegativeBalanceControlType = 0; NegativeBalanceControlArea = 0;
            StockSearchCriteria = "STOK_KODU,STOK_ADI"; StockCategoryCriteria = "GRUP_KODU,"; CustomerSearchCriteria = "CARI_KOD,CARI_ISIM";
            CostPriceOrder = "SA-YOA-TA"; CalculateItemSize = false; CurrencyPricePriority = false; ItemSizeMultiple = 1;
            pPriceNo = 1; sPriceNo = 1; VatBeforeDiscount = false; CustomerTransForWaybill = false; UseSerialsForDocuments = false;
            UseProject = false; UseCondition = false;
        }

        /// <summary>
        /// Every property from here down forwards directly to its field, so a null assigned to any
        /// string reads back as null.
        /// </summary>
        public byte[] Content { get { return _Content; } set { _Content = value; } }
        public bool EnableCurrencyProcess { get { return _EnableCurrencyProcess; } set { _EnableCurrencyProcess = value; } }
        public string CurrencyType { get { return _CurrencyType; } set { _CurrencyType = value; } }
        public double GeneralVat { get { return _GeneralVat; } set { _GeneralVat = value; } }
        public int UnitDecimal { get { return _UnitDecimal; } set { _UnitDecimal = value; } }
        public int PriceDecimal { get { return _PriceDecimal; } set { _PriceDecimal = value; } }
        public int CurrencyDecimal { get { return _CurrencyDecimal; } set { _CurrencyDecimal = value; } }
        public int TotalDecimal { get { return _TotalDecimal; } set { _TotalDecimal = value; } }
        public bool CombineSameCode { get { return _CombineSameCode; } set { _CombineSameCode = value; } }
        public int NegativeBalCont { get { return _NegativeBalCont; } set { _NegativeBalCont = value; } }
        public int EmptyPriceControl { get { return _EmptyPriceControl; } set { _EmptyPriceControl = value; } }
        public int PrinterCount { get { return _PrinterCount; } set { _PrinterCount = value; } }
        public bool UsingEinvoice { get { return _UsingEinvoice; } set { _UsingEinvoice = value; } }
        public bool UsingEArchieve { get { return _UsingEArchieve; } set { _UsingEArchieve = value; } }
        public string NormalEInvoiceSerial { get { return _NormalEInvoiceSerial; } set { _NormalEInvoiceSerial = value; } }
        public string NormalEArchieveSerial { get { return _NormalEArchieveSerial; } set { _NormalEArchieveSerial = value; } }
        public string CompanyLogo { get { return _CompanyLogo; } set { _CompanyLogo = value; } }
        public bool OutOfPeriodProcess { get { return _OutOfPeriodProcess; } set { _OutOfPeriodProcess = value; } }
        public bool GetStockPictures { get { return _GetStockPictures; } set { _GetStockPictures = value; } }
        public bool UseUpperCase { get { return _UseUpperCase; } set { _UseUpperCase = value; } }
        public bool OrderByShelfCode { get { return _OrderByShelfCode; } set { _OrderByShelfCode = value; } }
        public string WarehouseShelfArea { get { return _WarehouseShelfArea; } set { _WarehouseShelfArea = value; } }
        public bool DifferentSalesmanCode { get { return _DifferentSalesmanCode; } set { _DifferentSalesmanCode = value; } }
        public int NegativeBalanceControlType { get { return _NegativeBalanceControlType; } set { _NegativeBalanceControlType = value; } }
        public int NegativeBalanceControlArea { get { return _NegativeBalanceControlArea; } set { _NegativeBalanceControlArea = value; } }
        public string StockSearchCriteria { get { return _StockSearchCriteria; } set { _StockSearchCriteria = value; } }
        public string StockCategoryCriteria { get { return _StockCategoryCriteria; } set { _StockCategoryCriteria = value; } }
        public string CustomerSearchCriteria { get { return _CustomerSearchCriteria; } set { _CustomerSearchCriteria = value; } }
        public string CostPriceOrder { get { return _CostPriceOrder; } set { _CostPriceOrder = value; } }
        public bool CalculateItemSize { get { return _CalculateItemSize; } set { _CalculateItemSize = value; } }
        public bool CurrencyPricePriority { get { return _CurrencyPricePriority; } set { _CurrencyPricePriority = value; } }
        public double ItemSizeMultiple { get { return _ItemSizeMultiple; } set { _ItemSizeMultiple = value; } }
        public int pPriceNo { get { return _pPriceNo; } set { _pPriceNo = value; } }
        public int sPriceNo { get { return _sPriceNo; } set { _sPriceNo = value; } }
        public bool VatBeforeDiscount { get { return _VatBeforeDiscount; } set { _VatBeforeDiscount = value; } }
        public bool CustomerTransForWaybill { get { return _CustomerTransForWaybill; } set { _CustomerTransForWaybill = value; } }
        public bool UseSerialsForDocuments { get { return _UseSerialsForDocuments; } set { _UseSerialsForDocuments = value; } }
        public bool UseProject { get { return _UseProject; } set { _UseProject = value; } }
        public bool UseCondition { get { return _UseCondition; } set { _UseCondition = value; } }
    }
}
