/*
 * Carries a reduced set of stock fields for list rows: code, name, quantities, picture, one price,
 * QUICKAMOUNT, department and branch numbers, and a group code with five further codes. Each
 * property only stores and returns its field, and the constructor fills every member with "", 0 or
 * "0".
 */
using System;

namespace GalnoLor.EntityMain.Stock
{
    public class eStockCardForList
    {
        public eStockCardForList()
        {
            // Setting QUICKAMOUNT to "0" here matters because its getter, unlike the one in
            // eStockCard, has no null fallback. Assigning null later makes it read back as null.
            CODE = "";
            NAME = "";
            BALANCE = 0;
            RESERVED = 0;
            AVAILABLE_BALANCE = 0;
            PICTURE = "";
            // A single PRICE field takes the place of the four sales prices of the full card. It
            // starts at 0 and is not derived from any other member.
            PRICE = 0;
            QUICKAMOUNT = "0";

            DEPARTMENT_NR = 0;
            BRANCH_NR = 0;

            GRUP_KODU = "";
            KOD_1 = "";
            KOD_2 = "";
            KOD_3 = "";
            KOD_4 = "";
            KOD_5 = "";
        }
        
        private String _CODE;
        public String CODE
        {
            get { return _CODE != null ? _CODE : ""; }
            set { _CODE = value; }
        }

        private String _NAME;
        public String NAME
        {
            get { return _NAME != null ? _NAME : ""; }
            set { _NAME = value; }
        }

        /// <summary>
        /// As in the full card, AVAILABLE_BALANCE is not computed from BALANCE and RESERVED. Each
        /// holds whatever was last assigned.
        /// </summary>
        private double _BALANCE;
        public double BALANCE
        {
            get { return _BALANCE; }
            set { _BALANCE = value; }
        }

        private double _RESERVED;
        public double RESERVED
        {
            get { return _RESERVED; }
            set { _RESERVED = value; }
        }

        private double _AVAILABLE_BALANCE;
        public double AVAILABLE_BALANCE
        {
            get { return _AVAILABLE_BALANCE; }
            set { _AVAILABLE_BALANCE = value; }
        }
        
        /// <summary>
        /// PICTURE starts as "" but has no fallback, so it returns null after null is assigned.
        /// </summary>
        private String _PICTURE;
        public String PICTURE
        {
            get { return _PICTURE; }
            set { _PICTURE = value; }
        }

        private double _PRICE;
        public double PRICE
        {
            get { return _PRICE; }
            set { _PRICE = value; }
        }

        private String _QUICKAMOUNT;
        public String QUICKAMOUNT
        {
            get { return _QUICKAMOUNT; }
            set { _QUICKAMOUNT = value; }
        }

        private int _DEPARTMENT_NR;
        public int DEPARTMENT_NR
        {
            get { return _DEPARTMENT_NR; }
            set { _DEPARTMENT_NR = value; }
        }

        private int _BRANCH_NR;
        public int BRANCH_NR
        {
            get { return _BRANCH_NR; }
            set { _BRANCH_NR = value; }
        }

        /// <summary>
        /// GRUP_KODU and KOD_1 to KOD_5 report a stored null as "", so code that compares them
        /// needs no null check.
        /// </summary>
        private String _GRUP_KODU;
        public String GRUP_KODU
        {
            get { return _GRUP_KODU != null ? _GRUP_KODU : ""; }
            set { _GRUP_KODU = value; }
        }

        private String _KOD_1;
        public String KOD_1
        {
            get { return _KOD_1 != null ? _KOD_1 : ""; }
            set { _KOD_1 = value; }
        }
        
        private String _KOD_2;
        public String KOD_2
        {
            get { return _KOD_2 != null ? _KOD_2 : ""; }
            set { _KOD_2 = value; }
        }

        private String _KOD_3;
        public String KOD_3
        {
            get { return _KOD_3 != null ? _KOD_3 : ""; }
            set { _KOD_3 = value; }
        }

        private String _KOD_4;
        public String KOD_4
        {
            get { return _KOD_4 != null ? _KOD_4 : ""; }
            set { _KOD_4 = value; }
        }

        private String _KOD_5;
        public String KOD_5
        {
            get { return _KOD_5 != null ? _KOD_5 : ""; }
            set { _KOD_5 = value; }
        }
        
    }
}
