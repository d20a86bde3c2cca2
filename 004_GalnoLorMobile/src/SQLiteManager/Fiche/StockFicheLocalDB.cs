/*
 * Manages local stock fiches and their lines in TempStockFiche.db3. PrepareStockFiche builds an
 * unsaved header from the active user. Callers then insert it, add lines with
 * AddOrUpdateStockFicheLine and call SaveFiche, which requires at least one line. Every database
 * touch goes through one connection guarded by a per-instance lock. Writes report through an out
 * eOperationResult, and reads return null on error.
 */
using GalnoLor.EntityMain.User;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.Fiche
{
    /// <summary>
    /// Keeps stock fiche headers (eTempStockFiche) and their lines (eTempStockLine) in
    /// TempStockFiche.db3 under the company database path. STATUS 0 is an open draft, 2 a saved
    /// fiche waiting to be sent and 3 a sent one. The ID columns are the auto-increment keys.
    /// </summary>
    public class StockFicheLocalDB : WorkerBase
    {
        /// <summary>
        /// One connection per instance, opened in the constructor and used by every method.
        /// </summary>
        private SQLiteConnection _sqLiteConnection;
        private readonly object locker = new object();

        public StockFicheLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "TempStockFiche.db3");
            lock (locker)
            {
                // ImplicitPK makes a property named ID the primary key even without an attribute,
                // and AutoIncPK makes it auto-increment.
                _sqLiteConnection.CreateTable<eTempStockFiche>(CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
                _sqLiteConnection.CreateTable<eTempStockLine>(CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
            }
        }

        #region FICHE

        /// <summary>
        /// Builds a new, unsaved header for the active user. Nothing is written here.
        /// </summary>
        public eTempStockFiche PrepareStockFiche(eTempFicheParameters Parameters, out eOperationResult<eTempStockFiche> Result)
        {
            // Without a logged-in user the header cannot be filled, so this fails before anything
            // is built.
            if (sData.ActiveUser == null)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "Aktif kullanıcı bulunamadı.");
                return null;
            }
            try
            {
                eUser User = sData.ActiveUser;
                eTempStockFiche Fiche = new eTempStockFiche();
                Fiche.GUID = sData.GUID();
                Fiche.STATUS = 0;
                Fiche.TRCODE = Parameters.TRCODE;
                // Only the time is stamped here, as 24-hour "HH:mm" (a quarter past two in the
                // afternoon becomes 14:15). DATE is left to the caller.
                Fiche.TIME = DateTime.Now.ToString("HH:mm");
                // A missing department becomes 0. Branch, warehouse and salesman are read without
                // checks, so a null there throws and ends in the Failed result below.
                Fiche.DEPARTMENT_NR = User.UserDetail.Department == null ? 0 : User.UserDetail.Department.NR;
                Fiche.MAIN_BRANCH_NR = User.UserDetail.Branch.NR;
                Fiche.MAIN_WAREHOUSE_NR = User.UserDetail.Warehouse.NR;
                Fiche.SALESMAN_CODE = User.UserDetail.Salesman.CODE;
                Fiche.SALESMANNAME = User.UserDetail.Salesman.DEFINITION_;
                Fiche.USER_CASH_CODE = User.UserDetail.DefaultPaymentCash;

                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Succeeded, "PrepareStockFiche", "Fiş başarıyla oluşturuldu");
                return Fiche;
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "PrepareStockFiche", ex.ToString());
                return null;
            }
        }

        public void InsertFiche(eTempStockFiche s, out eOperationResult<eTempStockFiche> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Insert(s);
                }
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla eklendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        public void UpdateFiche(eTempStockFiche s, out eOperationResult<eTempStockFiche> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Update(s);
                }
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla güncellendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "", "Güncelleme başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Deletes the header and then its lines.
        /// </summary>
        public void DeleteFiche(eTempStockFiche s, out eOperationResult<eTempStockFiche> Result)
        {
            try
            {
                lock (locker)
                {
                    // Both deletes share one lock but no transaction. Lines are matched by the
                    // header's FICHE_ID.
                    _sqLiteConnection.Delete<eTempStockFiche>(s.ID);
                    _sqLiteConnection.Execute("DELETE FROM eTempStockLine WHERE FICHE_ID = ?", s.ID);
                }
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla silindi.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Refuses a fiche without lines; otherwise marks it STATUS 2 (waiting to be sent).
        /// </summary>
        public void SaveFiche(eTempStockFiche s, out eOperationResult<eTempStockFiche> Result)
        {
            try
            {
                // GetLineList returns null on error, and that counts as an empty list here.
                List<eTempStockLine> LineList = GetLineList(s.ID);
                if (LineList == null || LineList.Count == 0)
                {
                    Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "", "Ürün listesi boş. Fiş kaydı yapılamaz.");
                    return;
                }
                // Set on the caller's object before the update. If the update throws, the object
                // still reads 2 while the stored row does not.
                s.STATUS = 2;
                lock (locker)
                {
                    _sqLiteConnection.Update(s);
                }
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Succeeded, "", "Kayıt başarıyla eklendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockFiche>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        /// <summary>
        /// Fiches of one status and TRCODE between two "yyyy-MM-dd" dates; only the salesman's own
        /// with OnlyOwnFiches.
        /// </summary>
        public List<eTempStockFiche> GetStockFicheList(eTempFicheParameters Parameters)
        {
            // Parameter order must follow the order of the ? marks in the query. DATE is compared
            // as text, which works because "yyyy-MM-dd" strings sort in date order.
            List<object> Params = new List<object> { Parameters.BeginDate, Parameters.EndDate, Parameters.Status, Parameters.TRCODE };
            string sqlQuery = "SELECT * FROM eTempStockFiche WHERE DATE >=? AND DATE <=? AND STATUS=? AND TRCODE=? ";
            if (Parameters.OnlyOwnFiches)
            {
                Params.Add(Parameters.SalesmanCode);
                // The leading space keeps the added condition apart from the base query.
                sqlQuery += " AND SALESMAN_CODE=? ";
            }
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Query<eTempStockFiche>(sqlQuery, Params.ToArray());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The salesman's open draft (STATUS 0) of this TRCODE, or null.
        /// </summary>
        public eTempStockFiche isExistActiveStockFiche(eTempFicheParameters Parameters)
        {
            try
            {
                eTempStockFiche tempFiche;
                lock (locker)
                {
                    // Takes the first STATUS 0 row of this TRCODE and salesman, so at most one
                    // draft is resumed even if several exist.
                    tempFiche = _sqLiteConnection.Table<eTempStockFiche>().Where(f => f.TRCODE == Parameters.TRCODE && f.SALESMAN_CODE == Parameters.SalesmanCode && f.STATUS == 0).FirstOrDefault();
                }
                if (tempFiche != null)
                {
                    // A short message tells the user that an unfinished fiche was found and will
                    // be reused.
                    sData.ShortMessage("Tamamlanmamış fiş bulundu.");
                }
                return tempFiche;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public eTempStockFiche GetStockFiche(int ID)
        {
            try
            {
                lock (locker)
                {
                    // Find returns null when no row has this ID.
                    return _sqLiteConnection.Find<eTempStockFiche>(ID);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The header with its lines; StockFiche is null when the ID is unknown.
        /// </summary>
        public STOCKFICHE GetStockFICHE(int ID)
        {
            // The wrapper itself is never null; callers check StockFiche.
            STOCKFICHE fiche = new STOCKFICHE();
            fiche.StockFiche = GetStockFiche(ID);
            if (fiche.StockFiche != null)
            {
                fiche.StockLine = GetLineList(ID);
            }
            return fiche;
        }

        /// <summary>
        /// Saved fiches (STATUS 2) of one TRCODE with their lines; null when there are none.
        /// </summary>
        public List<STOCKFICHE> FicheListWilBeSaved(int TRCODE)
        {
            List<eTempStockFiche> headers;
            try
            {
                lock (locker)
                {
                    headers = _sqLiteConnection.Table<eTempStockFiche>().Where(s => s.TRCODE == TRCODE && s.STATUS == 2).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
            // No matching headers gives null rather than an empty list, so callers must check for
            // null.
            if (headers.Count == 0)
            {
                return null;
            }
            // Loads lines per header, each load taking the lock separately.
            return headers.Select(h => new STOCKFICHE() { StockFiche = h, StockLine = GetLineList(h.ID) }).ToList();
        }
        #endregion

        #region LINE

        /// <summary>
        /// Updates the line, or inserts it as the fiche's next line number.
        /// </summary>
        public void AddOrUpdateStockFicheLine(eTempStockLine Line, bool isUpdate, out eOperationResult<eTempStockLine> Result)
        {
            try
            {
                lock (locker)
                {
                    if (isUpdate)
                    {
                        _sqLiteConnection.Update(Line);
                    }
                    else
                    {
                        Line.LINE_NUMBER = _sqLiteConnection.ExecuteScalar<int>("SELECT IFNULL(MAX(LINE_NUMBER),0) FROM eTempStockLine WHERE FICHE_ID = ?", Line.FICHE_ID) + 1;
                        _sqLiteConnection.Insert(Line);
                    }
                }
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Succeeded, "", isUpdate ? "Kayıt başarıyla güncellendi.." : "Kayıt başarıyla eklendi..");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "", "Kayıt başarısız.(" + ex.ToString() + ")");
            }
        }

        public void DeleteLine(eTempStockLine Line, out eOperationResult<eTempStockLine> Result)
        {
            // A null line is reported as a failure instead of throwing.
            if (Line == null)
            {
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "", "Silinecek kayıt bilgisine ulaşılamadı.");
                return;
            }
            try
            {
                lock (locker)
                {
                    // The remaining lines keep their numbers; nothing is renumbered.
                    _sqLiteConnection.Delete<eTempStockLine>(Line.ID);
                }
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Succeeded, "", "Kayıt başarıyla silindi.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "", "İşlem başarısız.Kayıt silinemedi.(" + ex.ToString() + ")");
            }
        }

        public List<eTempStockLine> GetLineList(int FicheID)
        {
            try
            {
                lock (locker)
                {
                    // Ordered by LINE_NUMBER, which is the order the lines were added.
                    return _sqLiteConnection.Table<eTempStockLine>().Where(s => s.FICHE_ID == FicheID).OrderBy(s => s.LINE_NUMBER).ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
