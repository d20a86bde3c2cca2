/*
 * Holds the values of one item line as independent settable properties: stock identity,
 * quantities, price and amounts, three discount rates with their amounts, tax figures, logistics
 * measures and currency values. No property derives its value from another, so totals such as
 * NetTutar or SatirToplam are only as correct as the code that fills them. The constructor sets
 * every value to an empty string, zero or the current date. The class holds no reference to
 * eFicheHeader; the two share field names such as RefNo and DepoKodu, but nothing here compares or
 * copies them.
 */
using System;

namespace GalnoLor.EntityMain.FicheGeneral
{
    public class eFicheLine
    {
        private int _RefNo;
        private string _DepoKodu;
        private string _StokKodu;
        private string _StokCinsi;
        private string _Birim;
        private string _BarkodKodu;
        /// <summary>
        /// Miktar and Miktar2 are separate doubles; nothing here converts one into the other or
        /// keeps them in step.
        /// </summary>
        private double _Miktar;
        private double _Miktar2;
        private double _Fiyat;
        private double _Tutar;
        private string _Aciklama;
        private double _KdvOran;
        /// <summary>
        /// The three rate fields and three amount fields are independent. Setting Isk1Oran to 10
        /// leaves Isk1Tutar at whatever it held, so callers compute each amount themselves.
        /// </summary>
        private double _Isk1Oran;
        private double _Isk2Oran;
        private double _Isk3Oran;
        private double _Isk1Tutar;
        private double _Isk2Tutar;
        private double _Isk3Tutar;
        private double _GenelIskontoTutar;
        /// <summary>
        /// Stored as given, not summed from Isk1Tutar to Isk3Tutar and GenelIskontoTutar.
        /// </summary>
        private double _IskontoToplam;
        private double _KdvMatrah;
        private double _KdvTutar;
        private double _SatirToplam;
        private double _NetTutar;
        private double _NetFiyat;
        /// <summary>
        /// Has no value at declaration; the constructor gives it the local date at midnight.
        /// </summary>
        private DateTime _TeslimTarihi;
        private double _Hacim;
        private double _Agirlik;
        private string _DovizKodu;
        private double _DovizKuru;
        private double _DovizFiyat;
        private double _DovizTutar;
        private string _RafKodu;

        /// <summary>
        /// Every field gets a value here, including the auto-properties SaticiKodu and SiraNo, so
        /// no string property returns null on a fresh line. A later assignment of null is stored
        /// and returned as is, because none of these getters substitutes an empty string.
        /// </summary>
        public eFicheLine() 
        {
            this.RefNo = 0;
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
            this.NetTutar = 0;
            this.NetFiyat = 0;
            // Reads the clock when the line is built, so lines created on different days carry
            // different defaults.
            this.TeslimTarihi = System.DateTime.Now.Date;
            this.Hacim = 0;
            this.Agirlik = 0;
            // SaticiKodu and SiraNo have no explicit backing fields; they are auto-properties, set
            // here like the rest.
            this.SaticiKodu = "";
            this.SiraNo = 0;
            this.DovizKodu = "";
            this.DovizKuru = 0;
            this.DovizFiyat = 0;
            this.DovizTutar = 0;
            this.RafKodu = "";
        }
        public int RefNo
        {
            get { return _RefNo; }
            set { _RefNo = value; }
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
        /// <summary>
        /// KdvMatrah and KdvTutar are stored values, and nothing here multiplies the base by
        /// KdvOran. A KdvMatrah of 100 with KdvOran 18 still reads KdvTutar 0 until a caller
        /// assigns it.
        /// </summary>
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
        public double NetTutar
        {
            get { return _NetTutar; }
            set { _NetTutar = value; }
        }
        /// <summary>
        /// Not derived from NetTutar and Miktar. If a caller divides them, a Miktar of 0 gives
        /// infinity or NaN in double arithmetic rather than an exception.
        /// </summary>
        public double NetFiyat
        {
            get { return _NetFiyat; }
            set { _NetFiyat = value; }
        }
        public DateTime TeslimTarihi
        {
            get { return _TeslimTarihi; }
            set { _TeslimTarihi = value; }
        }
        /// <summary>
        /// Defaults to an empty string and is settable without checks.
        /// </summary>
        public string SaticiKodu { get; set; }
        /// <summary>
        /// Defaults to 0; nothing here numbers lines or checks that values are unique.
        /// </summary>
        public int SiraNo { get; set; }
        public double Hacim
        {
            get { return _Hacim; }
            set { _Hacim = value; }
        }
        public double Agirlik
        {
            get { return _Agirlik; }
            set { _Agirlik = value; }
        }
        public string DovizKodu
        {
            get { return _DovizKodu; }
            set { _DovizKodu = value; }
        }
        public double DovizKuru
        {
            get { return _DovizKuru; }
            set { _DovizKuru = value; }
        }
        /// <summary>
        /// Currency price and amount are stored alongside the local ones; nothing multiplies by
        /// DovizKuru, which starts at 0.
        /// </summary>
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
        public string RafKodu
        {
            get { return _RafKodu; }
            set { _RafKodu = value; }
        }
    }
}
