/*
 * Data shapes for a fiche cost report: eCFicheCostHeader holds a date range with one CariKodu and
 * CariUnvan, eCFicheCostLines holds one stock line with quantity, prices, discount, cost and
 * KarZarar figures, and eCFicheCostReport pairs one header with a list of lines. No member
 * computes anything, so every total, net figure and KarZararOran is kept exactly as the filler
 * sets it, and nothing here checks that they agree.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Customer.FicheCost
{
    public class eCFicheCostHeader
    {
        public DateTime BaslangicTarihi { get; set; }
        public DateTime BitisTarihi { get; set; }
        public string CariKodu { get; set; }
        public string CariUnvan { get; set; }
    }

    public class eCFicheCostLines
    {
        public DateTime Tarih { get; set; }
        public string CariKodu { get; set; }
        public string CariUnvan { get; set; }
        public string FisNo { get; set; }
        public string StokKodu { get; set; }
        public string StokAdi { get; set; }
        public double Miktar { get; set; }
        public double Fiyat { get; set; }
        public double Tutar { get; set; }
        public double NetFiyat { get; set; }
        public double NetTutar { get; set; }
        public double ToplamIndirim { get; set; }
        public double MaliyetFiyat { get; set; }
        public double MaliyetTutar { get; set; }
        public double KarZarar { get; set; }
        public double KarZararOran { get; set; }
    }

    public class eCFicheCostReport
    {
        public eCFicheCostHeader FisBaslik { get; set; }
        public List<eCFicheCostLines> Hareketler { get; set; }
    }
}
