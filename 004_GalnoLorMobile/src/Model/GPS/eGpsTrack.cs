/*
 * Local GPS track entry with an SQLite auto-increment ID. It defaults to today's date, the current
 * time, coordinates "0" and IsTransferred false.
 */
using System;

namespace GalnoLor.Mobile.Model.GPS
{
    public class eGpsTrack:GalnoLor.EntityMain.User.eGpsTrack
    {
        public eGpsTrack()
        {
            ID = 0;
            UserName = "";
            TrackDate = DateTime.Now.Date;
            // The time text is not zero-padded: 9 hours 5 minutes gives "9:5", not "09:05".
            TrackTime =  DateTime.Now.Hour + ":" + DateTime.Now.Minute;
            Latitude = "0";
            Longtitude = "0";
            Address = "";
            IsTransferred = false;
            ModuleName = "";
            RefNo = 0;
            CustomerName = "";
        }
        private int _ID;

        [SQLite.AutoIncrement, SQLite.PrimaryKey]
        public int ID { get { return _ID; } set { _ID = value; } }

    }
}
