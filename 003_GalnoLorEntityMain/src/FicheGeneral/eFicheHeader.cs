/*
 * Holds the header values of one document as independent settable properties: identity and timing,
 * location and party details, free-text slots, tax and discount amounts, currency figures and
 * balances. Nothing recalculates one total from another after construction, so whoever fills the
 * object must keep related amounts consistent. The constructor sets starting values for most
 * fields. Four string getters turn a stored null into an empty string, so code that formats those
 * values can read them without null checks.
 */
using System;

namespace GalnoLor.EntityMain.FicheGeneral
{
    public class eFicheHeader
    {
        /// <summary>
        /// Starts at 0 and nothing here assigns or checks uniqueness, so 0 is what an unfilled
        /// header carries.
        /// </summary>
        private int _RefNo;
        private DateTime _FisTarihi;
        private string _FisSaati;
        private string _DepoKodu;
        private string _SaticiKodu;
        private string _SaticiAdi;
        private string _CariKodu;
        private string _CariUnvan;
        private string _Adres1;
        private string _Adres2;
        private string _Adres3;
        private string _Ulke;
        private string _IL;
        private string _Ilce;
        private string _VergiDairesi;
        private string _VergiNo;
        private string _TCKNo;
        /// <summary>
        /// A separate DateTime from _FisTarihi; nothing here keeps it on or after that date.
        /// </summary>
        private DateTime _VadeTarihi;
        private string _EvrakNo;
        private string _OzelKod1;
        private string _OzelKod2;
        private string _OzelKod3;
        private string _Aciklama1;
        private string _Aciklama2;
        private string _Aciklama3;
        /// <summary>
        /// The double fields below store amounts and rates exactly as given: no setter rounds,
        /// checks a range or rejects negatives. Double arithmetic done by callers can leave binary
        /// fractions, for example 0.1 + 0.2 giving 0.30000000000000004.
        /// </summary>
        private double _KdvOran;
        private double _KdvTutar;
        private double _MalToplam;
        private double _KalemIskontoToplam;
        /// <summary>
        /// A stored value, not a computed sum; see the constructor for how it is first filled.
        /// </summary>
        private double _IskontolarToplam;
        private double _AraToplam;
        private double _GenelIndirimToplam;
        private double _GenelIndirimOran;
        private double _GenelToplam;
        /// <summary>
        /// These four currency fields form their own set. DovizTutar is not computed from
        /// GenelToplam and DovizKuru. DovizKuru starts at 0, so dividing by a fresh value gives
        /// infinity or NaN in double arithmetic rather than an exception.
        /// </summary>
        private DateTime _DovizTarihi;
        private string _DovizKodu;
        private double _DovizKuru;
        private double _DovizTutar;
        private DateTime _TeslimTarihi;
        private double _NakliYekunTutar;
        private double _NakliYekunToplam;
        private string _Telefon1;
        private string _Telefon2;
        private string _Fax1;
        private double _OncekiBakiye;
        private double _YeniBakiye;
        /// <summary>
        /// Backing field for the text form of the grand total; its getter maps null to an empty
        /// string.
        /// </summary>
        private string _GenelToplamYazi;

