/*
 * Holds one record of the Condition namespace as mutable fields: integer codes, a KOSUL_KOD code,
 * an ACIKLAMA text, integer selectors, one double ratio and a long run of string fields. Every
 * string getter returns an empty string in place of null, and the constructor presets every field
 * to zero or an empty string, so no property of a new instance yields null. None of the setters
 * validate input, so any text or number is stored and read back unchanged.
 */
namespace GalnoLor.EntityMain.Common.Condition
{
    public class eKosulMaster
    {
        /// <summary>
        /// ISLETME_KODU and SUBE_KODU are the two plain int codes of the record. Both start at zero
        /// and accept any value, negatives included.
        /// </summary>
        int _ISLETME_KODU;
        public int ISLETME_KODU
        {
            get { return _ISLETME_KODU; }
            set { _ISLETME_KODU = value; }
        }

        /// <summary>
        /// Every string property in this class uses the same getter. A null passed to the setter is
        /// accepted but reads back as an empty string, so a comparison with "" cannot tell a value
        /// that was never set from one that was cleared to null.
        /// </summary>
        string _KOSUL_KOD;
        public string KOSUL_KOD
        {
            get { if (_KOSUL_KOD != null) { return _KOSUL_KOD; } else { return ""; } }
            set { _KOSUL_KOD = value; }
        }

        string _ACIKLAMA;
        public string ACIKLAMA
        {
            get { if (_ACIKLAMA != null) { return _ACIKLAMA; } else { return ""; } }
            set { _ACIKLAMA = value; }
        }

        /// <summary>
        /// KOSRAPORKODU is an int with no range check. It starts at zero, and any number given to
        /// the setter is kept as it is.
        /// </summary>
        int _KOSRAPORKODU;
        public int KOSRAPORKODU {
            get { return _KOSRAPORKODU; }
            set { _KOSRAPORKODU = value; }
        }

        /// <summary>
        /// The string fields from here to IRSFYENGECTARGUN hold free text. The code fixes no set of
        /// allowed values for them, so any interpretation is left to the code that reads them.
        /// </summary>
        string _URUNKISITLA;
        public string URUNKISITLA
        {
            get { if (_URUNKISITLA != null) { return _URUNKISITLA; } else { return ""; } }
            set { _URUNKISITLA = value; }
        }

        string _EKKOSULUSTEYAZ;
        public string EKKOSULUSTEYAZ
        {
            get { if (_EKKOSULUSTEYAZ != null) { return _EKKOSULUSTEYAZ; } else { return ""; } }
            set { _EKKOSULUSTEYAZ = value; }
        }

        string _EKKOSULTOPLA;
        public string EKKOSULTOPLA
        {
            get { if (_EKKOSULTOPLA != null) { return _EKKOSULTOPLA; } else { return ""; } }
            set { _EKKOSULTOPLA = value; }
        }

        string _VADEISKVEYAFAIZ;
        public string VADEISKVEYAFAIZ
        {
            get { if (_VADEISKVEYAFAIZ != null) { return _VADEISKVEYAFAIZ; } else { return ""; } }
            set { _VADEISKVEYAFAIZ = value; }
        }

        string _FIYATTANDUSULSUN;
        public string FIYATTANDUSULSUN
        {
            get { if (_FIYATTANDUSULSUN != null) { return _FIYATTANDUSULSUN; } else { return ""; } }
            set { _FIYATTANDUSULSUN = value; }
        }

        /// <summary>
        /// PESISKHANGIISK and PESISKHANGISATISK are plain ints. Zero is their starting value, and
        /// any other number, negative or large, is stored without a check.
        /// </summary>
        int _PESISKHANGIISK;
        public int PESISKHANGIISK
        {
            get { return _PESISKHANGIISK; }
            set { _PESISKHANGIISK = value; }
        }

        int _PESISKHANGISATISK;
        public int PESISKHANGISATISK
        {
            get { return _PESISKHANGISATISK; }
            set { _PESISKHANGISATISK = value; }
        }

        string _VADEBAZLISTEFIATI;
        public string VADEBAZLISTEFIATI
        {
            get { if (_VADEBAZLISTEFIATI != null) { return _VADEBAZLISTEFIATI; } else { return ""; } }
            set { _VADEBAZLISTEFIATI = value; }
        }

        string _CAHESVADEBOLAT;
        public string CAHESVADEBOLAT
        {
            get { if (_CAHESVADEBOLAT != null) { return _CAHESVADEBOLAT; } else { return ""; } }
            set { _CAHESVADEBOLAT = value; }
        }

