/*
 * Data shape for a warehouse balance report: the header names one warehouse by code and name, and
 * each line gives a stock item's code, name and balance.
 */
using DevExpress.Mobile.DataGrid;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.WareHouseBalance
{
    public class eStockWarehouseBalanceHeader
    {
        public string DepoKod { get; set; }
        public string DepoAd { get; set; }
    }

    public class eStockWarehouseBalanceLines
    {
        [Report(Caption = "Kod")]
        public string StokKodu { get; set; }
        [Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { get; set; }
        /// <summary>
        /// Bakiye is summed in a total row and shown with two decimals, giving the sum over all
        /// listed lines.
        /// </summary>
        [Report(Caption = "Bakiye", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum, DisplayFormat = "{0:N2}")]
        public double Bakiye { get; set; }

    }

    public class eStockWarehouseBalanceReport
    {
        public eStockWarehouseBalanceHeader FisBaslik { get; set; }
        public List<eStockWarehouseBalanceLines> Hareketler { get; set; }

    }
}
