/*
 * Contract for asynchronously deleting a folder's files and copying from a source to a
 * destination, each reporting success as a bool.
 */
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Helper.TransferManager
{
    public interface IDBFiles
    {
        Task<bool> DeleteFiles(string FolderPath);

        Task<bool> CopyFiles(string Source, string Destination);
    }
}
