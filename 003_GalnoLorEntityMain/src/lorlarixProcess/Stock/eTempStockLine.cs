/*
 * Holds one line of a stock fiche kept in the local store: stock code, name and barcode, warehouse
 * numbers, amount, price and totals, up to three units with names, amounts and multiples, serial
 * numbers, size and weight, count and on-hand figures, four status flags and the card special and
 * group codes. It is a plain data holder: no property computes from another, so totals and unit
 * amounts are kept exactly as set. The constructor and the getters together keep most strings from
 * reading null, with SERIAL_NUMBERS the only string getter that can still return null.
 */
using System;

namespace GalnoLor.EntityMain.lorlarixProcess.Stock
{
    public class eTempStockLine
    {
        /// <summary>
        /// Backing fields; the string ones may hold null, and each getter below decides how null
        /// reads back.
        /// </summary>
        private int _FICHE_ID;
        private String _IO_CODE;
        private int _SOURCE_;
        private int _LINE_NUMBER;
        private int _TRACKTYPE;
        private String _STOCK_CODE;
        private String _STOCK_NAME;
        private String _BARCODE;
        private int _MAIN_WAREHOUSE_NR;
        private int _TARGET_WAREHOUSE_NR;
        private Double _AMOUNT;
        private Double _PRICE;
        private Double _TOTAL;
        private String _LINEEXP;
        private String _UNIT1_NAME;
        private Double _UNIT1_AMOUNT;
        private String _UNIT2_NAME;
        private Double _UNIT2_AMOUNT;
        private Double _UNIT2_MULTIPLE;
        private String _UNIT3_NAME;
        private Double _UNIT3_AMOUNT;
        private Double _UNIT3_MULTIPLE;
        private int _ACTIVEUNITNR;
        private Double _CEVRIM;
        private Double _VATMATRAH;
        private Double _LINE_NET;
        private String _SERIAL_NUMBERS;
        private int _SLREF;
        private Double _ITEM_SIZE;
        private Double _ITEM_WEIGHT;
        private String _DetailForScreen;
        private Double _COUNT_DIFFERENT;
        private Double _ONHAND;
        private bool _HASERROR;
        private bool _ITEM_FOUNDED_IN_ERP;
        private bool _ITEM_FOUNDED_IN_COUNTFICHE;
        private bool _ITEM_IN_OTHERWAREHOUSE;

        private String _CARD_SPECODE;
        private String _CARD_SPECODE2;
        private String _CARD_SPECODE3;
        private String _CARD_SPECODE4;
        private String _CARD_SPECODE5;

        private String _CARD_GROUPCODE;

        /// <summary>
        /// Numbers start at zero, flags at false, most strings empty, IO_CODE at C and ACTIVEUNITNR
        /// at 1; SLREF, ONHAND, the card codes and the group code keep their type defaults, which
        /// the card getters turn into empty strings on read.
        /// </summary>
        public eTempStockLine()
        {
            FICHE_ID = 0;
            // C is the starting IO_CODE value, and its getter returns the same C when the field is
            // null.
            IO_CODE = "C";
            SOURCE_ = 0;
            TRACKTYPE = 0;

            STOCK_CODE = "";
            STOCK_NAME = "";
            UNIT1_NAME = "";
            UNIT1_AMOUNT = 0;
            UNIT2_NAME = "";
            UNIT2_AMOUNT = 0;
            UNIT2_MULTIPLE = 0;
            UNIT3_NAME = "";
            UNIT3_AMOUNT = 0;
            UNIT3_MULTIPLE = 0;
            // ACTIVEUNITNR starts at 1 while three unit slots exist; nothing here keeps it within
            // 1 to 3 or ties it to a filled unit name.
            ACTIVEUNITNR = 1;
            CEVRIM = 0;

            BARCODE = "";

            AMOUNT = 0;
            PRICE = 0;
            TOTAL = 0;
           
            LINE_NUMBER = 0;
            // DetailForScreen starts empty; its getter also stores an empty string if the field is
            // later set to null.
            DetailForScreen = "";

            MAIN_WAREHOUSE_NR = 0;
            TARGET_WAREHOUSE_NR = 0;

            AMOUNT = 0;
            PRICE = 0;
            TOTAL = 0;
            LINEEXP = "";
            VATMATRAH = 0;
            LINE_NET = 0;
            // SERIAL_NUMBERS starts empty here, but its getter has no null fallback, so assigning
            // null later makes it read back null.
            SERIAL_NUMBERS = "";
            ITEM_SIZE = 0;
            ITEM_WEIGHT = 0;
            // COUNT_DIFFERENT starts at zero, and ONHAND is not set here, so it also reads zero
            // until assigned.
            COUNT_DIFFERENT = 0;
            // All four flags start false, so a new line has none of them raised until the caller
            // sets them.
            HASERROR = false;
            ITEM_FOUNDED_IN_ERP = false;
            ITEM_FOUNDED_IN_COUNTFICHE = false;
            ITEM_IN_OTHERWAREHOUSE = false;
        }


