/*
 * Reads program data from a company SQLite file without writing to it. Each method takes the
 * instance's lock around one query and turns a failure into null. The settings and authorization
 * reads also report through an out eOperationResult, which is Failed when no row is found or the
 * read throws. The Bluetooth design methods work as a pair: geti2bBluetoothDesigns lists one row
 * per design, then GetBluetoothDesingDetail fetches all steps of the design the caller picked.
 */
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;
using GalnoLor.EntityMain.Printer.Objects.Local;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.lorlarix
{
    /// <summary>
    /// Read-only access to the program tables of the company's lorlarix.db3: mobile companies,
    /// general settings, authorizations, printers and print designs. Printers match the branch by
    /// BranchName, designs by BranchCode; both get the branch name.
    /// </summary>
    public class lorlarixLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public lorlarixLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "lorlarix.db3");
        }

        /// <summary>
        /// Returns every row, with no filter by company or branch.
        /// </summary>
        public List<eCompanyInfo> geti2bMobileCompany()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eCompanyInfo>().ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public eGeneralSettings geti2bGeneralSettings(out eOperationResult<eUser> Result)
        {
            try
            {
                eGeneralSettings settings;
                lock (locker)
                {
                    settings = _sqLiteConnection.Table<eGeneralSettings>().FirstOrDefault();
                }
                // A missing row gives null with a Failed result, and a found row gives a Succeeded
                // result with an empty message.
                Result = settings == null ? new eOperationResult<eUser>(eOperationResultType.Failed, "", "Genel ayarlara ulaşılamadı.")
                                          : new eOperationResult<eUser>(eOperationResultType.Succeeded, "", "");
                return settings;
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eUser>(eOperationResultType.Failed, "", "Genel ayarlara ulaşılamadı.(" + ex.ToString() + ")");
                return null;
            }
        }

        public eAuthorization geti2bAuthorization(string AuthCode, out eOperationResult<eUser> Result)
        {
            try
            {
                eAuthorization auth;
                lock (locker)
                {
                    // AuthCode must match exactly; when several rows share one code, only the
                    // first found is returned.
                    auth = _sqLiteConnection.Table<eAuthorization>().Where(a => a.AuthCode == AuthCode).FirstOrDefault();
                }
                Result = auth == null ? new eOperationResult<eUser>(eOperationResultType.Failed, "", AuthCode + " kodlu yetki bilgisine ulaşılamadı.")
                                      : new eOperationResult<eUser>(eOperationResultType.Succeeded, "", "");
                return auth;
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eUser>(eOperationResultType.Failed, "", "Yetki bilgisine ulaşılamadı.(" + ex.ToString() + ")");
                return null;
            }
        }

        public List<ePrinter> geti2bPrinters(string BranchName)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<ePrinter>().Where(p => p.BranchName == BranchName).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public List<eDesign> geti2bDesigns(string BranchName)
        {
            try
            {
                lock (locker)
                {
                    // The BranchName argument is compared with the BranchCode column here, so the
                    // caller must pass the value stored in BranchCode. Rows come sorted by
                    // OrderNumber.
                    return _sqLiteConnection.Table<eDesign>().Where(d => d.BranchCode == BranchName).OrderBy(d => d.OrderNumber).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// One row per Bluetooth design (a design is stored as one row per step).
        /// </summary>
        public List<eBluetoothDesign> geti2bBluetoothDesigns(string BranchName)
        {
            try
            {
                lock (locker)
                {
                    // Rows are loaded with ToList before grouping, so the grouping runs in memory.
                    // Each DesignName and DesignType pair keeps its first row in the order SQLite
                    // returned. For example, design A with three steps and design B with two steps
                    // give two rows.
                    return _sqLiteConnection.Table<eBluetoothDesign>().Where(d => d.BranchCode == BranchName).ToList()
                                            .GroupBy(d => new { d.DesignName, d.DesignType }).Select(g => g.First()).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Every step of one Bluetooth design, in print order; null when the design has none.
        /// </summary>
        public List<eBluetoothDesign> GetBluetoothDesingDetail(string DesignName, string BranchName)
        {
            try
            {
                List<eBluetoothDesign> steps;
                lock (locker)
                {
                    // DesignType is not part of this filter, so two designs sharing a name in one
                    // branch return their steps mixed, sorted together by OrderNumber.
                    steps = _sqLiteConnection.Table<eBluetoothDesign>().Where(d => d.DesignName == DesignName && d.BranchCode == BranchName).OrderBy(d => d.OrderNumber).ToList();
                }
                // Turning an empty list into null lets one null check cover both a design with no
                // steps and a failed read.
                return steps.Count == 0 ? null : steps;
            }
            catch (Exception) { return null; }
        }
    }
}
