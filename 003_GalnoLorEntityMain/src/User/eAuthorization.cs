/*
 * Holds one user authorization profile as a flat set of mutable settings: module switches, editing
 * permissions, integer or letter codes for each document kind, and a few limits such as a discount
 * ceiling and a risk value. Every property reads or writes its own private field directly, with no
 * validation, no null substitution and no change notification, so whatever a caller assigns is
 * exactly what it reads back. The constructor is the only place defaults are fixed, and it assigns
 * through the properties. Nothing in the class ties one setting to another, so callers keep
 * related flags and values consistent themselves.
 */
namespace GalnoLor.EntityMain.User
{
    /// <summary>
    /// No member is static, so each instance is a separate profile and changing one never affects
    /// another.
    /// </summary>
    public class eAuthorization
    {
        /// <summary>
        /// Starts as an empty string and is only stored and returned; nothing in the class reads
        /// it.
        /// </summary>
        private string _SaveType;
        /// <summary>
        /// Left null by the constructor, so readers must handle a missing payload; the property
        /// returns this same array reference, so writing into the returned array changes the data
        /// held here.
        /// </summary>
        private byte[] _AuthContent;
        private string _AuthCode;
        private string _AuthName;
        /// <summary>
        /// Module switches: these fields through _CommonFicheModule, plus _RootModule,
        /// _VisitModule, _DeliveryModule, _SalesOfferModule and _PurchOfferModule, all start false
        /// in the constructor, so a new profile has every module switch off until a caller sets it.
        /// </summary>
        private bool _ManagerReportModule;
        private bool _StockModule;
        private bool _StockFicheModule;
        private bool _CustomerModule;
        private bool _PurchInvoiceModule;
        private bool _SalesInvoiceModule;
        private bool _PurchWaybillModule;
        private bool _SalesWaybillModule;
        private bool _PurchOrderModule;
        private bool _SalesOrderModule;
        private bool _CollectionModule;
        private bool _ReportsModule;
        private bool _CompanyModule;
        private bool _CurrencyModule;
        private bool _CommonFicheModule;
        /// <summary>
        /// The flags from here through _OpenCustomerCard start true, the opposite of the module
        /// switches, so a freshly built profile reports these permissions as granted.
        /// </summary>
        private bool _ChangePrice;
        private bool _UseDefinedPrice;
        private bool _ChangeDiscount;
        private bool _ChangeVat;
        private bool _AuthBarcode;
        private bool _OpenCustomerCard;
        /// <summary>
        /// Both tracking flags start false and are independent; setting OrderRootTracking does not
        /// change RootTracking.
        /// </summary>
        private bool _RootTracking;
        private bool _OrderRootTracking;
        /// <summary>
        /// Per-document integer codes; the constructor gives these six the distinct values 1, 2, 3,
        /// 4, 6 and 7 in declaration order, but nothing here keeps them distinct or within any
        /// range if a caller changes them.
        /// </summary>
        private int _SalesInvoiceType;
        private int _PurchInvoiceType;
        private int _SalesWaybillType;
        private int _PurchWaybillType;
        private int _SalesOrderType;
        private int _PurchOrderType;
        /// <summary>
        /// Backing field of the OrderOfferConfirm property, not of a property called OrderConfirm,
        /// so a search by property name will not find this field.
        /// </summary>
        private bool _OrderConfirm;
        /// <summary>
        /// Integer mode value with a default of 3; any int is accepted.
        /// </summary>
        private int _StockSearchType;
        /// <summary>
        /// _AuthWarehouse starts true while _DefaultWarehouse starts as an empty string, so a new
        /// profile has the flag set but no warehouse code.
        /// </summary>
        private bool _AuthWarehouse;
        private string _DefaultWarehouse;
        private bool _ChangeFichePayplan;
        private bool _ChangeCompany;
        private bool _CustomerLastPrice;
        private bool _AutoCustomerLastPrice;
        private bool _PurchasePrice;
        private bool _RootModule;
        private bool _VisitModule;
        private bool _DeliveryModule;
        /// <summary>
        /// Of the four delivery fields, the two after-delivery flags start false while
        /// _LessDelivery and _MoreDelivery start true.
        /// </summary>
        private bool _WaybillAfterDelivery;
        private bool _InvoiceAfterDelivery;
        private bool _LessDelivery;
        private bool _MoreDelivery;
        private bool _UpdateOnLogin;
        private bool _UpdateAfterSave;
        private bool _OnlyOwnFiches;
        private bool _ShowCustomerBalance;
        private bool _ChangeSalesmanCode;
        private bool _EmptyInvoiceNumber;
        private bool _SalesPrice;
        private bool _DefaultPrice;
        private bool _TrackGpsLocation;
        private bool _ChangeFicheCurrency;
        private bool _ChangeFicheLineCurrency;
        private bool _ManualOrderDelivery;
        private bool _ChangeOrderUnit;
        private bool _CreateUpdateCommonFiche;
        private bool _DeleteCommonFiche;
        private bool _EditOnlyOwnLines;
        private bool _AddQuickItem;
        private bool _UpdateOrderOfferFiche;
        private bool _DeleteOrderOfferFiche;
        /// <summary>
        /// Free-form string code with a default of "H"; the setter accepts any string, including
        /// null, and the getter returns it unchanged.
        /// </summary>
        private string _InvoiceVatStatus;
        private bool _ShowSalesPriceInCardList;
        private bool _GPSInfoRequired;
        private bool _CustomerSelectionByBarcode;
        private bool _SeeFicheCost;
        private bool _ApproveDevice;
        private bool _DetailStockList;
        /// <summary>
        /// Unlike the two int document types below, which both default to 2, this one is a string
        /// defaulting to "X", so the three cannot be compared or stored interchangeably.
        /// </summary>
        private string _OrderOfferDocumentType;
        private int _InvoiceDocumentType;
        private int _WaybillDocumentType;
        private bool _UseZeroVat;
        private bool _SalesOfferModule;
        private bool _PurchOfferModule;
        /// <summary>
        /// Offer codes default to 90 and 91, well apart from the 1 to 7 values the other
        /// document-type fields start with.
        /// </summary>
        private int _SalesOfferType;
        private int _PurchOfferType;
        /// <summary>
        /// Backing field of OrderOfferConfirmType, not of a property named OrderConfirmType; the
        /// constructor sets it to 3.
        /// </summary>
        private int _OrderConfirmType;
        private bool _ChangeDocumentType;
        private bool _AutoOpenFavorites;
        private bool _UseSpecialCampaignPrice;
        /// <summary>
        /// The switch and the rate below are stored independently: setting MaximumDiscountRate to
        /// 15 leaves UseMaximumDiscountRate false until it is set separately, and the rate accepts
        /// any double, including negative values or NaN.
        /// </summary>
        private bool _UseMaximumDiscountRate;
        private double _MaximumDiscountRate;
        /// <summary>
        /// _RiskControl starts false and _OverRisk starts at 0; as with the discount pair, one does
        /// not update the other.
        /// </summary>
        private bool _RiskControl;
        private int _OverRisk;
        private bool _CampaignPriceOnDiscount;

