/*
 * Two data holders for the customer balance list: a header carrying the balance date, and one line
 * per customer. Each line's DevExpress Report attributes set its grid column captions, widths,
 * number formats and totals.
 */
using System;

namespace GalnoLor.EntityMain.Report.Customer.Balance
{
    /// <summary>
    /// Customer balance list header: the date the balances were taken at.
    /// </summary>
    public class eCBalanceHeader
    {
        public DateTime Tarih { set; get; }
    }
    /// <summary>
    /// One customer's debit, credit and balance.
    /// </summary>
    public class eCBalanceLines
    {
        /// <summary>
        /// FixedStyle.Left pins the customer code column, so it stays in view while the other
        /// columns scroll sideways.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cari Kodu", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, Width = 100)]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cari Ünvanı", Width = 250)]
        public string CariUnvan { set; get; }
        /// <summary>
        /// "{0:N2}" shows two decimals. IsTotalSummary with SummaryType.Sum adds a column total
        /// over all lines.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Borç", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Borc { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Alacak", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Alacak { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Bakiye", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Bakiye { set; get; }
        /// <summary>
        /// A narrow column of 30 that holds plain text, with no format and no total.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "B/A", Width = 30)]
        public string BakiyeTipi { set; get; }
    }
}
