using GalnoLor.EntityMain.Stock;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
    /// <summary>
    /// "Grafik" tab of a stock card: monthly sales amounts and the five customers who buy the
    /// item most, as the card brings them.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sDetailGraphics : CustomControls.mCntPage
    {
        public sDetailGraphics(eStockCard Card)
        {
            InitializeComponent();
            Title = "Grafik";
            if (Card != null)
            {
                lstMonthlySales.BindingContext = Card.MonthlySalesAmount;
                lstTop5Customer.BindingContext = Card.PrefferedTop5Customer;
            }
        }
    }
}