        /// <summary>
        /// Local row key; the local store makes it the auto-increment primary key.
        /// </summary>
        public int ID { get; set; }
        public int FICHE_ID
        {
            get
            {
                return _FICHE_ID;
            }
            set
            {
                _FICHE_ID = value;
            }
        }
        /// <summary>
        /// Null reads back as C, not empty, and the field is left unchanged; the other string
        /// getters fall back to an empty string or not at all.
        /// </summary>
        public String IO_CODE
        {
            get
            {
                if (_IO_CODE == null)
                    return "C";
                return _IO_CODE;
            }
            set
            {
                _IO_CODE = value;
            }
        }
        public int SOURCE_
        {
            get
            {
                return _SOURCE_;
            }
            set
            {
                _SOURCE_ = value;
            }
        }
        /// <summary>
        /// LINE_NUMBER starts at zero; nothing here assigns increasing numbers or checks for
        /// duplicates.
        /// </summary>
        public int LINE_NUMBER
        {
            get
            {
                return _LINE_NUMBER;
            }
            set
            {
                _LINE_NUMBER = value;
            }
        }

        public int TRACKTYPE
        {
            get
            {
                return _TRACKTYPE;
            }
            set
            {
                _TRACKTYPE = value;
            }
        }
        /// <summary>
        /// Null is replaced by an empty string and written back, so the field is non-null after the
        /// first read.
        /// </summary>
        public String STOCK_CODE
        {
            get
            {
                if (_STOCK_CODE == null)
                    _STOCK_CODE = "";
                return _STOCK_CODE;
            }
            set
            {
                _STOCK_CODE = value;
            }
        }
        public String STOCK_NAME
        {
            get
            {
                if (_STOCK_NAME == null)
                    _STOCK_NAME = "";
                return _STOCK_NAME;
            }
            set
            {
                _STOCK_NAME = value;
            }
        }
        /// <summary>
        /// BARCODE and STOCK_CODE are independent strings; nothing here checks that they belong to
        /// the same item.
        /// </summary>
        public String BARCODE
        {
            get
            {
                if (_BARCODE == null)
                    _BARCODE = "";
                return _BARCODE;
            }
            set
            {
                _BARCODE = value;
            }
        }
        /// <summary>
        /// The line keeps its own warehouse numbers, separate from those on eTempStockFiche;
        /// nothing here copies or checks them against the header.
        /// </summary>
        public int MAIN_WAREHOUSE_NR
        {
            get
            {
                return _MAIN_WAREHOUSE_NR;
            }
            set
            {
                _MAIN_WAREHOUSE_NR = value;
            }
        }
        public int TARGET_WAREHOUSE_NR
        {
            get
            {
                return _TARGET_WAREHOUSE_NR;
            }
            set
            {
                _TARGET_WAREHOUSE_NR = value;
            }
        }
        public Double AMOUNT
        {
            get
            {
                return _AMOUNT;
            }
            set
            {
                _AMOUNT = value;
            }
        }
        public Double PRICE
        {
            get
            {
                return _PRICE;
            }
            set
            {
                _PRICE = value;
            }
        }
        /// <summary>
        /// TOTAL is stored as given; nothing here computes it from AMOUNT and PRICE, so an amount
        /// of 3 at 2.5 keeps whatever TOTAL the caller sets rather than 7.5.
        /// </summary>
        public Double TOTAL
        {
            get
            {
                return _TOTAL;
            }
            set
            {
                _TOTAL = value;
            }
        }
        /// <summary>
        /// Like IO_CODE, the fallback is returned without writing it back, so the field stays null.
        /// </summary>
        public String LINEEXP
        {
            get
            {
                if (_LINEEXP == null)
                    return "";
                return _LINEEXP;
            }
            set
            {
                _LINEEXP = value;
            }
        }
        /// <summary>
        /// Each unit has its own name and amount; units 2 and 3 also carry a multiple, and unit 1
        /// has none.
        /// </summary>
        public String UNIT1_NAME
        {
            get
            {
                if (_UNIT1_NAME == null)
                    _UNIT1_NAME = "";
                return _UNIT1_NAME;
            }
            set
            {
                _UNIT1_NAME = value;
            }
        }
        public Double UNIT1_AMOUNT
        {
            get
            {
                return _UNIT1_AMOUNT;
            }
            set
            {
                _UNIT1_AMOUNT = value;
            }
        }
        public String UNIT2_NAME
        {
            get
            {
                if (_UNIT2_NAME == null)
                    _UNIT2_NAME = "";
                return _UNIT2_NAME;
            }
            set
            {
                _UNIT2_NAME = value;
            }
        }
        public Double UNIT2_AMOUNT
        {
            get
            {
                return _UNIT2_AMOUNT;
            }
            set
            {
                _UNIT2_AMOUNT = value;
            }
        }
        /// <summary>
        /// Multiples start at zero, so arithmetic with an unset multiple yields zero, or infinity
        /// or NaN in double math if it is used as a divisor.
        /// </summary>
        public Double UNIT2_MULTIPLE
        {
            get
            {
                return _UNIT2_MULTIPLE;
            }
            set
            {
                _UNIT2_MULTIPLE = value;
            }
        }
        public String UNIT3_NAME
        {
            get
            {
                if (_UNIT3_NAME == null)
                    _UNIT3_NAME = "";
                return _UNIT3_NAME;
            }
            set
            {
                _UNIT3_NAME = value;
            }
        }
        public Double UNIT3_AMOUNT
        {
            get
            {
                return _UNIT3_AMOUNT;
            }
            set
            {
                _UNIT3_AMOUNT = value;
            }
        }
        public Double UNIT3_MULTIPLE
        {
            get
            {
                return _UNIT3_MULTIPLE;
            }
            set
            {
                _UNIT3_MULTIPLE = value;
            }
        }
        public int ACTIVEUNITNR
        {
            get
            {
                return _ACTIVEUNITNR;
            }
            set
            {
                _ACTIVEUNITNR = value;
            }
        }
        /// <summary>
        /// CEVRIM starts at zero and is stored as given; nothing here derives it from the unit
        /// multiples.
        /// </summary>
        public Double CEVRIM
        {
            get
            {
                return _CEVRIM;
            }
            set
            {
                _CEVRIM = value;
            }
        }
        /// <summary>
        /// VATMATRAH and LINE_NET are stored as given, with no link to TOTAL kept in this class.
        /// </summary>
        public Double VATMATRAH
        {
            get
            {
                return _VATMATRAH;
            }
            set
            {
                _VATMATRAH = value;
            }
        }
        public Double LINE_NET
        {
            get
            {
                return _LINE_NET;
            }
            set
            {
                _LINE_NET = value;
            }
        }
        public String SERIAL_NUMBERS
        {
            get
            {
                return _SERIAL_NUMBERS;
            }
            set
            {
                _SERIAL_NUMBERS = value;
            }
        }
        /// <summary>
        /// SLREF is not set by the constructor and reads zero until assigned.
        /// </summary>
        public int SLREF
        {
            get
            {
                return _SLREF;
            }
            set
            {
                _SLREF = value;
            }
        }
        /// <summary>
        /// Size and weight are per-line doubles starting at zero, with no unit of measure stated in
        /// this class.
        /// </summary>
        public Double ITEM_SIZE
        {
            get
            {
                return _ITEM_SIZE;
            }
            set
            {
                _ITEM_SIZE = value;
            }
        }
        public Double ITEM_WEIGHT
        {
            get
            {
                return _ITEM_WEIGHT;
            }
            set
            {
                _ITEM_WEIGHT = value;
            }
        }
        public String DetailForScreen
        {
            get
            {
                if (_DetailForScreen == null)
                    _DetailForScreen = "";
                return _DetailForScreen;
            }
            set
            {
                _DetailForScreen = value;
            }
        }
        public Double COUNT_DIFFERENT
        {
            get
            {
                return _COUNT_DIFFERENT;
            }
            set
            {
                _COUNT_DIFFERENT = value;
            }
        }
        public Double ONHAND
        {
            get
            {
                return _ONHAND;
            }
            set
            {
                _ONHAND = value;
            }
        }
        /// <summary>
        /// HASERROR is a plain flag; setting it does not fill or clear any message field on the
        /// line.
        /// </summary>
        public bool HASERROR
        {
            get
            {
                return _HASERROR;
            }
            set
            {
                _HASERROR = value;
            }
        }
        public bool ITEM_FOUNDED_IN_ERP
        {
            get
            {
                return _ITEM_FOUNDED_IN_ERP;
            }
            set
            {
                _ITEM_FOUNDED_IN_ERP = value;
            }
        }
        public bool ITEM_FOUNDED_IN_COUNTFICHE
        {
            get
            {
                return _ITEM_FOUNDED_IN_COUNTFICHE;
            }
            set
            {
                _ITEM_FOUNDED_IN_COUNTFICHE = value;
            }
        }
        public bool ITEM_IN_OTHERWAREHOUSE
        {
            get
            {
                return _ITEM_IN_OTHERWAREHOUSE;
            }
            set
            {
                _ITEM_IN_OTHERWAREHOUSE = value;
            }
        }
        /// <summary>
        /// The card codes are not set by the constructor; each getter writes an empty string into
        /// its null field on first read.
        /// </summary>
        public String CARD_SPECODE
        {
            get
            {
                if(_CARD_SPECODE==null)
                    _CARD_SPECODE="";
                return _CARD_SPECODE;
            }
            set
            {
                _CARD_SPECODE = value;
            }
        }
        public String CARD_SPECODE2
        {
            get
            {
                if (_CARD_SPECODE2 == null)
                    _CARD_SPECODE2 = "";
                return _CARD_SPECODE2;
            }
            set
            {
                _CARD_SPECODE2 = value;
            }
        }
        public String CARD_SPECODE3
        {
            get
            {
                if (_CARD_SPECODE3 == null)
                    _CARD_SPECODE3 = "";
                return _CARD_SPECODE3;
            }
            set
            {
                _CARD_SPECODE3 = value;
            }
        }
        public String CARD_SPECODE4
        {
            get
            {
                if (_CARD_SPECODE4 == null)
                    _CARD_SPECODE4 = "";
                return _CARD_SPECODE4;
            }
            set
            {
                _CARD_SPECODE4 = value;
            }
        }

        public String CARD_SPECODE5
        {
            get
            {
                if (_CARD_SPECODE5 == null)
                    _CARD_SPECODE5 = "";
                return _CARD_SPECODE5;
            }
            set
            {
                _CARD_SPECODE5 = value;
            }
        }

        /// <summary>
        /// CARD_GROUPCODE follows the same rule: null on construction, and an empty string from the
        /// first read onward.
        /// </summary>
        public String CARD_GROUPCODE
        {
            get
            {
                if (_CARD_GROUPCODE == null)
                    _CARD_GROUPCODE = "";
                return _CARD_GROUPCODE;
            }
            set
            {
                _CARD_GROUPCODE = value;
            }
        }
    }
}
