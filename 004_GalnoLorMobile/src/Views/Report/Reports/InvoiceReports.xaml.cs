/*
 * A Xamarin.Forms page listing three report entries, each shown only when its code is in the
 * current user's authorized report list, with taps routed to menu-manager handlers. The
 * constructor stores the parameters, builds the XAML, hides every entry, re-shows the permitted
 * ones, then loads the favorite icon into the main stack. The stored parameters go to the sales
 * and purchase handlers, while the FisMaliyet handler receives null.
 */
using Acr.UserDialogs;
using System;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Worker.Menu;
using GalnoLor.Mobile.Worker.Reports;
using GalnoLor.Mobile.Worker.User;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report.Reports
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceReports : mCntPage
    {
        /// <summary>
        /// Set in the constructor and read only by the sales and purchase tap handlers.
        /// </summary>
        eReportParameter _Parameters;
        public InvoiceReports(eReportParameter Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();
            Title = "Fatura Raporları";
            // Must follow InitializeComponent, because the authorization and favorite steps use
            // the XAML-named stacks.
            SetAuthorized();
            LoadFavoriteIcon();
        }

        private void SetAuthorized()
        {
            // Hiding first means an entry is visible only if its code appears in the list, so a
            // null or empty list leaves all three hidden.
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
                            case "SatisFaturaListesi":
                                stackSalesInvoice.IsVisible = true;
                                break;
                            case "AlisFaturaListesi":
                                stackPurchInvoice.IsVisible = true;
                                break;
                            case "FisMaliyet":
                                stackFisMaliyet.IsVisible = true;
                                break;
                            // Unrecognized codes are ignored, and a duplicate code just sets the
                            // same entry visible again.
                            default:
                                break;
                        }
                    }
                }
            }
        }

        private void DisableAllReport()
        {
            stackSalesInvoice.IsVisible = false;
            stackPurchInvoice.IsVisible = false;
            stackFisMaliyet.IsVisible = false;
        }

        protected override void OnAppearing()
        {
            stackMain.IsVisible = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Only Android hides the main stack here, and OnAppearing shows it again on return.
            if (Device.RuntimePlatform == Device.Android) { stackMain.IsVisible = false; }
            base.OnDisappearing();
        }

        private void TapSalesInvoice_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.SalesInvoiceReport_OnClick(_Parameters, Navigation); }
        }

        private void TapPurchInvoice_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.PurchInvoiceReport_OnClick(_Parameters, Navigation); }
        }

        private void LoadFavoriteIcon()
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                StackLayout mainstack = this.stackMain;
                rep.LoadFavoriteIcon(mainstack);
            }
        }

        private void FavoriteImage_Pressed(object sender, EventArgs e)
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                Xamarin.Forms.Image img = sender as Xamarin.Forms.Image;
                // A sender that is not an Image does nothing.
                if (img != null)
                {
                    rep.ReportFavoriteImage_Pressed(img, this);
                }
            }
        }

        private void TapFisMaliyet_Tapped(object sender, EventArgs e)
        {
            // Passes null rather than the stored parameters.
            using (wMenuManager rep = new wMenuManager())
            { rep.FisMaliyet_OnClick(null, Navigation); }
        }
    }
}
