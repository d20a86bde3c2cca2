/*
 * Menu page for two reports that take no extra parameters. Entries are shown only for codes in the
 * user's report list, each tap opens its report through a fresh wMenuManager with this page's
 * Navigation, and wFavoriteMenu handles the stars.
 */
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
    /// Diğer Raporlar: the entries the user's report list allows, each opening its parameter page; stars mark favourites.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherReports : mCntPage
    {
        public OtherReports()
        {
            InitializeComponent();
            Title = "Diğer Raporlar";
            // Must come after InitializeComponent, because it sets the visibility of the XAML
            // stacks.
            SetAuthorized();
            // Runs after SetAuthorized and receives the whole stackMain.
            LoadFavoriteIcon();
        }

        private void SetAuthorized()
        {
            // Hiding everything first means a null list leaves no entries visible.
            DisableAllReport();
            using (wReports rep = new wReports())
            {
                List<string> list = rep.UserReportsForAuthorize();
                if (list != null)
                {
                    foreach (var reportcode in list)
                    {
                        // Each known code reveals one entry. Unknown or repeated codes change
                        // nothing.
                        switch (reportcode)
                        {
                            case "SaticiGPSRapor":
                                stackSalesmanGPS.IsVisible = true;
                                break;
                            case "ZiyaretListesi":
                                stackVisitList.IsVisible = true;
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
            stackSalesmanGPS.IsVisible = false;
            stackVisitList.IsVisible = false;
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
            // Only on Android is the content hidden while the page is away.
            if (Device.RuntimePlatform == Device.Android) { stackMain.IsVisible = false; }
            base.OnDisappearing();
        }

        private void TapSalesmanGPS_Tapped(object sender, EventArgs e)
        {
            // The handler receives only this page's Navigation, with no report parameters.
            using (wMenuManager rep = new wMenuManager())
            { rep.SalesmanGPSReport_OnClick(Navigation); }
        }

        private void TapVisitList_Tapped(object sender, EventArgs e)
        {
            // A new wMenuManager is made for the tap and disposed once the call returns.
            using (wMenuManager rep = new wMenuManager())
            { rep.VisitList_OnClick(Navigation); }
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
