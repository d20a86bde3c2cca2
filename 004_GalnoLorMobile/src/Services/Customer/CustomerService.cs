/*
 * Client calls for customer data. Each method builds a request from the session state in sData,
 * sends it to a named Customer endpoint through a new ServiceObject<T>.GetData call, and returns
 * the awaited result unchanged. The list and detail requests wrap their parameters with
 * sData.Company in an anonymous object, and the save request wraps the customer card the same way.
 * The GPS update sends its eGPS argument directly, after writing the company ID onto it. The class
 * keeps no state of its own beyond what sData holds.
 */
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using System;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Services.Customer
{
   public class CustomerService :WorkerBase
    {
        /// <summary>
        /// Requires sData.ActiveUser with UserDetail, its Branch and Department, and
        /// AuthorizationDetail all set. A null among them throws NullReferenceException before any
        /// request is sent.
        /// </summary>
        public async Task<eOperationResult<eCustomerCardDefination>> customerCardList(string Code)
        {
            eOperationResult<eCustomerCardDefination> operationResult = new eOperationResult<eCustomerCardDefination>();
            eCustomerCardSP parameters = new eCustomerCardSP();
            parameters.CustomerCode = Code;
            // When the user's customer special codes are active, the request carries the user's
            // five codes, SQL query and salesman code. Otherwise those parameters keep
            // eCustomerCardSP's defaults.
            if (sData.ActiveUser.UserDetail.isActiveCSpecodes == true)
            {
                parameters.Specode1 = sData.ActiveUser.UserDetail.CSpecode1;
                parameters.Specode2 = sData.ActiveUser.UserDetail.CSpecode2;
                parameters.Specode3 = sData.ActiveUser.UserDetail.CSpecode3;
                parameters.Specode4 = sData.ActiveUser.UserDetail.CSpecode4;
                parameters.Specode5 = sData.ActiveUser.UserDetail.CSpecode5;
                parameters.SqlQuery = sData.ActiveUser.UserDetail.CSqlQuery;
                parameters.SalesmanCode = sData.ActiveUser.UserDetail.CSPlasiyerCode;
            }

            //Rota Kontrol
            if (sData.ActiveUser.AuthorizationDetail.RootTracking)
            {
                // With route tracking on, the request carries today's date and the user's code,
                // and the order flag follows OrderRootTracking.
                parameters.RootEnable = true;
                parameters.RootOrderEnable = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                parameters.RootUserCode = sData.ActiveUser.SysUser.Code;
                parameters.RootDate = DateTime.Now.Date;

            }

            // Branch and department are sent on every call, whatever the two flags above.
            parameters.IsCenterBranch = sData.ActiveUser.UserDetail.Branch.IS_CENTEROFFICE;
            parameters.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
            parameters.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
            object sendData = new
            {
                Company = sData.Company,
                Parameters = parameters
            };

            ServiceObject<eCustomerCardDefination> service = new ServiceObject<eCustomerCardDefination>();
            operationResult = await service.GetData(40, "Customer/CustomerList", sendData);

            return operationResult;
   
        }
        /// <summary>
        /// Sends only the customer code, without the special-code, route or branch filters that
        /// customerCardList adds.
        /// </summary>
        public async Task<eOperationResult<eCustomerCard>> customerCardDetail(string CustomerCode)
        {
            eOperationResult<eCustomerCard> operationResult = new eOperationResult<eCustomerCard>();
            eCustomerCardSP parameters = new eCustomerCardSP();
            parameters.CustomerCode = CustomerCode;
            object sendData = new
            {
                Company = sData.Company,
                Parameters = parameters
            };

            ServiceObject <eCustomerCard> service = new ServiceObject<eCustomerCard>();
            operationResult = await service.GetData(60, "Customer/CustomerCardDetail", sendData);

            return operationResult;

        }
        public async Task<eOperationResult<eGPS>> updateCustomerGPSCoordinates(eGPS Parameters)
        {
            eOperationResult<eGPS> operationResult = new eOperationResult<eGPS>();
            // Writes the company ID into the caller's eGPS object, so the caller still sees that
            // change after the call returns.
            Parameters.CompanyID = sData.Company.ID;

            ServiceObject<eGPS> service = new ServiceObject<eGPS>();
            operationResult = await service.GetData(60, "Customer/UpdateCustomerGPSCoordinates", Parameters);
            return operationResult;
        }

        /// <summary>
        /// Sends the whole card together with sData.Company. The result uses string as its type
        /// argument.
        /// </summary>
        public async Task<eOperationResult<string>> saveCustomerCard(eCustomerCard Customer)
        {
            eOperationResult<string> operationResult = new eOperationResult<string>();
            
            object sendData = new
            {
                Company = sData.Company,
                Customer = Customer,
            };
            ServiceObject<string> service = new ServiceObject<string>();
            operationResult = await service.GetData(60, "Customer/SaveCustomerCard", sendData);
            return operationResult;
        }
    }
}
