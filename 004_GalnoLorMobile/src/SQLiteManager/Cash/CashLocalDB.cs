/*
 * Reads cash cards from the company's Cash.db3 through a connection that a platform service opens
 * in the constructor. Each read runs under a per-instance lock. Failures come back as null or
 * false instead of exceptions.
 */
using GalnoLor.EntityMain.Cash.CashCard;
using GalnoLor.Mobile.Helper;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Cash
{
    /// <summary>
    /// Read-only access to the eCashCard rows of the company's Cash.db3.
    /// </summary>
    public class CashLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// Serialises use of this instance's connection between the background task and direct
        /// callers. Separate instances do not share this lock.
        /// </summary>
        private readonly object locker = new object();

        public CashLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Cash.db3");
        }

        public Task<IList<eCashCard>> cashCardList()
        {
            return Task.Run(() =>
            {
                try
                {
                    lock (locker)
                    {
                        // Any failure, including a missing table, yields null, so callers must
                        // tell null apart from an empty list.
                        return (IList<eCashCard>)_sqLiteConnection.Table<eCashCard>().ToList();
                    }
                }
                catch (Exception) { return null; }
            });
        }

        public bool isExistCashCode(string Code)
        {
            try
            {
                lock (locker)
                {
                    // Counts matching CODE rows. An error reads as false, the same as "code not
                    // found".
                    return _sqLiteConnection.Table<eCashCard>().Where(c => c.CODE == Code).Count() > 0;
                }
            }
            catch (Exception) { return false; }
        }
    }
}