        /// <summary>
        /// Sets all 92 fields, each through its property, so any logic placed in a setter also runs
        /// during construction. Many false and 0 assignments repeat the language defaults and
        /// change nothing on their own, but the true values, the nonzero codes and the strings do
        /// matter: without them those fields would read false, 0 or null.
        /// </summary>
        public eAuthorization()
        {
            // AuthContent is the one member explicitly set to null; the three strings start empty
            // rather than null.
            SaveType = ""; AuthCode = ""; AuthName = ""; AuthContent = null;
            ManagerReportModule = false; StockModule = false;
            StockFicheModule = false; CustomerModule = false;
            PurchInvoiceModule = false; SalesInvoiceModule = false;
            PurchWaybillModule = false; SalesWaybillModule = false;
            PurchOrderModule = false; SalesOrderModule = false;
            CollectionModule = false; ReportsModule = false;
            CompanyModule = false; CurrencyModule = false;
            CommonFicheModule = false; RootModule = false;
            VisitModule = false; DeliveryModule = false;
            // First assignments here that differ from the field defaults; removing them would
            // leave these six flags false on a new profile.
            ChangePrice = true; UseDefinedPrice = true;
            ChangeDiscount = true; ChangeVat = true;
            AuthBarcode = true; OpenCustomerCard = true;
            RootTracking = false; OrderRootTracking = false;
            // Codes 1 to 7 with 5 unused; OrderOfferConfirmType below gets 3, the same number as
            // SalesWaybillType and StockSearchType, but the fields are separate so the shared
            // value links nothing.
            SalesInvoiceType = 1; PurchInvoiceType = 2;
            SalesWaybillType = 3; PurchWaybillType = 4;
            SalesOrderType = 6; PurchOrderType = 7;
            StockSearchType = 3;
            AuthWarehouse = true; DefaultWarehouse = "";
            ChangeFichePayplan = true;
            ChangeCompany = true;
            CustomerLastPrice = true; AutoCustomerLastPrice = true;
            PurchasePrice = true;
            WaybillAfterDelivery = false; InvoiceAfterDelivery = false;
            LessDelivery = true; MoreDelivery = true;
            UpdateOnLogin = true; UpdateAfterSave = true;
            OnlyOwnFiches = true; ShowCustomerBalance = true;
            ChangeSalesmanCode = false; EmptyInvoiceNumber = true;
            SalesPrice = true;
            DefaultPrice = true;
            TrackGpsLocation = false;
            ChangeFicheCurrency = true;
            ChangeFicheLineCurrency = true;
            ManualOrderDelivery = true;
            ChangeOrderUnit = false;
            // Writes _OrderConfirm through the differently named property.
            OrderOfferConfirm = false;
            CreateUpdateCommonFiche = false;
            DeleteCommonFiche = false;
            EditOnlyOwnLines = false;
            AddQuickItem = false;
            UpdateOrderOfferFiche = false;
            DeleteOrderOfferFiche = false;
            InvoiceVatStatus = "H";
            ShowSalesPriceInCardList = false;
            GPSInfoRequired = false;
            CustomerSelectionByBarcode = false;
            SeeFicheCost = false;
            ApproveDevice = false;
            DetailStockList = true;
            OrderOfferDocumentType = "X";
            InvoiceDocumentType = 2;
            WaybillDocumentType = 2;
            UseZeroVat = false;
            SalesOfferModule = false;
            PurchOfferModule = false;
            // Offer codes 90 and 91 are set while both offer module switches are off, so the codes
            // hold values even when those modules are disabled.
            SalesOfferType = 90;
            PurchOfferType = 91;
            OrderOfferConfirmType = 3;
            ChangeDocumentType = false;
            AutoOpenFavorites = false;
            UseSpecialCampaignPrice = false;
            // Discount ceiling off with a zero rate, and risk control off with zero OverRisk; the
            // order of these four lines has no effect because no setter reads another field.
            UseMaximumDiscountRate = false;
            MaximumDiscountRate = 0;
            OverRisk = 0;
            RiskControl = false;
            CampaignPriceOnDiscount = false;
        }

