/*
 * Holds the data of one item line as a mutable bag of properties, with no calculation of its own.
 * The constructor gives every property except SHIPPED_LOGICALREF a starting value, so a fresh
 * instance has no null strings. The string getters follow three patterns: some write "" back into
 * their field when they find null, some return "" or "C" without touching the field, and a few
 * pass null straight through. Totals, discounts, VAT figures and remaining amounts are only
 * stored, never derived here, so callers must keep them consistent with AMOUNT and PRICE
 * themselves.
 */
#region Kütüphaneler
using System;
#endregion

namespace GalnoLor.EntityMain.lorlarixProcess.ItemLine
{
    /// <summary>
    /// Every property wraps a private backing field with a public getter and setter, and nothing is
    /// validated on set, so negative, zero or mismatched numbers are accepted as given.
    /// </summary>
    public class eTempItemLine
    {
        #region Constructor
        /// <summary>
        /// Assigns a starting value to every property except SHIPPED_LOGICALREF, which keeps the
        /// int default of 0.
        /// </summary>
        public eTempItemLine()
        {
            this.FICHE_ID = 0;
            // Matches the fallback in the IO_CODE getter, so the value reads as "C" whether or not
            // the setter has ever been called.
            this.IO_CODE = "C";
            this.SOURCE_ = 0;
            this.TRACKTYPE = 0;
            // String properties start as "", which matters most for the ones whose getters have no
            // null fallback, such as SERIAL_NUMBERS, CURRENCY_CODE, SHELFCODE and DOCUMENT_NUMBER.
            this.STOCK_CODE = "";
            this.STOCK_NAME = "";
            this.UNIT1_NAME = "";
            this.UNIT1_AMOUNT = 0;
            this.UNIT2_NAME = "";
            this.UNIT2_AMOUNT = 0;
            this.UNIT2_MULTIPLE = 0;
            this.UNIT3_NAME = "";
            this.UNIT3_AMOUNT = 0;
            this.UNIT3_MULTIPLE = 0;
            // ACTIVEUNITNR starts at 1 while both unit multiples start at 0; nothing in this class
            // ties the active unit number to the UNIT1, UNIT2 or UNIT3 fields.
            this.ACTIVEUNITNR = 1;
            this.CEVRIM = 0;
            this.BARCODE = "";
            // This 1 does not survive construction, because AMOUNT is assigned again further down.
            this.AMOUNT = 1;
            this.PRICE = 0;
            this.TOTAL = 0;
            this.DISC1_RATE = 0;
            this.DISC2_RATE = 0;
            this.DISC3_RATE = 0;
            this.DISC4_RATE = 0;
            this.DISC5_RATE = 0;
            this.DISC6_RATE = 0;
            this.DISC1_TOTAL = 0;
            this.DISC2_TOTAL = 0;
            this.DISC3_TOTAL = 0;
            this.DISC4_TOTAL = 0;
            this.DISC5_TOTAL = 0;
            this.DISC6_TOTAL = 0;
            this.ITEM_DISC_TOTAL = 0;
            this.GEN_DISC_TOTAL = 0;
            this.DISC_TOTAL = 0;
            this.LINE_NUMBER = 0;
            this.GENERAL_TOTAL = 0;
            this.NET_PRICE = 0;
            // Taken from the local clock when the object is built, at midnight via .Date, then
            // formatted as four-digit year, two-digit month and two-digit day joined by hyphens. A
            // custom format string uses the current culture's calendar for the digits.
            this.DELIVERY_DATE = DateTime.Now.Date.ToString("yyyy-MM-dd");
            this.DetailForScreen = "";
            this.WAREHOUSE_NR = 0;
            this.WAREHOUSE_NAME = "";
            // AMOUNT, PRICE and TOTAL are set a second time here, so a new instance leaves the
            // constructor with AMOUNT at 0 rather than the 1 assigned above; PRICE and TOTAL stay
            // 0 either way.
            this.AMOUNT = 0;
            this.PRICE = 0;
            this.TOTAL = 0;
            this.LINEEXP = "";
            this.LINEEXP2 = "";
            this.LINEEXP3 = "";
            this.VATRATE = 0;
            this.VATAMNT = 0;
            this.VATMATRAH = 0;
            // Reassigning any of the strings below to null after construction makes their getters
            // return null, since only some properties in this class substitute a fallback.
            this.SERIAL_NUMBERS = "";
            this.ITEM_SIZE = 0;
            this.ITEM_WEIGHT = 0;
            this.CURRENCY_PRICE = 0;
            this.CURRENCY_ORDERNO = 0;
            this.CURRENCY_CODE = "";
            this.CURRENCY_CURR = 0;
            this.CURRENCY_NETTOTAL = 0;
            this.SHELFCODE = "";
            this.SALESMAN_CODE = "";
            this.SOURCE_FICHEREF = 0;
            this.REMAINED_AMOUNT = 0;
            this.SHIPPED_AMOUNT = 0;
            this.AMOUNT_TOBE_DELIVERED = 0;
            this.DOCUMENT_NUMBER = "";
        }
        #endregion

