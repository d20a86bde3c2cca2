/*
 * Serves currency codes and dated exchange rates from the company's Currency.db3. Rates are keyed
 * by a "yyyy-MM-dd" day string and a currency number or code. Lookups give 0 when no rate is
 * stored. CurrencyRateList fills gaps with unsaved zero rows for an edit screen, and
 * SaveCurrencyRate writes the whole list back in one transaction.
 */
using GalnoLor.EntityMain.Currency;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Currency
{
    /// <summary>
    /// Currency codes and daily rates of the company's Currency.db3. Rates are kept per
    /// "yyyy-MM-dd" date; a date without a rate gives 0.
    /// </summary>
    public class CurrencyLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public CurrencyLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Currency.db3");
            lock (locker)
            {
                // Only the rate table is created here. Reads of eCurrencyCode rely on that table
                // already being in the file, and they return null if it is not.
                _sqLiteConnection.CreateTable<eCurrencyRate>();
            }
        }

        public List<eCurrencyCode> GetCurrencyCodes()
        {
            try
            {
                lock (locker)
                {
                    // ORDERNUMBER sets the display order of the currencies.
                    return _sqLiteConnection.Table<eCurrencyCode>().OrderBy(c => c.ORDERNUMBER).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public eCurrencyCode GetCurrency(int CurNumber)
        {
            try
            {
                lock (locker)
                {
                    // FirstOrDefault gives null for an unknown number; an error gives null too.
                    return _sqLiteConnection.Table<eCurrencyCode>().Where(c => c.CURNUMBER == CurNumber).FirstOrDefault();
                }
            }
            catch (Exception) { return null; }
        }

        public eCurrencyCode GetCurrency(string CurCode)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eCurrencyCode>().Where(c => c.CURCODE == CurCode).FirstOrDefault();
                }
            }
            catch (Exception) { return null; }
        }

        public double GetCurrencyRate(DateTime Date, int CurNumber)
        {
            // Both overloads share Rate, and differ only in whether the currency is matched by
            // CURNUMBER or CURCODE.
            return Rate("SELECT * FROM eCurrencyRate WHERE CURDATE = ? AND CURNUMBER = ?", Date, CurNumber);
        }

        public double GetCurrencyRate(DateTime Date, string CurCode)
        {
            return Rate("SELECT * FROM eCurrencyRate WHERE CURDATE = ? AND CURCODE = ?", Date, CurCode);
        }

        private double Rate(string sqlQuery, DateTime Date, object Currency)
        {
            try
            {
                lock (locker)
                {
                    // The time of day is dropped. Two DateTimes on the same day with different
                    // hours both map to the same "yyyy-MM-dd" key.
                    eCurrencyRate rate = _sqLiteConnection.Query<eCurrencyRate>(sqlQuery, Date.ToString("yyyy-MM-dd"), Currency).FirstOrDefault();
                    // A missing row and a failed query both return 0, so a zero rate cannot be
                    // told apart from "no rate".
                    return rate == null ? 0 : rate.CURVALUE;
                }
            }
            catch (Exception) { return 0; }
        }

        /// <summary>
        /// One row per currency code for the date: the stored rate, or a new row with value 0.
        /// </summary>
        public List<eCurrencyRate> CurrencyRateList(DateTime Date)
        {
            List<eCurrencyCode> codes = GetCurrencyCodes();
            // Without the code list no rows can be built, so the failure is passed on as null.
            if (codes == null)
            {
                return null;
            }
            string day = Date.ToString("yyyy-MM-dd");
            List<eCurrencyRate> list = new List<eCurrencyRate>();
            foreach (eCurrencyCode code in codes)
            {
                eCurrencyRate rate;
                lock (locker)
                {
                    // Queries each code on its own, taking the lock for each query rather than
                    // once for the whole loop.
                    rate = _sqLiteConnection.Query<eCurrencyRate>("SELECT * FROM eCurrencyRate WHERE CURDATE = ? AND CURNUMBER = ?", day, code.CURNUMBER).FirstOrDefault();
                }
                // The placeholder row is not written. It carries the date and currency so that
                // SaveCurrencyRate can store it once a value is entered.
                list.Add(rate ?? new eCurrencyRate() { CURDATE = day, CURNUMBER = code.CURNUMBER, CURCODE = code.CURCODE, CURNAME = code.CURNAME });
            }
            return list;
        }

        /// <summary>
        /// Replaces the stored rate of each currency for the row's date.
        /// </summary>
        public void SaveCurrencyRate(List<eCurrencyRate> Rates, out eOperationResult<eCurrencyCode> Result)
        {
            try
            {
                lock (locker)
                {
                    // Inside the transaction every row is replaced, or none is if any statement
                    // fails.
                    _sqLiteConnection.RunInTransaction(() =>
                    {
                        foreach (eCurrencyRate rate in Rates)
                        {
                            // Deleting on CURDATE and CURNUMBER before inserting keeps at most one
                            // rate per currency per day. CURDATE must use the same "yyyy-MM-dd"
                            // form for the delete to match.
                            _sqLiteConnection.Execute("DELETE FROM eCurrencyRate WHERE CURDATE = ? AND CURNUMBER = ?", rate.CURDATE, rate.CURNUMBER);
                            _sqLiteConnection.Insert(rate);
                        }
                    });
                }
                Result = new eOperationResult<eCurrencyCode>(eOperationResultType.Succeeded, "", "Döviz kurları kaydedildi.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eCurrencyCode>(eOperationResultType.Failed, "", "Döviz kurları kaydedilemedi.(" + ex.ToString() + ")");
            }
        }
    }
}
