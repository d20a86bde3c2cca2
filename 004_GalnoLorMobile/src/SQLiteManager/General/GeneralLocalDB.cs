/*
 * Reads lookup data such as branches, departments, warehouses, stock groups, pay plans, salesmen,
 * visit lookups, projects, conditions, contracts and barcodes from a local SQLite file. The
 * constructor opens one connection through the Xamarin.Forms dependency service, and every method
 * shares it, running each query inside a lock on one shared object. Many queries filter by the
 * active user's department and branch, read from sData at call time, so a user must be set before
 * they run. Every method catches all exceptions and returns null, or an empty string for the
 * barcode lookup, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.EntityMain.Common.Contract;
using GalnoLor.EntityMain.Common.Department;
using GalnoLor.EntityMain.Common.PayPlan;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.Common;
using Xamarin.Forms;
using GalnoLor.EntityMain.Root_VisitEntity.Visit;

namespace GalnoLor.Mobile.SQLiteManager.General
{
    public class GeneralLocalDB : WorkerBase
    {
        /// <summary>
        /// Opened once per instance and reused by every query, never reopened.
        /// </summary>
        private SQLite.SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// The lock object belongs to each instance, so two GeneralLocalDB objects on the same file
        /// are not serialized against each other.
        /// </summary>
        private object locker = new object();
        public GeneralLocalDB()
        {
            string DatabaseFileName = "General.db3";
            // The folder comes from sData, so the company path must be known before this class is
            // created; the platform's ISqLiteConnection implementation joins it with the file
            // name.
            string DatabaseDirectoryPath = sData.CompanyDBPath();
            _sqLiteConnection = Xamarin.Forms.DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(DatabaseDirectoryPath, DatabaseFileName);
        }
        public List<eBranch> GetBranchList()
        {
            try
            {
                lock (locker)
                {
                    // If ActiveUser or its detail is null, the exception is caught and null is
                    // returned, so callers must tell null (failure) apart from an empty list (no
                    // branches).
                    return _sqLiteConnection.Table<eBranch>().Where(s => s.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR).ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eDepartment> GetDepartmentList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eDepartment>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eWareHouse> GetWareHouseList(int BranchNumber)
        {
            try
            {
                lock (locker)
                {
                    // Filters only on the branch number passed in, with no department or user
                    // check.
                    return _sqLiteConnection.Table<eWareHouse>().Where(s => s.BRANCHNR == BranchNumber).ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eStockGroup> StockMainGroup()
        {
            try
            {
                lock (locker)
                {
                    // Rows with BRANCH_NR -1 match any branch: for a user in branch 3, groups with
                    // branch 3 or -1 in the user's department are returned.
                    return _sqLiteConnection.Table<eStockGroup>().Where(w => w.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (w.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || w.BRANCH_NR == -1)).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public List<ePayPlan> GetPayPlanList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<ePayPlan>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eSalesman> GetSalesmanList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eSalesman>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public eSalesman GetSalesman(string SalesmanCode)
        {
            try
            {
                lock (locker)
                {
                    // sqlite-net Get throws when no row matches, so an unknown code ends in the
                    // catch and yields null, the same as a database error.
                    return _sqLiteConnection.Get<eSalesman>(s => s.CODE == SalesmanCode);
                }
            }
            catch (Exception) { return null; }
        }
        public List<eVisitType> VisitTypeList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eVisitType>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eVisitDepartment> VisitDepartmentList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eVisitDepartment>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eVisitCustomerType> CustomerTypeList()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eVisitCustomerType>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eProject> GetProjectList()
        {
            try
            {
                lock (locker)
                {
                    // Projects accept the user's department or -1 and have no branch filter.
                    return _sqLiteConnection.Table<eProject>().Where(z => z.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR || z.DEPARTMENT_NR == -1).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public List<eCondition> GetConditionList()
        {
            try
            {
                lock (locker)
                {
                    // Unlike projects, only an exact department match counts; rows marked -1 are
                    // left out.
                    return _sqLiteConnection.Table<eCondition>().Where(z => z.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR).ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eContract> GetContractList()
        {
            try
            {
                lock (locker)
                {
                    // Both department and branch must match exactly, with no -1 fallback, so
                    // contracts stored for another branch are not returned.
                    return _sqLiteConnection.Table<eContract>().Where(z => z.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && z.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR).ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public string GetStockCodeFromBarcode(string BarcodeCode)
        {
            try
            {
                lock (locker)
                {
                    // An unknown barcode makes Get throw, so this returns an empty string rather
                    // than null; callers should test for an empty string.
                    return _sqLiteConnection.Get<eStockBarcode>(s => s.BARCODE == BarcodeCode).ITEMCODE;
                }
            }
            catch (Exception) { return ""; }
        }
        public List<eKosulMaster> GetMasterConditionList()
        {
            try
            {
                lock (locker)
                {
                    // Compares these two columns with the user's department and branch numbers,
                    // the same pairing that contracts use.
                    return _sqLiteConnection.Table<eKosulMaster>().Where(z => z.ISLETME_KODU == sData.ActiveUser.UserDetail.Department.NR && z.SUBE_KODU == sData.ActiveUser.UserDetail.Branch.NR).ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eKosulGenel> GetGeneralConditionList()
        {
            try
            {
                lock (locker)
                {
                    // Returns every row without any user filter.
                    return _sqLiteConnection.Table<eKosulGenel>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
        public List<eKosulDetay> GetDetailConditionList()
        {
            try
            {
                lock (locker)
                {
                    // Also unfiltered; any narrowing to the user's rows happens outside this
                    // class.
                    return _sqLiteConnection.Table<eKosulDetay>().ToList();
                }
            }
            catch (Exception) { return null; }
        }
    }
}
