/*
 * Holds a per-stock report. eCTopStockReport pairs an eCTopStockHeader date range with a list of
 * eCTopStockLines that give the stock code, description, quantity, balance, price and amount.
 * Every numeric column uses {0:N2}, and none requests a total summary.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.TopStock
{
    public class eCTopStockHeader
    {
        public DateTime BaslangicTarihi { set; get; }
        public DateTime BitisTarihi { set; get; }
    }
    public class eCTopStockLines
    {
        [DevExpress.Mobile.DataGrid.Report(Caption = "Kod")]
        public string StokKodu { set; get; }
        /// <summary>
        /// StokCinsi is the only column in this class given an explicit width, 250.
        /// </summary>
        [DevExpress.Mobile.DataGrid.Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Miktar", DisplayFormat = "{0:N2}")]
        public double Miktar { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Bakiye", DisplayFormat = "{0:N2}")]
        public double Bakiye { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Fiyat", DisplayFormat = "{0:N2}")]
        public double Fiyat { set; get; }
        [DevExpress.Mobile.DataGrid.Report(Caption = "Tutar", DisplayFormat = "{0:N2}")]
        public double Tutar { set; get; }

    }
    /// <summary>
    /// FisBaslik and Hareketler start as null until assigned.
    /// </summary>
    public class eCTopStockReport
    {
        public eCTopStockHeader FisBaslik { get; set; }
        public List<eCTopStockLines> Hareketler { get; set; }
    }
}
