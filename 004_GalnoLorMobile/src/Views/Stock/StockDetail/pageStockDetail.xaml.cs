/*
 * Builds a tabbed page for one stock card, with one tab per detail view and a reports tab added
 * only when the active user is authorized for the reports module.
 */
using GalnoLor.Mobile.Views.Report.Reports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageStockDetail : TabbedPage
    {
        private EntityMain.Stock.eStockCard _Detail;

        public pageStockDetail(EntityMain.Stock.eStockCard Detail)
        {
            _Detail = Detail;

            InitializeComponent();

            Title = "Ürün Detay Bilgi";

            // Tabs appear in the order they are added: graphics, general, price, warehouse, then
            // reports.
            this.Children.Add(new sDetailGraphics (_Detail));
            this.Children.Add(new sDetailGeneral (_Detail));
            this.Children.Add(new sDetailPrice(_Detail));
            // The warehouse tab receives only the card's WarehouseBalance, not the whole card.
            this.Children.Add(new sDetailWarehouse(_Detail.WarehouseBalance));

            if (Helper.sData.ActiveUser.AuthorizationDetail.ReportsModule)
            {
                this.Children.Add(new StockReports(_Detail));
            }
        }
    }
}
