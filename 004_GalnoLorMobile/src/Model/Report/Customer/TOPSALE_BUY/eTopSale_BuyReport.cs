/*
 * Holds a per-customer totals report. eCTopSale_BuyReport pairs a header that has only a date
 * range with rows that give the customer code, title, amount and movement count.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.TOPSALE_BUY
{
    public class eCTopSale_BuyHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
    }
    public class eCTopSale_BuyLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kod")]
        public string CariKodu { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Ünvan", Width = 250)]
        public string CariUnvan { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tutar", DisplayFormat = "{0:N2}")]
        public double Tutar { set; get; }
        /// <summary>
        /// HareketAdet is an int but carries {0:N2}, so a count of 7 is displayed as 7.00.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Har.Adet", DisplayFormat = "{0:N2}")]
        public int HareketAdet { set; get; }
    }
    public class eCTopSale_BuyReport
    {
        public eCTopSale_BuyHeader FisBaslik { get; set; }
        public List<eCTopSale_BuyLines> Hareketler { get; set; }
    }
}
