// Stand-in for the back-office server's sign-in, device licence and GPS track services.
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Common;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.User;
using Newtonsoft.Json.Linq;

namespace GalnoLor.Server
{
    public class UserRoutes
    {
        readonly Store store;
        public UserRoutes(Store store) { this.store = store; }

        public static eOperationResult Ok(object data, string message = "") => new eOperationResult(eOperationResultType.Succeeded, message) { ReturnData = data };
        public static eOperationResult Fail(string message) => new eOperationResult(eOperationResultType.Failed, message);

        public void Add(Dictionary<string, Func<JToken, object>> r)
        {
            r["User/checkUser"] = CheckUser;
            // The device licence is a licence check: this stand-in never grants it.
            r["DeviceLicence/SelectDevice"] = b => Fail("Cihaz lisansı bulunamadı.");
            r["DeviceLicence/SaveDevice"] = b => Fail("Cihaz lisansı onaylanmadı.");
            r["User/SaveGPS"] = b => { store.Data.GpsTracks.Add(b.ToObject<eGpsTrack>()); return Ok(null, "Konum kaydedildi."); };
            r["User/GpsTrackingList"] = b =>
            {
                var p = b.ToObject<eReportParameter>();
                var list = store.Data.GpsTracks.Where(g => Store.Like(g.UserName, p.SalesmanCode) && Store.In(g.TrackDate, p.Date1, p.Date2)).ToList();
                return list.Count > 0 ? Ok(list) : Fail("Konum kaydı bulunamadı.");
            };
        }

        /// <summary>A plain sign-in over the users of the seed file; a company switch answers with that company.</summary>
        object CheckUser(JToken b)
        {
            var p = b["Parameters"];
            string name = (string)p?["UserName"], password = (string)p?["Password"];
            var rec = store.Data.Users.FirstOrDefault(u => string.Equals(u.UserName, name?.Trim(), StringComparison.OrdinalIgnoreCase) && u.Password == password);
            if (rec == null) return Fail("Kullanıcı adı veya şifre hatalı.");
            var user = JObject.FromObject(rec.User).ToObject<eUser>();
            var company = b["Company"]?.Type == JTokenType.Object ? b["Company"].ToObject<eCompanyInfo>() : null;
            if (company != null)
            {
                var known = store.Data.Companies.FirstOrDefault(c => c.ID == company.ID);
                if (known == null) return Fail("Firma bulunamadı.");
                user.UserDetail.Company = known;
            }
            return Ok(user, "Giriş başarılı.");
        }
    }
}
