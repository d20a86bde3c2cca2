/*
 * Menu page for order reports. SetAuthorized hides every entry, then shows only those whose codes
 * appear in the user's report list. Each tap hands _Parameters and this page's Navigation to a
 * fresh wMenuManager, which opens the matching report. wFavoriteMenu marks favourite entries on
 * load and toggles a favourite when its star is pressed.
 */
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Worker.Menu;
using GalnoLor.Mobile.Worker.Reports;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report.Reports
{
    /// <summary>
    /// Sipariş Raporları: the entries the user's report list allows, each opening its parameter page; stars mark favourites.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersReports : mCntPage
    {
        /// <summary>
        /// Passed unchanged to every order report handler.
        /// </summary>
        eReportParameter _Parameters;
        public OrdersReports(eReportParameter Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();
            Title = "Sipariş Raporları";
            // Must come after InitializeComponent, because it sets the visibility of the XAML
            // stacks.
            SetAuthorized();
            // Runs after SetAuthorized and receives the whole stackMain.
            LoadFavoriteIcon();
        }

        private void SetAuthorized()
        {
            // Hiding everything first means a null list, or a list without order codes, leaves no
            // entries visible.
            DisableAllReport();
            using (wReports rep = new wReports())
            {
                List<string> list = rep.UserReportsForAuthorize();
                if (list != null)
                {
                    foreach (var reportcode in list)
                    {
                        // Unknown codes are skipped and repeated codes are harmless. The single
                        // pending-orders code reveals both the sales and the purchase pending
                        // entries.
                        switch (reportcode)
                        {
                            case "SatisSiparisListesi":
                                stackSalesOrder.IsVisible = true;
                                break;
                            case "AlisSiparisListesi":
                                stackPurchOrder.IsVisible = true;
                                break;
                            case "BekleyenSiparisler":
                                stackPendingSalesOrder.IsVisible = true;
                                stackPendingPurchOrder.IsVisible = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        private void DisableAllReport()
        {
            stackSalesOrder.IsVisible = false;
            stackPurchOrder.IsVisible = false;
            stackPendingSalesOrder.IsVisible = false;
            stackPendingPurchOrder.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            // Shows the content again each time the page appears, undoing the Android hide in
            // OnDisappearing.
            stackMain.IsVisible = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Only on Android is the content hidden while the page is away. On other platforms it
            // stays visible.
            if (Device.RuntimePlatform == Device.Android) { stackMain.IsVisible = false; }
            base.OnDisappearing();
        }

        private void TapSalesOrder_Tapped(object sender, EventArgs e)
        {
            // A new wMenuManager is made for each tap and disposed as soon as the handler call
            // returns.
            using (wMenuManager rep = new wMenuManager())
            { rep.SalesOrderReport_OnClick(_Parameters, Navigation); }
        }

        private void TapPurchOrder_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.PurchOrderReport_OnClick(_Parameters, Navigation); }
        }

        private void TapPendingSalesOrder_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.PendingOrderSalesReport_OnClick(_Parameters, Navigation); }
        }

        private void TapPendingPurchOrder_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.PendingOrderPurchReport_OnClick(_Parameters, Navigation); }
        }

        private void LoadFavoriteIcon()
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                rep.LoadFavoriteIcon(this.stackMain);
            }
        }

        private void FavoriteImage_Pressed(object sender, EventArgs e)
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                // Only an Image sender is handed on, together with this page.
                Xamarin.Forms.Image img = sender as Xamarin.Forms.Image;
                if (img != null)
                {
                    rep.ReportFavoriteImage_Pressed(img, this);
                }
            }
        }
    }
}
