/*
 * Models a customer statement report. eCExtreReport pairs one eCExtreHeader, which holds the date
 * range and the customer code and title, with a list of eCExtreLines rows. Each row property
 * carries a DevExpress.Mobile.DataGrid.Report attribute that sets its caption. Some attributes
 * also set a width, a display format, visibility, left-fixed placement or a Sum total summary. The
 * types only hold data and do no validation or calculation.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.Extre
{
    public class eCExtreHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
    }
    public class eCExtreLines
    {
        /// <summary>
        /// Tarih is the only column here marked FixedStyle.Left. Its custom pattern dd-MM-yyyy
        /// writes a two-digit day, a two-digit month and a four-digit year joined by hyphens.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left,DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "İ", Width =40)]
        public string IslemTipi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiş Tipi", Width = 200)]
        public string FisTipi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Evrak No", Width = 100)]
        public string EvrakNo { set; get; }
        /// <summary>
        /// DokumanNo and RefNo set IsVisible to false, so they stay in the row data but are not
        /// marked for display.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Döküman No", Width = 100,IsVisible = false)]
        public string DokumanNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Açıklama", Width = 250)]
        public string Aciklama { set; get; }
        /// <summary>
        /// Borc, Alacak and DovizTutar use {0:N2}, which gives group separators and two decimals
        /// (1234.5 shows as 1,234.50 in an English culture), and each asks for a Sum total.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Borç", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Borc { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Alacak", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Alacak { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "DövizTutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double DovizTutar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Döviz", Width = 150)]
        public string DovizAdi { set; get; }
        /// <summary>
        /// Bakiye and DovizBakiye share the two-decimal format but request no total summary, unlike
        /// the debit, credit and currency amount columns.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Bakiye", DisplayFormat = "{0:N2}")]
        public double Bakiye { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "DövizBakiye", DisplayFormat = "{0:N2}")]
        public double DovizBakiye { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "B/A", Width = 30)]
        public string BakiyeTipi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "F.Ref", Width = 60,IsVisible=false)]
        public int RefNo { set; get; }
    }
    /// <summary>
    /// FisBaslik and Hareketler are null until assigned, because no empty header or list is created
    /// here.
    /// </summary>
    public class eCExtreReport
    {
        public eCExtreHeader FisBaslik { get; set; }
        public List<eCExtreLines> Hareketler { get; set; }
    }
}
