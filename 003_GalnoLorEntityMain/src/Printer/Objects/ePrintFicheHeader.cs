/*
 * A plain data holder for the printed fiche header, with no logic of its own. It carries the
 * document number, the dates, the customer's identity, address and tax identity, the salesman, the
 * special codes, the notes, the currency and the money totals.
 */
using System;

namespace GalnoLor.EntityMain.Printer.Objects
{
	/// <summary>
	/// Its property names form the field list for layout type 100: the printed fiche header.
	/// </summary>
	public class ePrintFicheHeader
	{
		public string EvrakNo { get; set; }
		/// <summary>
		/// The fiche date is a DateTime, but the time of day travels separately as text in
		/// FisSaati.
		/// </summary>
		public DateTime FisTarihi { get; set; }
		public string FisSaati { get; set; }
		public DateTime TeslimTarihi { get; set; }
		public string CariKodu { get; set; }
		public string CariUnvan { get; set; }
		public string Adres1 { get; set; }
		public string Adres2 { get; set; }
		public string Ilce { get; set; }
		public string IL { get; set; }
		public string Ulke { get; set; }
		public string VergiDairesi { get; set; }
		public string VergiNo { get; set; }
		public string TCKNo { get; set; }
		public string SaticiKodu { get; set; }
		public string SaticiAdi { get; set; }
		public string OzelKod1 { get; set; }
		public string OzelKod2 { get; set; }
		public string OzelKod3 { get; set; }
		public string Aciklama1 { get; set; }
		public string Aciklama2 { get; set; }
		public string Aciklama3 { get; set; }
		public string DovizKodu { get; set; }
		public double DovizKuru { get; set; }
		public double DovizTutar { get; set; }
		/// <summary>
		/// The totals are stored exactly as they are set. Nothing in this class checks that they
		/// add up.
		/// </summary>
		public double MalToplam { get; set; }
		public double KalemIskontoToplam { get; set; }
		public double IskontolarToplam { get; set; }
		public double AraToplam { get; set; }
		public double KdvTutar { get; set; }
		public double GenelToplam { get; set; }
		/// <summary>
		/// This is a text form kept beside the numeric GenelToplam, and no code here keeps the two
		/// in step.
		/// </summary>
		public string GenelToplamYazi { get; set; }
		public double OncekiBakiye { get; set; }
		public double YeniBakiye { get; set; }

	}
}
