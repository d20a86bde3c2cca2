/*
 * Describes the rows of a pending order report for a DevExpress mobile grid. The attributes fix
 * the date column to the left and format numbers with two decimals. They total quantity, shipped,
 * waiting and amount across the rows. eOrderPendingReport wraps the row list.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Order.Pending
{
    /// <summary>
    /// One order line not yet delivered.
    /// </summary>
    public class eOrderPendingLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Evrak No", Width = 100)]
        public string EvrakNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cari Kodu")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CariUnvan { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Stok Kod")]
        public string StokKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { set; get; }
        /// <summary>
        /// Ordered, shipped and waiting quantities each get their own footer sum. This class does
        /// not compute them from one another, so their relation depends on whoever fills the rows.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Miktar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Miktar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Sevk Edilen", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double SevkEdilen { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Bekleyen", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Bekleyen { set; get; }
        /// <summary>
        /// Price is formatted but, unlike the other numeric columns, has no footer total.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiyat", DisplayFormat = "{0:N2}")]
        public double Fiyat { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Tutar { set; get; }
    }
    public class eOrderPendingReport
    {
        /// <summary>
        /// Starts as null; the class does not create it.
        /// </summary>
        public List<eOrderPendingLines> Hareketler { get; set; }
    }
}
