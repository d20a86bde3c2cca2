/*
 * Defines two flat record types that carry condition data as public properties over private
 * backing fields, with no behaviour beyond defaults and null handling. Each constructor gives
 * every field a value, so a new instance starts with "" for strings, 0 for numbers and 1 January
 * 1900 for dates rather than null or DateTime.MinValue. String getters turn a stored null back
 * into "", while numeric and date getters return the field unchanged. Neither class refers to the
 * other; both expose a KOSUL_KOD string, and relating a detail instance to one of the other type
 * is left to callers comparing that value.
 */
using System;

namespace GalnoLor.EntityMain.Common.Condition
{
    /// <summary>
    /// Holds one detail row as sixty properties. No setter checks its input: a BITISTARIHI earlier
    /// than BASLANGICTARIHI, a negative rate or an unknown code string is stored exactly as given,
    /// so any validation must happen before or after this object.
    /// </summary>
    public class eKosulDetay
    {

        /// <summary>
        /// Integer key; it is 0 until a caller assigns one, so a key of 0 cannot be told apart from
        /// an unset key.
        /// </summary>
        private int _INCKEYNO;
        private string _KOSUL_KOD;
        /// <summary>
        /// Start, end, FIATTARIHI and VADETARIHI all default to 1900-01-01, so a fresh instance has
        /// a start equal to its end; code testing whether a date was set must compare against that
        /// date, not default(DateTime).
        /// </summary>
        private DateTime _BASLANGICTARIHI;
        private DateTime _BITISTARIHI;
        private string _STOKKODU;
        private string _RAPORKODU;
        private int _VADEGUNU;
        private string _ORANTUTAR;
        /// <summary>
        /// DEGERI sits before the ISKORAN2 to ISKORAN6 run, which has no ISKORAN1 member; each of
        /// these doubles is stored on its own and none is derived from another.
        /// </summary>
        private double _DEGERI;
        private double _ISKORAN2;
        private double _ISKORAN3;
        private double _ISKORAN4;
        private double _ISKORAN5;
        private double _ISKORAN6;
        private DateTime _FIATTARIHI;
        /// <summary>
        /// Declared Int32 while the property says int; they are the same System.Int32, so no
        /// conversion happens.
        /// </summary>
        private Int32 _LISTEFIATI;
        private string _MALFSTOKKODU;
        /// <summary>
        /// MALFMIKTAR1 with MALFAZLASI1 and MALFMIKTAR2 with MALFAZLASI2 form two numbered pairs of
        /// doubles; the class does not keep either pair consistent with the other or with
        /// MALFSTOKKODU.
        /// </summary>
        private double _MALFMIKTAR1;
        private double _MALFAZLASI1;
        private double _MALFMIKTAR2;
        private double _MALFAZLASI2;
        /// <summary>
        /// RANGEISK and MIKTUT are free text; allowed values are not checked, and a null assignment
        /// reads back as "".
        /// </summary>
        private string _RANGEISK;
        private string _MIKTUT;
        /// <summary>
        /// DEGER1 to DEGER6 and ISK1 to ISK6 are two parallel runs of six doubles; slot n of one
        /// run is not tied to slot n of the other by this class, so keeping them aligned falls to
        /// the code that fills them.
        /// </summary>
        private double _DEGER1;
        private double _DEGER2;
        private double _DEGER3;
        private double _DEGER4;
        private double _DEGER5;
        private double _DEGER6;
        private double _ISK1;
        private double _ISK2;
        private double _ISK3;
        private double _ISK4;
        private double _ISK5;
        private double _ISK6;
        /// <summary>
        /// HANGIISK, VADEHANGIISK and FIREHANGIISK are plain integers defaulting to 0; no range is
        /// enforced, so any int is stored.
        /// </summary>
        private Int32 _HANGIISK;
        /// <summary>
        /// Declared with System.String, which is the same type as the string used elsewhere.
        /// </summary>
        private String _KAPATILMIS;
        private DateTime _VADETARIHI;
        /// <summary>
        /// CMHESAPDAHIL and CIROISKDAHIL are strings, not booleans, so any flag meaning comes from
        /// comparing their text; an unset or null value reads as "".
        /// </summary>
        private String _CMHESAPDAHIL;
        private String _CIROISKDAHIL;
        private double _PESISKORAN;
        private double _GECIKMEKATSAYI;
        private String _VADEKODU;
        private Int32 _VADEHANGIISK;
        private Int32 _VADEISKONTOTIPI;
        /// <summary>
        /// OLCUBR and the two ISKONTOTIPI fields are integers with no enum behind them, so 0,
        /// negative or unknown values are all accepted.
        /// </summary>
        private Int32 _OLCUBR;
        private String _FIYATGRUBU;
        private String _STOKILISKI;
        private String _MALFISKILISKI;
        private String _MALFISKGRUPMU;
        /// <summary>
        /// MIKTAR1 to MIKTAR4 are four independent doubles; no ascending order or other relation
        /// between them is checked.
        /// </summary>
        private double _MIKTAR1;
        private double _MIKTAR2;
        private double _MIKTAR3;
        private double _MIKTAR4;
        private Int32 _FIREHANGIISK;
        private Int32 _FIREISKONTOTIPI;
        private String _ISLEMTIPI;
        private String _ISKONTOSTOKILISKI;
        private String _MALFISKMIKTUT;
        /// <summary>
        /// BASKIN_KOSUL is a string rather than a bool; its default is "", and its getter maps null
        /// to "" like every string here.
        /// </summary>
        private String _BASKIN_KOSUL;

