/*
 * Builds the side drawer of a master-detail layout: it shows or hides its accordion groups and
 * buttons from the active user's authorization flags, and passes each tap to one shared
 * wMenuManager together with this page's Navigation. OnAppearing applies the flags first and then
 * restores the menu, while OnDisappearing closes the drawer. Most tap handlers run the same steps
 * in order: on Android, hide the menu and the whole master-detail page; close the drawer; await
 * the manager call; then show everything again. The report handlers skip hiding and closing and
 * only await the manager.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Acr.UserDialogs;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Visit;
using GalnoLor.Mobile.Worker.Menu;
using Plugin.Geolocator.Abstractions;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// The master-detail page that hosts this menu. closeMenu, hideMenuItem and showMenuItem
        /// change its IsPresented and IsVisible, so the constructor must receive a non-null page
        /// before any handler runs.
        /// </summary>
        private MasterDetailPage mainPage;
        /// <summary>
        /// A single manager instance serves every tap handler for the page's lifetime. Each call
        /// gets this page's Navigation to open its target page.
        /// </summary>
        wMenuManager menu = new wMenuManager();
        /// <summary>
        /// Sets only the title and the drawer icon. Authorization is applied on each OnAppearing,
        /// not here, so a change to the active user takes effect the next time the menu appears.
        /// </summary>
        public MenuPage(MasterDetailPage mPage)
        {
            InitializeComponent();
            Title = "Ana Sayfa";
            mainPage = mPage;
            this.Icon = "HamburgerMenu.png";
        }

        /// <summary>
        /// Reads the active user from Helper.sData and maps each authorization flag onto a
        /// control's IsVisible. Child buttons take their flag directly. Group containers
        /// (menuInvoice, menuWaybill, menuOrder, menuOffer, menuCommonFiche) are only ever set to
        /// false here, and only when none of their deciding flags is set.
        /// </summary>
        void setAuthorize()
        {
            if (Helper.sData.ActiveUser != null)
            {
                eAuthorization auth = Helper.sData.ActiveUser.AuthorizationDetail;
                var gSettings = Helper.sData.ActiveUser.GeneralSettings;
                menuManagerReport.IsVisible = auth.ManagerReportModule;
                btnSalesInvoice.IsVisible = auth.SalesInvoiceModule;
                btnPurchInvoice.IsVisible = auth.PurchInvoiceModule;
                // The invoice group and the common-invoice button are hidden only when neither
                // sales nor purchase invoices are allowed. If one of them is allowed, both keep
                // their current visibility.
                if(!auth.PurchInvoiceModule && !auth.SalesInvoiceModule) 
                {
                    menuInvoice.IsVisible = false;
                    btnCommonInvoice.IsVisible = false;
                }

                btnSalesWaybill.IsVisible = auth.SalesWaybillModule;
                btnPurchWaybill.IsVisible = auth.PurchWaybillModule;
                if(!auth.PurchWaybillModule && !auth.SalesWaybillModule) 
                {
                    menuWaybill.IsVisible = false;
                    btnCommonWaybill.IsVisible = false;
                }

                btnSalesOrder.IsVisible = auth.SalesOrderModule;
                btnPurchOrder.IsVisible = auth.PurchOrderModule;
                btnOrderConfirm.IsVisible = auth.OrderOfferConfirm;
                // The order group stays unless all three flags are false, so the confirm flag
                // alone keeps it. Example: sales false, purchase false, confirm true leaves
                // menuOrder as is with only btnOrderConfirm shown, and the next check hides
                // btnCommonOrder.
                if (!auth.PurchOrderModule && !auth.SalesOrderModule && !auth.OrderOfferConfirm)
                {
                    menuOrder.IsVisible = false;
                }

                // The common-order button depends only on the sales and purchase order flags.
                // OrderOfferConfirm does not keep it visible.
                if(!auth.PurchOrderModule && !auth.SalesOrderModule)
                {
                    btnCommonOrder.IsVisible = false;
                }

                btnSalesOffer.IsVisible = auth.SalesOfferModule;
                btnPurchOffer.IsVisible = auth.PurchOfferModule;
                // The offer confirm button uses the same OrderOfferConfirm flag as the order
                // confirm button, so the two appear or disappear together.
                btnOfferConfirm.IsVisible = auth.OrderOfferConfirm;
                if(!auth.PurchOfferModule && !auth.SalesOfferModule && !auth.OrderOfferConfirm)
                {
                    menuOffer.IsVisible = false;
                }

                menuCollection.IsVisible = auth.CollectionModule;
                menuCustomer.IsVisible = auth.CustomerModule;
                menuStock.IsVisible = auth.StockModule;
                // The stock-fiche and barcode buttons are updated only when StockModule is true.
                // Otherwise they keep their earlier visibility inside the hidden stock group.
                if (auth.StockModule)
                {
                    btnCountFiche.IsVisible = auth.StockFicheModule;
                    btnWarehouseFiche.IsVisible = auth.StockFicheModule;
                    btnStockFicheList.IsVisible = auth.StockFicheModule;
                    btnAddBarcode.IsVisible = auth.AuthBarcode;
                }

                menuVisit.IsVisible = auth.VisitModule;
                menuReports.IsVisible = auth.ReportsModule;
                menuCurrency.IsVisible = auth.CurrencyModule;
                // The company menu needs both the module flag and the ChangeCompany flag. Either
                // one false hides it.
                menuCompany.IsVisible = auth.CompanyModule && auth.ChangeCompany;
                menuCommonFiche.IsVisible = auth.CommonFicheModule;
                // This check reads the common buttons' visibility set by the invoice, waybill and
                // order blocks above, so it must stay after them. If all three are hidden, the
                // common-fiche group is hidden even when CommonFicheModule is true.
                if(!btnCommonInvoice.IsVisible && !btnCommonWaybill.IsVisible && !btnCommonOrder.IsVisible)
                {
                    menuCommonFiche.IsVisible = false;
                }
                MenuApproveDevice.IsVisible = auth.ApproveDevice;
            }
            else
            {
                // With no active user, no control is toggled. A short message is shown and the
                // page is popped; PopAsync is not awaited, so the method returns before that
                // navigation finishes.
                Helper.sData.ShortMessage("Kullanıcı bulunamadı");
                Navigation.PopAsync();
            }
        }

        void closeMenu()
        {
            // Setting IsPresented to false closes the drawer. This is called before each
            // navigation and when the page disappears.
            mainPage.IsPresented = false;
        }


        /// <summary>
        /// Acts only on Android. It hides the menu stack and the whole master-detail page and
        /// disables the menu while a target page is opened. On other platforms nothing changes.
        /// </summary>
        void hideMenuItem()
        {
            if(Device.RuntimePlatform == "Android")
            {
                mainStack.IsVisible = false;
                mainPage.IsVisible = false;
                mainMenu.IsEnabled = false;
            }
           
        }

        /// <summary>
        /// Reverses hideMenuItem on every platform, enabling the menu before making the stack and
        /// the host page visible again. Elsewhere than Android these values were never changed, so
        /// the call just leaves them true.
        /// </summary>
        void showMenuItem()
        {
            mainMenu.IsEnabled = true;
            mainStack.IsVisible = true;
            mainPage.IsVisible = true;
        }

        protected override void OnDisappearing()
        {
            // The drawer is closed before the base handler runs, so leaving this page never keeps
            // it slid open.
            closeMenu();
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            
            // setAuthorize runs before showMenuItem, so the restored menu already reflects the
            // current flags. This call is also what shows the menu again after handlers that skip
            // showMenuItem.
            setAuthorize();
            showMenuItem();
            base.OnAppearing();
        }

        #region FicheItemClick

        /// <summary>
        /// The menu is hidden and closed before the await, so it is gone while the manager opens
        /// its page. showMenuItem runs only after the awaited task completes. In this async void
        /// method nothing catches an exception, so a throwing call skips it.
        /// </summary>
        private async void btnSalesInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.SalesInvoice_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnPurchInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.PurchInvoice_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnWaitingInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.WaitingInvoice_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransfrerredInvoice_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// Unlike the sales and purchase invoice handlers, this one does not call showMenuItem. On
        /// Android the menu stays hidden until OnAppearing runs again.
        /// </summary>
        private async void btnCompletedInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedInvoice_OnClick(Navigation);
        }

        /// <summary>
        /// Also ends without showMenuItem, leaving the restore to the next OnAppearing.
        /// </summary>
        private async void btnCommonInvoice_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CommonInvoice_OnClick(Navigation);
        }

        private async void btnSalesWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.SalesWaybill_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnPurchWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.PurchWaybill_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnWaitingWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.WaitingWaybill_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransfrerredWaybill_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// Like the completed-invoice handler, this ends after the await without showMenuItem.
        /// </summary>
        private async void btnCompletedWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedWaybill_OnClick(Navigation);
        }

        /// <summary>
        /// Ends without showMenuItem, as the common-invoice handler does.
        /// </summary>
        private async void btnCommonWaybill_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CommonWaybill_OnClick(Navigation);
        }

        private async void btnSalesOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.SalesOrder_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnPurchOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.PurchOrder_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnOrderConfirm_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.OrderConfirm_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnWaitingOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.WaitingOrder_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransferredOrder_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// No showMenuItem follows the await here, unlike the other order handlers in this group.
        /// </summary>
        private async void btnCompletedOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedOrder_OnClick(Navigation);
        }

        private async void btnOrderDelivery_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.OrderDelivery_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredOrderDelivery_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UncompletedDeliveryOrder_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnWaitingOrderDelivery_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.WaitingDeliveryOrder_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// Unlike the common invoice and waybill handlers, this one calls showMenuItem after the
        /// await.
        /// </summary>
        private async void btnCommonOrder_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CommonOrder_OnClick(Navigation);
            showMenuItem();
        }

        private async void OrderTracking_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.OrderTracking_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnSalesOffer_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.SalesOffer_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnPurchOffer_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.PurchOffer_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnOfferConfirm_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.OfferConfirm_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnWaitingOffer_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.WaitingOffer_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredOffer_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransferredOffer_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// The completed-offer handler also leaves the menu hidden on Android until OnAppearing.
        /// </summary>
        private async void btnCompletedOffer_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedOffer_OnClick(Navigation);
        }

        private async void btnOldCustomerVisit_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.OldCustomerVisit_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnNewCustomerVisit_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.NewCustomerVisit_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredVisit_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransferredVisit_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// This visit-list tap is forwarded to the manager's CompletedVisit_OnClick.
        /// </summary>
        private async void btnVisitList_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedVisit_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// Ends without showMenuItem, so the menu comes back only through OnAppearing.
        /// </summary>
        private async void btnCustomerProcess_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CustomerProcess_OnClick(Navigation);
        }

        #region Collection

        private async void btnNewCollection_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.NewCollection_OnClick(Navigation);
            showMenuItem();
        }

        private async void btnUntransferredCollection_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.UntransferredCollection_OnClick(Navigation);
            showMenuItem();
        }

        /// <summary>
        /// As with the other completed lists, showMenuItem is not called after this await.
        /// </summary>
        private async void btnCompletedCollection_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
            await menu.CompletedCollection_OnClick(Navigation);
        }
        #endregion

        /// <summary>
        /// The report handlers neither hide nor close the menu. They only await the manager, so the
        /// drawer and the host page keep whatever state they had when tapped.
        /// </summary>
        private async void btnStockReport_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            await menu.StockReport_OnClick(Navigation);
        }

        private async void btnCustomerRepor_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            await menu.CustomerReport_OnClick(Navigation);
        }

        private async void btnInvoiceReport_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            await menu.InvoiceReport_OnClick(Navigation);
        }

        private async void btnWaybillReport_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            await menu.WaybillReport_OnClick(Navigation);
        }

        private async void btnOrderReport_OnClick(object sender, AccordionItemClickEventArgs e)
        {
            await menu.OrderReport_OnClick(Navigation);
        }

#endregion
    }
}