        /// <summary>
        /// Each starting value goes through the public setter, so any logic later added to a setter
        /// also runs during construction.
        /// </summary>
        public eFicheHeader() 
        {
            this.RefNo = 0;
            // DateTime.Now.Date gives the local date with the time at midnight. Each date property
            // here reads the clock separately, so a construction that crosses midnight can leave
            // them one day apart.
            this.FisTarihi = System.DateTime.Now.Date;
            this.FisSaati = "";
            this.DepoKodu = "";
            this.SaticiKodu = "";
            this.SaticiAdi = "";
            this.CariKodu = "";
            this.CariUnvan = "";
            this.Adres1 = "";
            this.Adres2 = "";
            this.Adres3 = "";
            this.Ulke = "";
            this.IL = "";
            this.Ilce = "";
            this.VergiDairesi = "";
            this.VergiNo = "";
            this.VadeTarihi = System.DateTime.Now.Date;
            this.EvrakNo = "";
            this.OzelKod1 = "";
            this.OzelKod2 = "";
            this.OzelKod3 = "";
            this.Aciklama1 = "";
            this.Aciklama2 = "";
            this.Aciklama3 = "";
            this.KdvOran = 0;
            this.KdvTutar = 0;
            this.MalToplam = 0;
            this.KalemIskontoToplam = 0;
            this.AraToplam = 0;
            this.GenelIndirimToplam = 0;
            this.GenelIndirimOran = 0;
            this.GenelToplam = 0;
            this.DovizTarihi = System.DateTime.Now.Date;
            // Starts as a single space, unlike the empty strings elsewhere. A test with
            // string.IsNullOrEmpty therefore sees a fresh header as having a value, while
            // string.IsNullOrWhiteSpace does not.
            this.DovizKodu = " ";
            this.DovizKuru = 0;
            this.DovizTutar = 0;
            this.TeslimTarihi = System.DateTime.Now.Date;
            // Computed once from the two fields set above, both 0, so it starts at 0. Later
            // changes to KalemIskontoToplam or GenelIndirimToplam do not flow into
            // IskontolarToplam, which must be set on its own. For example, setting them to 5 and 3
            // afterwards still leaves IskontolarToplam at 0.
            this.IskontolarToplam = this.KalemIskontoToplam + this.GenelIndirimToplam;
            this.NakliYekunToplam = 0;
            this.NakliYekunTutar = 0;
            this.Telefon1 = "";
            this.Telefon2 = "";
            this.Fax1 = "";
            this.OncekiBakiye = 0;
            this.YeniBakiye = 0;
            this.GenelToplamYazi = "";
    }
        public int RefNo
        {
            get { return _RefNo; }
            set { _RefNo = value; }
        }
        public DateTime FisTarihi
        {
            get { return _FisTarihi; }
            set { _FisTarihi = value; }
        }
        public string FisSaati
        {
            get { return _FisSaati; }
            set { _FisSaati = value; }
        }
        public string DepoKodu
        {
            get { return _DepoKodu; }
            set { _DepoKodu = value; }
        }
        public string SaticiKodu
        {
            get { return _SaticiKodu; }
            set { _SaticiKodu = value; }
        }
        public string SaticiAdi
        {
            get { return _SaticiAdi; }
            set { _SaticiAdi = value; }
        }
        public string CariKodu
        {
            get { return _CariKodu; }
            set { _CariKodu = value; }
        }
        public string CariUnvan
        {
            get { return _CariUnvan; }
            set { _CariUnvan = value; }
        }
        public string Adres1
        {
            get { return _Adres1; }
            set { _Adres1 = value; }
        }
        public string Adres2
        {
            get { return _Adres2; }
            set { _Adres2 = value; }
        }
        public string Adres3
        {
            get { return _Adres3; }
            set { _Adres3 = value; }
        }
        public string Ulke
        {
            get { return _Ulke; }
            set { _Ulke = value; }
        }
        public string IL
        {
            get { return _IL; }
            set { _IL = value; }
        }
        public string Ilce
        {
            get { return _Ilce; }
            set { _Ilce = value; }
        }
        public string VergiDairesi
        {
            get { return _VergiDairesi; }
            set { _VergiDairesi = value; }
        }
        public string VergiNo
        {
            get { return _VergiNo; }
            set { _VergiNo = value; }
        }
        public string TCKNo
        {
            get { return _TCKNo; }
            set { _TCKNo = value; }
        }
        public DateTime VadeTarihi
        {
            get { return _VadeTarihi; }
            set { _VadeTarihi = value; }
        }
        public string EvrakNo
        {
            get { return _EvrakNo; }
            set { _EvrakNo = value; }
        }
        public string OzelKod1
        {
            get { return _OzelKod1; }
            set { _OzelKod1 = value; }
        }
        public string OzelKod2
        {
            get { return _OzelKod2; }
            set { _OzelKod2 = value; }
        }
        public string OzelKod3
        {
            get { return _OzelKod3; }
            set { _OzelKod3 = value; }
        }
        public string Aciklama1
        {
            get { return _Aciklama1; }
            set { _Aciklama1 = value; }
        }
        public string Aciklama2
        {
            get { return _Aciklama2; }
            set { _Aciklama2 = value; }
        }
        public string Aciklama3
        {
            get { return _Aciklama3; }
            set { _Aciklama3 = value; }
        }
        public double KdvOran
        {
            get { return _KdvOran; }
            set { _KdvOran = value; }
        }
        public double KdvTutar
        {
            get { return _KdvTutar; }
            set { _KdvTutar = value; }
        }
        public double MalToplam
        {
            get { return _MalToplam; }
            set { _MalToplam = value; }
        }
        public double KalemIskontoToplam
        {
            get { return _KalemIskontoToplam; }
            set { _KalemIskontoToplam = value; }
        }
        /// <summary>
        /// Plain stored value; reading it does not add the item and general discount totals.
        /// </summary>
        public double IskontolarToplam
        {
            get { return _IskontolarToplam; }
            set { _IskontolarToplam = value; }
        }
        public double AraToplam
        {
            get { return _AraToplam; }
            set { _AraToplam = value; }
        }
        public double GenelIndirimToplam
        {
            get { return _GenelIndirimToplam; }
            set { _GenelIndirimToplam = value; }
        }
        public double GenelIndirimOran
        {
            get { return _GenelIndirimOran; }
            set { _GenelIndirimOran = value; }
        }
        /// <summary>
        /// Stored as given; nothing here derives it from AraToplam, KdvTutar or the discount
        /// fields.
        /// </summary>
        public double GenelToplam
        {
            get { return _GenelToplam; }
            set { _GenelToplam = value; }
        }
        public DateTime DovizTarihi
        {
            get { return _DovizTarihi; }
            set { _DovizTarihi = value; }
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
        public double DovizTutar
        {
            get { return _DovizTutar; }
            set { _DovizTutar = value; }
        }
        public DateTime TeslimTarihi
        {
            get { return _TeslimTarihi; }
            set { _TeslimTarihi = value; }
        }
        public double NakliYekunTutar
        {
            get { return _NakliYekunTutar; }
            set { _NakliYekunTutar = value; }
        }
        public double NakliYekunToplam
        {
            get { return _NakliYekunToplam; }
            set { _NakliYekunToplam = value; }
        }
        /// <summary>
        /// Returns an empty string when null was assigned, so concatenating a phone value or taking
        /// its Length does not throw. The backing field itself still holds null.
        /// </summary>
        public string Telefon1
        {
            get { return _Telefon1 == null ? "" : _Telefon1; }
            set { _Telefon1 = value; }
        }
        public string Telefon2
        {
            get { return _Telefon2 == null ?  "" : _Telefon2; }
            set { _Telefon2 = value; }
        }
        public string Fax1
        {
            get { return _Fax1 == null ? "" : _Fax1; }
            set { _Fax1 = value; }
        }
        /// <summary>
        /// Both balance values are stored independently; YeniBakiye is not computed here from
        /// OncekiBakiye and GenelToplam.
        /// </summary>
        public double OncekiBakiye
        {
            get { return _OncekiBakiye; }
            set { _OncekiBakiye = value; }
        }
        public double YeniBakiye
        {
            get { return _YeniBakiye; }
            set { _YeniBakiye = value; }
        }
        /// <summary>
        /// Same null-to-empty mapping as the phone and fax getters. Other string properties, such
        /// as CariUnvan, return null if null is assigned.
        /// </summary>
        public string GenelToplamYazi
        {
            get { return _GenelToplamYazi == null ? "" : _GenelToplamYazi; }
            set { _GenelToplamYazi = value; }
        }
    }
}