        /// <summary>
        /// Assigns through the properties instead of the fields; with these setters the effect is
        /// the same. All 60 fields get a value here, so the string getters' null branch is
        /// reachable only after a caller assigns null.
        /// </summary>
        public eKosulDetay()
        {
            INCKEYNO = 0;
            KOSUL_KOD = "";
            // new DateTime(1900, 1, 1) is used instead of DateTime.MinValue (year 1), so an unset
            // date reports year 1900.
            BASLANGICTARIHI = new DateTime(1900, 1, 1);
            BITISTARIHI = new DateTime(1900, 1, 1);
            STOKKODU = "";
            RAPORKODU = "";
            VADEGUNU = 0;
            ORANTUTAR = "";
            DEGERI = 0;
            ISKORAN2 = 0;
            ISKORAN3 = 0;
            ISKORAN4 = 0;
            ISKORAN5 = 0;
            ISKORAN6 = 0;
            FIATTARIHI = new DateTime(1900, 1, 1);
            LISTEFIATI = 0;
            MALFSTOKKODU = "";
            MALFMIKTAR1 = 0;
            MALFAZLASI1 = 0;
            MALFMIKTAR2 = 0;
            MALFAZLASI2 = 0;
            RANGEISK = "";
            MIKTUT = "";
            DEGER1 = 0;
            DEGER2 = 0;
            DEGER3 = 0;
            DEGER4 = 0;
            DEGER5 = 0;
            DEGER6 = 0;
            ISK1 = 0;
            ISK2 = 0;
            ISK3 = 0;
            ISK4 = 0;
            ISK5 = 0;
            ISK6 = 0;
            HANGIISK = 0;
            KAPATILMIS = "";
            VADETARIHI = new DateTime(1900, 1, 1);
            CMHESAPDAHIL = "";
            CIROISKDAHIL = "";
            PESISKORAN = 0;
            GECIKMEKATSAYI = 0;
            VADEKODU = "";
            VADEHANGIISK = 0;
            VADEISKONTOTIPI = 0;
            OLCUBR = 0;
            FIYATGRUBU = "";
            STOKILISKI = "";
            MALFISKILISKI = "";
            MALFISKGRUPMU = "";
            MIKTAR1 = 0;
            MIKTAR2 = 0;
            MIKTAR3 = 0;
            MIKTAR4 = 0;
            FIREHANGIISK = 0;
            FIREISKONTOTIPI = 0;
            ISLEMTIPI = "";
            ISKONTOSTOKILISKI = "";
            MALFISKMIKTUT = "";
            BASKIN_KOSUL = "";
        }

