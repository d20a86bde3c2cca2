/*
 * Wraps the fiche-related calls for temporary fiches, fiches, stock fiches, common fiches and
 * collections. Each method builds an anonymous parameter object, creates a new ServiceObject<T>
 * and returns the eOperationResult from its GetData call, paired with a route string such as
 * Fiche/SaveFiche. Most methods add the current company from sData, and a few also add the active
 * user. The class declares no fields of its own, so nothing carries over between calls except what
 * sData holds when each method runs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.GPS;

namespace GalnoLor.Mobile.Services.Fiche
{
    public class FicheService : WorkerBase
    {
        /// <summary>
        /// Besides the company and parameters, this call sends sData.ActiveUser; the list and get
        /// calls below send no user.
        /// </summary>
        public async Task<eOperationResult<eTempFiche>> PrepareTempFiche(eTempFicheParameters Parameters)
        {
            var parameters = new { Company = sData.Company, Parameters = Parameters, User = sData.ActiveUser };
            eOperationResult<eTempFiche> Response = new eOperationResult<eTempFiche>();
            ServiceObject<eTempFiche> _ObjService = new ServiceObject<eTempFiche>();
            return await _ObjService.GetData(40, "Fiche/PrepareTempFiche", parameters);
        }

        /// <summary>
        /// Returns a list of eTempFiche summaries, while PrepareTempFiche returns a single
        /// eTempFiche for the same parameter type.
        /// </summary>
        public async Task<eOperationResult<List<eTempFiche>>> FicheList(eTempFicheParameters Parameters)
        {
            eOperationResult<List<eTempFiche>> Response = new eOperationResult<List<eTempFiche>>();
            ServiceObject<List<eTempFiche>> _ObjService = new ServiceObject<List<eTempFiche>>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(120, "Fiche/FicheList", parameters);
        }

        /// <summary>
        /// GetFICHE and GetStockFICHE take the same eTempFicheParameters and differ only in route
        /// and result type: FICHE here, STOCKFICHE below.
        /// </summary>
        public async Task<eOperationResult<FICHE>> GetFICHE(eTempFicheParameters Parameters)
        {
            eOperationResult<FICHE> Response = new eOperationResult<FICHE>();
            ServiceObject<FICHE> _ObjService = new ServiceObject<FICHE>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/GetFiche", parameters);
        }

        public async Task<eOperationResult<STOCKFICHE>> GetStockFICHE(eTempFicheParameters Parameters)
        {
            eOperationResult<STOCKFICHE> Response = new eOperationResult<STOCKFICHE>();
            ServiceObject<STOCKFICHE> _ObjService = new ServiceObject<STOCKFICHE>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/GetStockFiche", parameters);
        }

        /// <summary>
        /// The answer is the bool payload of the returned result, looked up with the same parameter
        /// shape the get and list calls use.
        /// </summary>
        public async Task<eOperationResult<bool>> isFicheCancelled(eTempFicheParameters Parameters)
        {
            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/isFicheCancelled", parameters);
        }

        /// <summary>
        /// The FICHE handed back is the one obtained from GetData, not the object passed in.
        /// </summary>
        public async Task<eOperationResult<FICHE>> SaveFiche(FICHE Fiche)
        {
            eOperationResult<FICHE> Response = new eOperationResult<FICHE>();
            var parameters = new { Fiche = Fiche, Company = sData.Company };
            ServiceObject<FICHE> _ObjService = new ServiceObject<FICHE>();
            return await _ObjService.GetData(120, "Fiche/SaveFiche", parameters);
        }

        /// <summary>
        /// Stamps the status change with who made it and when, then sends that stamp as Info
        /// together with the document numbers and FTIRSIP.
        /// </summary>
        public async Task<eOperationResult<bool>> ChangeFicheStatus(string DocNumbers, string FTIRSIP)
        {

            // Name and Surname of the active user's SysUser, joined by one space.
            string User = sData.ActiveUser.SysUser.Name + " " + sData.ActiveUser.SysUser.Surname;

            // Builds name-date-hour:minute, for example "First Last-<short date>-9:5" at 09:05.
            // Hour and Minute are not zero-padded, and the date follows the current culture's
            // short format.
            string info = User 
                + "-" 
                + System.DateTime.Now.Date.ToShortDateString() 
                + "-" 
                + System.DateTime.Now.Hour 
                + ":" 
                + System.DateTime.Now.Minute;

            // Info is capped at 100 characters. Substring keeps characters 0 to 99, so a
            // 120-character stamp loses its last 20, cutting from the time end first.
            if (info.Length > 100)
            {
                info = info.Substring(0, 100);
            }
            
            // The DocNumbers argument goes out under the key DocNumber, and FTIRSIP is passed
            // through unchanged.
            var parameters = new { Company = sData.Company, DocNumber = DocNumbers, FTIRSIP = FTIRSIP, Info = info };

            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            return await _ObjService.GetData(60, "Fiche/ChangeFicheStatus", parameters);
        }

        /// <summary>
        /// Identifies the document by number, transaction code and customer code, sent under the
        /// keys DocNumber, TRCODE and CUSTOMERCODE.
        /// </summary>
        public async Task<eOperationResult<bool>> DeleteOrderOffer(string DocNumber, int TRCODE, string CustomerCode)
        {
            var parameters = new { Company = sData.Company, DocNumber = DocNumber, TRCODE = TRCODE, CUSTOMERCODE = CustomerCode };

            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            return await _ObjService.GetData(60, "Fiche/DeleteOrderOffer", parameters);
        }

        /// <summary>
        /// Sends the collection with the company read from sData and returns the eCollection from
        /// the call.
        /// </summary>
        public async Task<eOperationResult<eCollection>> SaveCollection(eCollection Collect)
        {
            eOperationResult<eCollection> Response = new eOperationResult<eCollection>();
            eCompanyInfo company = sData.Company;

            var parameters = new
            {
                Collect = Collect,
                Company = company
            };

            ServiceObject<eCollection> _ObjService = new ServiceObject<eCollection>();
            return await _ObjService.GetData(60, "Fiche/SaveCollection", parameters);
        }

        /// <summary>
        /// Sends the fiche to one of two routes, depending on its transaction code.
        /// </summary>
        public async Task<eOperationResult<STOCKFICHE>> SaveStockFiche(STOCKFICHE Fiche)
        {
            eOperationResult<STOCKFICHE> Response = new eOperationResult<STOCKFICHE>();
            ServiceObject<STOCKFICHE> _ObjService = new ServiceObject<STOCKFICHE>();

            // Fiche and Fiche.StockFiche are dereferenced here. TRCODE 25 goes to
            // Fiche/SaveStockFiche with the active user attached; any other code, for example 50,
            // goes to Fiche/SaveCountFicheToGalnoLor with only the company and fiche.
            if (Fiche.StockFiche.TRCODE == 25)
            {
                var parameters = new { Fiche = Fiche, Company = sData.Company, User = sData.ActiveUser };
                Response = await _ObjService.GetData(120, "Fiche/SaveStockFiche", parameters);
            }
            else
            {
                var parameters = new { Company = sData.Company, Fiche = Fiche };
                Response = await _ObjService.GetData(120, "Fiche/SaveCountFicheToGalnoLor", parameters);
            }
            
            // Response holds the result of whichever branch ran.
            return Response;
        }

        /// <summary>
        /// Returns eTempStockFiche summaries rather than the eTempFiche items that FicheList
        /// returns.
        /// </summary>
        public async Task<eOperationResult<List<eTempStockFiche>>> StockFicheList(eTempFicheParameters Parameters)
        {
            eOperationResult<List<eTempStockFiche>> Response = new eOperationResult<List<eTempStockFiche>>();
            ServiceObject<List<eTempStockFiche>> _ObjService = new ServiceObject<List<eTempStockFiche>>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(60, "Fiche/StockFicheList", parameters);
        }

        /// <summary>
        /// Unlike SaveFiche, this call reports only a bool and does not hand back a FICHE.
        /// </summary>
        public async Task<eOperationResult<bool>> SaveCommonFiche(FICHE Fiche)
        {
            var parameters = new { Fiche = Fiche, Company = sData.Company };
            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            return await _ObjService.GetData(120, "Fiche/SaveCommonFiche", parameters);
        }

        /// <summary>
        /// The common-fiche calls by ID send only the ID and status and include no company, unlike
        /// the other fiche calls.
        /// </summary>
        public async Task<eOperationResult<bool>> UpdateCommonStatus(int _ID, int _Status)
        {
            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            var parameters = new { ID = _ID, Status = _Status};
            return await _ObjService.GetData(60, "Fiche/UpdateCommonStatus", parameters);
        }

        public async Task<eOperationResult<bool>> DeleteCommonFiche(int _ID)
        {
            eOperationResult<bool> Response = new eOperationResult<bool>();
            ServiceObject<bool> _ObjService = new ServiceObject<bool>();
            var parameters = new { ID = _ID};
            return await _ObjService.GetData(120, "Fiche/DeleteCommonFiche", parameters);
        }

        /// <summary>
        /// Loads a common fiche by its integer ID alone.
        /// </summary>
        public async Task<eOperationResult<FICHE>> GetCommonFiche(int _ID)
        {
            eOperationResult<FICHE> Response = new eOperationResult<FICHE>();
            ServiceObject<FICHE> _ObjService = new ServiceObject<FICHE>();
            var parameters = new { ID = _ID };
            return await _ObjService.GetData(60, "Fiche/GetCommonFiche", parameters);
        }

        /// <summary>
        /// Unlike the ID-based common-fiche calls, the list call does send the company along with
        /// the filter parameters.
        /// </summary>
        public async Task<eOperationResult<List<eTempFiche>>> CommonFicheList(eTempFicheParameters Parameters)
        {
            eOperationResult<List<eTempFiche>> Response = new eOperationResult<List<eTempFiche>>();
            ServiceObject<List<eTempFiche>> _ObjService = new ServiceObject<List<eTempFiche>>();
            var parameters = new { Company = sData.Company, Parameters = Parameters };
            return await _ObjService.GetData(120, "Fiche/CommonFicheList", parameters);
        }

        /// <summary>
        /// Passes the FICHE itself as the parameter object, with no company wrapper, unlike
        /// SaveFiche.
        /// </summary>
        public async Task<eOperationResult<FICHE>> TestCampaign(FICHE Fiche)
        {
            eOperationResult<FICHE> Response = new eOperationResult<FICHE>();
            ServiceObject<FICHE> _ObjService = new ServiceObject<FICHE>();
            return await _ObjService.GetData(120, "Fiche/TestCampaign", Fiche);
        }
    }
}
