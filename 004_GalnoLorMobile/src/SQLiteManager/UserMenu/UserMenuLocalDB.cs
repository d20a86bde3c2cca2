/*
 * Stores favourite menu items in a company SQLite file. GetList reads one MenuNumber group, and
 * IsExistFavoriteItem says whether any favourite exists at all. Insert and Delete never throw;
 * each hands back an eOperationResult through an out parameter, which is Failed with the exception
 * text appended when the SQLite call throws.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.UserMenu;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.SQLiteManager.UserMenu
{
    /// <summary>
    /// The user's favourite menu items in UserMenu.db3 under the company database path. An item
    /// is known by its MenuName within its MenuNumber group.
    /// </summary>
    public class UserMenuLocalDB : WorkerBase
    {
        private SQLiteConnection _sqLiteConnection;
        /// <summary>
        /// The lock belongs to the instance, so it orders only the calls made through this object.
        /// </summary>
        private readonly object locker = new object();

        public UserMenuLocalDB()
        {
            _sqLiteConnection = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "UserMenu.db3");
            lock (locker)
            {
                _sqLiteConnection.CreateTable<eUserMenu>();
            }
        }

        public List<eUserMenu> GetList(int MenuNumber)
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.Table<eUserMenu>().Where(m => m.MenuNumber == MenuNumber).ToList();
                }
            }
            catch (Exception) { return null; }
        }

        public bool IsExistFavoriteItem()
        {
            try
            {
                lock (locker)
                {
                    // Counts the whole table regardless of MenuNumber, so a favourite in any group
                    // gives true. A failed read also gives false, the same as an empty table.
                    return _sqLiteConnection.Table<eUserMenu>().Count() > 0;
                }
            }
            catch (Exception) { return false; }
        }

        public void Insert(eUserMenu Menu, out eOperationResult<eUserMenu> Result)
        {
            try
            {
                lock (locker)
                {
                    _sqLiteConnection.Insert(Menu);
                }
                // The result is built only after Insert returns, so a throwing insert lands in the
                // catch and reports Failed.
                Result = new eOperationResult<eUserMenu>(eOperationResultType.Succeeded, "", "Favorilere eklendi.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eUserMenu>(eOperationResultType.Failed, "", "Favorilere eklenemedi.(" + ex.ToString() + ")");
            }
        }

        public void Delete(eUserMenu Menu, out eOperationResult<eUserMenu> Result)
        {
            try
            {
                lock (locker)
                {
                    // Matches by MenuName and MenuNumber, not by the primary key, so every row
                    // with that pair is removed. The changed row count is not checked, so zero
                    // matches still reports Succeeded.
                    _sqLiteConnection.Execute("DELETE FROM eUserMenu WHERE MenuName = ? AND MenuNumber = ?", Menu.MenuName, Menu.MenuNumber);
                }
                Result = new eOperationResult<eUserMenu>(eOperationResultType.Succeeded, "", "Favorilerden çıkarıldı.");
            }
            catch (Exception ex)
            {
                Result = new eOperationResult<eUserMenu>(eOperationResultType.Failed, "", "Favorilerden çıkarılamadı.(" + ex.ToString() + ")");
            }
        }
    }
}
