/*
 * Pairs one slip header with its list of line records.
 */
using System.Collections.Generic;


namespace GalnoLor.EntityMain.Printer.Objects
{
	public class ePrintFiche
	{
		public ePrintFicheHeader FisBaslik { get; set; }
		public List<ePrintFicheLines> Hareketler { get; set; }

	}
}
