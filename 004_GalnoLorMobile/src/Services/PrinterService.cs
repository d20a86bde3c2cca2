using System.Threading.Tasks;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;

namespace GalnoLor.Mobile.Services
{
    /// <summary>
    /// Sends a print job to the printer service at the login settings' PrinterAdress.
    /// </summary>
    public class PrinterService<T> : ServiceObject<T>
    {
        protected override string Address()
        {
            return sData.LocalDb?.PrinterAdress;
        }

        public Task<eOperationResult<T>> PrintData(int timeoutSeconds, string route, T payload)
        {
            return GetData(timeoutSeconds, route, payload);
        }
    }
}
