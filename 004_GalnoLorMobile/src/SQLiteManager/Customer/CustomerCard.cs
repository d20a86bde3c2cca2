/*
 * Keeps customer card definitions in a local SQLite file and converts between the stored row type
 * and the entity type used by callers. The constructor opens the connection through the platform
 * dependency service and creates the table if needed, so every other method relies on it having
 * run. Insert and Delete catch exceptions and report the outcome through an out result object,
 * while the read methods return null on any exception. Each database call on an instance runs
 * inside that instance's lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using GalnoLor.Mobile.Helper;
using SQLite;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Customer;
using GalnoLor.EntityMain;
using GalnoLor.EntityMain.Customer.CARD;

namespace GalnoLor.Mobile.SQLiteManager.Customer
{
    public class CustomerCard : WorkerBase
    {
        SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// Per-instance lock, so it orders calls made on the same CustomerCard object but does not
        /// order calls made through separate instances that open the same file.
        /// </summary>
        private object locker = new object();

        public CustomerCard()
        {
            string dataBaseName;
            dataBaseName = "CustomerCard.db3";
            // The database file sits under the company path from sData, and each table row type
            // gets its own file name here.
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), dataBaseName);
            lock (locker)
            {
                // CreateTable in sqlite-net creates the table or migrates it to add missing
                // columns, so constructing the class more than once is harmless.
                _sqLiteConnection.CreateTable<oCustomerCardDefination>();
            }
        }
        public void Insert(eCustomerCard Customer, out eOperationResult<string> Result)
        {
            try
            {
                oCustomerCardDefination customerCard = ConvertCardDefinationFromOnline(Customer.CardDefination);
                // A default Guid string is 36 characters with hyphens, so the first 20 are eight
                // hex digits, a hyphen, four digits, a hyphen, four digits, a hyphen and one more
                // digit, for example "1a2b3c4d-5e6f-7a8b-9".
                string key = Guid.NewGuid().ToString().Substring(0, 20);
                // Any CODE supplied by the caller is replaced, giving a 22 character code that
                // starts with "M-".
                customerCard.CODE ="M-"+ key;
                lock (locker)
                {
                    _sqLiteConnection.Insert(customerCard);
                }

                Result = new eOperationResult<string>(eOperationResultType.Succeeded, "", "Cari kart başarıyla eklendi.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<string>(eOperationResultType.Failed, "", "Cari kart eklenemedi.("+ex.ToString() +")");
            }
        }
        public void Delete(string CustomerCode,out eOperationResult<string> Result)
        {
            try
            {
                // The record is found by code first because the delete below needs its ID as the
                // primary key value.
                eCustomerCardDefination eCust = GetCustomer(CustomerCode);
                if (eCust==null)
                {
                    // A null lookup means no row matched or the lookup failed, and both cases end
                    // here without touching the table.
                    Result = new eOperationResult<string>(eOperationResultType.Failed, "", "Kayıt bulunamadı.");
                    return;
                }

                // The conversion back to the row type is only used to carry the ID into the delete
                // call.
                oCustomerCardDefination oCust = ConvertCardDefinationFromOnline(eCust);

                lock (locker)
                {
                    _sqLiteConnection.Delete<oCustomerCardDefination>(oCust.ID);
                }

                Result = new eOperationResult<string>(eOperationResultType.Succeeded, "", "");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<string>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.("+ex.ToString()+")");
            }
        }

        public eCustomerCardDefination GetCustomer(string CustomerCode)
        {
            eCustomerCardDefination Customer = null;
            try
            {
                oCustomerCardDefination CustomerOffline = null;
                lock (locker)
                {
                    // The sqlite-net Get overload with a predicate throws when no row matches, so
                    // a missing code reaches the catch below and the method returns null.
                    CustomerOffline =_sqLiteConnection.Get<oCustomerCardDefination>(x => x.CODE == CustomerCode);
                    Customer = ConvertCardDefinationFromOffline(CustomerOffline);
                }
                return Customer;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Each stored row becomes an eCustomerCard whose only filled part is CardDefination. An
        /// empty table yields an empty list, and an exception yields null.
        /// </summary>
        public List<eCustomerCard> GetAllCustomer()
        {
            try
            {
                List<eCustomerCard> lstCustomer  = null;
                lock (locker)
                {
                   var list = _sqLiteConnection.Table<oCustomerCardDefination>().ToList();
                    if (list!=null)
                    {
                        lstCustomer = new List<eCustomerCard>();
                        oCustomerCardDefination CustomerOffline = null;
                        eCustomerCard oCust =null;
                        // The conversion runs inside the lock, so the whole read and mapping
                        // finishes before another call on this instance can use the connection.
                        for (int i = 0; i < list.Count; i++)
                        {
                            CustomerOffline = list[i];
                            oCust = new eCustomerCard();
                            oCust.CardDefination = ConvertCardDefinationFromOffline(CustomerOffline);
                            lstCustomer.Add(oCust);
                        }
                    }
                }
                return lstCustomer;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Same read as GetAllCustomer but returns the definitions directly instead of wrapping
        /// each one in a card.
        /// </summary>
        public List<eCustomerCardDefination> GetAllCustomerCardDefination()
        {
            try
            {
                List<eCustomerCardDefination> lstCustomer = null;
                lock (locker)
                {
                    var list = _sqLiteConnection.Table<oCustomerCardDefination>().ToList();
                    if (list != null)
                    {
                        lstCustomer = new List<eCustomerCardDefination>();
                        oCustomerCardDefination CustomerOffline = null;
                        eCustomerCardDefination oCust = null;
                        for (int i = 0; i < list.Count; i++)
                        {
                            CustomerOffline = list[i];
                            oCust = ConvertCardDefinationFromOffline(CustomerOffline);
                            lstCustomer.Add(oCust);
                        }
                    }
                }
                return lstCustomer;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Maps the entity to the stored row, copying the identity, name, tax, address, contact and
        /// coordinate fields and always setting LOGICALREF to 0.
        /// </summary>
        private oCustomerCardDefination ConvertCardDefinationFromOnline(eCustomerCardDefination e)
        {
            oCustomerCardDefination o = new oCustomerCardDefination();
            o.ID = e.ID;
            o.LOGICALREF =0;
            o.CODE = e.CODE;
            o.DEFINITION_ = e.DEFINITION_;
            o.TAXNR = e.TAXNR;
            o.TAXOFFICE = e.TAXOFFICE;
            o.TCKNO = e.TCKNO;
            o.ADDR1 = e.ADDR1;
            o.CITY = e.CITY;
            o.COUNTRY = e.COUNTRY;
            o.EMAILADDR = e.EMAILADDR;
            o.FAXNR = e.FAXNR;
            o.ID = e.ID;
            o.LATITUTE = e.LATITUTE;
            o.LONGITUDE = e.LONGITUDE;
            o.TELNRS1 = e.TELNRS1;
            o.TELNRS2 = e.TELNRS2;
            o.TOWN = e.TOWN;
            return o;
        }
        /// <summary>
        /// Fields the stored row does not hold are filled with defaults: BALANCE and DISCRATE
        /// become 0, and the payment and special codes become empty strings. Reading a card back
        /// therefore does not return values that were passed into Insert for these fields.
        /// </summary>
        private eCustomerCardDefination ConvertCardDefinationFromOffline(oCustomerCardDefination e)
        {
            eCustomerCardDefination o = new eCustomerCardDefination();
            o.ID = e.ID;           
            o.BALANCE =0;
            o.CODE = e.CODE;
            o.DEFINITION_ = e.DEFINITION_;
            o.DISCRATE =0;
            o.PAYMENTCODE = "";
            o.SPECODE = "";
            o.SPECODE2 = "";
            o.SPECODE3 = "";
            o.SPECODE4 = "";
            o.SPECODE5 = "";
            o.TAXNR = e.TAXNR;
            o.TAXOFFICE = e.TAXOFFICE;
            o.TCKNO = e.TCKNO;
            o.ADDR1 = e.ADDR1;
            o.CITY = e.CITY;
            o.COUNTRY = e.COUNTRY;
            o.EMAILADDR = e.EMAILADDR;
            o.FAXNR = e.FAXNR;
            o.ID = e.ID;
            o.LATITUTE = e.LATITUTE;
            o.LONGITUDE = e.LONGITUDE;
            o.TELNRS1 = e.TELNRS1;
            o.TELNRS2 = e.TELNRS2;
            o.TOWN = e.TOWN;
            return o;
        }
    }
}
