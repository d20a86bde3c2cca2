/*
 * Data shape for a warehouse totals report: the header names one warehouse by code and name, and
 * each line gives a stock code, kind and a double balance.
 */
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Stock.WareHouseBalance
{
    public class eStockWarehouseBalanceHeader //stok/raporlar/Depo Toplamları Raporu

    {
        public string DepoKod { get; set; }
        public string DepoAd { get; set; }
    }
    public class eStockWarehouseBalanceLines
    {

        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
        public double Bakiye { get; set; }
        
      
    }

    public class eStockWarehouseBalanceReport
    {
        public eStockWarehouseBalanceHeader FisBaslik { get; set; }
        /// <summary>
        /// Starts null, as does FisBaslik, because nothing here creates either object.
        /// </summary>
        public List<eStockWarehouseBalanceLines> Hareketler { get; set; }
      

     

    }

}
