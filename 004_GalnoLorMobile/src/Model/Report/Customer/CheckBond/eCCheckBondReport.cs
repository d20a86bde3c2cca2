using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.CheckBond
{
    /// <summary>
    /// One customer cheque or bond and its state.
    /// </summary>
    public class eCCheckBondLines
    {
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
        public string BelgeTipi { set; get; }
        public string PortfoyNo { set; get; }
        public string Durumu { set; get; }
        public DateTime VadeTarihi { set; get; }
        public double Tutar { set; get; }
        public string DovizAdi { set; get; }
    }
    public class eCCheckBondReport
    {
        public List<eCCheckBondLines> Hareketler { get; set; }
    }
}
