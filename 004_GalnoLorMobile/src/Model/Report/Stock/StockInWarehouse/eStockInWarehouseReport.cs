/*
 * Data shape for a stock-by-warehouse report: the header names the stock item, and each line gives
 * one warehouse's code and name with the item's balance there.
 */
using DevExpress.Mobile.DataGrid;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.StockInWarehouse
{
    public class eStockInWarehouseHeader
    {
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
    }

    public class eStockInWarehouseLines
    {
        [Report(Caption = "Kod")]
        public string StokKodu { get; set; }
        [Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { get; set; }
        [Report(Caption = "DepoKod")]
        public string DepoKodu { get; set; }
        [Report(Caption = "Depo Adı")]
        public string DepoAdi { get; set; }
        /// <summary>
        /// Only Bakiye is summed in a total row, so the total is the sum of the balances over all
        /// listed lines, shown with two decimals.
        /// </summary>
        [Report(Caption = "Bakiye", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum, DisplayFormat = "{0:N2}")]
        public double Bakiye { get; set; }
    }

    public class eStockInWarehouseReport
    {
        public eStockInWarehouseHeader FisBaslik { get; set; }
        public List<eStockInWarehouseLines> Hareketler { get; set; }

    }
}
