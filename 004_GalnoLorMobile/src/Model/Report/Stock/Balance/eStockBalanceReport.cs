/*
 * Data shape for a stock balance report: a header naming one stock item and a list of lines. Each
 * line carries a stock code, name and balance, with [Report] settings for its grid column.
 */
using DevExpress.Mobile.DataGrid;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.Balance
{
    public class eStockBalanceHeader
    {
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
    }

    public class eStockBalanceLines
    {
        [Report(Caption = "Kod")]
        public string StokKodu { get; set; }
        [Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { get; set; }
        /// <summary>
        /// Only the balance column gets a total row, as a sum shown with two decimals, so 1234.5
        /// reads as 1,234.50 in an English culture.
        /// </summary>
        [Report(Caption = "Bakiye", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum, DisplayFormat = "{0:N2}")]
        public double Bakiye { get; set; }
    }

    public class eStockBalanceReport
    {
        public eStockBalanceHeader FisBaslik { get; set; }
        public List<eStockBalanceLines> Hareketler { get; set; }

    }
}
