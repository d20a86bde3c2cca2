/*
 * Fetches the visit list from the server through the visit service after checking the connection.
 * The JSON in ReturnData is turned into the visit model list.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.Services.Visit;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Visit
{
    public class wVisitManager : WorkerBase
    {
        /// <summary>
        /// The server's visit list; null when there is no connection or the call fails.
        /// </summary>
        public async Task<List<eVisit>> VisitList(eVisitSP Parameters)
        {
            List<eVisit> visitList = null;
            // Without a connection the user gets a short message and null. A failed call also
            // returns null, with no message.
            if (await sData.isServerConnected())
            {
                using (VisitService service = new VisitService())
                {
                    eOperationResult<List<eVisit>> Result = await service.VisitList(Parameters);
                    if (Result.IsSucceeded)
                    {
                        // ReturnData is turned into text and parsed again as JSON into eVisit
                        // objects.
                        visitList = JsonConvert.DeserializeObject<List<eVisit>>(Result.ReturnData.ToString());
                    }
                }
            }
            else
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }
            return visitList;
        }
    }
}
