using System;
using System.Linq;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.LocalDB;

namespace GalnoLor.Mobile.SQLiteManager.Login
{
    /// <summary>
    /// The device's printer and camera settings row in Printer.db3, beside Login.db3 in the
    /// device's data folder.
    /// </summary>
    public class PrinterManager : WorkerBase
    {
        private SQLite.SQLiteConnection _sqLiteConnection;
        private object locker = new object();
        public PrinterManager()
        {
            _sqLiteConnection = Xamarin.Forms.DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection("", "Printer.db3");
            _sqLiteConnection.CreateTable<PrinterSettings>();
        }
        /// <summary>
        /// The stored row, or null when none is saved yet.
        /// </summary>
        public PrinterSettings Get()
        {
            lock (locker)
            {
                return _sqLiteConnection.Table<PrinterSettings>().FirstOrDefault();
            }
        }
        public int Insert(PrinterSettings Settings)
        {
            lock (locker)
            {
                return _sqLiteConnection.Insert(Settings);
            }
        }
        /// <summary>
        /// Deletes the stored rows and returns their count, or -1 when the delete fails.
        /// </summary>
        public int Delete()
        {
            try
            {
                lock (locker)
                {
                    return _sqLiteConnection.DeleteAll<PrinterSettings>();
                }
            }
            catch (Exception) { return -1; }
        }
    }
}
