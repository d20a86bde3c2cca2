/*
 * Reads and completes the signed-in user's route stops in a company SQLite file. GetRootList
 * selects one day's stops by comparing the stored RootDate text with the date in the database date
 * format. Update marks one stop as completed with a raw SQL statement.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Rota;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Rota
{
    /// <summary>
    /// The signed-in user's route stops from the company's Rota.db3.
    /// </summary>
    public class RotaLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public RotaLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Rota.db3");
        }

        public List<eRoot> GetRootList(DateTime Date)
        {
            try
            {
                // RootDate is compared as text, so a stop matches only when its date was stored in
                // exactly this format.
                string day = Date.ToString(sData.DateStringFormatForDatabase());
                // With no active user this line throws, and the catch turns that into a null list.
                string userCode = sData.ActiveUser.SysUser.Code;
                lock (locker)
                {
                    return _sqLiteConnection.Table<eRoot>().Where(r => r.RootDate == day && r.UserCode == userCode).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Marks the stop of the user, date, order number and customer of Root as completed.
        /// </summary>
        public void Update(eRoot Root)
        {
            try
            {
                lock (locker)
                {
                    // The four columns together pick the stop, and every matching row is set. Any
                    // error is swallowed and the caller gets no result.
                    _sqLiteConnection.Execute("UPDATE eRoot SET isCompleted = 1 WHERE UserCode = ? AND RootDate = ? AND OrderNumber = ? AND CustomerCode = ?",
                                              Root.UserCode, Root.RootDate, Root.OrderNumber, Root.CustomerCode);
                }
            }
            catch (Exception) { }
        }
    }
}
