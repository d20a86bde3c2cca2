/*
 * Keeps sales visits in a company SQLite file and moves them through Status values. PrepareVisit
 * builds a visit from the active user and the company, then inserts it. When a customer code is
 * given, it also fills in that customer's card, read through CustomerLocalDB. Callers later change
 * the visit object and write it back with Update. isExistActiveVisit, VisitListWilBeSaved and
 * GetList read visits back by Status, and GetList also filters by start date and salesman.
 * PrepareVisit needs sData.ActiveUser, its salesman details and sData.Company to be set.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Customer;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Visit
{
    /// <summary>
    /// Visits kept in Visit.db3 under the company database path. Status 0 is an open visit, 1 a
    /// completed one waiting to be sent and 2 a sent one.
    /// </summary>
    public class VisitLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public VisitLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Visit.db3");
            lock (locker)
            {
                _sqLiteConnection.CreateTable<eVisit>();
            }
        }

        /// <summary>
        /// Starts and stores a visit for the customer of the parameters. An empty customer code
        /// starts a visit for a customer outside the records.
        /// </summary>
        public eOperationResult<eVisit> PrepareVisit(eVisitSP Parameters)
        {
            // Only a missing active user is checked here. A missing UserDetail, Salesman or
            // Company throws inside the try and returns Failed with the exception text.
            if (sData.ActiveUser == null)
            {
                return new eOperationResult<eVisit>(eOperationResultType.Failed, "Aktif kullanıcı bulunamadı.");
            }
            try
            {
                eUser User = sData.ActiveUser;
                eVisit Visit = new eVisit();
                if (!string.IsNullOrWhiteSpace(Parameters.CustomerCode))
                {
                    eCustomerCardDefination Card;
                    // The customer database is opened just for this lookup and disposed straight
                    // after it.
                    using (CustomerLocalDB CLocal = new CustomerLocalDB())
                    {
                        Card = CLocal.GetCustomerCard(Parameters.CustomerCode);
                    }
                    // An unknown customer code returns Failed before anything is inserted.
                    if (Card == null)
                    {
                        return new eOperationResult<eVisit>(eOperationResultType.Failed, "", Parameters.CustomerCode + " koduna sahip cari karta ulaşılamadı");
                    }
                    Visit.CustomerCode = Card.CODE;
                    Visit.CustomerName = Card.DEFINITION_;
                    Visit.Address = Card.ADDR1;
                    Visit.City = Card.CITY;
                    Visit.Town = Card.TOWN;
                    Visit.Country = Card.COUNTRY;
                }
                // Status comes from the caller, so the caller decides whether the visit starts
                // open (0).
                Visit.Status = Parameters.Status;
                Visit.CompanyID = sData.Company.ID;
                // Only hours and minutes are kept, such as "14:05".
                Visit.StartTime = DateTime.Now.ToString("HH:mm");
                Visit.SalesmanCode = User.UserDetail.Salesman.CODE;
                Visit.SalesmanName = User.UserDetail.Salesman.DEFINITION_;
                Visit.RootEnable = Parameters.RootEnable;
                Visit.RootOrderEnable = Parameters.RootOrderEnable;
                Visit.RootOrderNumber = Parameters.RootOrderNumber;
                Visit.RootUserCode = User.SysUser.Code;
                lock (locker)
                {
                    _sqLiteConnection.Insert(Visit);
                }
                // ReturnData is the same object that was inserted, so later changes to it reach
                // the database only through Update.
                return new eOperationResult<eVisit>(eOperationResultType.Succeeded, "PrepareVisit", "Ziyaret kaydı oluşturuldu") { ReturnData = Visit };
            }
            catch (Exception ex)
            {
                return new eOperationResult<eVisit>(eOperationResultType.Failed, "PrepareVisit", ex.ToString());
            }
        }

        public void Update(eVisit Visit, out eOperationResult<eVisit> Result)
        {
            try
            {
                lock (locker)
                {
                    // Update finds the row by the eVisit primary key. Success is reported whenever
                    // it does not throw, whatever the number of rows changed.
                    _sqLiteConnection.Update(Visit);
                }
                Result = new eOperationResult<eVisit>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eVisit>(eOperationResultType.Failed, "", "Güncelleme başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// The first open visit (Status 0), or null.
        /// </summary>
        public eVisit isExistActiveVisit()
        {
            try
            {
                lock (locker)
                {
                    // No ordering is given, so with several open visits, which one comes back
                    // depends on SQLite's row order.
                    return _sqLiteConnection.Table<eVisit>().Where(v => v.Status == 0).FirstOrDefault();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Completed visits (Status 1) waiting to be sent.
        /// </summary>
        public List<eVisit> VisitListWilBeSaved()
        {
            try
            {
                lock (locker)
                {
                    // A failed read gives null, while an empty list means no completed visits.
                    return _sqLiteConnection.Table<eVisit>().Where(v => v.Status == 1).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Visits of the status started between Date1 and Date2; only the salesman's own with
        /// OnlyOwnFiches.
        /// </summary>
        public List<eVisit> GetList(eVisitSP Parameters)
        {
            string format = sData.DateStringFormatForDatabase();
            // Parameters are listed in the order of the ? placeholders. Dates are formatted as the
            // database stores them so that the text comparison works, and both bounds are
            // inclusive.
            List<object> Params = new List<object> { Parameters.Status, Parameters.Date1.ToString(format), Parameters.Date2.ToString(format) };
            string sqlQuery = "SELECT * FROM eVisit WHERE Status = ? AND StartDate >= ? AND StartDate <= ? ";
            if (Parameters.OnlyOwnFiches)
            {
                // The salesman value and its placeholder are added together to keep the two in
                // step. For Status 1 with OnlyOwnFiches, this gives four values: 1, Date1, Date2
                // and the salesman code.
                Params.Add(Parameters.SalesmanCode);
                sqlQuery += " AND SalesmanCode = ? ";
            }
            try
            {
                lock (locker)
                {
                    // Any failure gives null, unlike an empty list, which means no matching
                    // visits.
                    return _sqLiteConnection.Query<eVisit>(sqlQuery, Params.ToArray());
                }
            }
            catch (Exception) { return null; }
        }
    }
}
