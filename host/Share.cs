/*
 * Shares a file on this machine: Show copies it into the Share subfolder that FolderPath creates
 * under the data folder and logs the share on the phone.
 */
using System.IO;
using System.Threading.Tasks;
using GalnoLor.Mobile.Helper.ShareDialog;
using Platform;

namespace GalnoLor.Host
{
    /// <summary>The share sheet: the file is copied into the data folder's "Share" folder and the share is printed.</summary>
    public class Share : IShare, ISharePath
    {
        readonly string data;
        readonly Phone phone;

        public Share(string data, Phone phone) { this.data = data; this.phone = phone; }

        public string FolderPath()
        {
            string folder = Path.Combine(data, "Share");
            Directory.CreateDirectory(folder);
            return folder;
        }

        public Task Show(string title, string message, string filePath)
        {
            string shared = Path.Combine(FolderPath(), Path.GetFileName(filePath));
            // Skips the copy for a file already in Share, as copying onto itself fails; a
            // same-named file there is overwritten.
            if (Path.GetFullPath(filePath) != shared) File.Copy(filePath, shared, true);
            phone.Log($"[share] {title}: {message} -> {shared}");
            return Task.CompletedTask;
        }
    }
}
