/*
 * Fetches daily summary rows by sending sData.Company and an eDailySummarySP to
 * Report/GetDailySummary, and returns the list result from ServiceObject.GetData unchanged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Report.DailySummary;

namespace GalnoLor.Mobile.Services.Report
{
    public class ReportService : WorkerBase
    {
        public async Task<eOperationResult<List<eDailySummary>>> DailySummary(eDailySummarySP Parameters)
        {
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            eOperationResult<List<eDailySummary>> Response = new eOperationResult<List<eDailySummary>>();
            ServiceObject<List<eDailySummary>> _ObjService = new ServiceObject<List<eDailySummary>>();
            return await _ObjService.GetData(60, "Report/GetDailySummary", parameters);
        }
    }
}
