/*
 * Covers the user check at login, the device licence lookup and saving a GPS track. CheckUser
 * takes its company from the caller rather than sData, while the licence and GPS calls pass their
 * argument object directly as the parameters.
 */
using System.Threading.Tasks;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.Mobile.Helper;
using GalnoLor.EntityMain.User;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Licence;
using eGpsTrack = GalnoLor.Mobile.Model.GPS.eGpsTrack;

namespace GalnoLor.Mobile.Services.User
{
    public class UserService : WorkerBase
    {
        public async Task<eOperationResult<eUser>> CheckUser(eCompanyInfo uCompany, UserSP uParameters)
        {
            eCompanyInfo company = uCompany;
            // When IsFromLoginScreen is true, the company is sent as null, so only the parameters
            // go out; otherwise the given uCompany is sent. uParameters is dereferenced, so it
            // must not be null.
            if (uParameters.IsFromLoginScreen) { company = null; }

            var parameters = new { Company = company, Parameters = uParameters };

            eOperationResult<eUser> Response = new eOperationResult<eUser>();
            ServiceObject<eUser> _ObjService = new ServiceObject<eUser>();
            return await _ObjService.GetData(20, "User/checkUser", parameters);
        }

        /// <summary>
        /// Sends the licence object as it is to a route under DeviceLicence/ rather than User/, and
        /// returns the eDeviceLicence from the call.
        /// </summary>
        public async Task<eOperationResult<eDeviceLicence>> CheckDeviceLicence(eDeviceLicence licence)
        {
            eOperationResult<eDeviceLicence> Response = new eOperationResult<eDeviceLicence>();
            ServiceObject<eDeviceLicence> _ObjService = new ServiceObject<eDeviceLicence>();
            return await _ObjService.GetData(30, "DeviceLicence/SelectDevice", licence);
        }

        /// <summary>
        /// The GPS track is the whole parameter object, with no company or user added.
        /// </summary>
        public async Task<eOperationResult<eGpsTrack>> SaveGPS(eGpsTrack GPS)
        {
            eOperationResult<eGpsTrack> Response = new eOperationResult<eGpsTrack>();
            ServiceObject<eGpsTrack> _ObjService = new ServiceObject<eGpsTrack>();
            return await _ObjService.GetData(30, "User/SaveGPS", GPS);
        }
    }
}
