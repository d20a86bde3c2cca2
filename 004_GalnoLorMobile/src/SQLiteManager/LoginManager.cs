using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.LocalDB;

namespace GalnoLor.Mobile.SQLiteManager
{
    /// <summary>
    /// The device's login settings row in Login.db3. The file sits in the device's data folder,
    /// not in a company folder, since it is read before any company is known.
    /// </summary>
    public class LoginManager : WorkerBase
    {
        private SQLite.SQLiteConnection _sqLiteConnection;
        private object locker = new object();
        public LoginManager()
        {
            _sqLiteConnection = Xamarin.Forms.DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection("", "Login.db3");
            _sqLiteConnection.CreateTable<LoginSettings>();
        }
        /// <summary>
        /// The stored row, or null when none is saved yet.
        /// </summary>
        public LoginSettings Get()
        {
            lock (locker)
            {
                return _sqLiteConnection.Table<LoginSettings>().FirstOrDefault();
            }
        }
        public int Insert(LoginSettings Settings)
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
                    return _sqLiteConnection.DeleteAll<LoginSettings>();
                }
            }
            catch (Exception) { return -1; }
        }
        /// <summary>
        /// SHA-256 of the text as upper-case hex; the same text always gives the same code.
        /// </summary>
        public string Hash(string Text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] bytes = sha.ComputeHash(Encoding.UTF8.GetBytes(Text ?? ""));
                return string.Concat(bytes.Select(b => b.ToString("X2")));
            }
        }
    }
}
