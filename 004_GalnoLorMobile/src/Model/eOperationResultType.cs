/*
 * Outcome codes for operations, with Succeeded as 0 and Failed as 1.
 */
namespace GalnoLor.Mobile.Model
{
    public enum eOperationResultType
    {
        Succeeded = 0, Failed = 1
    }
}
