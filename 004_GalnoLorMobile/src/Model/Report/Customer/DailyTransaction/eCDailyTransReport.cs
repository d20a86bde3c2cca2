using System;
using System.Collections.Generic;

namespace GalnoLor.Mobile.Model.Report.Customer.DailyTransaction
{
    /// <summary>
    /// One customer transaction; IslemTipi "F" marks a fiche, found again by RefNo.
    /// </summary>
    public class eCDailyTransLines
    {
        public DateTime Tarih { set; get; }
        public string CariKodu { set; get; }
        public string CariUnvan { set; get; }
        public string IslemTipi { set; get; }
        public string EvrakNo { set; get; }
        public string Aciklama { set; get; }
        public double Borc { set; get; }
        public double Alacak { set; get; }
        public int RefNo { set; get; }
    }
    public class eCDailyTransReport
    {
        public eCDailyTransHeader FisBaslik { get; set; }
        public List<eCDailyTransLines> Hareketler { get; set; }
    }
}