        /// <summary>
        /// From here down each property forwards straight to its field; none substitutes a value
        /// for null, unlike the Prefix, ModuleName and CustomerName getters in the other entity
        /// classes.
        /// </summary>
        public string SaveType { get { return _SaveType; } set { _SaveType = value; } }
        /// <summary>
        /// Returns the stored array itself, not a copy.
        /// </summary>
        public byte[] AuthContent { get { return _AuthContent; } set { _AuthContent = value; } }
        public string AuthCode { get { return _AuthCode; } set { _AuthCode = value; } }
        public string AuthName { get { return _AuthName; } set { _AuthName = value; } }
        public bool ManagerReportModule { get { return _ManagerReportModule; } set { _ManagerReportModule = value; } }
        public bool StockModule { get { return _StockModule; } set { _StockModule = value; } }
        public bool StockFicheModule { get { return _StockFicheModule; } set { _StockFicheModule = value; } }
        public bool CustomerModule { get { return _CustomerModule; } set { _CustomerModule = value; } }
        public bool PurchInvoiceModule { get { return _PurchInvoiceModule; } set { _PurchInvoiceModule = value; } }
        public bool SalesInvoiceModule { get { return _SalesInvoiceModule; } set { _SalesInvoiceModule = value; } }
        public bool PurchWaybillModule { get { return _PurchWaybillModule; } set { _PurchWaybillModule = value; } }
        public bool SalesWaybillModule { get { return _SalesWaybillModule; } set { _SalesWaybillModule = value; } }
        public bool PurchOrderModule { get { return _PurchOrderModule; } set { _PurchOrderModule = value; } }
        public bool SalesOrderModule { get { return _SalesOrderModule; } set { _SalesOrderModule = value; } }
        public bool CollectionModule { get { return _CollectionModule; } set { _CollectionModule = value; } }
        public bool ReportsModule { get { return _ReportsModule; } set { _ReportsModule = value; } }
        public bool CompanyModule { get { return _CompanyModule; } set { _CompanyModule = value; } }
        public bool CurrencyModule { get { return _CurrencyModule; } set { _CurrencyModule = value; } }
        public bool CommonFicheModule { get { return _CommonFicheModule; } set { _CommonFicheModule = value; } }
        public bool ChangePrice { get { return _ChangePrice; } set { _ChangePrice = value; } }
        public bool UseDefinedPrice { get { return _UseDefinedPrice; } set { _UseDefinedPrice = value; } }
        public bool ChangeDiscount { get { return _ChangeDiscount; } set { _ChangeDiscount = value; } }
        public bool ChangeVat { get { return _ChangeVat; } set { _ChangeVat = value; } }
        public bool AuthBarcode { get { return _AuthBarcode; } set { _AuthBarcode = value; } }
        public bool OpenCustomerCard { get { return _OpenCustomerCard; } set { _OpenCustomerCard = value; } }
        public bool RootTracking { get { return _RootTracking; } set { _RootTracking = value; } }
        public bool OrderRootTracking { get { return _OrderRootTracking; } set { _OrderRootTracking = value; } }
        public int SalesInvoiceType { get { return _SalesInvoiceType; } set { _SalesInvoiceType = value; } }
        public int PurchInvoiceType { get { return _PurchInvoiceType; } set { _PurchInvoiceType = value; } }
        public int SalesWaybillType { get { return _SalesWaybillType; } set { _SalesWaybillType = value; } }
        public int PurchWaybillType { get { return _PurchWaybillType; } set { _PurchWaybillType = value; } }
        public int SalesOrderType { get { return _SalesOrderType; } set { _SalesOrderType = value; } }
        public int PurchOrderType { get { return _PurchOrderType; } set { _PurchOrderType = value; } }
        /// <summary>
        /// Property name and field name differ: this reads and writes _OrderConfirm.
        /// </summary>
        public bool OrderOfferConfirm { get { return _OrderConfirm; } set { _OrderConfirm = value; } }
        public int StockSearchType { get { return _StockSearchType; } set { _StockSearchType = value; } }
        public bool AuthWarehouse { get { return _AuthWarehouse; } set { _AuthWarehouse = value; } }
        public string DefaultWarehouse { get { return _DefaultWarehouse; } set { _DefaultWarehouse = value; } }
        public bool ChangeFichePayplan { get { return _ChangeFichePayplan; } set { _ChangeFichePayplan = value; } }
        public bool ChangeCompany { get { return _ChangeCompany; } set { _ChangeCompany = value; } }
        public bool CustomerLastPrice { get { return _CustomerLastPrice; } set { _CustomerLastPrice = value; } }
        public bool AutoCustomerLastPrice { get { return _AutoCustomerLastPrice; } set { _AutoCustomerLastPrice = value; } }
        public bool PurchasePrice { get { return _PurchasePrice; } set { _PurchasePrice = value; } }
        public bool RootModule { get { return _RootModule; } set { _RootModule = value; } }
        public bool VisitModule { get { return _VisitModule; } set { _VisitModule = value; } }
        public bool DeliveryModule { get { return _DeliveryModule; } set { _DeliveryModule = value; } }
        public bool WaybillAfterDelivery { get { return _WaybillAfterDelivery; } set { _WaybillAfterDelivery = value; } }
        public bool InvoiceAfterDelivery { get { return _InvoiceAfterDelivery; } set { _InvoiceAfterDelivery = value; } }
        public bool LessDelivery { get { return _LessDelivery; } set { _LessDelivery = value; } }
        public bool MoreDelivery { get { return _MoreDelivery; } set { _MoreDelivery = value; } }
        public bool UpdateOnLogin { get { return _UpdateOnLogin; } set { _UpdateOnLogin = value; } }
        public bool UpdateAfterSave { get { return _UpdateAfterSave; } set { _UpdateAfterSave = value; } }
        public bool OnlyOwnFiches { get { return _OnlyOwnFiches; } set { _OnlyOwnFiches = value; } }
        public bool ShowCustomerBalance { get { return _ShowCustomerBalance; } set { _ShowCustomerBalance = value; } }
        public bool ChangeSalesmanCode { get { return _ChangeSalesmanCode; } set { _ChangeSalesmanCode = value; } }
        public bool EmptyInvoiceNumber { get { return _EmptyInvoiceNumber; } set { _EmptyInvoiceNumber = value; } }
        public bool SalesPrice { get { return _SalesPrice; } set { _SalesPrice = value; } }
        public bool DefaultPrice { get { return _DefaultPrice; } set { _DefaultPrice = value; } }
        public bool TrackGpsLocation { get { return _TrackGpsLocation; } set { _TrackGpsLocation = value; } }
        public bool ChangeFicheCurrency { get { return _ChangeFicheCurrency; } set { _ChangeFicheCurrency = value; } }
        public bool ChangeFicheLineCurrency { get { return _ChangeFicheLineCurrency; } set { _ChangeFicheLineCurrency = value; } }
        public bool ManualOrderDelivery { get { return _ManualOrderDelivery; } set { _ManualOrderDelivery = value; } }
        public bool ChangeOrderUnit { get { return _ChangeOrderUnit; } set { _ChangeOrderUnit = value; } }
        public bool CreateUpdateCommonFiche { get { return _CreateUpdateCommonFiche; } set { _CreateUpdateCommonFiche = value; } }
        public bool DeleteCommonFiche { get { return _DeleteCommonFiche; } set { _DeleteCommonFiche = value; } }
        public bool EditOnlyOwnLines { get { return _EditOnlyOwnLines; } set { _EditOnlyOwnLines = value; } }
        public bool AddQuickItem { get { return _AddQuickItem; } set { _AddQuickItem = value; } }
        public bool UpdateOrderOfferFiche { get { return _UpdateOrderOfferFiche; } set { _UpdateOrderOfferFiche = value; } }
        public bool DeleteOrderOfferFiche { get { return _DeleteOrderOfferFiche; } set { _DeleteOrderOfferFiche = value; } }

