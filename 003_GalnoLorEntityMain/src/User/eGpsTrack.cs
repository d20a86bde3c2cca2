/*
 * Records one GPS track point with user, date, time, coordinates, address, module, reference
 * number, customer name and a transferred flag. The constructor stamps the current local date and
 * time, sets the coordinates to "0" and clears the flag.
 */
using System;

namespace GalnoLor.EntityMain.User
{
    public class eGpsTrack
    {
        private string _UserName;
        private DateTime _TrackDate;
        private string _TrackTime;
        private string _Latitude;
        private string _Longtitude;
        private string _Address;
        private bool _isTransferred;
        private string _ModuleName;
        private int _RefNo;
        private string _CustomerName;

        public eGpsTrack()
        {
            // TrackTime is concatenated without zero padding, so 9:05 becomes "9:5" while 14:30
            // stays "14:30".
            UserName = "";TrackDate = DateTime.Now.Date;TrackTime = DateTime.Now.Hour + ":" + DateTime.Now.Minute;
            Latitude = "0"; Longtitude = "0"; Address = ""; IsTransferred = false; ModuleName = ""; RefNo = 0; CustomerName = "";
        }

        public string UserName { get { return _UserName; } set { _UserName = value; } }
        public DateTime TrackDate { get { return _TrackDate; } set { _TrackDate = value; } }
        public string TrackTime { get { return _TrackTime; } set { _TrackTime = value; } }
        /// <summary>
        /// Coordinates are kept as strings, so no numeric range is checked.
        /// </summary>
        public string Latitude { get { return _Latitude; } set { _Latitude = value; } }
        public string Longtitude { get { return _Longtitude; } set { _Longtitude = value; } }
        public string Address { get { return _Address; } set { _Address = value; } }
        public bool IsTransferred { get { return _isTransferred; } set { _isTransferred = value; } }
        /// <summary>
        /// ModuleName and CustomerName read back "" when null was assigned; the other strings
        /// return null as stored.
        /// </summary>
        public string ModuleName { get { return _ModuleName ?? ""; } set { _ModuleName = value; } }
        public int RefNo { get { return _RefNo; } set { _RefNo = value; } }
        public string CustomerName { get { return _CustomerName ?? ""; } set { _CustomerName = value; } }
    }
}
