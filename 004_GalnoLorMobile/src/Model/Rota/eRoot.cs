/*
 * Row type for a route entry kept in a local SQLite table. It links a user to a customer for a
 * date, with a place in the visit order and a completion flag. The constructor fills every string
 * with "" and every number with 0, so a new row stores empty text rather than null. The getters
 * have no null guard of their own, so a string assigned null later reads back as null.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Helper;
using SQLite;

namespace GalnoLor.Mobile.Model.Rota
{
   public class eRoot
    {
        private int _ID;
        private int _CompanyID;
        private int _OrderNumber;
        private string _RootDate;
        private string _UserCode;
        private string _UserName;
        private string _CustomerCode;
        private string _CustomerName;
        private bool _isCompleted;

        public eRoot()
        {
            ID = 0;
            CompanyID = 0;
            OrderNumber = 0;
            RootDate = "";
            UserCode = "";
            UserName = "";
            CustomerCode = "";
            CustomerName = "";
            isCompleted = false;
        }

        /// <summary>
        /// With AutoIncrement, sqlite-net lets the database choose the key on insert and writes it
        /// back into ID, so the 0 set by the constructor is replaced when the row is inserted.
        /// </summary>
        [PrimaryKey,AutoIncrement]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public int CompanyID
        {
            get { return _CompanyID; }
            set { _CompanyID = value; }
        }

        public int OrderNumber
        {
            get { return _OrderNumber; }
            set { _OrderNumber = value; }
        }
        /// <summary>
        /// The date is held as text, so ordering or filtering by it in SQLite compares strings, not
        /// dates.
        /// </summary>
        public string RootDate
        {
            get { return _RootDate; }
            set { _RootDate = value; }
        }
        public string UserCode
        {
            get { return _UserCode; }
            set { _UserCode = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }

        public string CustomerName
        {
            get { return _CustomerName; }
            set { _CustomerName = value; }
        }

        public bool isCompleted
        {
            get { return _isCompleted; }
            set { _isCompleted = value; }
        }
    }

}
