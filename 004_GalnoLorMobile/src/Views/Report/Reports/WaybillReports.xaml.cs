/*
 * Builds a report menu page whose two entries start hidden and are shown only for the report codes
 * the user's list returns, then marks favourites on the page's main stack. The constructor keeps
 * the parameters for the tap handlers, which pass them with the page's Navigation to the menu
 * worker. Star presses go to the favourite worker with the pressed image and this page. On Android
 * the main stack is hidden while the page is away and shown again when it returns.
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
    /// İrsaliye Raporları: the entries the user's report list allows, each opening its parameter page; stars mark favourites.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaybillReports : mCntPage
    {
        /// <summary>
        /// Passed on unchanged to whichever waybill report page a tap opens.
        /// </summary>
        eReportParameter _Parameters;
        public WaybillReports(eReportParameter Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();
            Title = "İrsaliye Raporları";
            // Must come after InitializeComponent, because the named stacks are only assigned
            // there.
            SetAuthorized();
            LoadFavoriteIcon();
        }

        private void SetAuthorized()
        {
            // Both entries are hidden first, so a null or empty list leaves none shown. A code
            // that appears twice just sets the same flag again.
            DisableAllReport();
            using (wReports rep = new wReports())
            {
                List<string> list = rep.UserReportsForAuthorize();
                if (list != null)
                {
                    foreach (var reportcode in list)
                    {
                        switch (reportcode)
                        {
                            case "SatisIrsaliyeListesi":
                                stackSalesWaybill.IsVisible = true;
                                break;
                            case "AlisIrsaliyeListesi":
                                stackPurchWaybill.IsVisible = true;
                                break;
                            // Codes that belong to other report groups are ignored on this page.
                            default:
                                break;
                        }
                    }
                }
            }
        }

        private void DisableAllReport()
        {
            stackSalesWaybill.IsVisible = false;
            stackPurchWaybill.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            stackMain.IsVisible = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Only Android hides the stack, but OnAppearing shows it again on every platform.
            if (Device.RuntimePlatform == Device.Android) { stackMain.IsVisible = false; }
            base.OnDisappearing();
        }

        private void TapSalesWaybill_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.SalesWaybillReport_OnClick(_Parameters, Navigation); }
        }

        private void TapPurchWaybill_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.PurchWaybillReport_OnClick(_Parameters, Navigation); }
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
                Xamarin.Forms.Image img = sender as Xamarin.Forms.Image;
                if (img != null)
                {
                    rep.ReportFavoriteImage_Pressed(img, this);
                }
            }
        }
    }
}
