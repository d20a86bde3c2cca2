/*
 * Menu page for seven stock reports tied to one stock card. SetAuthorized hides every entry, then
 * shows only those whose codes appear in the user's report list, one code per entry. Each tap
 * gives _Card and this page's Navigation to a fresh wMenuManager, which opens the matching report.
 * wFavoriteMenu marks favourites on load and toggles them when a star is pressed.
 */
using GalnoLor.EntityMain.Stock;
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
    /// Stok Raporları: the entries the user's report list allows, each opening its parameter page; stars mark favourites.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StockReports : mCntPage
    {
        /// <summary>
        /// Passed unchanged to every stock report handler.
        /// </summary>
        eStockCard _Card;
        public StockReports(eStockCard Card)
        {
            _Card = Card;
            // Set before InitializeComponent, together with the page title.
            Icon = "reportsCard.png";
            InitializeComponent();
            Title = "Stok Raporları";
            // Must come after InitializeComponent, because it sets the visibility of the XAML
            // stacks.
            SetAuthorized();
            // Runs after SetAuthorized and receives the whole stackMain.
            LoadFavoriteIcon();
        }

        private void SetAuthorized()
        {
            // Hiding all seven entries first means a null list, or a list with no stock codes,
            // leaves the page without visible entries.
            DisableAllReport();
            using (wReports rep = new wReports())
            {
                List<string> list = rep.UserReportsForAuthorize();
                if (list != null)
                {
                    foreach (var reportcode in list)
                    {
                        // Each of the seven codes reveals exactly one entry. Unknown or repeated
                        // codes change nothing.
                        switch (reportcode)
                        {
                            case "StokBakiye":
                                stackStokBakiye.IsVisible = true;
                                break;
                            case "StokEnvanter":
                                stackStokEnvanter.IsVisible = true;
                                break;
                            case "UrunHangiDepolarda":
                                stackUrunHangiDepolarda.IsVisible = true;
                                break;
                            case "DepodakiUrunler":
                                stackDepodakiUrunler.IsVisible = true;
                                break;
                            case "HareketGormeyenStoklar":
                                stackHareketGormeyenStoklar.IsVisible = true;
                                break;
                            case "EncokSatilanStok":
                                stackEncokSatilanStok.IsVisible = true;
                                break;
                            case "EncokAlinanStok":
                                stackEncokAlinanStok.IsVisible = true;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every entry that SetAuthorized can reveal is hidden here, so any new entry needs a line
        /// here and a case there.
        /// </summary>
        private void DisableAllReport()
        {
            stackStokBakiye.IsVisible = false;
            stackStokEnvanter.IsVisible = false;
            stackUrunHangiDepolarda.IsVisible = false;
            stackDepodakiUrunler.IsVisible = false;
            stackHareketGormeyenStoklar.IsVisible = false;
            stackEncokSatilanStok.IsVisible = false;
            stackEncokAlinanStok.IsVisible = false;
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

        private void TapItemBalance_Tapped(object sender, EventArgs e)
        {
            // A new wMenuManager is made for each tap and disposed as soon as the handler call
            // returns.
            using (wMenuManager rep = new wMenuManager())
            { rep.ItemBalance_OnClick(_Card, Navigation); }
        }

        private void TapItemEnvanter_Tapped(object sender, EventArgs e)
        {
            // Same pattern as the other handlers: the card and this page's Navigation go to the
            // matching wMenuManager method.
            using (wMenuManager rep = new wMenuManager())
            { rep.ItemEnvanter_OnClick(_Card, Navigation); }
        }

        private void TapItemWhichWarehouse_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.ItemWhichWarehouse_OnClick(_Card, Navigation); }
        }

        private void TapWarehouseBalance_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.WarehouseBalance_OnClick(_Card, Navigation); }
        }

        private void TapStockNotSales_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.StockNotSales_OnClick(_Card, Navigation); }
        }

        private void TapTopStocksSales_Tapped(object sender, EventArgs e)
        {
            using (wMenuManager rep = new wMenuManager())
            { rep.TopStocksSales_OnClick(_Card, Navigation); }
        }

        private void TapTopStocksBuy_Tapped(object sender, EventArgs e)
        {
            // The last of the seven handlers. Each one is wired to its own entry in the page's
            // XAML.
            using (wMenuManager rep = new wMenuManager())
            { rep.TopStocksBuy_OnClick(_Card, Navigation); }
        }

        private void LoadFavoriteIcon()
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                // The whole stackMain is passed, so the favourite marks cover every entry,
                // including hidden ones.
                rep.LoadFavoriteIcon(this.stackMain);
            }
        }

        private void FavoriteImage_Pressed(object sender, EventArgs e)
        {
            using (wFavoriteMenu rep = new wFavoriteMenu())
            {
                // Only an Image sender is handed on, together with this page, so the favourite
                // change applies to this page's report entry.
                Xamarin.Forms.Image img = sender as Xamarin.Forms.Image;
                if (img != null)
                {
                    rep.ReportFavoriteImage_Pressed(img, this);
                }
            }
        }
    }
}