        #region Property
        private Int32 _FICHE_ID;
        public Int32 FICHE_ID
        {
            get { return _FICHE_ID; }
            set { _FICHE_ID = value; }
        }

        /// <summary>
        /// Backing field may hold null after an explicit set, but the getter hides that.
        /// </summary>
        private string _IO_CODE;
        public String IO_CODE
        {
            // Returns "C" for a null field without writing it back, so the field stays null until
            // a non-null value is set.
            get
            {
                if (_IO_CODE != null)
                {
                    return _IO_CODE;
                }
                else
                {
                    return "C";
                }
            }
            set { _IO_CODE = value; }
        }

        private Int32 _SOURCE_;
        public Int32 SOURCE_
        {
            get { return _SOURCE_; }
            set { _SOURCE_ = value; }
        }

        private Int32 _LINE_NUMBER;
        public Int32 LINE_NUMBER
        {
            get { return _LINE_NUMBER; }
            set { _LINE_NUMBER = value; }
        }

        private Int32 _TRACKTYPE;
        public Int32 TRACKTYPE
        {
            get { return _TRACKTYPE; }
            set { _TRACKTYPE = value; }
        }

        /// <summary>
        /// Getter pattern shared with STOCK_NAME, BARCODE, WAREHOUSE_NAME, the three unit names and
        /// DetailForScreen: a null field is replaced with "" on first read.
        /// </summary>
        private string _STOCK_CODE;
        public String STOCK_CODE
        {
            // Because the getter stores "" into the field, a read changes the object's state;
            // after one read the field is no longer null.
            get
            {
                if (_STOCK_CODE == null)
                    _STOCK_CODE = "";
                return _STOCK_CODE;
            }
            set { _STOCK_CODE = value; }
        }

        private string _STOCK_NAME;
        public String STOCK_NAME
        {
            get
            {
                if (_STOCK_NAME == null)
                    _STOCK_NAME = "";
                return _STOCK_NAME;
            }
            set { _STOCK_NAME = value; }
        }

        private string _BARCODE;
        public String BARCODE
        {
            get
            {
                if (_BARCODE == null)
                    _BARCODE = "";
                return _BARCODE;
            }
            set { _BARCODE = value; }
        }

        private Int32 _WAREHOUSE_NR;
        public Int32 WAREHOUSE_NR
        {
            get { return _WAREHOUSE_NR; }
            set { _WAREHOUSE_NR = value; }
        }

        private string _WAREHOUSE_NAME;
        public String WAREHOUSE_NAME
        {
            get
            {
                if (_WAREHOUSE_NAME == null)
                    _WAREHOUSE_NAME = "";
                return _WAREHOUSE_NAME;
            }
            set { _WAREHOUSE_NAME = value; }
        }

        /// <summary>
        /// Quantity kept as Double, so fractional amounts are allowed and arithmetic on it is
        /// subject to floating-point rounding.
        /// </summary>
        private Double _AMOUNT;
        public Double AMOUNT
        {
            get { return _AMOUNT; }
            set { _AMOUNT = value; }
        }

        private Double _PRICE;
        public Double PRICE
        {
            get { return _PRICE; }
            set { _PRICE = value; }
        }

        /// <summary>
        /// Stored independently of AMOUNT and PRICE; setting either of those does not update TOTAL.
        /// </summary>
        private Double _TOTAL;
        public Double TOTAL
        {
            get { return _TOTAL; }
            set { _TOTAL = value; }
        }

