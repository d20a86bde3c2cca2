/*
 * Keeps a per-company SQLite store of customer cards and special codes and answers the app's
 * customer lookups from it. customerCardList picks one of two paths from the active user's
 * authorization. One is a free-text search that joins SQL LIKE matches with an in-memory search
 * through CustomerCard. The other is a route-driven list that reads today's stops from
 * RotaLocalDB, loads their cards by code and puts them back into route order. Single-card lookups
 * try the local table first and fall back to CustomerCard.GetCustomer; every statement on the one
 * connection runs under the same instance lock, and most failures end as a null result.
 */
#region Using Directives

using Newtonsoft.Json;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Rota;
using GalnoLor.Mobile.SQLiteManager.Rota;
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using SQLite;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

#endregion

namespace GalnoLor.Mobile.SQLiteManager.Customer
{
    /// <summary>
    /// Each instance owns its own connection and lock object, so the lock only serializes callers
    /// that share the same instance.
    /// </summary>
    public class CustomerLocalDB : WorkerBase
    {
        #region Variable

        /// <summary>
        /// Opened once in the constructor; every query and update below uses it inside lock
        /// (locker).
        /// </summary>
        private SQLiteConnection _sqLiteConnection;

        /// <summary>
        /// Keeps the background tasks started by customerCardList and synchronous callers on the
        /// same instance from running statements on the connection at the same time.
        /// </summary>
        object locker = new object();

        #endregion

        #region CustomerLocalDB

