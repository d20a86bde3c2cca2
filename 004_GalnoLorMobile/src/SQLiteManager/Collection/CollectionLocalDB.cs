/*
 * Stores collection records in the company's Collection.db3 and reads them back by status or by
 * customer. The constructor opens the connection and makes sure the table exists, so any method
 * can be called right away. Writes report through an out eOperationResult instead of throwing.
 * Reads return null on error.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Collection
{
    /// <summary>
    /// Collections kept in Collection.db3 under the company database path. STATUS 1 is a saved
    /// collection waiting to be sent, 2 a sent one.
    /// </summary>
    public class CollectionLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public CollectionLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Collection.db3");
            // sqlite-net's CreateTable creates the table when it is missing and leaves existing
            // rows in place, so building the object more than once does no harm.
            lock (locker)
            {
                _sqLiteConnection.CreateTable<eCollection>();
            }
        }

        public void Insert(eCollection Collection, out eOperationResult<eCollection> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Insert(Collection);
                }
                Result = new eOperationResult<eCollection>(eOperationResultType.Succeeded, "", "Tahsilat başarıyla kaydedildi.");
            }
            catch (Exception ex)
            {
                // The failure message embeds the full exception text. Callers that show
                // Result.Message will show that text.
                Result = new eOperationResult<eCollection>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        public void Update(eCollection Collection, out eOperationResult<eCollection> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Update(Collection);
                }
                Result = new eOperationResult<eCollection>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eCollection>(eOperationResultType.Failed, "", "Güncelleme başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Returns every STATUS 1 row, in no set order, ready to be sent.
        /// </summary>
        public List<eCollection> CollectionListWilBeSaved()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eCollection>().Where(c => c.STATUS == 1).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// The collections of one status (1 waiting to be sent, 2 sent), newest first.
        /// </summary>
        public List<eCollection> GetList(int Status)
        {
            try
            {
                lock (locker)
                {
                    // Sorting by descending ID puts the most recently inserted rows first, because
                    // IDs grow with each insert.
                    return _sqLiteConnection.Table<eCollection>().Where(c => c.STATUS == Status).OrderByDescending(c => c.ID).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Every collection of the customer, whatever its status.
        /// </summary>
        public List<eCollection> GetAllColForCustCodeUpdate(eCollectionSP Parameters)
        {
            try
            {
                lock (locker)
                {
                    // Matches only on CUSTOMER_CODE. A null Parameters throws inside the try and
                    // gives null.
                    return _sqLiteConnection.Table<eCollection>().Where(c => c.CUSTOMER_CODE == Parameters.CustomerCode).ToList();
                }
            }
            catch (Exception) { return null; }
        }
    }
}
