/*
 * Data shape for a report bounded by a start and an end date, whose lines each carry a stock code
 * and kind, a double quantity total, a double net amount and an int movement count.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Stock.TOPSALE_BUY
{
    public class eStockTopSale_BuyHeader //Satınalma/Raporlar/EnCok Satınalma
    {
        public DateTime BaslangicTarihi { get; set; }
        public DateTime BitisTarihi { get; set; }
    }
    public class eStockTopSale_BuyLines
    {
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
        public double MiktarToplam { get; set; }
        public double NetTutar { get; set; }
        public int HareketAdet { get; set; }
    }

    public class eStockTopSale_BuyReport
    {
        public eStockTopSale_BuyHeader FisBaslik { get; set; }
        /// <summary>
        /// No constructor is declared, so FisBaslik and Hareketler both start null and must be
        /// assigned before use.
        /// </summary>
        public List<eStockTopSale_BuyLines> Hareketler { get; set; }
    }

}
