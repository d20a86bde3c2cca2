/*
 * Carries a set of customer-card values as one object: customer ID, codes and name, an e-invoice
 * marker, address and currency numbers, five special codes, ROOT flags with a date and user code,
 * a salesman code, a center-branch flag, department and branch numbers, and two SQL text fields.
 * The constructor sets every value to 0, false, empty or today's date. The customer-code and
 * special-code getters write an empty string into a null field when read. Nothing here runs SQL or
 * validates values.
 */
namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eCustomerCardSP
    {
        private int _CustomerID;
        private string _CustomerCode;
        private string _CustomerCode2;
        private string _CustomerName;
        private int _isEinvoiceCustomer;
        private int _AddressID;
        private int _CurrencyNumber;

        private string _Specode1;
        private string _Specode2;
        private string _Specode3;
        private string _Specode4;
        private string _Specode5;

        private bool _RootEnable;
        private bool _RootOrderEnable;
        /// <summary>
        /// RootDate starts at today's local date with the time at midnight, because the constructor
        /// uses DateTime.Now.Date.
        /// </summary>
        private System.DateTime _RootDate;
        private string _RootUserCode;

        private string _SalesmanCode;

        /// <summary>
        /// The field _isCenterBranch is exposed through IsCenterBranch, a name that differs only in
        /// case; the constructor sets it through the property.
        /// </summary>
        private bool _isCenterBranch;
        private int _DepartmentNR;
        private int _BranchNR;
        /// <summary>
        /// SqlColumns and SqlQuery only hold text; nothing in this type builds or runs it.
        /// </summary>
        private string _SqlColumns;
        private string _SqlQuery;



        public eCustomerCardSP()
        {
            this.CustomerID = 0;
            this.CustomerCode = "";
            this.CustomerCode2 = "";
            this.CustomerName = "";
            this.isEinvoiceCustomer = 0;
            this.AddressID = 0;
            this.CurrencyNumber = 0;
            this.Specode1 = "";
            this.Specode2 = "";
            this.Specode3 = "";
            this.Specode4 = "";
            this.Specode5 = "";
            this.RootEnable = false;
            this.RootOrderEnable = false;
            this.RootDate = System.DateTime.Now.Date;
            this.RootUserCode = "";
            this.SalesmanCode = "";
            this.IsCenterBranch = false;
            this.DepartmentNR = 0;
            this.BranchNR = 0 ;
            this.SqlColumns = "";
            this.SqlQuery = "";
    }

        #region Properties
        public int CustomerID
        {
            get { return this._CustomerID; }
            set { this._CustomerID = value; }
        }
        /// <summary>
        /// Unlike the other classes here, this getter writes an empty string into the field when it
        /// finds null, so reading it changes state. After CustomerCode = null, the first read
        /// stores empty in _CustomerCode and returns it. CustomerCode2, CustomerName and Specode1
        /// through Specode5 work the same way.
        /// </summary>
        public string CustomerCode
        {
            get
            {
                if (this._CustomerCode == null)
                    _CustomerCode = "";
                return this._CustomerCode;
            }
            set { this._CustomerCode = value; }
        }
        public string CustomerCode2
        {
            get
            {
                if (this._CustomerCode2 == null)
                    _CustomerCode2 = "";
                return this._CustomerCode2;
            }
            set { this._CustomerCode2 = value; }
        }
        public string CustomerName
        {
            get
            {
                if (this._CustomerName == null)
                    _CustomerName = "";
                return this._CustomerName;
            }
            set { this._CustomerName = value; }
        }

        /// <summary>
        /// isEinvoiceCustomer is an int, not a bool: 0 by default, and any integer is accepted.
        /// </summary>
        public int isEinvoiceCustomer
        {
            get { return this._isEinvoiceCustomer; }
            set { this._isEinvoiceCustomer = value; }
        }
        public int AddressID
        {
            get { return this._AddressID; }
            set { this._AddressID = value; }
        }
        public int CurrencyNumber
        {
            get { return this._CurrencyNumber; }
            set { this._CurrencyNumber = value; }
        }


        public string Specode1
        {
            get
            {
                if (this._Specode1 == null)
                    _Specode1 = "";
                return this._Specode1;
            }
            set { this._Specode1 = value; }
        }

        public string Specode2
        {
            get
            {
                if (this._Specode2 == null)
                    _Specode2 = "";
                return this._Specode2;
            }
            set { this._Specode2 = value; }
        }

        public string Specode3
        {
            get
            {
                if (this._Specode3 == null)
                    _Specode3 = "";
                return this._Specode3;
            }
            set { this._Specode3 = value; }
        }

        public string Specode4
        {
            get
            {
                if (this._Specode4 == null)
                    _Specode4 = "";
                return this._Specode4;
            }
            set { this._Specode4 = value; }
        }

        public string Specode5
        {
            get
            {
                if (this._Specode5 == null)
                    _Specode5 = "";
                return this._Specode5;
            }
            set { this._Specode5 = value; }
        }

        /// <summary>
        /// RootEnable and RootOrderEnable are separate flags; setting one does not change the
        /// other.
        /// </summary>
        public bool RootEnable {
            get { return this._RootEnable; }
            set { this._RootEnable = value; }
        }

        public bool RootOrderEnable { 
            get { return this._RootOrderEnable; }
            set { this._RootOrderEnable = value; } 
        }

        public System.DateTime RootDate {
            get { return this._RootDate; }
            set { this._RootDate = value; }
        }

        /// <summary>
        /// RootUserCode and SalesmanCode have no null guard, so a null assignment reads back as
        /// null.
        /// </summary>
        public string RootUserCode  {
            get { return this._RootUserCode; }
            set { this._RootUserCode = value; }
        }

        public string SalesmanCode {
            get { return this._SalesmanCode; }
            set { this._SalesmanCode = value; }
        }

        /// <summary>
        /// DepartmentNR and BranchNR are plain ints here, not nullable as in eSpecodeSP, so there
        /// is no separate null state; the default is 0.
        /// </summary>
        public int DepartmentNR {
            get { return this._DepartmentNR; }
            set { this._DepartmentNR = value; }
        }

        public int BranchNR {
            get { return this._BranchNR; }
            set { this._BranchNR = value; }
        }

        public bool IsCenterBranch {
            get { return this._isCenterBranch; }
            set { this._isCenterBranch = value; }
        }

        /// <summary>
        /// Both SQL strings lack a null guard and read back as null if set to null.
        /// </summary>
        public string SqlColumns {
            get { return this._SqlColumns; }
            set { this._SqlColumns = value; }
        }

        public string SqlQuery
        {
            get { return this._SqlQuery; }
            set { this._SqlQuery = value; }
        }
        #endregion
    }
}
