/*
 * Shows a list of customer report entries, each a stack that is visible or hidden, for one
 * customer card or for none. The constructor stores the card, builds the XAML controls and hides
 * every entry. It then shows the entries named in the user's authorized report list, hides some of
 * them depending on whether a card was given, and loads the favorite icons. Each tap handler
 * passes the stored card and this page's Navigation to one wMenuManager call. Favorite icons are
 * loaded and handled through wFavoriteMenu on stackMain.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Worker.Menu;
using GalnoLor.Mobile.Worker.Reports;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerReports : mCntPage
    {
        /// <summary>
        /// Can be null; SetReportItemVisible picks which entries to hide by testing it, and every
        /// tap handler forwards it unchanged, null included.
        /// </summary>
        eCustomerCard _Card;
        public CustomerReports(eCustomerCard Card)
		{
            _Card = Card;
            Icon = "reportsCard.png";
            // Must run before SetAuthorized and SetReportItemVisible, because the stack fields
            // they set are created here; calling them earlier would hit null fields.
            InitializeComponent ();
            SetAuthorized();
            // Runs after SetAuthorized so its hiding overrides what authorization showed; the
            // reverse order could make a hidden entry reappear.
            SetReportItemVisible();
            LoadFavoriteIcon();
        }

        void SetAuthorized()
        {
            // Starts from a fully hidden state so only entries the authorization list names become
            // visible; if the list is null or empty, every entry stays hidden.
            DisableAllReport();
            using (wReports wReports = new wReports())
            {

                // The wReports instance is disposed as soon as the list has been read, so the loop
                // must stay inside the using block.
                var UserReport = wReports.UserReportsForAuthorize();
                if (UserReport != null)
                {
                    foreach (var item in UserReport)
                    {
                        // Names with no case are ignored and repeated names only set the same flag
                        // again. Several names share one stack, so any single order name is enough
                        // to show stackSiparisler. The checks-and-bonds name shows two stacks at
                        // once.
                        switch (item)
                        {
                            case "CariBakiyeListe":
                                stackBakiyeListe.IsVisible = true;
                                break;
                            case "CariExtre":
                                stackExtre.IsVisible = true;
                                break;
                            case "StokluCariExtre":
                                stackExtreWithStock.IsVisible = true;
                                break;
                            case "CariHareketListe":
                                stackHareketListesi.IsVisible = true;
                                break;
                            case "CariStokTercihSatis":
                                stackEnCokStokSatis.IsVisible = true;
                                break;
                            case "CariStokTercihAlis":
                                stackEnCokStokAlis.IsVisible = true;
                                break;
                            case "HareketGormeyenCariler":
                                stackHareketGormeyenCariler.IsVisible = true;
                                break;
                            case "EncokSatisYapilanCari":
                                stackEnCokSatis.IsVisible = true;
                                break;
                            case "EncokAlimYapilanCari":
                                stackEnCokAlis.IsVisible = true;
                                break;
                            case "MusteriCekSenetListe":
                                stackAcikCekler.IsVisible = true;
                                stackAcikSenetler.IsVisible = true;
                                break;
                            case "SatisFaturaListesi":
                                stackFaturalar.IsVisible = true;
                                break;
                            case "AlisFaturaListesi":
                                stackFaturalar.IsVisible = true;
                                break;
                            case "SatisIrsaliyeListesi":
                                stackIrsaliyeler.IsVisible = true;
                                break;
                            case "AlisIrsaliyeListesi":
                                stackIrsaliyeler.IsVisible = true;
                                break;
                            case "FaturaKesilmeyenIrsaliyeler":
                                stackIrsaliyeler.IsVisible = true;
                                break;
                            case "SatisSiparisListesi":
                                stackSiparisler.IsVisible = true;
                                break;
                            case "AlisSiparisListesi":
                                stackSiparisler.IsVisible = true;
                                break;
                            case "BekleyenSiparisler":
                                stackSiparisler.IsVisible = true;
                                break;
                            case "FaturaKesilmeyenSiparisler":
                                stackSiparisler.IsVisible = true;
                                break;

                        }
                    }
                }
            }         
        }
        /// <summary>
        /// Covers every stack the switch can show, so SetAuthorized starts from a known state; a
        /// newly added entry must be listed here too or it stays at its XAML default.
        /// </summary>
        void DisableAllReport()
        {
            stackAcikCekler.IsVisible = false;
            stackAcikSenetler.IsVisible = false;
            stackBakiyeListe.IsVisible = false;
            stackEnCokAlis.IsVisible = false;
            stackHareketGormeyenCariler.IsVisible = false;
            stackEnCokSatis.IsVisible = false;
            stackEnCokStokSatis.IsVisible = false;
            stackEnCokStokAlis.IsVisible = false;
            stackExtre.IsVisible = false;
            stackExtreWithStock.IsVisible = false;
            stackFaturalar.IsVisible = false;
            stackIrsaliyeler.IsVisible = false;
            stackHareketListesi.IsVisible = false;
            stackSiparisler.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            // Undoes the Android-only hiding done in OnDisappearing, so the list is visible each
            // time the page is shown again.
            stackMain.IsVisible = true;
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Hides the whole list only on Android when the page goes away; on other platforms it
            // stays as it was.
            if (Device.RuntimePlatform == "Android")
            {
                stackMain.IsVisible = false;
            }
            base.OnDisappearing();
        }
       
        /// <summary>
        /// Can only hide, never show, so it narrows the result of SetAuthorized. Example: a card is
        /// given and the list holds "CariBakiyeListe" and "SatisFaturaListesi". stackBakiyeListe is
        /// shown and then hidden here, while stackFaturalar stays visible. Without a card, the
        /// order, invoice and waybill entries are hidden instead.
        /// </summary>
        void SetReportItemVisible()
        {
            if (_Card == null)
            {
                stackSiparisler.IsVisible = false;
                stackFaturalar.IsVisible = false;
                stackIrsaliyeler.IsVisible = false;
             
            }
            else
            {
                stackBakiyeListe.IsVisible = false;
                stackEnCokAlis.IsVisible = false;
                stackEnCokSatis.IsVisible = false;
                stackHareketGormeyenCariler.IsVisible = false;
            }
        }
        /// <summary>
        /// Each tap handler follows this pattern: create a wMenuManager, call the method matching
        /// the entry with _Card and Navigation, then dispose the manager when the call returns.
        /// </summary>
        void TapCustomerBalance_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerBalance_OnClick(_Card,Navigation);
            }
        }

        void TapCustomerExtre_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerExtre_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerExtreWithStock_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerExtreWithStock_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerDailyTransaction_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerDailyTransaction_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerTopStocksSales_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerTopStocksSales_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerTopStocksPurch_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerTopStocksPurch_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerNotSales_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerNotSales_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerTopSales_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerTopSales_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerTopBuy_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerTopBuy_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerChecks_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerChecks_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerBonds_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerBonds_OnClick(_Card, Navigation);
            }
        }

        /// <summary>
        /// One handler serves all four order report names, since they share stackSiparisler; the
        /// invoice and waybill handlers below work the same way for their grouped names.
        /// </summary>
        void TapCustomerOrders_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerOrders_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerInvoice_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerInvoice_OnClick(_Card, Navigation);
            }
        }

        void TapCustomerWaybill_Tapped(object sender, EventArgs e)
        {
            using (var Menu = new wMenuManager())
            {
                Menu.CustomerWaybill_OnClick(_Card, Navigation);
            }
        }

        /// <summary>
        /// Hands stackMain to wFavoriteMenu, so the favorite icons are set up on the same stack
        /// that OnAppearing and OnDisappearing show and hide.
        /// </summary>
        private void LoadFavoriteIcon()
        {
            using (var FavoriteMenu = new wFavoriteMenu())
            {
                var MainStack = this.stackMain;
                FavoriteMenu.LoadFavoriteIcon(MainStack);
            }
        }

        private void FavoriteImage_Pressed(object sender, System.EventArgs e)
        {
            using (var FavoriteMenu = new wFavoriteMenu())
            {
                // Only an Image sender is passed on, together with this page; any other sender
                // type gives null and the press is ignored.
                var Img = sender as Image;
                if (Img != null)
                {
                    FavoriteMenu.ReportFavoriteImage_Pressed(Img, this);
                }
            }
        }   
    }
}
