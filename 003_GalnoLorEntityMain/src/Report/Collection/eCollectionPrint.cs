using System;

namespace GalnoLor.EntityMain.Report.Collection
{
    /// <summary>
    /// Printed collection header; its property names form the field list for layout type 200.
    /// </summary>
    public class eCollectionHeader
    {
        public string EvrakNo { get; set; }
        public DateTime FisTarihi { get; set; }
        public string CariKodu { get; set; }
        public string CariUnvan { get; set; }
        public string Adres1 { get; set; }
        public string Ilce { get; set; }
        public string IL { get; set; }
        public string Ulke { get; set; }
        public string VergiDairesi { get; set; }
        public string VergiNo { get; set; }
        public string TCKNo { get; set; }
        public string SaticiKodu { get; set; }
        public string SaticiAdi { get; set; }
        public string Aciklama1 { get; set; }
        public string Aciklama2 { get; set; }
        public string Aciklama3 { get; set; }
    }
    /// <summary>
    /// One printed collection line; its property names form the field list for layout type 201.
    /// </summary>
    public class eCollectionLine
    {
        public DateTime Tarih { get; set; }
        public DateTime VadeTarihi { get; set; }
        public string Aciklama { get; set; }
        public string BankaAd { get; set; }
        public string BankaSube { get; set; }
        public string HesapNo { get; set; }
        public string CekNo { get; set; }
        public double Tutar { get; set; }
        public string TutarYAZI { get; set; }
        public string DovizKodu { get; set; }
        public double DovizTutar { get; set; }
    }
}
namespace GalnoLor.EntityMain.Report.Collection
{
    /// <summary>
    /// A collection print or e-mail request: the report settings and the collection to print.
    /// </summary>
    public class eCollectionPrint
    {
        public eReportParameter Parameters { get; set; }
        public System.Collections.Generic.List<eCollectionPrintReport> Collection { get; set; }
    }
    /// <summary>
    /// A collection ready to print: header, lines and the Bluetooth design to print it with.
    /// </summary>
    public class eCollectionPrintReport
    {
        public System.Collections.Generic.List<GalnoLor.EntityMain.Printer.Objects.Bluetooth.eBluetoothDesign> Design { get; set; }
        public eCollectionHeader FisBaslik { get; set; }
        public System.Collections.Generic.List<eCollectionLine> Hareketler { get; set; }
    }
}
