/*
 * Data shapes for a report over a date range: eCNotSalesHeader holds the range and one CariKodu
 * and CariUnvan, eCNotSalesLines holds one row with Bakiye, two phone fields, Email, Yetkili and
 * Sehir, and eCNotSalesReport pairs the header with a list of rows. No defaults are set, so
 * strings start null and Bakiye at zero.
 */
using System;
using System.Collections.Generic;

namespace GalnoLor.EntityMain.Report.Customer.NotSales
{
    public class eCNotSalesHeader
    {
        public DateTime BaslangicTarihi { get; set; }
        public DateTime BitisTarihi { get; set; }
        public string CariKodu { get; set; }
        public string CariUnvan { get; set; }
    }

    public class eCNotSalesLines
    {
        public string CariKodu { get; set; }
        public string CariUnvan { get; set; }
        public double Bakiye { get; set; }
        public string Telefon1 { get; set; }
        public string Telefon2 { get; set; }
        public string Email { get; set; }
        public string Yetkili { get; set; }
        public string Sehir { get; set; }
    }

    public class eCNotSalesReport
    {
        public eCNotSalesHeader FisBaslik { get; set; }
        public List<eCNotSalesLines> Hareketler { get; set; }
    }
}
