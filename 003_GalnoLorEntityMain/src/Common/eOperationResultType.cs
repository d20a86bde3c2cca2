/*
 * The outcome has two values, and Succeeded is the default zero value.
 */
namespace GalnoLor.EntityMain.Common
{
    public enum eOperationResultType
    {
        Succeeded,
        Failed
    }
}
