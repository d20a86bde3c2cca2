/*
 * Resolves every given path against the data folder, does the file work synchronously and returns
 * completed tasks. Deleting removes only the files at the folder's top level and keeps subfolders.
 * Copying handles a folder (its top-level files, overwriting) or, when the source is not a folder,
 * a single file. Only IOException becomes false; other exceptions, such as access errors, pass to
 * the caller.
 */
using System.IO;
using System.Threading.Tasks;
using GalnoLor.Mobile.Helper.TransferManager;

namespace GalnoLor.Host
{
    /// <summary>Deletes and copies the app's database files under the host's data folder.</summary>
    public class DBFiles : IDBFiles
    {
        readonly string data;

        public DBFiles(string data) { this.data = data; }

        public Task<bool> DeleteFiles(string FolderPath)
        {
            try
            {
                string folder = Path.Combine(data, FolderPath);
                if (Directory.Exists(folder))
                    foreach (var file in Directory.GetFiles(folder)) File.Delete(file);
                return Task.FromResult(true);
            }
            catch (IOException) { return Task.FromResult(false); }
        }

        public Task<bool> CopyFiles(string Source, string Destination)
        {
            try
            {
                string source = Path.Combine(data, Source), destination = Path.Combine(data, Destination);
                if (Directory.Exists(source))
                {
                    Directory.CreateDirectory(destination);
                    foreach (var file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                    // A missing source file raises FileNotFoundException, which is an IOException,
                    // so the call returns false.
                    File.Copy(source, destination, true);
                }
                return Task.FromResult(true);
            }
            catch (IOException) { return Task.FromResult(false); }
        }
    }
}
