using System.Collections.Generic;
using GalnoLor.EntityMain.Stock;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockDetail
{
    /// <summary>
    /// Balances of an item per warehouse: the "Depolar" tab of a stock card, also opened from a
    /// fiche line.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sDetailWarehouse : CustomControls.mCntPage
    {
        public sDetailWarehouse(List<eStockBalance> Balance)
        {
            InitializeComponent();
            Title = "Depolar";
            lstWarehouseBalance.BindingContext = Balance;
        }
    }
}