        /// <summary>
        /// Gets the platform-specific ISqLiteConnection through the Xamarin.Forms DependencyService
        /// and opens "Customer.db3" under the active company's database path, so each company has
        /// its own customer store.
        /// </summary>
        public CustomerLocalDB()
        {
            string DBName = "Customer.db3";

            string CompanyFile = sData.CompanyDBPath();

            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(CompanyFile, DBName);
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Yields the customer list, or null when nothing is found or the search fails. With
        /// RootTracking set, Code and fromAutoComplete are ignored and the list comes from today's
        /// route; otherwise Code is searched in customer code and name.
        /// </summary>
        public Task<IList<eCustomerCardDefination>> customerCardList(string Code, bool fromAutoComplete)
        {
            if (sData.ActiveUser.AuthorizationDetail.RootTracking)
                return customerCardListWithRoot();
            else
                return customerCardListNoRoot(Code, fromAutoComplete);
        }

        /// <summary>
        /// Runs on a pool thread. It builds filters from the active user and runs one LIKE query
        /// over many spelling variants of Code. It then appends matches from CustomerCard's
        /// in-memory search and returns the combined list sorted by DEFINITION_. The result is null
        /// when both sources found nothing or an exception occurred inside the try.
        /// </summary>
        private Task<IList<eCustomerCardDefination>> customerCardListNoRoot(string Code, bool fromAutoComplete)
        {
            return Task.Run(() =>
            {
                eCustomerCardSP Parameters = new eCustomerCardSP();
                Parameters.CustomerCode = Code;

                // The user's special codes and salesman code are copied only when
                // isActiveCSpecodes is set; otherwise they stay unset and no extra AND filters are
                // added below.
                if (sData.ActiveUser.UserDetail.isActiveCSpecodes)
                {
                    Parameters.Specode1 = sData.ActiveUser.UserDetail.CSpecode1;
                    Parameters.Specode2 = sData.ActiveUser.UserDetail.CSpecode2;
                    Parameters.Specode3 = sData.ActiveUser.UserDetail.CSpecode3;
                    Parameters.Specode4 = sData.ActiveUser.UserDetail.CSpecode4;
                    Parameters.Specode5 = sData.ActiveUser.UserDetail.CSpecode5;
                    Parameters.SalesmanCode = sData.ActiveUser.UserDetail.CSPlasiyerCode;
                }

                Parameters.IsCenterBranch = sData.ActiveUser.UserDetail.Branch.IS_CENTEROFFICE;
                Parameters.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
                Parameters.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;

                // A null Code throws on ToUpper here, before the try below, so the returned task
                // faults instead of yielding null.
                string code1 = Code;
                // Turkish-letter variants: code2 turns upper-case Ü, İ, Ö, Ç, Ş, Ğ into plain
                // letters, and code3 does the reverse. code4 and code5 do the same on the
                // lower-case form, mapping i and ı in opposite directions. Example: "sogan" gives
                // code3 "ŞÖĞAN" and code5 "şöğan". ToUpper and ToLower use the current culture.
                string code2 = code1.ToUpper().Replace('Ü', 'U').Replace('İ', 'I').Replace('Ö', 'O').Replace('Ç', 'C').Replace('Ş', 'S').Replace('Ğ', 'G');
                string code3 = code1.ToUpper().Replace('U', 'Ü').Replace('I', 'İ').Replace('O', 'Ö').Replace('C', 'Ç').Replace('G', 'Ğ').Replace('S', 'Ş');
                string code4 = code1.ToLower().Replace('ü', 'u').Replace('i', 'ı').Replace('ö', 'o').Replace('ç', 'c').Replace('ş', 's').Replace('ğ', 'g');
                string code5 = code1.ToLower().Replace('u', 'ü').Replace('ı', 'i').Replace('o', 'ö').Replace('c', 'ç').Replace('s', 'ş').Replace('g', 'ğ');
                string code6 = code1.ToUpper();
                string code7 = code1.ToLower();

                // Positional arguments for the ? placeholders are bound in order. The list must
                // follow the SQL's placeholder order: the fourteen LIKE patterns first, then one
                // value for each special-code or salesman filter appended below.
                List<object> Result = new List<object>();

                Result.Add("'%" + code1 + "%'");
                // The % on each side lets LIKE match the variant anywhere in the field. SQLite's
                // case folding for LIKE and NOCASE covers only ASCII letters, so Turkish letters
                // are matched only through the separate variant patterns.
                Result.Add("%" + code1 + "%");
                Result.Add("%" + code2 + "%");
                Result.Add("%" + code3 + "%");
                Result.Add("%" + code4 + "%");
                Result.Add("%" + code5 + "%");
                Result.Add("%" + code2 + "%");
                Result.Add("%" + code3 + "%");
                Result.Add("%" + code4 + "%");
                Result.Add("%" + code5 + "%");
                Result.Add("%" + code6 + "%");
                Result.Add("%" + code7 + "%");
                Result.Add("%" + code6 + "%");
                Result.Add("%" + code7 + "%");

                // Row cap is 50 when no text was given and 100 otherwise; autocomplete callers
                // always get 100.
                string TopString = string.IsNullOrWhiteSpace(Parameters.CustomerCode) ? " LIMIT 50" : " LIMIT 100";

                if (fromAutoComplete)
                {
                    TopString = " LIMIT 100 ";
                }

                // Each non-blank filter appends an AND clause and pushes its value onto Result in
                // the same step, which keeps placeholders and arguments aligned.
                string SpecodeString = "";

                if (!string.IsNullOrWhiteSpace(Parameters.Specode1))
                {
                    SpecodeString += " AND SPECODE= ?";
                    Result.Add(Parameters.Specode1);
                }
                if (!string.IsNullOrWhiteSpace(Parameters.Specode2))
                {
                    SpecodeString += " AND SPECODE2= ?";
                    Result.Add(Parameters.Specode2);
                }
                if (!string.IsNullOrWhiteSpace(Parameters.Specode3))
                {
                    SpecodeString += " AND SPECODE3= ?";
                    Result.Add(Parameters.Specode3);
                }
                if (!string.IsNullOrWhiteSpace(Parameters.Specode4))
                {
                    SpecodeString += " AND SPECODE4= ?";
                    Result.Add(Parameters.Specode4);
                }
                if (!string.IsNullOrWhiteSpace(Parameters.Specode5))
                {
                    SpecodeString += " AND SPECODE5= ?";
                    Result.Add(Parameters.Specode5);
                }

                if (!string.IsNullOrWhiteSpace(Parameters.SalesmanCode))
                {
                    SpecodeString += " AND SALESMAN_CODE = ? ";
                    Result.Add(Parameters.SalesmanCode);
                }

                // 1=1 lets the filter string start with AND. The OR group holds fourteen
                // placeholders over DEFINITION_ and CODE, paired one to one with the first
                // fourteen Result entries; filters and LIMIT follow outside the parentheses.
                string SQL = "SELECT * FROM eCustomerCardDefination  WHERE 1=1 AND (DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR  CODE LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR  CODE LIKE ? COLLATE NOCASE " +
                              " OR  CODE LIKE ? COLLATE NOCASE " +
                              " OR  CODE LIKE ? COLLATE NOCASE " +
                              " OR  CODE LIKE ? COLLATE NOCASE" +
                              " OR  CODE LIKE ? COLLATE NOCASE" +
                              " OR  CODE LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE " +
                              " OR DEFINITION_  LIKE ? COLLATE NOCASE ) " + SpecodeString + " " + TopString ?? "";

                IList<eCustomerCardDefination> customerList = null;

                // Everything from the query onward sits in this try, so a failure in the query or
                // the merge ends the task with null.
                try
                {
                    List<eCustomerCardDefination> customerList1 = null;

                    lock (locker)
                    {
                        customerList1 = _sqLiteConnection.Query<eCustomerCardDefination>(SQL, Result.ToArray());
                    }

                    // When the SQL query returned rows, the in-memory matches are appended after
                    // them. Otherwise the in-memory matches alone become the result.
                    if (customerList1 != null && customerList1.Count > 0)
                    {
                        customerList = new System.Collections.ObjectModel.ObservableCollection<eCustomerCardDefination>();

                        List<eCustomerCardDefination> customerList2 = null;

                        using (CustomerCard cCard = new CustomerCard())
                        {
                            try
                            {
                                // Second search over all cards CustomerCard returns: a card
                                // matches when Code occurs in DEFINITION_ or CODE, compared
                                // lower-cased, upper-cased or as typed. Any exception, including a
                                // card with null DEFINITION_ or CODE, turns this source into null
                                // and keeps the SQL rows.
                                customerList2 = cCard.GetAllCustomerCardDefination().Where(f =>
                                                f.DEFINITION_.ToLower().Contains(Code.ToLower()) ||
                                                f.CODE.ToLower().Contains(Code.ToLower()) ||
                                                f.DEFINITION_.ToUpper().Contains(Code.ToUpper()) ||
                                                f.CODE.ToUpper().Contains(Code.ToUpper()) ||
                                                f.CODE.Contains(Code) ||
                                                f.DEFINITION_.Contains(Code)
                                                ).ToList();
                            }
                            catch (Exception)
                            {
                                customerList2 = null;
                            }

                            if (customerList2 != null && customerList2.Count > 0)
                            {
                                for (int i = 0; i < customerList2.Count; i++)
                                {
                                    eCustomerCardDefination customer = customerList2[i];
                                    customerList1.Add(customer);
                                }
                            }
                        }

                        // customerList1 is non-null in this branch, so this is a copy of the
                        // merged list.
                        customerList = customerList1 != null ? customerList1.ToList() : null;
                    }
                    else
                    {
                        // With no SQL rows, the result is the in-memory matches alone, or null
                        // when there are none, because customerList1 is only created when
                        // customerList3 has entries.
                        List<eCustomerCardDefination> customerList3 = null;

                        using (CustomerCard cCard = new CustomerCard())
                        {
                            try
                            {
                                customerList3 = cCard.GetAllCustomerCardDefination().Where(f =>
                                          f.DEFINITION_.ToLower().Contains(Code.ToLower()) ||
                                          f.CODE.ToLower().Contains(Code.ToLower()) ||
                                          f.DEFINITION_.ToUpper().Contains(Code.ToUpper()) ||
                                          f.CODE.ToUpper().Contains(Code.ToUpper()) ||
                                          f.CODE.Contains(Code) ||
                                          f.DEFINITION_.Contains(Code)
                                          ).ToList();
                            }
                            catch (Exception)
                            {
                                customerList3 = null;
                            }

                            if (customerList3 != null && customerList3.Count > 0)
                            {
                                customerList1 = new List<eCustomerCardDefination>();

                                for (int i = 0; i < customerList3.Count; i++)
                                {
                                    eCustomerCardDefination customer = customerList3[i];
                                    customerList1.Add(customer);
                                }
                            }
                        }

                        customerList = customerList1 != null ? customerList1.ToList() : null;
                    }

                    // Final order is by DEFINITION_ with the default string comparer; a null
                    // result stays null.
                    customerList = customerList != null ? customerList.OrderBy(f => f.DEFINITION_).ToList() : null;

                    return customerList;
                }
                catch (Exception)
                {
                    // Any exception inside the try yields null, the same value as finding nothing,
                    // so callers cannot tell the two apart.
                    return null;
                }
            });
        }

        /// <summary>
        /// Builds the list from today's stops read through RotaLocalDB. With OrderRootTracking,
        /// only completed stops plus the next stop are offered; otherwise every distinct customer
        /// on today's route. There is no try/catch here, so a failure in RotaLocalDB or the query
        /// faults the returned task.
        /// </summary>
        private Task<IList<eCustomerCardDefination>> customerCardListWithRoot()
        {
            {

                return Task.Run(() =>
                {
                    IList<eCustomerCardDefination> customerList = null;

                    List<eRoot> RootList = null;
                    using (RotaLocalDB rota = new RotaLocalDB())
                    {
                        RootList = rota.GetRootList(DateTime.Now.Date);
                    }
                    // No stops for today means a null list, not a fallback to the text search.
                    if (RootList == null || RootList.Count == 0)
                    {
                        return customerList;
                    }

                    // Sorted by OrderNumber because the selection below and ReOrderRootList walk
                    // the stops in this order.
                    RootList = RootList.OrderBy(f => f.OrderNumber).ToList();

                    List<string> customerCodeList = new List<string>();

                    // Example: stops 1 to 4 with stops 1 and 2 completed give the codes of stops 1
                    // and 2, plus stop 3 found as OrderNumber closedOrders.Count + 1. With none
                    // completed, only stop 1 is offered, and a route with no stop numbered 1 gives
                    // null.
                    if (sData.ActiveUser.AuthorizationDetail.OrderRootTracking)
                    {
                        List<eRoot> closedOrders = RootList.Where(c => c.isCompleted).OrderBy(c => c.OrderNumber).ToList();

                        if (closedOrders == null || closedOrders.Count == 0)
                        {
                            eRoot findFirstRootCustomer = RootList.FirstOrDefault(z => z.OrderNumber == 1);
                            if (findFirstRootCustomer == null)
                            {
                                return customerList;
                            }

                            customerCodeList.Add(findFirstRootCustomer.CustomerCode);
                        }
                        else
                        {
                            for (int i = 0; i < closedOrders.Count; i++)
                            {
                                eRoot root = closedOrders[i];
                                customerCodeList.Add(root.CustomerCode);
                            }

                            eRoot findNextRootCustomer = RootList.FirstOrDefault(z => z.OrderNumber == closedOrders.Count + 1);
                            if (findNextRootCustomer != null)
                            {
                                customerCodeList.Add(findNextRootCustomer.CustomerCode);
                            }
                        }
                    }
                    else
                    {
                        // Without order tracking, each customer on the route is queried once,
                        // however many stops it has.
                        var rootGroupList = RootList.GroupBy(f => f.CustomerCode).ToArray();

                        if (rootGroupList != null && rootGroupList.Length > 0)
                        {
                            for (int i = 0; i < rootGroupList.Length; i++)
                            {
                                customerCodeList.Add(rootGroupList[i].Key);
                            }
                        }
                    }

                    // An empty code list returns null here, which also keeps the Substring below
                    // from being given a length of -1.
                    if (customerCodeList == null || customerCodeList.Count == 0)
                    {
                        return customerList;
                    }

                    // One ? per code, bound from CustomerArgs. Three codes build "?,?,?," and the
                    // Substring drops the last comma, giving "?,?,?"; a repeated code is simply
                    // repeated inside IN.
                    string Customers = "";
                    List<object> CustomerArgs = new List<object>();
                    for (int i = 0; i < customerCodeList.Count; i++)
                    {
                        Customers += "?,";
                        CustomerArgs.Add(customerCodeList[i]);
                    }

                    Customers = Customers.Substring(0, Customers.Length - 1);

                    string SQL = "SELECT * FROM eCustomerCardDefination  WHERE CODE IN(" + Customers + ")";

                    lock (locker)
                    {
                        customerList = _sqLiteConnection.Query<eCustomerCardDefination>(SQL, CustomerArgs.ToArray());
                    }

                    // The query gives one row per matching code in database order; ReOrderRootList
                    // rebuilds route order and can emit a customer more than once.
                    if (customerList != null && customerList.Count > 0)
                    {
                        if (sData.ActiveUser.AuthorizationDetail.OrderRootTracking)
                        {
                            customerList = ReOrderRootList(RootList, customerList.ToList(), true);
                        }
                        else
                        {
                            customerList = ReOrderRootList(RootList, customerList.ToList(), false);
                        }
                    }

                    return customerList;
                });

            }
        }

        /// <summary>
        /// Walks the stops in route order. Each stop whose customer was loaded is added with the
        /// stop's CustomerName as DEFINITION_ and the stop's OrderNumber as ROOT_ORDERNUMBER. A
        /// null or empty rootList gives an empty list.
        /// </summary>
        private List<eCustomerCardDefination> ReOrderRootList(List<eRoot> rootList, List<eCustomerCardDefination> customerList, bool orderRoot)
        {
            List<eCustomerCardDefination> rootCustomerList = new List<eCustomerCardDefination>();

            if (rootList != null && rootList.Count > 0)
            {
                eRoot root = null;
                eCustomerCardDefination customer = null;

                // Counts completed stops across the whole route; with orderRoot, the loop ends
                // once the output holds this many entries plus one.
                int closedRootCount = rootList.Count(z => z.isCompleted);

                for (int i = 0; i < rootList.Count; i++)
                {
                    root = rootList[i];
                    // Codes are compared after Trim, so padding on either side does not block a
                    // match. A null CODE or CustomerCode throws, and the calling task has no
                    // catch.
                    customer = customerList.FirstOrDefault(z => z.CODE.Trim() == root.CustomerCode.Trim());

                    if (customer != null)
                    {
                        // A nonzero ROOT_ORDERNUMBER marks a customer object already placed by an
                        // earlier stop, or loaded with a number, so a copy is added instead.
                        // Example: stops 1:A, 2:B, 3:A, with A loaded at 0, set A to 1 and B to 2,
                        // then add a copy of A numbered 3. The copy carries only CODE,
                        // DEFINITION_, BALANCE and ROOT_ORDERNUMBER.
                        if (customer.ROOT_ORDERNUMBER != 0)
                        {
                            eCustomerCardDefination closedCustomer = new eCustomerCardDefination();

                            closedCustomer.CODE = customer.CODE;
                            closedCustomer.DEFINITION_ = root.CustomerName;
                            closedCustomer.BALANCE = customer.BALANCE;
                            closedCustomer.ROOT_ORDERNUMBER = root.OrderNumber;

                            rootCustomerList.Add(closedCustomer);
                        }
                        else
                        {
                            customer.DEFINITION_ = root.CustomerName;
                            customer.ROOT_ORDERNUMBER = root.OrderNumber;
                            rootCustomerList.Add(customer);
                        }
                    }

                    // Counts entries added, not stops visited, so stops whose customer was not
                    // loaded add nothing. Example: 5 stops with 2 completed stop after 3 entries.
                    if (orderRoot && rootCustomerList.Count == closedRootCount + 1)
                    {
                        break;
                    }
                }

            }

            return rootCustomerList;
        }



        /// <summary>
        /// Looks in the local table first and falls back to CustomerCard.GetCustomer when the local
        /// read fails or finds no row. Null when both come up empty or the fallback throws.
        /// </summary>
        public eCustomerCardDefination GetCustomerCard(string CustomerCode)
        {
            try
            {
                string SQL = "SELECT * FROM eCustomerCardDefination WHERE CODE= ?";
                eCustomerCardDefination customerCard = null;

                // This inner catch covers only the local query, so a local failure still reaches
                // the fallback below.
                try
                {
                    lock (locker)
                    {
                        customerCard = _sqLiteConnection.Query<eCustomerCardDefination>(SQL, CustomerCode).FirstOrDefault();
                    }
                }
                catch (Exception)
                {
                    customerCard = null;
                }

                if (customerCard == null)
                {
                    using (CustomerCard cCard = new CustomerCard())
                    {
                        customerCard = cCard.GetCustomer(CustomerCode);
                    }
                }

                return customerCard;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Uses the same two-step lookup as GetCustomerCard, wrapped in an eCustomerCard whose
        /// Top5Products, SalesPerMonth and CustomerRisk stay null. Null when no card is found or
        /// anything throws.
        /// </summary>
        public eCustomerCard customerCardDetail(string CustomerCode)
        {
            eCustomerCard customerCard = null;

            try
            {
                string SQL = "SELECT * FROM eCustomerCardDefination WHERE CODE= ?";
                eCustomerCardDefination customer = null;

                try
                {
                    lock (locker)
                    {
                        customer = _sqLiteConnection.Query<eCustomerCardDefination>(SQL, CustomerCode).FirstOrDefault();
                    }
                }
                catch (Exception)
                {
                    customer = null;
                }

                if (customer == null)
                {
                    using (CustomerCard cCard = new CustomerCard())
                    {
                        customer = cCard.GetCustomer(CustomerCode);
                    }
                }

                if (customer != null)
                {
                    customerCard = new eCustomerCard();
                    customerCard.CardDefination = customer;
                    customerCard.Top5Products = null;
                    customerCard.SalesPerMonth = null;
                    customerCard.CustomerRisk = null;
                }

                return customerCard;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Lists special codes of Parameters.SpecodeType enabled for slot SpecodeNumber: slot n
        /// requires column SPETYPn to equal 1. In autocomplete mode a non-blank Specode also
        /// narrows by text. The result is null when nothing matches, for a SpecodeNumber outside 1
        /// to 5, or on any exception, including a null Parameters.
        /// </summary>
        public List<eSpecodes> SpecodeList(eSpecodeSP Parameters, bool fromAutoComplete = false)
        {
            List<eSpecodes> result = null;

            try
            {
                List<eSpecodes> tmpResult = null;

                lock (locker)
                {
                    if (fromAutoComplete)
                    {
                        // A blank Specode in autocomplete mode gives the same unfiltered slot list
                        // as the non-autocomplete branch.
                        if (String.IsNullOrWhiteSpace(Parameters.Specode))
                        {
                            switch (Parameters.SpecodeNumber)
                            {
                                case 1:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP1 == 1).ToList();
                                    break;
                                case 2:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP2 == 1).ToList();
                                    break;
                                case 3:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP3 == 1).ToList();
                                    break;
                                case 4:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP4 == 1).ToList();
                                    break;
                                case 5:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP5 == 1).ToList();
                                    break;
                            }
                        }
                        else
                        {
                            // An entry matches when Specode occurs in SPECODE or DEFINITION_,
                            // compared upper-cased, lower-cased or as typed.
                            switch (Parameters.SpecodeNumber)
                            {
                                case 1:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP1 == 1 &&
                                    (v.SPECODE.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.DEFINITION_.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.SPECODE.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.DEFINITION_.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.SPECODE.Contains(Parameters.Specode) ||
                                    v.DEFINITION_.Contains(Parameters.Specode))).ToList();
                                    break;
                                case 2:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP2 == 1 &&
                                    (v.SPECODE.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.DEFINITION_.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                         v.SPECODE.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.DEFINITION_.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.SPECODE.Contains(Parameters.Specode) ||
                                    v.DEFINITION_.Contains(Parameters.Specode))).ToList();
                                    break;
                                case 3:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP3 == 1 &&
                                    (v.SPECODE.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.DEFINITION_.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.SPECODE.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.DEFINITION_.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.SPECODE.Contains(Parameters.Specode) ||
                                    v.DEFINITION_.Contains(Parameters.Specode))).ToList();
                                    break;
                                case 4:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP4 == 1 &&
                                    (v.SPECODE.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.DEFINITION_.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.SPECODE.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.DEFINITION_.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.SPECODE.Contains(Parameters.Specode) ||
                                    v.DEFINITION_.Contains(Parameters.Specode))).ToList();
                                    break;
                                case 5:
                                    tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP5 == 1 &&
                                    (v.SPECODE.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.DEFINITION_.ToUpper().Contains(Parameters.Specode.ToUpper()) ||
                                    v.SPECODE.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.DEFINITION_.ToLower().Contains(Parameters.Specode.ToLower()) ||
                                    v.SPECODE.Contains(Parameters.Specode) ||
                                    v.DEFINITION_.Contains(Parameters.Specode))).ToList();
                                    break;
                            }
                        }
                    }
                    else
                    {
                        switch (Parameters.SpecodeNumber)
                        {
                            case 1:
                                tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP1 == 1).ToList();
                                break;
                            case 2:
                                tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP2 == 1).ToList();
                                break;
                            case 3:
                                tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP3 == 1).ToList();
                                break;
                            case 4:
                                tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP4 == 1).ToList();
                                break;
                            case 5:
                                tmpResult = _sqLiteConnection.Table<eSpecodes>().Where(v => v.SPECODETYPE == Parameters.SpecodeType && v.SPETYP5 == 1).ToList();
                                break;
                        }
                    }
                }

                // An empty result is reported as null rather than as an empty list.
                if (tmpResult != null && tmpResult.Count > 0)
                {
                    result = tmpResult.ToList();
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Sets the stored BALANCE of the card with CustomerCode. A code with no row changes
        /// nothing, and any failure is swallowed, so the caller gets no signal either way.
        /// </summary>
        public void UpdateCustomerCardBalance(string CustomerCode, double NewBalance)
        {
            // Argument order follows the placeholders: the balance for SET, then the code for
            // WHERE.
            List<Object> Results = new List<object>();
            Results.Add(NewBalance);
            Results.Add(CustomerCode);

            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Execute("UPDATE eCustomerCardDefination SET BALANCE=? WHERE CODE= ? ", Results.ToArray());
                }
            }
            catch (Exception)
            {

            }
        }


        #endregion
    }
}
