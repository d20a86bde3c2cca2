namespace GalnoLor.EntityMain.Printer.Objects
{
	/// <summary>
	/// Its property names form the field list for layout type 103: one general discount line.
	/// </summary>
	public class ePrintFicheGeneralDiscount
	{
		public string Aciklama { get; set; }
		public double Oran { get; set; }
		public double Tutar { get; set; }

	}
}
