/*
 * Data shape for the TopSale_Buy stock report over a date range. The header holds the start and
 * end dates, and each line gives a stock item with its total quantity, net amount and movement
 * count.
 */
using DevExpress.Mobile.DataGrid;
using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Stock.TOPSALE_BUY
{
    public class eStockTopSale_BuyHeader
    {
        public DateTime BaslangicTarihi { get; set; }
        public DateTime BitisTarihi { get; set; }
    }

    public class eStockTopSale_BuyLines
    {
        [Report(Caption = "Kod")]
        public string StokKodu { get; set; }
        [Report(Caption = "Cinsi", Width = 250)]
        public string StokCinsi { get; set; }
        [Report(Caption = "Topl.Miktar", DisplayFormat = "{0:N2}")]
        public double MiktarToplam { get; set; }
        [Report(Caption = "NetTutar", DisplayFormat = "{0:N2}")]
        public double NetTutar { get; set; }
        /// <summary>
        /// HareketAdet is an int but uses {0:N2}, so a count of 7 displays as 7.00. No column in
        /// this report has a total summary.
        /// </summary>
        [Report(Caption = "HareketAdeti", DisplayFormat = "{0:N2}")]
        public int HareketAdet { get; set; }
    }

    public class eStockTopSale_BuyReport
    {
        public eStockTopSale_BuyHeader FisBaslik { get; set; }
        public List<eStockTopSale_BuyLines> Hareketler { get; set; }

    }
}
