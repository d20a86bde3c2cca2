/*
 * Data shape for a stock cost report: a header naming the stock item and lines that add a unit
 * price and an amount to each item's balance. [Report] settings map each line property to a grid
 * column.
 */
using DevExpress.Mobile.DataGrid;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.Cost
{
    public class eStockCostHeader
    {
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
    }

    public class eStockCostLines
    {
        [Report(Caption = "Kod")]
        public string StokKodu { get; set; }
        [Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { get; set; }
        /// <summary>
        /// Bakiye and Tutar are both summed in a total row. Fiyat uses the same two-decimal format
        /// but has no total.
        /// </summary>
        [Report(Caption = "Bakiye", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Bakiye { get; set; }
        [Report(Caption = "Fiyat", DisplayFormat = "{0:N2}")]
        public double Fiyat { get; set; }
        [Report(Caption = "Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Tutar { get; set; }


    }

    public class eStockCostReport
    {
        public eStockCostHeader FisBaslik { get; set; }
        public List<eStockCostLines> Hareketler { get; set; }

    }
}