        /// <summary>
        /// Returns "" for a null field but, unlike STOCK_CODE, leaves the field itself null;
        /// LINEEXP2, LINEEXP3 and SALESMAN_CODE behave the same way.
        /// </summary>
        private string _LINEEXP;
        public String LINEEXP
        {
            get
            {
                if (_LINEEXP != null)
                {
                    return _LINEEXP;
                }
                else
                {
                    return "";
                }
            }
            set { _LINEEXP = value; }
        }

        private string _LINEEXP2;
        public String LINEEXP2
        {
            get
            {
                if (_LINEEXP2 != null)
                {
                    return _LINEEXP2;
                }
                else
                {
                    return "";
                }
            }
            set { _LINEEXP2 = value; }
        }

        private string _LINEEXP3;
        public String LINEEXP3
        {
            get
            {
                if (_LINEEXP3 != null)
                {
                    return _LINEEXP3;
                }
                else
                {
                    return "";
                }
            }
            set { _LINEEXP3 = value; }
        }

        /// <summary>
        /// Unit name getters turn null into "" and keep it, so a caller can compare or concatenate
        /// them without a null check.
        /// </summary>
        private string _UNIT1_NAME;
        public String UNIT1_NAME
        {
            get
            {
                if (_UNIT1_NAME == null)
                    _UNIT1_NAME = "";
                return _UNIT1_NAME;
            }
            set { _UNIT1_NAME = value; }
        }

        private Double _UNIT1_AMOUNT;
        public Double UNIT1_AMOUNT
        {
            get { return _UNIT1_AMOUNT; }
            set { _UNIT1_AMOUNT = value; }
        }

        private string _UNIT2_NAME;
        public String UNIT2_NAME
        {
            get
            {
                if (_UNIT2_NAME == null)
                    _UNIT2_NAME = "";
                return _UNIT2_NAME;
            }
            set { _UNIT2_NAME = value; }
        }

        private Double _UNIT2_AMOUNT;
        public Double UNIT2_AMOUNT
        {
            get { return _UNIT2_AMOUNT; }
            set { _UNIT2_AMOUNT = value; }
        }

        /// <summary>
        /// Held as a plain number with no link to UNIT2_AMOUNT or UNIT1_AMOUNT inside this class;
        /// any conversion between units is done by code that reads these values.
        /// </summary>
        private Double _UNIT2_MULTIPLE;
        public Double UNIT2_MULTIPLE
        {
            get { return _UNIT2_MULTIPLE; }
            set { _UNIT2_MULTIPLE = value; }
        }

        private string _UNIT3_NAME;
        public String UNIT3_NAME
        {
            get
            {
                if (_UNIT3_NAME == null)
                    _UNIT3_NAME = "";
                return _UNIT3_NAME;
            }
            set { _UNIT3_NAME = value; }
        }

        private Double _UNIT3_AMOUNT;
        public Double UNIT3_AMOUNT
        {
            get { return _UNIT3_AMOUNT; }
            set { _UNIT3_AMOUNT = value; }
        }

        private Double _UNIT3_MULTIPLE;
        public Double UNIT3_MULTIPLE
        {
            get { return _UNIT3_MULTIPLE; }
            set { _UNIT3_MULTIPLE = value; }
        }

        /// <summary>
        /// No range check; values outside the three unit slots this class defines are stored
        /// unchanged.
        /// </summary>
        private Int32 _ACTIVEUNITNR;
        public Int32 ACTIVEUNITNR
        {
            get { return _ACTIVEUNITNR; }
            set { _ACTIVEUNITNR = value; }
        }

        /// <summary>
        /// Stored as given, with no use of its value inside this class.
        /// </summary>
        private Double _CEVRIM;
        public Double CEVRIM
        {
            get { return _CEVRIM; }
            set { _CEVRIM = value; }
        }

        /// <summary>
        /// Each of the six discount rates has a matching DISCn_TOTAL, but neither is computed from
        /// the other here.
        /// </summary>
        private Double _DISC1_RATE;
        public Double DISC1_RATE
        {
            get { return _DISC1_RATE; }
            set { _DISC1_RATE = value; }
        }

        private Double _DISC2_RATE;
        public Double DISC2_RATE
        {
            get { return _DISC2_RATE; }
            set { _DISC2_RATE = value; }
        }

        private Double _DISC3_RATE;
        public Double DISC3_RATE
        {
            get { return _DISC3_RATE; }
            set { _DISC3_RATE = value; }
        }

