/*
 * Keeps GPS track points in a company SQLite file until they are sent. The constructor opens the
 * file and creates the eGpsTrack table if it is missing; after that, Insert adds a point,
 * GetAllGPS reads every stored point and Delete removes one point.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.GPS;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.GPS
{
    /// <summary>
    /// GPS points waiting to be sent, kept in GpsTracking.db3 under the company database path.
    /// </summary>
    public class GpsTracking : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public GpsTracking()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "GpsTracking.db3");
            lock (locker)
            {
                _sqLiteConnection.CreateTable<eGpsTrack>();
            }
        }

        public void Insert(eGpsTrack Track)
        {
            lock (locker)
            {
                _sqLiteConnection.Insert(Track);
            }
        }

        public List<eGpsTrack> GetAllGPS()
        {
            try
            {
                lock (locker)
                {
                    // Any error gives null rather than an empty list, so null means the read
                    // failed and an empty list means nothing is queued.
                    return _sqLiteConnection.Table<eGpsTrack>().ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public void Delete(eGpsTrack Track)
        {
            lock (locker)
            {
                // Only Track.ID is used to find the row; the other fields of Track are ignored.
                _sqLiteConnection.Delete<eGpsTrack>(Track.ID);
            }
        }
    }
}