        string _CARIYEKDVAYRIAT;
        public string CARIYEKDVAYRIAT
        {
            get { if (_CARIYEKDVAYRIAT != null) { return _CARIYEKDVAYRIAT; } else { return ""; } }
            set { _CARIYEKDVAYRIAT = value; }
        }

        string _SIPDFIATFATTLCEV;
        public string SIPDFIATFATTLCEV
        {
            get { if (_SIPDFIATFATTLCEV != null) { return _SIPDFIATFATTLCEV; } else { return ""; } }
            set { _SIPDFIATFATTLCEV = value; }
        }

        string _SIPFYENGECTARGUN;
        public string SIPFYENGECTARGUN
        {
            get { if (_SIPFYENGECTARGUN != null) { return _SIPFYENGECTARGUN; } else { return ""; } }
            set { _SIPFYENGECTARGUN = value; }
        }

        string _KOSTABFIATNETLES;
        public string KOSTABFIATNETLES
        {
            get { if (_KOSTABFIATNETLES != null) { return _KOSTABFIATNETLES; } else { return ""; } }
            set { _KOSTABFIATNETLES = value; }
        }

        string _KOSTABGIRDEGFIAT;
        public string KOSTABGIRDEGFIAT
        {
            get { if (_KOSTABGIRDEGFIAT != null) { return _KOSTABGIRDEGFIAT; } else { return ""; } }
            set { _KOSTABGIRDEGFIAT = value; }
        }

        string _IRSFYENGECTARGUN;
        public string IRSFYENGECTARGUN
        {
            get { if (_IRSFYENGECTARGUN != null) { return _IRSFYENGECTARGUN; } else { return ""; } }
            set { _IRSFYENGECTARGUN = value; }
        }

        string _CIRODAKULLAN;
        public string CIRODAKULLAN
        {
            get { if (_CIRODAKULLAN != null) { return _CIRODAKULLAN; } else { return ""; } }
            set { _CIRODAKULLAN = value; }
        }

        /// <summary>
        /// CIROMAXISKORAN is the only double in the record. It starts at 0 and accepts any double,
        /// including negatives, NaN or infinity, because the setter does no checks.
        /// </summary>
        double _CIROMAXISKORAN;
        public double CIROMAXISKORAN
        {
            get { return _CIROMAXISKORAN; }
            set { _CIROMAXISKORAN = value; }
        }

        int _SUBE_KODU;
        public int SUBE_KODU
        {
            get { return _SUBE_KODU; }
            set { _SUBE_KODU = value; }
        }

        string _KOSTIPKODU;
        public string KOSTIPKODU
        {
            get { if (_KOSTIPKODU != null) { return _KOSTIPKODU; } else { return ""; } }
            set { _KOSTIPKODU = value; }
        }

        /// <summary>
        /// AP follows the same null-to-empty getter as the other strings.
        /// </summary>
        string _AP;
        public string AP
        {
            get { if (_AP != null) { return _AP; } else { return ""; } }
            set { _AP = value; }
        }

        /// <summary>
        /// The string assignments make every backing field non-null from the start, although the
        /// getters would return an empty string either way. The numeric assignments repeat the
        /// default zero. A fresh object therefore reads as zeros and empty strings throughout,
        /// whether or not any setter has been called.
        /// </summary>
        public eKosulMaster() {

            _ISLETME_KODU = 0;
            _KOSUL_KOD = "";
            _ACIKLAMA = "";
            _KOSRAPORKODU = 0;
            _URUNKISITLA = "";
            _EKKOSULUSTEYAZ = "";
            _EKKOSULTOPLA = "";
            _VADEISKVEYAFAIZ = "";
            _FIYATTANDUSULSUN = "";
            _PESISKHANGIISK = 0;
            _PESISKHANGISATISK = 0;
            _VADEBAZLISTEFIATI = "";
            _CAHESVADEBOLAT = "";
            _CARIYEKDVAYRIAT = "";
            _SIPDFIATFATTLCEV = "";
            _SIPFYENGECTARGUN = "";
            _KOSTABFIATNETLES = "";
            _KOSTABGIRDEGFIAT = "";
            _IRSFYENGECTARGUN = "";
            _CIRODAKULLAN = "";
            _CIROMAXISKORAN = 0;
            _SUBE_KODU = 0;
            _KOSTIPKODU = "";
            _AP = "";
        
        }

    }
}