        /// <summary>
        /// Returns null if null was assigned; the constructor's "H" only covers new instances.
        /// </summary>
        public string InvoiceVatStatus { get { return _InvoiceVatStatus; } set { _InvoiceVatStatus = value; } }
        public bool ShowSalesPriceInCardList { get { return _ShowSalesPriceInCardList; } set { _ShowSalesPriceInCardList = value; } }
        public bool GPSInfoRequired { get { return _GPSInfoRequired; } set { _GPSInfoRequired = value; } }
        public bool CustomerSelectionByBarcode { get { return _CustomerSelectionByBarcode; } set { _CustomerSelectionByBarcode = value; } }
        public bool SeeFicheCost { get { return _SeeFicheCost; } set { _SeeFicheCost = value; } }
        public bool ApproveDevice { get { return _ApproveDevice; } set { _ApproveDevice = value; } }
        public bool DetailStockList { get { return _DetailStockList; } set { _DetailStockList = value; } }
        public string OrderOfferDocumentType { get { return _OrderOfferDocumentType; } set { _OrderOfferDocumentType = value; } }
        public int InvoiceDocumentType { get { return _InvoiceDocumentType; } set { _InvoiceDocumentType = value; } }
        public int WaybillDocumentType { get { return _WaybillDocumentType; } set { _WaybillDocumentType = value; } }
        public bool UseZeroVat { get { return _UseZeroVat; } set { _UseZeroVat = value; } }

