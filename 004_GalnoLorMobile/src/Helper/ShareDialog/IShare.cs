/*
 * Contract for an awaitable share dialog given a title, message and file path.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Helper.ShareDialog
{
    public interface IShare
    {
        Task Show(string title, string message, string filePath);

    }
}