        /// <summary>
        /// Numeric properties return and store the field unchanged; there is no clamping or
        /// rounding of any int or double.
        /// </summary>
        public Int32 INCKEYNO { get => _INCKEYNO; set { _INCKEYNO = value; } }
        /// <summary>
        /// Null-to-empty getter: after x.KOSUL_KOD = null the field holds null but a read gives "",
        /// so reads never yield null and a null assignment looks the same as an empty one. Every
        /// string property in this file follows this pattern.
        /// </summary>
        public string KOSUL_KOD { get { if (_KOSUL_KOD != null) return _KOSUL_KOD; else return ""; } set => _KOSUL_KOD = value; }
        /// <summary>
        /// Returns the stored DateTime unchanged; because DateTime is a value type, the caller
        /// receives a copy and cannot alter this instance through it.
        /// </summary>
        public DateTime BASLANGICTARIHI { get { DateTime DtTemps = _BASLANGICTARIHI; return _BASLANGICTARIHI; } set => _BASLANGICTARIHI = value; }
        public DateTime BITISTARIHI { get { DateTime DtTemps = _BITISTARIHI; return _BITISTARIHI; } set => _BITISTARIHI = value; }
        public string STOKKODU { get { if (_STOKKODU != null) return _STOKKODU; else return ""; } set => _STOKKODU = value; }
        public string RAPORKODU { get { if (_RAPORKODU != null) return _RAPORKODU; else return ""; } set => _RAPORKODU = value; }
        public int VADEGUNU { get => _VADEGUNU; set { _VADEGUNU = value; } }
        public string ORANTUTAR { get { if (_ORANTUTAR != null) return _ORANTUTAR; else return ""; } set => _ORANTUTAR = value; }
        public double DEGERI { get => _DEGERI; set { _DEGERI = value; } }
        public double ISKORAN2 { get => _ISKORAN2; set { _ISKORAN2 = value; } }
        public double ISKORAN3 { get => _ISKORAN3; set { _ISKORAN3 = value; } }
        public double ISKORAN4 { get => _ISKORAN4; set { _ISKORAN4 = value; } }
        public double ISKORAN5 { get => _ISKORAN5; set { _ISKORAN5 = value; } }
        public double ISKORAN6 { get => _ISKORAN6; set { _ISKORAN6 = value; } }
        public DateTime FIATTARIHI { get { DateTime DtTemps = _FIATTARIHI; return _FIATTARIHI; } set => _FIATTARIHI = value; }
        /// <summary>
        /// Integer, unlike the double rate and value properties around it, so a fractional amount
        /// cannot be stored here; assigning a double needs an explicit cast, which drops the
        /// fraction.
        /// </summary>
        public int LISTEFIATI { get => _LISTEFIATI; set { _LISTEFIATI = value; } }
        public string MALFSTOKKODU { get { if (_MALFSTOKKODU != null) return _MALFSTOKKODU; else return ""; } set => _MALFSTOKKODU = value; }
        public double MALFMIKTAR1 { get => _MALFMIKTAR1; set { _MALFMIKTAR1 = value; } }
        public double MALFAZLASI1 { get => _MALFAZLASI1; set { _MALFAZLASI1 = value; } }
        public double MALFMIKTAR2 { get => _MALFMIKTAR2; set { _MALFMIKTAR2 = value; } }
        public double MALFAZLASI2 { get => _MALFAZLASI2; set { _MALFAZLASI2 = value; } }
        public string RANGEISK { get { if (_RANGEISK != null) return _RANGEISK; else return ""; } set => _RANGEISK = value; }
        public string MIKTUT { get { if (_MIKTUT != null) return _MIKTUT; else return ""; } set => _MIKTUT = value; }
        public double DEGER1 { get => _DEGER1; set { _DEGER1 = value; } }
        public double DEGER2 { get => _DEGER2; set { _DEGER2 = value; } }
        public double DEGER3 { get => _DEGER3; set { _DEGER3 = value; } }
        public double DEGER4 { get => _DEGER4; set { _DEGER4 = value; } }
        public double DEGER5 { get => _DEGER5; set { _DEGER5 = value; } }
        public double DEGER6 { get => _DEGER6; set { _DEGER6 = value; } }
        public double ISK1 { get => _ISK1; set { _ISK1 = value; } }
        public double ISK2 { get => _ISK2; set { _ISK2 = value; } }
        public double ISK3 { get => _ISK3; set { _ISK3 = value; } }
        public double ISK4 { get => _ISK4; set { _ISK4 = value; } }
        public double ISK5 { get => _ISK5; set { _ISK5 = value; } }
        public double ISK6 { get => _ISK6; set { _ISK6 = value; } }
        public int HANGIISK { get => _HANGIISK; set { _HANGIISK = value; } }
        public string KAPATILMIS { get { if (_KAPATILMIS != null) return _KAPATILMIS; else return ""; } set => _KAPATILMIS = value; }
        public DateTime VADETARIHI { get { DateTime DtTemps = _VADETARIHI; return _VADETARIHI; } set => _VADETARIHI = value; }
        public string CMHESAPDAHIL { get { if (_CMHESAPDAHIL != null) return _CMHESAPDAHIL; else return ""; } set => _CMHESAPDAHIL = value; }
        public string CIROISKDAHIL { get { if (_CIROISKDAHIL != null) return _CIROISKDAHIL; else return ""; } set => _CIROISKDAHIL = value; }
        public double PESISKORAN { get => _PESISKORAN; set { _PESISKORAN = value; } }
        public double GECIKMEKATSAYI { get => _GECIKMEKATSAYI; set { _GECIKMEKATSAYI = value; } }
        public string VADEKODU { get { if (_VADEKODU != null) return _VADEKODU; else return ""; } set => _VADEKODU = value; }
        public int VADEHANGIISK { get => _VADEHANGIISK; set { _VADEHANGIISK = value; } }
        public int VADEISKONTOTIPI { get => _VADEISKONTOTIPI; set { _VADEISKONTOTIPI = value; } }
        public int OLCUBR { get => _OLCUBR; set { _OLCUBR = value; } }
        public string FIYATGRUBU { get { if (_FIYATGRUBU != null) return _FIYATGRUBU; else return ""; } set => _FIYATGRUBU = value; }
        public string STOKILISKI { get { if (_STOKILISKI != null) return _STOKILISKI; else return ""; } set => _STOKILISKI = value; }
        public string MALFISKILISKI { get { if (_MALFISKILISKI != null) return _MALFISKILISKI; else return ""; } set => _MALFISKILISKI = value; }
        public string MALFISKGRUPMU { get { if (_MALFISKGRUPMU != null) return _MALFISKGRUPMU; else return ""; } set => _MALFISKGRUPMU = value; }
        public double MIKTAR1 { get => _MIKTAR1; set { _MIKTAR1 = value; } }
        public double MIKTAR2 { get => _MIKTAR2; set { _MIKTAR2 = value; } }
        public double MIKTAR3 { get => _MIKTAR3; set { _MIKTAR3 = value; } }
        public double MIKTAR4 { get => _MIKTAR4; set { _MIKTAR4 = value; } }
        public int FIREHANGIISK { get => _FIREHANGIISK; set { _FIREHANGIISK = value; } }
        public int FIREISKONTOTIPI { get => _FIREISKONTOTIPI; set { _FIREISKONTOTIPI = value; } }
        public string ISLEMTIPI { get { if (_ISLEMTIPI != null) return _ISLEMTIPI; else return ""; } set => _ISLEMTIPI = value; }
        public string ISKONTOSTOKILISKI { get { if (_ISKONTOSTOKILISKI != null) return _ISKONTOSTOKILISKI; else return ""; } set => _ISKONTOSTOKILISKI = value; }
        public string MALFISKMIKTUT { get { if (_MALFISKMIKTUT != null) return _MALFISKMIKTUT; else return ""; } set => _MALFISKMIKTUT = value; }
        public string BASKIN_KOSUL { get { if (_BASKIN_KOSUL != null) return _BASKIN_KOSUL; else return ""; } set => _BASKIN_KOSUL = value; }
    }


