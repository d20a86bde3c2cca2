/*
 * Extends the statement report shape with invoice line detail. eCStockExtreReport reuses
 * eCExtreHeader and eCExtreLines from the Extre namespace and adds a list of eFicheDetailLines.
 * Unlike the statement rows, the detail lines carry no grid attributes.
 */
using System.Collections.Generic;
using GalnoLor.Mobile.Model.Report.Customer.Extre;

namespace GalnoLor.Mobile.Model.Report.Customer.ExtreWithStock
{
    public class eCStockExtreReport
    {
        public eCExtreHeader FisBaslik { get; set; }
        public List<eCExtreLines> Hareketler { get; set; }
        /// <summary>
        /// All three properties start as null until a caller assigns them.
        /// </summary>
        public List<eFicheDetailLines> FaturaHareketleri { get; set; }
    }
    /// <summary>
    /// Stores price, three discount rates with their total, net, VAT and currency values for each
    /// stock line. None of these values is derived from another here; each one is kept as given.
    /// </summary>
    public class eFicheDetailLines
    {
        //Temel Bilgiler
        public int RefNo { set; get; }
        public string StokKodu { set; get; }
        public string StokCinsi { set; get; }
        public string Birim { set; get; }
        public double Miktar { set; get; }
        public double Fiyat { set; get; }
        public double Tutar { set; get; }
        public double IskOran1 { set; get; }
        public double IskOran2 { set; get; }
        public double IskOran3 { set; get; }
        public double IndirimToplam { set; get; }
        public double NetFiyat { set; get; }
        public double NetTutar { set; get; }
        public double KdvTutar { set; get; }
        public double ToplamTutar { set; get; }
        public string HareketTipi { set; get; }
        public string DovizKod { set; get; }
        public double DovizFiyat { set; get; }
        public double DovizTutar { set; get; }
    }
}
