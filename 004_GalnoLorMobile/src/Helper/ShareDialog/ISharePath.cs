/*
 * Contract that returns a folder path as a string, grouped with the share dialog.
 */
namespace GalnoLor.Mobile.Helper.ShareDialog
{
    public interface ISharePath
    {
        string FolderPath();

    }
}
