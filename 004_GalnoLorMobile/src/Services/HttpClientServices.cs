using System;
using System.Net.Http;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.LocalDB;

namespace GalnoLor.Mobile.Services
{
    /// <summary>
    /// Gives an HttpClient for one exchange with the back-office server and picks the server
    /// address that the login settings mark active.
    /// </summary>
    public class HttpClientServices : IDisposable
    {
        private HttpClient _client;

        public HttpClient GetClient()
        {
            if (_client == null) { _client = new HttpClient(); }
            return _client;
        }

        /// <summary>
        /// ActiveAdress "Wan1", "Wan2" or "Wan3" picks that address; anything else the LAN one.
        /// </summary>
        internal static string ServerAddress()
        {
            LoginSettings s = sData.LocalDb;
            if (s == null) return null;
            switch (s.ActiveAdress)
            {
                case "Wan1": return s.Wan1Adress;
                case "Wan2": return s.Wan2Adress;
                case "Wan3": return s.Wan3Adress;
                default: return s.LocalAdress;
            }
        }

        /// <summary>
        /// Joins an address and a "Controller/Action" path; a trailing slash on the address is
        /// allowed.
        /// </summary>
        internal static string Combine(string address, string path)
        {
            return address.Trim().TrimEnd('/') + "/" + path.TrimStart('/');
        }

        public void Dispose()
        {
            _client?.Dispose();
        }
    }
}