    /// <summary>
    /// Keeps the same storage rules as eKosulDetay: a constructor that fills all 50 fields and
    /// string getters that map null to "". It repeats several names found on eKosulDetay, such as
    /// RANGEISK, MIKTUT, DEGER1-6, ISK1-6, HANGIISK, VADEGUNU and VADETARIHI, as separate
    /// properties of its own. Its dates end in TAR rather than TARIHI, so copying between the two
    /// types by matching property names would leave BASLANGICTAR, BITISTAR and FIATTAR behind.
    /// </summary>
    public class eKosulGenel
    {
        private string _KOSUL_KOD;
        private string _ACIKLAMA;
        private DateTime _BASLANGICTAR;
        private DateTime _BITISTAR;
        /// <summary>
        /// FIATTAR and KOSULTAR share the 1900-01-01 default of the start and end dates; VADETARIHI
        /// is the only date name shared with eKosulDetay.
        /// </summary>
        private DateTime _FIATTAR;
        private DateTime _KOSULTAR;
        /// <summary>
        /// ISKORANI, ISKORANI2 and ISKORANI3 form a three-slot run spelled with a trailing I,
        /// distinct from the ISKORAN2-6 run on eKosulDetay.
        /// </summary>
        private double _ISKORANI;
        private double _ISKORANI2;
        private double _ISKORANI3;
        private int _LISTEFIATI;
        private int _VADEGUNU;
        private double _PESISKORAN;
        private double _GECIKMEKATSAYI;
        /// <summary>
        /// VADEGUNLERI1-4 and VADELISTEFIATI1-4 are two parallel four-slot integer runs; slot n of
        /// one is not linked to slot n of the other by any code here, and zero is a valid stored
        /// value in each.
        /// </summary>
        private int _VADEGUNLERI1;
        private int _VADEGUNLERI2;
        private int _VADEGUNLERI3;
        private int _VADEGUNLERI4;
        private int _VADELISTEFIATI1;
        private int _VADELISTEFIATI2;
        private int _VADELISTEFIATI3;
        private int _VADELISTEFIATI4;
        /// <summary>
        /// GENELISKTIP1-3 and SATIRISKTIP1-6 are integers with no enum behind them, so any value,
        /// including 0 or a negative number, is accepted.
        /// </summary>
        private int _GENELISKTIP1;
        private int _GENELISKTIP2;
        private int _GENELISKTIP3;
        private int _SATIRISKTIP1;
        private int _SATIRISKTIP2;
        private int _SATIRISKTIP3;
        private int _SATIRISKTIP4;
        private int _SATIRISKTIP5;
        private int _SATIRISKTIP6;
        private string _RANGEISK;
        private string _MIKTUT;
        private double _DEGER1;
        private double _DEGER2;
        private double _DEGER3;
        private double _DEGER4;
        private double _DEGER5;
        private double _DEGER6;
        private double _ISK1;
        private double _ISK2;
        private double _ISK3;
        private double _ISK4;
        private double _ISK5;
        private double _ISK6;
        private int _HANGIISK;
        private string _KAPATILMIS;
        private DateTime _VADETARIHI;
        private double _FAIZORANI;
        /// <summary>
        /// RISKSIZICINVADE is an int while FAIZORANI is a double, so only the latter can hold a
        /// fraction.
        /// </summary>
        private int _RISKSIZICINVADE;
        private string _ODEKOD;

