/*
 * Provides two read calls for order delivery. Each sends sData.Company with the caller's
 * eTempFicheParameters to a route under Fiche/ and returns the ServiceObject result as is.
 */
using System.Threading.Tasks;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;

namespace GalnoLor.Mobile.Services.Order
{
    public class OrderService : WorkerBase
    {
        /// <summary>
        /// The result is typed as a single eTempFiche, not a list as in FicheList.
        /// </summary>
        public async Task<eOperationResult<eTempFiche>> NotDeliveredOrders(eTempFicheParameters Parameters)
        {
            eOperationResult<eTempFiche> Response = new eOperationResult<eTempFiche>();
            ServiceObject<eTempFiche> _ObjService = new ServiceObject<eTempFiche>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/NotDeliveredOrders", parameters);
        }

        /// <summary>
        /// Returns a full FICHE for delivering an order, using the same parameter shape as
        /// NotDeliveredOrders.
        /// </summary>
        public async Task<eOperationResult<FICHE>> GetOrderDeliveryFiche(eTempFicheParameters Parameters)
        {
            eOperationResult<FICHE> Response = new eOperationResult<FICHE>();
            ServiceObject<FICHE> _ObjService = new ServiceObject<FICHE>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/GetOrderDeliveryFiche", parameters);
        }
    }
}
