/*
 * Describes the rows of a customer cheque and bond report for a DevExpress mobile grid. Each
 * property's Report attribute sets that column's caption, width, display format and, for the
 * amount, a footer total. eCCheckBondReport only wraps the row list.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.CheckBond
{
    /// <summary>
    /// One customer cheque or bond: its kind, number, bank, payer and due date.
    /// </summary>
    public class eCCheckBondLines
    {
        /// <summary>
        /// Pinned to the left so the due date stays visible while the wider columns scroll. Dates
        /// are shown as day-month-year.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Vade", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, DisplayFormat = "dd-MM-yyyy")]
        public DateTime VadeTarihi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cari Kodu")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CariUnvan { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tür", Width = 150)]
        public string Tur { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Evrak No", Width = 100)]
        public string EvrakNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Çek/Senet No", Width = 120)]
        public string CekNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Banka")]
        public string BankaAd { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Şube")]
        public string BankaSube { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Hesap No", Width = 120)]
        public string HesapNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Borçlu", Width = 200)]
        public string Borclu { set; get; }
        /// <summary>
        /// N2 shows two decimals with group separators, so 1234.5 appears as 1,234.50 under an
        /// English culture. The footer sums the amounts of every row in the grid.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Tutar { set; get; }
    }
    public class eCCheckBondReport
    {
        /// <summary>
        /// Nothing here creates this list, so it stays null until a caller assigns it.
        /// </summary>
        public List<eCCheckBondLines> Hareketler { get; set; }
    }
}
