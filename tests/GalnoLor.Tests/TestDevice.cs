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
    /// The platform side the tests give the app: the host's files under a temporary data folder of its own,
    /// toasts kept in a list and, where a phone runs, written to the phone's log.
    /// </summary>
    class TestDevice : ISqLiteConnection, IDBFiles, lorlarix.Helper.IMessage
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "GalnoLorTests" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Toasts = new List<string>();
        public Phone Phone;

        // The files go through the host's own platform side, as in the program.
        public SQLite.SQLiteConnection GetSqLiteConnection(string path, string dbName) => new GalnoLor.Host.SqLiteConnection(Data).GetSqLiteConnection(path, dbName);
        public Task<bool> DeleteFiles(string folder) => new GalnoLor.Host.DBFiles(Data).DeleteFiles(folder);
        public Task<bool> CopyFiles(string source, string destination) => new GalnoLor.Host.DBFiles(Data).CopyFiles(source, destination);
        public void LongAlert(string message) => Toast(message);
        public void ShortAlert(string message) => Toast(message);
        void Toast(string message)
        {
            Toasts.Add(message);
            Phone?.Log("[toast] " + message);
        }
    }
}
