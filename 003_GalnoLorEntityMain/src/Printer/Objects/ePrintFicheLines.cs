/*
 * Describes one line of a printed slip: warehouse and stock codes, unit, barcode, two quantities,
 * price and amount, three discount rate and amount pairs, VAT values, net values, currency fields
 * and a delivery date. Every number is a plain stored value, and no property is computed from
 * another. Setting Miktar and Fiyat does not update Tutar, and setting the three Isk amounts does
 * not update IskontoToplam, so whoever fills the object must keep related values consistent.
 * eFields.FisFieldList(101) reflects over this class, so each public property, including
 * SaticiKodu and SiraNo, is offered as a design field name.
 */
namespace GalnoLor.EntityMain.Printer.Objects
{
	public class ePrintFicheLines
	{
		private string _DepoKodu;
		private string _StokKodu;
		private string _StokCinsi;
		private string _Birim;
		private string _BarkodKodu;
		private double _Miktar;
		private double _Miktar2;
		private double _Fiyat;
		private double _Tutar;
		private string _Aciklama;
		private double _KdvOran;
		/// <summary>
		/// The three rate fields and their matching amount fields are independent. A rate of 10
		/// with a Tutar of 200 still leaves Isk1Tutar at 0 unless it is set explicitly.
		/// </summary>
		private double _Isk1Oran;
		private double _Isk2Oran;
		private double _Isk3Oran;
		private double _Isk1Tutar;
		private double _Isk2Tutar;
		private double _Isk3Tutar;
		private double _GenelIskontoTutar;
		private double _IskontoToplam;
		private double _KdvMatrah;
		private double _KdvTutar;
		private double _SatirToplam;
		private string _Aciklama2;
		private double _NetTutar;
		private double _NetFiyat;
		private string _DovizKod;
		/// <summary>
		/// The currency fields are stored alongside the local amounts and are not derived from
		/// them. DovizTutar is not Tutar divided by DovizKuru unless the caller makes it so.
		/// </summary>
		private double _DovizKuru;
		private double _DovizFiyat;
		private double _DovizTutar;
		private System.DateTime _TeslimTarihi;
		/// <summary>
		/// The constructor starts strings at "" and numbers at 0. The getters have no null guard,
		/// so a null assigned later reads back as null.
		/// </summary>
		public ePrintFicheLines()
		{
			this.DepoKodu = "";
			this.StokKodu = "";
			this.StokCinsi = "";
			this.Birim = "";
			this.BarkodKodu = "";
			this.Miktar = 0;
			this.Miktar2 = 0;
			this.Fiyat = 0;
			this.Tutar = 0;
			this.Aciklama = "";
			this.KdvOran = 0;
			this.Isk1Oran = 0;
			this.Isk2Oran = 0;
			this.Isk3Oran = 0;
			this.Isk1Tutar = 0;
			this.Isk2Tutar = 0;
			this.Isk3Tutar = 0;
			this.GenelIskontoTutar = 0;
			this.IskontoToplam = 0;
			this.KdvMatrah = 0;
			this.KdvTutar = 0;
			this.SatirToplam = 0;
			this.Aciklama2 = "";
			this.NetTutar = 0;
			this.NetFiyat = 0;
			this.DovizKod = "";
			this.DovizKuru = 0;
			this.DovizFiyat = 0;
			this.DovizTutar = 0;
			// DateTime.Now.Date is midnight of the current local day, read when the object is
			// created. An instance built just before midnight keeps the earlier date.
			this.TeslimTarihi = System.DateTime.Now.Date;
		}

		public string DepoKodu
		{
			get { return _DepoKodu; }
			set { _DepoKodu = value; }
		}
		public string StokKodu
		{
			get { return _StokKodu; }
			set { _StokKodu = value; }
		}
		public string StokCinsi
		{
			get { return _StokCinsi; }
			set { _StokCinsi = value; }
		}
		public string Birim
		{
			get { return _Birim; }
			set { _Birim = value; }
		}
		public string BarkodKodu
		{
			get { return _BarkodKodu; }
			set { _BarkodKodu = value; }
		}
		public double Miktar
		{
			get { return _Miktar; }
			set { _Miktar = value; }
		}
		public double Miktar2
		{
			get { return _Miktar2; }
			set { _Miktar2 = value; }
		}
		public double Fiyat
		{
			get { return _Fiyat; }
			set { _Fiyat = value; }
		}
		public double Tutar
		{
			get { return _Tutar; }
			set { _Tutar = value; }
		}
		public string Aciklama
		{
			get { return _Aciklama; }
			set { _Aciklama = value; }
		}
		public double KdvOran
		{
			get { return _KdvOran; }
			set { _KdvOran = value; }
		}
		public double Isk1Oran
		{
			get { return _Isk1Oran; }
			set { _Isk1Oran = value; }
		}
		public double Isk2Oran
		{
			get { return _Isk2Oran; }
			set { _Isk2Oran = value; }
		}
		public double Isk3Oran
		{
			get { return _Isk3Oran; }
			set { _Isk3Oran = value; }
		}
		public double Isk1Tutar
		{
			get { return _Isk1Tutar; }
			set { _Isk1Tutar = value; }
		}
		public double Isk2Tutar
		{
			get { return _Isk2Tutar; }
			set { _Isk2Tutar = value; }
		}
		public double Isk3Tutar
		{
			get { return _Isk3Tutar; }
			set { _Isk3Tutar = value; }
		}
		public double GenelIskontoTutar
		{
			get { return _GenelIskontoTutar; }
			set { _GenelIskontoTutar = value; }
		}
		public double IskontoToplam
		{
			get { return _IskontoToplam; }
			set { _IskontoToplam = value; }
		}
		public double KdvMatrah
		{
			get { return _KdvMatrah; }
			set { _KdvMatrah = value; }
		}
		public double KdvTutar
		{
			get { return _KdvTutar; }
			set { _KdvTutar = value; }
		}
		public double SatirToplam
		{
			get { return _SatirToplam; }
			set { _SatirToplam = value; }
		}
		public string Aciklama2
		{
			get { return _Aciklama2; }
			set { _Aciklama2 = value; }
		}
		public double NetTutar
		{
			get { return _NetTutar; }
			set { _NetTutar = value; }
		}
		public double NetFiyat
		{
			get { return _NetFiyat; }
			set { _NetFiyat = value; }
		}
		public string DovizKod
		{
			get { return _DovizKod; }
			set { _DovizKod = value; }
		}
		public double DovizKuru
		{
			get { return _DovizKuru; }
			set { _DovizKuru = value; }
		}
		public double DovizFiyat
		{
			get { return _DovizFiyat; }
			set { _DovizFiyat = value; }
		}
		public double DovizTutar
		{
			get { return _DovizTutar; }
			set { _DovizTutar = value; }
		}
		public System.DateTime TeslimTarihi
		{
			get { return _TeslimTarihi; }
			set { _TeslimTarihi = value; }
		}
		/// <summary>
		/// These two auto-properties are not set by the constructor, so SaticiKodu starts as null,
		/// not "", and SiraNo starts at 0.
		/// </summary>
		public string SaticiKodu { get; set; }
		public int SiraNo { get; set; }

	}
}