        private Double _DISC4_RATE;
        public Double DISC4_RATE
        {
            get { return _DISC4_RATE; }
            set { _DISC4_RATE = value; }
        }

        private Double _DISC5_RATE;
        public Double DISC5_RATE
        {
            get { return _DISC5_RATE; }
            set { _DISC5_RATE = value; }
        }

        private Double _DISC6_RATE;
        public Double DISC6_RATE
        {
            get { return _DISC6_RATE; }
            set { _DISC6_RATE = value; }
        }

        private Double _DISC1_TOTAL;
        public Double DISC1_TOTAL
        {
            get { return _DISC1_TOTAL; }
            set { _DISC1_TOTAL = value; }
        }

        private Double _DISC2_TOTAL;
        public Double DISC2_TOTAL
        {
            get { return _DISC2_TOTAL; }
            set { _DISC2_TOTAL = value; }
        }

        private Double _DISC3_TOTAL;
        public Double DISC3_TOTAL
        {
            get { return _DISC3_TOTAL; }
            set { _DISC3_TOTAL = value; }
        }

        private Double _DISC4_TOTAL;
        public Double DISC4_TOTAL
        {
            get { return _DISC4_TOTAL; }
            set { _DISC4_TOTAL = value; }
        }

        private Double _DISC5_TOTAL;
        public Double DISC5_TOTAL
        {
            get { return _DISC5_TOTAL; }
            set { _DISC5_TOTAL = value; }
        }

        private Double _DISC6_TOTAL;
        public Double DISC6_TOTAL
        {
            get { return _DISC6_TOTAL; }
            set { _DISC6_TOTAL = value; }
        }

        /// <summary>
        /// Not summed from DISC1_TOTAL through DISC6_TOTAL, ITEM_DISC_TOTAL or GEN_DISC_TOTAL;
        /// whoever fills the line must set it to match.
        /// </summary>
        private Double _DISC_TOTAL;
        public Double DISC_TOTAL
        {
            get { return _DISC_TOTAL; }
            set { _DISC_TOTAL = value; }
        }

        private Double _ITEM_DISC_TOTAL;
        public Double ITEM_DISC_TOTAL
        {
            get { return _ITEM_DISC_TOTAL; }
            set { _ITEM_DISC_TOTAL = value; }
        }

        private Double _GEN_DISC_TOTAL;
        public Double GEN_DISC_TOTAL
        {
            get { return _GEN_DISC_TOTAL; }
            set { _GEN_DISC_TOTAL = value; }
        }

        /// <summary>
        /// VATRATE, VATAMNT and VATMATRAH are three independent stored values; changing the rate
        /// does not recalculate the amount.
        /// </summary>
        private Double _VATRATE;
        public Double VATRATE
        {
            get { return _VATRATE; }
            set { _VATRATE = value; }
        }

        private Double _VATAMNT;
        public Double VATAMNT
        {
            get { return _VATAMNT; }
            set { _VATAMNT = value; }
        }

        private Double _VATMATRAH;
        public Double VATMATRAH
        {
            get { return _VATMATRAH; }
            set { _VATMATRAH = value; }
        }

        private Double _NET_PRICE;
        public Double NET_PRICE
        {
            get { return _NET_PRICE; }
            set { _NET_PRICE = value; }
        }

        private Double _GENERAL_TOTAL;
        public Double GENERAL_TOTAL
        {
            get { return _GENERAL_TOTAL; }
            set { _GENERAL_TOTAL = value; }
        }

        /// <summary>
        /// Any string is accepted, so a value set by a caller need not follow the yyyy-MM-dd form
        /// the constructor uses, and null is returned as null.
        /// </summary>
        private string _DELIVERY_DATE;
        public string DELIVERY_DATE
        {
            get { return _DELIVERY_DATE; }
            set { _DELIVERY_DATE = value; }
        }

        /// <summary>
        /// Plain getter with no null fallback: after a null is set, callers receive null, not "".
        /// </summary>
        private string _SERIAL_NUMBERS;
        public String SERIAL_NUMBERS
        {
            get { return _SERIAL_NUMBERS; }
            set { _SERIAL_NUMBERS = value; }
        }

        private Double _ITEM_SIZE;
        public Double ITEM_SIZE
        {
            get { return _ITEM_SIZE; }
            set { _ITEM_SIZE = value; }
        }

