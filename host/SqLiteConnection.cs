using System.IO;
using GalnoLor.Mobile.Helper;

namespace GalnoLor.Host
{
    /// <summary>Opens the app's sqlite-net databases as files under the host's data folder.</summary>
    public class SqLiteConnection : ISqLiteConnection
    {
        readonly string data;

        public SqLiteConnection(string data) { this.data = data; }

        public SQLite.SQLiteConnection GetSqLiteConnection(string Path, string DBName)
        {
            string folder = System.IO.Path.Combine(data, Path ?? "");
            Directory.CreateDirectory(folder);
            return new SQLite.SQLiteConnection(System.IO.Path.Combine(folder, DBName));
        }
    }
}
