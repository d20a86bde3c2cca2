/*
 * Holds a report of customer records with balance and contact fields. eCNotSalesReport joins an
 * eCNotSalesHeader, which holds the date range and the customer code and title, to a list of
 * eCNotSalesLines. Every row property has a DevExpress.Mobile.DataGrid.Report caption. Only Bakiye
 * adds a {0:N2} format and a Sum total.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.NotSales
{
    public class eCNotSalesHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
    }
    public class eCNotSalesLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kod")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CariUnvan { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Bakiye", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Bakiye { set; get; }
        /// <summary>
        /// The phone, email, contact-person and city columns give only a caption, with no width or
        /// format.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Telefon1")]
        public string Telefon1 { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Telefon2")]
        public string Telefon2 { set; get; }

        [DevExpress.Mobile.DataGrid.Report(Caption = "Email")]
        public string Email { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Yetkili")]
        public string Yetkili { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Şehir")]
        public string Sehir { set; get; }
    }
    /// <summary>
    /// Both properties are null until assigned.
    /// </summary>
    public class eCNotSalesReport
    {
        public eCNotSalesHeader FisBaslik { get; set; }
        public List<eCNotSalesLines> Hareketler { get; set; }
    }
}
