/*
 * Links one customer code within a company to a latitude and a longitude, both kept as strings.
 */
namespace GalnoLor.EntityMain.Customer.CARD
{
    public class eGPS
    {
        private int _CompanyID;
        private string _CustomerCode;
        private string _Latitude;
        private string _Longtitude;

        /// <summary>
        /// The company ID starts at 0 and the three strings start empty.
        /// </summary>
        public eGPS()
        {
            this.CompanyID = 0;
            this.CustomerCode = "";
            this.Latitude = "";
            this.Longtitude = "";
        }

        #region Properties
        public int CompanyID
        {
            get { return this._CompanyID; }
            set { this._CompanyID = value; }
        }
        /// <summary>
        /// Each string getter returns empty in place of a stored null without writing to the field,
        /// unlike eCustomerCardSP, which writes the empty string back.
        /// </summary>
        public string CustomerCode
        {
            get
            {
                if (this._CustomerCode != null)
                    return this._CustomerCode;
                else
                    return "";
            }
            set { this._CustomerCode = value; }
        }
        /// <summary>
        /// The coordinates are text, so their format and range are not checked here.
        /// </summary>
        public string Latitude
        {
            get
            {
                if (this._Latitude != null)
                    return this._Latitude;
                else
                    return "";
            }
            set { this._Latitude = value; }
        }
        public string Longtitude
        {
            get
            {
                if (this._Longtitude != null)
                    return this._Longtitude;
                else
                    return "";
            }
            set { this._Longtitude = value; }
        }
        #endregion
    }

}
