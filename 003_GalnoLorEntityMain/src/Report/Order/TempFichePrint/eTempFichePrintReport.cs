using System.Collections.Generic;
using GalnoLor.EntityMain.Printer.Objects;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;

namespace GalnoLor.EntityMain.Report.Order.TempFichePrint
{
    /// <summary>
    /// A fiche ready to print: header, lines, VAT totals and the Bluetooth design to print it with.
    /// </summary>
    public class eTempFichePrintReport
    {
        public List<eBluetoothDesign> Design { get; set; }
        public eTempFicheHeader FisBaslik { get; set; }
        public List<eTempFicheLines> Hareketler { get; set; }
        public List<eTempFicheVatTotals> KdvToplam { get; set; }
    }
    /// <summary>
    /// The printed header fields (layout type 100) and the ones only the fiche print fills.
    /// </summary>
    public class eTempFicheHeader : ePrintFicheHeader
    {
        public string Adres3 { get; set; }
        public System.DateTime DovizTarihi { get; set; }
        public double KdvOran { get; set; }
        public double NakliYekunToplam { get; set; }
        public double NakliYekunTutar { get; set; }
    }
    /// <summary>
    /// The printed line fields (layout type 101) and the ones only the fiche print fills.
    /// </summary>
    public class eTempFicheLines : ePrintFicheLines
    {
        public string DovizKodu { get; set; }
        public string RafKodu { get; set; }
        public double Agirlik { get; set; }
        public double Hacim { get; set; }
    }
    public class eTempFicheVatTotals : ePrintFicheVatTotals
    {
    }
}
