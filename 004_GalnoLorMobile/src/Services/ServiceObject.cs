/*
 * Sends one JSON POST to the server address joined with a route and turns every outcome into an
 * eOperationResult<T> rather than letting an exception escape. A blank address, a non-success
 * status, an empty or null body, a timeout and any other error each become a Failed result that
 * carries the route and its own message. Address() is read once per call, and a subclass can
 * override it to change the target.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GalnoLor.Mobile.Model;
using Newtonsoft.Json;

namespace GalnoLor.Mobile.Services
{
    /// <summary>
    /// Posts a payload as JSON to "address/Controller/Action" and returns the server's
    /// eOperationResult. ReturnData stays the raw JSON token (a string stays a string), so
    /// callers parse it into the type they expect.
    /// </summary>
    public class ServiceObject<T>
    {
        /// <summary>
        /// DateParseHandling.None keeps date-looking JSON strings as strings instead of turning
        /// them into DateTime, so string fields arrive exactly as the server wrote them.
        /// </summary>
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        protected virtual string Address()
        {
            return HttpClientServices.ServerAddress();
        }

        public async Task<eOperationResult<T>> GetData(int timeoutSeconds, string route, object payload)
        {
            string address = Address();
            // The call fails here, before any client is built, when no server address is set.
            if (string.IsNullOrWhiteSpace(address))
            {
                return new eOperationResult<T>(eOperationResultType.Failed, route, "Sunucu adresi tanımlı değil.");
            }
            try
            {
                using (HttpClientServices service = new HttpClientServices())
                {
                    HttpClient client = service.GetClient();
                    // A value of 0 or less makes this setter throw, and the general catch below
                    // reports that as a connection failure.
                    client.Timeout = TimeSpan.FromSeconds(timeoutSeconds);
                    var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync(HttpClientServices.Combine(address, route), content);
                    string json = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        return new eOperationResult<T>(eOperationResultType.Failed, route, "Sunucu hatası: " + (int)response.StatusCode);
                    }
                    // A body of "null" or an empty body deserializes to null, and the ?? turns it
                    // into a Failed result, so this method itself never returns null.
                    return JsonConvert.DeserializeObject<eOperationResult<T>>(json, Settings)
                        ?? new eOperationResult<T>(eOperationResultType.Failed, route, "Sunucudan cevap alınamadı.");
                }
            }
            catch (TaskCanceledException)
            {
                // HttpClient reports an expired Timeout as TaskCanceledException, so this catch
                // has to stay ahead of the general one to keep its own message.
                return new eOperationResult<T>(eOperationResultType.Failed, route, "Sunucu zaman aşımına uğradı.");
            }
            catch (Exception)
            {
                // Socket and DNS errors, and JSON that does not fit eOperationResult<T>, all land
                // here.
                return new eOperationResult<T>(eOperationResultType.Failed, route, "Sunucu bağlantısı sağlanamadı.");
            }
        }
    }
}
