/*
 * Contract that returns an SQLite connection for a folder path and database name.
 */
using SQLite;

namespace GalnoLor.Mobile.Helper
{
    public interface ISqLiteConnection
    {
        SQLiteConnection GetSqLiteConnection(string Path,string DBName);
    }
}
