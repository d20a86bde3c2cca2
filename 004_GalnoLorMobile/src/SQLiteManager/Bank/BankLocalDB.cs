/*
 * Reads bank cards from the company's Bank.db3 through a connection that a platform service opens
 * in the constructor. Each read runs under a per-instance lock. Failures come back as null or
 * false instead of exceptions.
 */
using GalnoLor.EntityMain.Bank.BankCard;
using GalnoLor.Mobile.Helper;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Bank
{
    /// <summary>
    /// Read-only access to the eBankCard rows of the company's Bank.db3.
    /// </summary>
    public class BankLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// Serialises use of this instance's connection between the background task and direct
        /// callers. Separate instances do not share this lock.
        /// </summary>
        private readonly object locker = new object();

        public BankLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Bank.db3");
        }

        public Task<IList<eBankCard>> bankCardList()
        {
            return Task.Run(() =>
            {
                try
                {
                    lock (locker)
                    {
                        // Any failure, including a missing table, yields null, so callers must
                        // tell null apart from an empty list.
                        return (IList<eBankCard>)_sqLiteConnection.Table<eBankCard>().ToList();
                    }
                }
                catch (Exception) { return null; }
            });
        }

        public bool isExistBankCode(string Code)
        {
            try
            {
                lock (locker)
                {
                    // Counts matching CODE rows. An error reads as false, the same as "code not
                    // found".
                    return _sqLiteConnection.Table<eBankCard>().Where(c => c.CODE == Code).Count() > 0;
                }
            }
            catch (Exception) { return false; }
        }
    }
}
