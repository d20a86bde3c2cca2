using System.Threading.Tasks;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Licence;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services.User;
using Newtonsoft.Json;

namespace GalnoLor.Mobile.Worker.User
{
    /// <summary>
    /// Sign-in and device licence checks over UserService.
    /// </summary>
    public class wUserManager : WorkerBase
    {
        /// <summary>
        /// The signed-in user, or null after showing the server's reason.
        /// </summary>
        public async Task<eUser> CheckUser(eCompanyInfo Company, UserSP Parameters)
        {
            using (UserService service = new UserService())
            {
                eOperationResult<eUser> result = await service.CheckUser(Company, Parameters);
                if (result.IsSucceeded && result.ReturnData != null)
                {
                    return JsonConvert.DeserializeObject<eUser>(result.ReturnData.ToString());
                }
                sData.ShortMessage(result.Message);
                return null;
            }
        }

        /// <summary>
        /// The device's licence record; on success ReturnData holds it as an eDeviceLicence.
        /// </summary>
        public async Task<eOperationResult<eDeviceLicence>> CheckLicence(eDeviceLicence Licence)
        {
            using (UserService service = new UserService())
            {
                eOperationResult<eDeviceLicence> result = await service.CheckDeviceLicence(Licence);
                if (result.IsSucceeded && result.ReturnData != null)
                {
                    result.ReturnData = JsonConvert.DeserializeObject<eDeviceLicence>(result.ReturnData.ToString());
                }
                return result;
            }
        }
    }
}