        public bool SalesOfferModule { get { return _SalesOfferModule; } set { _SalesOfferModule = value; } }
        public bool PurchOfferModule { get { return _PurchOfferModule; } set { _PurchOfferModule = value; } }
        public int SalesOfferType { get { return _SalesOfferType; } set { _SalesOfferType = value; } }
        public int PurchOfferType { get { return _PurchOfferType; } set { _PurchOfferType = value; } }
        /// <summary>
        /// Reads and writes _OrderConfirmType.
        /// </summary>
        public int OrderOfferConfirmType { get { return _OrderConfirmType; } set { _OrderConfirmType = value; } }
        public bool ChangeDocumentType { get { return _ChangeDocumentType; } set { _ChangeDocumentType = value; } }
        public bool AutoOpenFavorites { get { return _AutoOpenFavorites; } set { _AutoOpenFavorites = value; } }
        public bool UseSpecialCampaignPrice { get { return _UseSpecialCampaignPrice; } set { _UseSpecialCampaignPrice = value; } }
        /// <summary>
        /// Paired with MaximumDiscountRate on the next line; the class never consults this switch,
        /// so reading the rate alone ignores whether the ceiling is on.
        /// </summary>
        public bool UseMaximumDiscountRate  { get { return _UseMaximumDiscountRate; } set { _UseMaximumDiscountRate  = value; } }
        /// <summary>
        /// No clamping: a value assigned here, such as 150 or -5, is returned unchanged.
        /// </summary>
        public double MaximumDiscountRate { get { return _MaximumDiscountRate; } set { _MaximumDiscountRate = value; } }
        public bool RiskControl { get { return _RiskControl; } set { _RiskControl = value; } }
        /// <summary>
        /// Integer value read back as assigned; it is not derived from RiskControl.
        /// </summary>
        public int OverRisk { get { return _OverRisk; } set { _OverRisk = value; } }
        public bool CampaignPriceOnDiscount { get { return _CampaignPriceOnDiscount; } set { _CampaignPriceOnDiscount = value; } }
    }
}