        /// <summary>
        /// Uses the same default scheme as the eKosulDetay constructor: "" for each string, 0 for
        /// each number and 1900-01-01 for each of the five dates.
        /// </summary>
        public eKosulGenel()
        {
            KOSUL_KOD = "";
            ACIKLAMA = "";
            BASLANGICTAR = new DateTime(1900, 1, 1);
            BITISTAR = new DateTime(1900, 1, 1);
            FIATTAR = new DateTime(1900, 1, 1);
            KOSULTAR = new DateTime(1900, 1, 1);
            ISKORANI = 0;
            ISKORANI2 = 0;
            ISKORANI3 = 0;
            LISTEFIATI = 0;
            VADEGUNU = 0;
            PESISKORAN = 0;
            GECIKMEKATSAYI = 0;
            VADEGUNLERI1 = 0;
            VADEGUNLERI2 = 0;
            VADEGUNLERI3 = 0;
            VADEGUNLERI4 = 0;
            VADELISTEFIATI1 = 0;
            VADELISTEFIATI2 = 0;
            VADELISTEFIATI3 = 0;
            VADELISTEFIATI4 = 0;
            GENELISKTIP1 = 0;
            GENELISKTIP2 = 0;
            GENELISKTIP3 = 0;
            SATIRISKTIP1 = 0;
            SATIRISKTIP2 = 0;
            SATIRISKTIP3 = 0;
            SATIRISKTIP4 = 0;
            SATIRISKTIP5 = 0;
            SATIRISKTIP6 = 0;
            RANGEISK = "";
            MIKTUT = "";
            DEGER1 = 0;
            DEGER2 = 0;
            DEGER3 = 0;
            DEGER4 = 0;
            DEGER5 = 0;
            DEGER6 = 0;
            ISK1 = 0;
            ISK2 = 0;
            ISK3 = 0;
            ISK4 = 0;
            ISK5 = 0;
            ISK6 = 0;
            HANGIISK = 0;
            KAPATILMIS = "";
            VADETARIHI = new DateTime(1900, 1, 1);
            FAIZORANI = 0;
            RISKSIZICINVADE = 0;
            ODEKOD = "";
        }

