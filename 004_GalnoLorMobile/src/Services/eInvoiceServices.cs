using System;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalnoLor.Mobile.Model.eInvoice;
using Newtonsoft.Json;

namespace GalnoLor.Mobile.Services
{
    /// <summary>
    /// Asks the e-invoice registry, through the server (eInvoice/GetUser), whether a tax or
    /// identity number is an e-invoice user.
    /// </summary>
    public class eInvoiceServices : HttpClientServices
    {
        /// <summary>
        /// The registry's answer, or null when the server cannot be reached.
        /// </summary>
        public async Task<eMainInvoice> GetData(int TimeoutSeconds, string TaxNumber)
        {
            string address = ServerAddress();
            if (string.IsNullOrWhiteSpace(address)) return null;
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(new { TaxNumber = TaxNumber }), Encoding.UTF8, "application/json");
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSeconds)))
                {
                    HttpResponseMessage response = await GetClient().PostAsync(Combine(address, "eInvoice/GetUser"), content, timeout.Token);
                    if (!response.IsSuccessStatusCode) return null;
                    return JsonConvert.DeserializeObject<eMainInvoice>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception) { return null; }
        }
    }
}
