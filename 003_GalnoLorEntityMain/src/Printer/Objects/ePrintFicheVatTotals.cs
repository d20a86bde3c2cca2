/*
 * Holds one VAT breakdown row, with four properties that FisFieldList(102) lists.
 */
namespace GalnoLor.EntityMain.Printer.Objects
{
	public class ePrintFicheVatTotals
	{
		public string Aciklama { get; set; }
		public double Matrah { get; set; }
		public double Tutar { get; set; }
		public double KdvOran { get; set; }

	}
}
