using SQLite;

namespace GalnoLor.Mobile.Model.UserMenu
{
   public  class eUserMenu
    {
        private int _ID;
        private string _MenuName;
        private int _MenuNumber;

        /// <summary>
        /// MenuNumber is not set here, so it starts at 0, the int default.
        /// </summary>
        public eUserMenu()
        {
            ID = 0;
            MenuName = "";
        }
        [AutoIncrement, PrimaryKey]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string MenuName
        {
            get { return _MenuName; }
            set { _MenuName = value; }
        }

        public int MenuNumber
        {
            get { return _MenuNumber; }
            set { _MenuNumber = value; }
        }
    }

}
