/*
 * Models a cost and profit report per stock line. eCFicheCostReport joins an eCFicheCostHeader,
 * which holds the date range and customer fields, to a list of eCFicheCostLines. Each line
 * property has a DevExpress.Mobile.DataGrid.Report attribute that names its column caption. Some
 * attributes also set a width, a number or date format, or a Sum total. Every value, KarZarar and
 * KarZararOran included, is stored as given, and nothing here computes one value from another.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.FicheCost
{
    public class eCFicheCostHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
    }
    public class eCFicheCostLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Stok Kod")]
        public string StokKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Stok Adı", Width = 250)]
        public string StokAdi { set; get; }
        /// <summary>
        /// Miktar sets no DisplayFormat, while every other double column in this class uses {0:N2}.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Miktar")]
        public double Miktar { set; get; }
        /// <summary>
        /// NetTutar, MaliyetTutar, KarZarar, Tutar and ToplamIndirim each request a Sum total and
        /// use {0:N2}, so 1500 displays as 1,500.00 in an English culture.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "NetTutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double NetTutar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Maliyet Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double MaliyetTutar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kar/Zarar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double KarZarar { set; get; }
        /// <summary>
        /// KarZararOran shows two decimals but, unlike the amount columns, has no total summary.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Oran", DisplayFormat = "{0:N2}")]
        public double KarZararOran { set; get; }
        /// <summary>
        /// Tarih uses the dd-MM-yyyy pattern but, unlike the statement report's date column, is not
        /// fixed to the left.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kod")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 150)]
        public string CariUnvan { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Evrak No", Width = 100)]
        public string FisNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiyat", DisplayFormat = "{0:N2}")]
        public double Fiyat { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tutar", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Tutar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Toplam İnd.", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double ToplamIndirim { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "NetFiyat", DisplayFormat = "{0:N2}")]
        public double NetFiyat { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Maliyet Fiy.", DisplayFormat = "{0:N2}")]
        public double MaliyetFiyat { set; get; }
    }
    /// <summary>
    /// FisBaslik and Hareketler default to null, so a consumer reading them before assignment gets
    /// null rather than empty values.
    /// </summary>
    public class eCFicheCostReport
    {
        public eCFicheCostHeader FisBaslik { get; set; }
        public List<eCFicheCostLines> Hareketler { get; set; }
    }
}
