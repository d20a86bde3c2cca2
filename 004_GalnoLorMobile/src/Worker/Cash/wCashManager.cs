/*
 * Reads cash cards from the local database; each method opens its own CashLocalDB, runs one query
 * and disposes it when done.
 */
using GalnoLor.EntityMain.Cash.CashCard;
using GalnoLor.Mobile.SQLiteManager.Cash;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Cash
{
    public class wCashManager : Helper.WorkerBase
    {
        #region Methods

        public async Task<IList<eCashCard>> cashCardList()
        {
            using (CashLocalDB fLocalDB = new CashLocalDB())
            {
                return await fLocalDB.cashCardList();
            }
        }

        public bool isExistCashCode(string Code)
        {
            using (CashLocalDB fLocalDB = new CashLocalDB())
            {
                // Unlike cashCardList this lookup is synchronous, and the answer is read before
                // the database is disposed.
                return fLocalDB.isExistCashCode(Code);
            }
        }

        #endregion Methods
    }
}
