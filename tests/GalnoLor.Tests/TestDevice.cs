using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using Platform;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The platform side the tests give the app: its files under a temporary data folder of its own,
    /// toasts kept in a list and, where a phone runs, written to the phone's log.
    /// </summary>
    class TestDevice : ISqLiteConnection, IDBFiles, lorlarix.Helper.IMessage
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "GalnoLorTests" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Toasts = new List<string>();
        public Phone Phone;

        public SQLite.SQLiteConnection GetSqLiteConnection(string path, string dbName)
        {
            Directory.CreateDirectory(Path.Combine(Data, path));
            return new SQLite.SQLiteConnection(Path.Combine(Data, path, dbName));
        }
        public Task<bool> DeleteFiles(string folder)
        {
            foreach (var f in Directory.GetFiles(Path.Combine(Data, folder))) File.Delete(f);
            return Task.FromResult(true);
        }
        public Task<bool> CopyFiles(string source, string destination)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Data, destination)));
            File.Copy(Path.Combine(Data, source), Path.Combine(Data, destination), true);
            return Task.FromResult(true);
        }
        public void LongAlert(string message) => Toast(message);
        public void ShortAlert(string message) => Toast(message);
        void Toast(string message)
        {
            Toasts.Add(message);
            Phone?.Log("[toast] " + message);
        }
    }
}
