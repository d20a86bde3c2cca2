namespace GalnoLor.Mobile.Views.Main {
    using System.Diagnostics.CodeAnalysis;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using GalnoLor.EntityMain;
    using Syncfusion.SfBusyIndicator.XForms;
    
    
    [XamlFilePathAttribute("Views\\Main\\MainPage.xaml")]
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage {
        
        private global::Xamarin.Forms.Grid MainGrid;

        private global::Xamarin.Forms.StackLayout stackTopSection;

        private global::Xamarin.Forms.StackLayout stackMainMenu;

        private global::Xamarin.Forms.StackLayout stackMainMenuItems;

        private global::Xamarin.Forms.StackLayout stackFavoriteMain;

        private global::Xamarin.Forms.Frame frameFavoriteMain;

        private global::Xamarin.Forms.StackLayout stackManagerMain;

        private global::Xamarin.Forms.Frame frameManagerMain;

        private global::Xamarin.Forms.StackLayout stackInvoiceMain;

        private global::Xamarin.Forms.Frame frameInvoiceMain;

        private global::Xamarin.Forms.StackLayout stackWaybillMain;

        private global::Xamarin.Forms.Frame frameWaybillMain;

        private global::Xamarin.Forms.StackLayout stackOrderMain;

        private global::Xamarin.Forms.Frame frameOrderMain;

        private global::Xamarin.Forms.StackLayout stackOfferMain;

        private global::Xamarin.Forms.Frame frameOfferMain;

        private global::Xamarin.Forms.StackLayout stackCommonMain;

        private global::Xamarin.Forms.Frame frameCommonMain;

        private global::Xamarin.Forms.StackLayout stackVisitMain;

        private global::Xamarin.Forms.Frame frameVisitMain;

        private global::Xamarin.Forms.StackLayout stackCollectionMain;

        private global::Xamarin.Forms.Frame frameCollectionMain;

        private global::Xamarin.Forms.StackLayout stackCustomerMain;

        private global::Xamarin.Forms.Frame frameCustomerMain;

        private global::Xamarin.Forms.StackLayout stackStockMain;

        private global::Xamarin.Forms.Frame frameStockMain;

        private global::Xamarin.Forms.StackLayout stackReportMain;

        private global::Xamarin.Forms.Frame frameReportMain;

        private global::Xamarin.Forms.StackLayout stackCurrencyMain;

        private global::Xamarin.Forms.Frame frameCurrencyMain;

        private global::Xamarin.Forms.StackLayout stackChangeCompanyMain;

        private global::Xamarin.Forms.Frame frameChangeCompanyMain;

        private global::Xamarin.Forms.StackLayout stackTransferMain;

        private global::Xamarin.Forms.Frame frameTransferMain;

        private global::Xamarin.Forms.Label lblTransfer;

        private global::Xamarin.Forms.StackLayout stackExitMain;

        private global::Xamarin.Forms.Frame frameExitMain;

        private global::Xamarin.Forms.StackLayout stackSubMenuDetail;

        private global::Xamarin.Forms.StackLayout stackInvoiceMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackSalesInvoice;

        private global::Xamarin.Forms.Label lblSalesInvoiceName;

        private global::Xamarin.Forms.StackLayout stackPurchInvoice;

        private global::Xamarin.Forms.Label lblPurchInvoiceName;

        private global::Xamarin.Forms.StackLayout stackWaitingInvoice;

        private global::Xamarin.Forms.Label lblWaitingInvoice;

        private global::Xamarin.Forms.StackLayout stackCompletedInvoice;

        private global::Xamarin.Forms.Label lblCompletedInvoice;

        private global::Xamarin.Forms.StackLayout stackWaybillMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackSalesWaybill;

        private global::Xamarin.Forms.Label lblSalesWaybillName;

        private global::Xamarin.Forms.StackLayout stackPurchWaybill;

        private global::Xamarin.Forms.Label lblPurchWaybillName;

        private global::Xamarin.Forms.StackLayout stackWaitingWaybill;

        private global::Xamarin.Forms.Label lblWaitingWaybill;

        private global::Xamarin.Forms.StackLayout stackCompletedWaybill;

        private global::Xamarin.Forms.Label lblCompletedWaybill;

        private global::Xamarin.Forms.StackLayout stackOrderMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackSalesOrder;

        private global::Xamarin.Forms.Label lblSalesOrder;

        private global::Xamarin.Forms.StackLayout stackPurchOrder;

        private global::Xamarin.Forms.Label lblPurchOrder;

        private global::Xamarin.Forms.StackLayout stackOrderConfirm;

        private global::Xamarin.Forms.Label lblOrderConfirm;

        private global::Xamarin.Forms.StackLayout stackWaitingOrder;

        private global::Xamarin.Forms.Label lblWaitingOrder;

        private global::Xamarin.Forms.StackLayout stackCompletedOrder;

        private global::Xamarin.Forms.Label lblCompletedOrder;

        private global::Xamarin.Forms.StackLayout stackOrderTracking;

        private global::Xamarin.Forms.Label lblOrderTracking;

        private global::Xamarin.Forms.StackLayout stackOfferMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackSalesOffer;

        private global::Xamarin.Forms.Label lblSalesOffer;

        private global::Xamarin.Forms.StackLayout stackPurchOffer;

        private global::Xamarin.Forms.Label lblPurchOffer;

        private global::Xamarin.Forms.StackLayout stackOfferConfirm;

        private global::Xamarin.Forms.Label lblOfferConfirm;

        private global::Xamarin.Forms.StackLayout stackWaitingOffer;

        private global::Xamarin.Forms.Label lblWaitingOffer;

        private global::Xamarin.Forms.StackLayout stackCompletedOffer;

        private global::Xamarin.Forms.Label lblCompletedOffer;

        private global::Xamarin.Forms.StackLayout stackCommonMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackCommonInvoice;

        private global::Xamarin.Forms.Label lblCommonInvoice;

        private global::Xamarin.Forms.StackLayout stackCommonWaybill;

        private global::Xamarin.Forms.Label lblCommonWaybill;

        private global::Xamarin.Forms.StackLayout stackCommonOrder;

        private global::Xamarin.Forms.Label lblCommonOrder;

        private global::Xamarin.Forms.StackLayout stackCollectionMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackNewCollection;

        private global::Xamarin.Forms.StackLayout stackCompletedCollectionList;

        private global::Xamarin.Forms.StackLayout stackVisitMainSubMenu;

        private global::Xamarin.Forms.StackLayout stackOldCustomerVisit;

        private global::Xamarin.Forms.Label lblCurrentCustomerVisit;

        private global::Xamarin.Forms.StackLayout stackNewCustomerVisit;

        private global::Xamarin.Forms.Label lblNewCustomerVisit;

        private global::Xamarin.Forms.StackLayout stackVisitList;

        private global::Xamarin.Forms.Label lblCompletedVisit;
        
        private global::Xamarin.Forms.StackLayout stackStockMainSubMenu;
        
        private global::Xamarin.Forms.StackLayout stackStockCardinfo;
        
        private global::Xamarin.Forms.StackLayout stackAddBarcode;
        
        private global::Xamarin.Forms.StackLayout stackCountFiche;
        
        private global::Xamarin.Forms.StackLayout stackWarehouseFiche;

        private global::Xamarin.Forms.StackLayout stackStockFicheList;

        private global::Xamarin.Forms.StackLayout stackReportMainSubMenu;
        
        private global::Xamarin.Forms.StackLayout stackCustomerReport;
        
        private global::Xamarin.Forms.StackLayout stackStockReport;
        
        private global::Xamarin.Forms.StackLayout stackOrderReport;
        
        private global::Xamarin.Forms.StackLayout stackInvoiceReport;
        
        private global::Xamarin.Forms.StackLayout stackWaybillReport;
        
        private global::Xamarin.Forms.StackLayout stackOtherReport;
        
        private global::Xamarin.Forms.StackLayout stackBottomSection;
        
        private global::Xamarin.Forms.Image imgCompanyLogo;
        
        private global::Xamarin.Forms.Label lblActiveUserName;
        
        private global::Xamarin.Forms.Label lblToday;
        
        private global::Xamarin.Forms.Label lblVersion;
        
        private global::Syncfusion.SfBusyIndicator.XForms.SfBusyIndicator indicator;

        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(MainPage));
            MainGrid = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Grid>(this, "MainGrid");
            stackTopSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackTopSection");
            stackMainMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackMainMenu");
            stackMainMenuItems = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackMainMenuItems");
            stackFavoriteMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackFavoriteMain");
            frameFavoriteMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameFavoriteMain");
            stackManagerMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackManagerMain");
            frameManagerMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameManagerMain");
            stackInvoiceMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackInvoiceMain");
            frameInvoiceMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameInvoiceMain");
            stackWaybillMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaybillMain");
            frameWaybillMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameWaybillMain");
            stackOrderMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOrderMain");
            frameOrderMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameOrderMain");
            stackOfferMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOfferMain");
            frameOfferMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameOfferMain");
            stackCommonMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCommonMain");
            frameCommonMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameCommonMain");
            stackVisitMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackVisitMain");
            frameVisitMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameVisitMain");
            stackCollectionMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCollectionMain");
            frameCollectionMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameCollectionMain");
            stackCustomerMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCustomerMain");
            frameCustomerMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameCustomerMain");
            stackStockMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackStockMain");
            frameStockMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameStockMain");
            stackReportMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackReportMain");
            frameReportMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameReportMain");
            stackCurrencyMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCurrencyMain");
            frameCurrencyMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameCurrencyMain");
            stackChangeCompanyMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackChangeCompanyMain");
            frameChangeCompanyMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameChangeCompanyMain");
            stackTransferMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackTransferMain");
            frameTransferMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameTransferMain");
            lblTransfer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblTransfer");
            stackExitMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackExitMain");
            frameExitMain = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Frame>(this, "frameExitMain");
            stackSubMenuDetail = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackSubMenuDetail");
            stackInvoiceMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackInvoiceMainSubMenu");
            stackSalesInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackSalesInvoice");
            lblSalesInvoiceName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblSalesInvoiceName");
            stackPurchInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackPurchInvoice");
            lblPurchInvoiceName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblPurchInvoiceName");
            stackWaitingInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaitingInvoice");
            lblWaitingInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblWaitingInvoice");
            stackCompletedInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCompletedInvoice");
            lblCompletedInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCompletedInvoice");
            stackWaybillMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaybillMainSubMenu");
            stackSalesWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackSalesWaybill");
            lblSalesWaybillName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblSalesWaybillName");
            stackPurchWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackPurchWaybill");
            lblPurchWaybillName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblPurchWaybillName");
            stackWaitingWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaitingWaybill");
            lblWaitingWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblWaitingWaybill");
            stackCompletedWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCompletedWaybill");
            lblCompletedWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCompletedWaybill");
            stackOrderMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOrderMainSubMenu");
            stackSalesOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackSalesOrder");
            lblSalesOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblSalesOrder");
            stackPurchOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackPurchOrder");
            lblPurchOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblPurchOrder");
            stackOrderConfirm = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOrderConfirm");
            lblOrderConfirm = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblOrderConfirm");
            stackWaitingOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaitingOrder");
            lblWaitingOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblWaitingOrder");
            stackCompletedOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCompletedOrder");
            lblCompletedOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCompletedOrder");
            stackOrderTracking = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOrderTracking");
            lblOrderTracking = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblOrderTracking");
            stackOfferMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOfferMainSubMenu");
            stackSalesOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackSalesOffer");
            lblSalesOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblSalesOffer");
            stackPurchOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackPurchOffer");
            lblPurchOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblPurchOffer");
            stackOfferConfirm = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOfferConfirm");
            lblOfferConfirm = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblOfferConfirm");
            stackWaitingOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaitingOffer");
            lblWaitingOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblWaitingOffer");
            stackCompletedOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCompletedOffer");
            lblCompletedOffer = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCompletedOffer");
            stackCommonMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCommonMainSubMenu");
            stackCommonInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCommonInvoice");
            lblCommonInvoice = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCommonInvoice");
            stackCommonWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCommonWaybill");
            lblCommonWaybill = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCommonWaybill");
            stackCommonOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCommonOrder");
            lblCommonOrder = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCommonOrder");
            stackCollectionMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCollectionMainSubMenu");
            stackNewCollection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackNewCollection");
            stackCompletedCollectionList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCompletedCollectionList");
            stackVisitMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackVisitMainSubMenu");
            stackOldCustomerVisit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOldCustomerVisit");
            lblCurrentCustomerVisit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCurrentCustomerVisit");
            stackNewCustomerVisit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackNewCustomerVisit");
            lblNewCustomerVisit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblNewCustomerVisit");
            stackVisitList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackVisitList");
            lblCompletedVisit = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblCompletedVisit");
            stackStockMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackStockMainSubMenu");
            stackStockCardinfo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackStockCardinfo");
            stackAddBarcode = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackAddBarcode");
            stackCountFiche = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCountFiche");
            stackWarehouseFiche = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWarehouseFiche");
            stackStockFicheList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackStockFicheList");
            stackReportMainSubMenu = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackReportMainSubMenu");
            stackCustomerReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackCustomerReport");
            stackStockReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackStockReport");
            stackOrderReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOrderReport");
            stackInvoiceReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackInvoiceReport");
            stackWaybillReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackWaybillReport");
            stackOtherReport = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackOtherReport");
            stackBottomSection = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "stackBottomSection");
            imgCompanyLogo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "imgCompanyLogo");
            lblActiveUserName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblActiveUserName");
            lblToday = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblToday");
            lblVersion = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblVersion");
            indicator = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Syncfusion.SfBusyIndicator.XForms.SfBusyIndicator>(this, "indicator");
        }
    }
}
