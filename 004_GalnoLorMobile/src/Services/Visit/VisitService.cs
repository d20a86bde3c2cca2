/*
 * Lists and saves visits by passing the eVisitSP or eVisit straight to ServiceObject.GetData under
 * RootVisit/ routes. No company from sData is added.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.Helper;

namespace GalnoLor.Mobile.Services.Visit
{
    public class VisitService : WorkerBase
    {
        public async Task<eOperationResult<List<eVisit>>> VisitList(eVisitSP Parameters)
        {
            eOperationResult<List<eVisit>> Response = new eOperationResult<List<eVisit>>();
            ServiceObject<List<eVisit>> _ObjService = new ServiceObject<List<eVisit>>();
            return await _ObjService.GetData(60, "RootVisit/VisitList", Parameters);
        }

        /// <summary>
        /// The eVisit handed back is the one obtained from the call, not the Visit passed in.
        /// </summary>
        public async Task<eOperationResult<eVisit>> SaveVisit(eVisit Visit)
        {
            eOperationResult<eVisit> Response = new eOperationResult<eVisit>();
            ServiceObject<eVisit> _ObjService = new ServiceObject<eVisit>();
            return await _ObjService.GetData(60, "RootVisit/SaveVisit", Visit);
        }
    }
}