        private Double _ITEM_WEIGHT;
        public Double ITEM_WEIGHT
        {
            get { return _ITEM_WEIGHT; }
            set { _ITEM_WEIGHT = value; }
        }

        private Int32 _CURRENCY_ORDERNO;
        public Int32 CURRENCY_ORDERNO
        {
            get { return _CURRENCY_ORDERNO; }
            set { _CURRENCY_ORDERNO = value; }
        }

        private Double _CURRENCY_CURR;
        public Double CURRENCY_CURR
        {
            get { return _CURRENCY_CURR; }
            set { _CURRENCY_CURR = value; }
        }

        private Double _CURRENCY_PRICE;
        public Double CURRENCY_PRICE
        {
            get { return _CURRENCY_PRICE; }
            set { _CURRENCY_PRICE = value; }
        }

        /// <summary>
        /// Like SERIAL_NUMBERS, passes null through; the constructor's "" is the only thing keeping
        /// it non-null by default.
        /// </summary>
        private string _CURRENCY_CODE;
        public String CURRENCY_CODE
        {
            get { return _CURRENCY_CODE; }
            set { _CURRENCY_CODE = value; }
        }

        private Double _CURRENCY_NETTOTAL;
        public Double CURRENCY_NETTOTAL
        {
            get { return _CURRENCY_NETTOTAL; }
            set { _CURRENCY_NETTOTAL = value; }
        }

        /// <summary>
        /// AMOUNT_TOBE_DELIVERED, SHIPPED_AMOUNT and REMAINED_AMOUNT are stored side by side with
        /// no arithmetic linking them or AMOUNT.
        /// </summary>
        private Double _AMOUNT_TOBE_DELIVERED;
        public Double AMOUNT_TOBE_DELIVERED
        {
            get { return _AMOUNT_TOBE_DELIVERED; }
            set { _AMOUNT_TOBE_DELIVERED = value; }
        }

        private Double _SHIPPED_AMOUNT;
        public Double SHIPPED_AMOUNT
        {
            get { return _SHIPPED_AMOUNT; }
            set { _SHIPPED_AMOUNT = value; }
        }

        private Double _REMAINED_AMOUNT;
        public Double REMAINED_AMOUNT
        {
            get { return _REMAINED_AMOUNT; }
            set { _REMAINED_AMOUNT = value; }
        }

        /// <summary>
        /// Plain getter, so null is returned if a caller sets null.
        /// </summary>
        private String _SHELFCODE;
        public String SHELFCODE
        {
            get { return _SHELFCODE; }
            set { _SHELFCODE = value; }
        }

        /// <summary>
        /// Returns "" for null without storing it, same as the LINEEXP properties.
        /// </summary>
        private String _SALESMAN_CODE;
        public String SALESMAN_CODE
        {
            get
            {
                if (_SALESMAN_CODE != null)
                {
                    return _SALESMAN_CODE;
                }
                else
                {
                    return "";
                }
            }
            set { _SALESMAN_CODE = value; }
        }

        /// <summary>
        /// Plain getter with no null substitution.
        /// </summary>
        private string _DOCUMENT_NUMBER;
        public String DOCUMENT_NUMBER
        {
            get { return _DOCUMENT_NUMBER; }
            set { _DOCUMENT_NUMBER = value; }
        }


        /// <summary>
        /// Normalises null to "" on read and keeps that value, same as STOCK_CODE.
        /// </summary>
        private string _DetailForScreen;
        public String DetailForScreen
        {
            get
            {
                if (_DetailForScreen == null)
                    _DetailForScreen = "";
                return _DetailForScreen;
            }
            set { _DetailForScreen = value; }
        }

        /// <summary>
        /// The constructor does not touch this property, so it starts at 0 by the language default
        /// rather than by an explicit assignment.
        /// </summary>
        private int _SHIPPED_LOGICALREF;
        public int SHIPPED_LOGICALREF
        {
            get { return _SHIPPED_LOGICALREF; }
            set { _SHIPPED_LOGICALREF = value; }
        }

        /// <summary>
        /// Set to 0 in the constructor; an int, so it can never be null, and 0 is the only starting
        /// value it has.
        /// </summary>
        private int _SOURCE_FICHEREF;
        public int SOURCE_FICHEREF
        {
            get { return _SOURCE_FICHEREF; }
            set { _SOURCE_FICHEREF = value; }
        }
        #endregion

    }
}
