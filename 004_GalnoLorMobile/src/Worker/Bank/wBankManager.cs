/*
 * Reads bank cards from the local database; each method opens its own BankLocalDB, runs one query
 * and disposes it, so no connection outlives a call.
 */
using GalnoLor.EntityMain.Bank.BankCard;
using GalnoLor.Mobile.SQLiteManager.Bank;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Bank
{
    public class wBankManager : Helper.WorkerBase
    {
        #region Methods

        public async Task<IList<eBankCard>> bankCardList()
        {
            using (BankLocalDB fLocalDB = new BankLocalDB())
            {
                // The call is awaited inside the using block so the database stays open until the
                // list has been read.
                return await fLocalDB.bankCardList();
            }
        }

        public bool isExistBankCode(string Code)
        {
            using (BankLocalDB fLocalDB = new BankLocalDB())
            {
                return fLocalDB.isExistBankCode(Code);
            }
        }

        #endregion Methods
    }
}
