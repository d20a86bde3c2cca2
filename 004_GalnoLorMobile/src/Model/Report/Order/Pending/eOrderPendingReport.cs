using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Order.Pending
{
    /// <summary>
    /// One order line not yet delivered.
    /// </summary>
    public class eOrderPendingLines
    {
        public DateTime Tarih { set; get; }
        public string EvrakNo { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
        public string StokKodu { set; get; }
        public string StokAdi { set; get; }
        public double Miktar { set; get; }
        public double SevkEdilen { set; get; }
        public double Bekleyen { set; get; }
    }
    public class eOrderPendingReport
    {
        public List<eOrderPendingLines> Hareketler { get; set; }
    }
}
