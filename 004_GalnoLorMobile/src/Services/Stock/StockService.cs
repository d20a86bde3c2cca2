/*
 * Fills an eStockCardSP from the caller's codes plus settings of the active user and active fiche
 * in sData, then sends it with the company to a stock route. The list call adds price-display,
 * picture and special-code filters, and the single-card call works out a price type instead. Both
 * read sData when called, so the same arguments can yield different requests for a different
 * active user or fiche. A third call saves a barcode with only the company attached.
 */
using System.Threading.Tasks;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess;

namespace GalnoLor.Mobile.Services.Stock
{
    public class StockService : WorkerBase
    {
        public async Task<eOperationResult<eStockCardForList>> stockCardList(string Code, string GroupCode, string GroupCodeArea)
        {
            eOperationResult<eStockCardForList> Response = new eOperationResult<eStockCardForList>();

            eStockCardSP sp = new eStockCardSP();
            
            // Both branches of the conditional yield sData.ActiveUser, so _aciveUser is simply
            // that value; the same holds for _activeFiche.
            eUser _aciveUser = (sData.ActiveUser == null) ? null : sData.ActiveUser;
            eActiveFiche _activeFiche = (sData.ActiveFiche == null) ? null : sData.ActiveFiche;
            
            sp.Code = Code;
            sp.StockGroup = GroupCode;
            sp.StockGroupArea = GroupCodeArea;
            // The price-display and picture flags come straight from the active user's
            // authorization detail and general settings.
            sp.ShowSalesPriceInCardList = _aciveUser.AuthorizationDetail.ShowSalesPriceInCardList;
            sp.GetStockPicture = _aciveUser.GeneralSettings.GetStockPictures;
            // ActiveModule starts at 0 and is replaced by the fiche's Source only when a fiche is
            // active. Without one, CustomerCode also stays unset.
            sp.ActiveModule = 0;
            if (_activeFiche != null)
            {
                sp.CustomerCode = _activeFiche.CustomerCode;
                sp.ActiveModule = _activeFiche.Source;
            }
            if (_aciveUser != null)
            {
                sp.DepartmentNR = _aciveUser.UserDetail.Department.NR;
                sp.BranchNR = _aciveUser.UserDetail.Branch.NR;
                sp.IsCenterBranch = _aciveUser.UserDetail.Branch.IS_CENTEROFFICE;
            }
            // Special codes 1 to 5 and SSqlQuery are copied only when isActiveSSpecodes is true;
            // otherwise they keep eStockCardSP's defaults.
            if (_aciveUser.UserDetail.isActiveSSpecodes)
            {
                sp.Specode1 = _aciveUser.UserDetail.SSpecode1;
                sp.Specode2 = _aciveUser.UserDetail.SSpecode2;
                sp.Specode3 = _aciveUser.UserDetail.SSpecode3;
                sp.Specode4 = _aciveUser.UserDetail.SSpecode4;
                sp.Specode5 = _aciveUser.UserDetail.SSpecode5;
                sp.SSqlQuery = _aciveUser.UserDetail.SSqlQuery;
            }
           
            var parameters = new { Company = sData.Company, Parameters = sp };
            ServiceObject<eStockCardForList> _ObjService = new ServiceObject<eStockCardForList>();
            return await _ObjService.GetData(60, "Stock/StockCardList", parameters);
        }

        public async Task<eOperationResult<eStockCard>> GetStockCard(string Code, string BarcodeCode, bool isDetailPage)
        {
            eOperationResult<eStockCard> Response = new eOperationResult<eStockCard>();

            eStockCardSP sp = new eStockCardSP();

            eUser _aciveUser = (sData.ActiveUser == null) ? null : sData.ActiveUser;
            eActiveFiche _activeFiche = (sData.ActiveFiche == null) ? null : sData.ActiveFiche;

            sp.Code = Code;
            sp.BarcodeCode = BarcodeCode;
            // The price type defaults to 2. An active fiche with InputOutput "G" gives 1, and any
            // other value gives 2.
            int pricetype = 2; 

            if (_activeFiche != null)
            {
                pricetype = _activeFiche.InputOutput == "G" ? 1 : 2;
                sp.CustomerCode = _activeFiche.CustomerCode;
                sp.inputOutput = _activeFiche.InputOutput;

            }
            if (_aciveUser != null)
            {
                sp.DepartmentNR = _aciveUser.UserDetail.Department.NR;
                sp.BranchNR = _aciveUser.UserDetail.Branch.NR;
                sp.IsCenterBranch = _aciveUser.UserDetail.Branch.IS_CENTEROFFICE;
            }
            // Runs after the fiche check, so a detail page always gets price type 0; for example,
            // a fiche with "G" on a detail page ends with 0, not 1.
            if (isDetailPage) { pricetype = 0; }
            sp.isDetailPage = isDetailPage;
            sp.PriceType = pricetype;
            
            var parameters = new { Company = sData.Company, Parameters = sp };
            ServiceObject<eStockCard> _ObjService = new ServiceObject<eStockCard>();
            return await _ObjService.GetData(60, "Stock/GetStockCard", parameters);
        }

        /// <summary>
        /// Returns a string result from Stock/SaveBarcode, sending the barcode with the current
        /// company.
        /// </summary>
        public async Task<eOperationResult<string>> SaveBarcode(eStockBarcode BarCode)
        {
            eOperationResult<string> Response = new eOperationResult<string>();

            var parameters = new { Company = sData.Company, BarCode = BarCode };
            ServiceObject<string> _ObjService = new ServiceObject<string>();
            return await _ObjService.GetData(60, "Stock/SaveBarcode", parameters);
        }
    }
}
