/*
 * Describes the rows of a customer daily transaction report for a DevExpress mobile grid, one
 * attribute per column. Debit and credit each get a summed footer. The hidden reference number
 * rides along with each row. eCDailyTransReport pairs a header object with the row list.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.DailyTransaction
{
    /// <summary>
    /// One customer transaction; IslemTipi "F" marks a fiche, found again by RefNo.
    /// </summary>
    public class eCDailyTransLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tarih", FixedStyle = DevExpress.Mobile.DataGrid.FixedStyle.Left, DisplayFormat = "dd-MM-yyyy")]
        public DateTime Tarih { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cari Kodu")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CariUnvan { set; get; }
        /// <summary>
        /// A 40-wide column captioned "İ" holds the short transaction type code.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "İ", Width = 40)]
        public string IslemTipi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiş Tipi", Width = 200)]
        public string FisTipi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Evrak No", Width = 100)]
        public string EvrakNo { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Açıklama", Width = 250)]
        public string Aciklama { set; get; }
        /// <summary>
        /// Debit and credit are summed separately. Their two footer totals can then be compared to
        /// read the balance of the listed rows.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Borç", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Borc { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Alacak", DisplayFormat = "{0:N2}", IsTotalSummary = true, SummaryType = DevExpress.Mobile.DataGrid.SummaryType.Sum)]
        public double Alacak { set; get; }
        /// <summary>
        /// IsVisible = false keeps the fiche reference off screen while it stays available on each
        /// row object.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "F.Ref", Width = 60, IsVisible = false)]
        public int RefNo { set; get; }
    }
    public class eCDailyTransReport
    {
        /// <summary>
        /// Header data shown above the rows. Nothing in this class fills it.
        /// </summary>
        public eCDailyTransHeader FisBaslik { get; set; }
        public List<eCDailyTransLines> Hareketler { get; set; }
    }
}