        public string KOSUL_KOD { get { if (_KOSUL_KOD != null) return _KOSUL_KOD; else return ""; } set => _KOSUL_KOD = value; }
        public string ACIKLAMA { get { if (_ACIKLAMA != null) return _ACIKLAMA; else return ""; } set => _ACIKLAMA = value; }
        /// <summary>
        /// Date getters return the stored value unchanged; nothing ties BITISTAR to BASLANGICTAR,
        /// so an end before the start is returned as set.
        /// </summary>
        public DateTime BASLANGICTAR { get { DateTime DtTemps = _BASLANGICTAR; return _BASLANGICTAR; } set => _BASLANGICTAR = value; }
        public DateTime BITISTAR { get { DateTime DtTemps = _BITISTAR; return _BITISTAR; } set => _BITISTAR = value; }
        public DateTime FIATTAR { get { DateTime DtTemps = _FIATTAR; return _FIATTAR; } set => _FIATTAR = value; }
        public DateTime KOSULTAR { get { DateTime DtTemps = _KOSULTAR; return _KOSULTAR; } set => _KOSULTAR = value; }
        public double ISKORANI { get => _ISKORANI; set { _ISKORANI = value; } }
        public double ISKORANI2 { get => _ISKORANI2; set { _ISKORANI2 = value; } }
        public double ISKORANI3 { get => _ISKORANI3; set { _ISKORANI3 = value; } }
        public int LISTEFIATI { get => _LISTEFIATI; set { _LISTEFIATI = value; } }
        public int VADEGUNU { get => _VADEGUNU; set { _VADEGUNU = value; } }
        public double PESISKORAN { get => _PESISKORAN; set { _PESISKORAN = value; } }
        public double GECIKMEKATSAYI { get => _GECIKMEKATSAYI; set { _GECIKMEKATSAYI = value; } }
        public int VADEGUNLERI1 { get => _VADEGUNLERI1; set { _VADEGUNLERI1 = value; } }
        public int VADEGUNLERI2 { get => _VADEGUNLERI2; set { _VADEGUNLERI2 = value; } }
        public int VADEGUNLERI3 { get => _VADEGUNLERI3; set { _VADEGUNLERI3 = value; } }
        public int VADEGUNLERI4 { get => _VADEGUNLERI4; set { _VADEGUNLERI4 = value; } }
        public int VADELISTEFIATI1 { get => _VADELISTEFIATI1; set { _VADELISTEFIATI1 = value; } }
        public int VADELISTEFIATI2 { get => _VADELISTEFIATI2; set { _VADELISTEFIATI2 = value; } }
        public int VADELISTEFIATI3 { get => _VADELISTEFIATI3; set { _VADELISTEFIATI3 = value; } }
        public int VADELISTEFIATI4 { get => _VADELISTEFIATI4; set { _VADELISTEFIATI4 = value; } }
        public int GENELISKTIP1 { get => _GENELISKTIP1; set { _GENELISKTIP1 = value; } }
        public int GENELISKTIP2 { get => _GENELISKTIP2; set { _GENELISKTIP2 = value; } }
        public int GENELISKTIP3 { get => _GENELISKTIP3; set { _GENELISKTIP3 = value; } }
        public int SATIRISKTIP1 { get => _SATIRISKTIP1; set { _SATIRISKTIP1 = value; } }
        public int SATIRISKTIP2 { get => _SATIRISKTIP2; set { _SATIRISKTIP2 = value; } }
        public int SATIRISKTIP3 { get => _SATIRISKTIP3; set { _SATIRISKTIP3 = value; } }
        public int SATIRISKTIP4 { get => _SATIRISKTIP4; set { _SATIRISKTIP4 = value; } }
        public int SATIRISKTIP5 { get => _SATIRISKTIP5; set { _SATIRISKTIP5 = value; } }
        public int SATIRISKTIP6 { get => _SATIRISKTIP6; set { _SATIRISKTIP6 = value; } }
        public string RANGEISK { get { if (_RANGEISK != null) return _RANGEISK; else return ""; } set => _RANGEISK = value; }
        public string MIKTUT { get { if (_MIKTUT != null) return _MIKTUT; else return ""; } set => _MIKTUT = value; }
        public double DEGER1 { get => _DEGER1; set { _DEGER1 = value; } }
        public double DEGER2 { get => _DEGER2; set { _DEGER2 = value; } }
        public double DEGER3 { get => _DEGER3; set { _DEGER3 = value; } }
        public double DEGER4 { get => _DEGER4; set { _DEGER4 = value; } }
        public double DEGER5 { get => _DEGER5; set { _DEGER5 = value; } }
        public double DEGER6 { get => _DEGER6; set { _DEGER6 = value; } }
        public double ISK1 { get => _ISK1; set { _ISK1 = value; } }
        public double ISK2 { get => _ISK2; set { _ISK2 = value; } }
        public double ISK3 { get => _ISK3; set { _ISK3 = value; } }
        public double ISK4 { get => _ISK4; set { _ISK4 = value; } }
        public double ISK5 { get => _ISK5; set { _ISK5 = value; } }
        public double ISK6 { get => _ISK6; set { _ISK6 = value; } }
        public int HANGIISK { get => _HANGIISK; set { _HANGIISK = value; } }
        public string KAPATILMIS { get { if (_KAPATILMIS != null) return _KAPATILMIS; else return ""; } set => _KAPATILMIS = value; }
        public DateTime VADETARIHI { get { DateTime DtTemps = _VADETARIHI; return _VADETARIHI; } set => _VADETARIHI = value; }
        public double FAIZORANI { get => _FAIZORANI; set { _FAIZORANI = value; } }
        public int RISKSIZICINVADE { get => _RISKSIZICINVADE; set { _RISKSIZICINVADE = value; } }
        /// <summary>
        /// ODEKOD and ACIKLAMA appear only on this type and follow the same null-to-empty read rule
        /// as every other string here.
        /// </summary>
        public string ODEKOD { get { if (_ODEKOD != null) return _ODEKOD; else return ""; } set => _ODEKOD = value; }
    }

}
