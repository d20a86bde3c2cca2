/*
 * Data shape for a stock-by-warehouse report: the header names one stock item by code and kind,
 * and each line gives a stock code, kind, warehouse code, warehouse name and a double balance.
 */
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Stock.StockInWarehouse
{
    public class eStockInWarehouseHeader //stok/raporlar/stoğun depolardaki dağılımı raporu 
    {
        
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
    }
    public class eStockInWarehouseLines
    {
        
        public string StokKodu { get; set; }
        public string StokCinsi { get; set; }
        public string DepoKodu { get; set; }
        public string DepoAdi { get; set; }
        public double Bakiye { get; set; }
    }

    public class eStockInWarehouseReport
    {
        public eStockInWarehouseHeader FisBaslik { get; set; }
        /// <summary>
        /// Nothing here creates the list, so Hareketler stays null until a caller assigns one.
        /// </summary>
        public List<eStockInWarehouseLines> Hareketler { get; set; }
    }

}
