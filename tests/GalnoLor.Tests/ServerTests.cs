using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>The back-office server stand-in, started in-process on a free loopback port.</summary>
    public class ServerTests : IDisposable
    {
        readonly WebApplication app;
        readonly HttpClient client;
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "GalnoLor.ServerTests." + Guid.NewGuid().ToString("N"));
        static readonly object Company = new { ID = 1 };

        public ServerTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port;
            app = GalnoLor.Server.ServerApp.Start(url, dataDir);
            client = new HttpClient { BaseAddress = new Uri(url) };
        }

        public void Dispose()
        {
            client.Dispose();
            app.StopAsync().GetAwaiter().GetResult();
            Directory.Delete(dataDir, true);
        }

        JObject Post(string path, object body) =>
            JObject.Parse(client.PostAsync(path, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);

        [Fact]
        public void SignInChecksThePassword()
        {
            var ok = Post("User/checkUser", new { Company = (object)null, Parameters = new { UserName = "demo", Password = "demo" } });
            Assert.True((bool)ok["IsSucceeded"]);
            Assert.Equal("demo", (string)ok["ReturnData"]["SysUser"]["Code"]);
            Assert.True((bool)ok["ReturnData"]["AuthorizationDetail"]["SalesInvoiceModule"]);
            Assert.Equal(1, (int)ok["ReturnData"]["UserDetail"]["Company"]["ID"]);

            var bad = Post("User/checkUser", new { Parameters = new { UserName = "demo", Password = "yanlış" } });
            Assert.False((bool)bad["IsSucceeded"]);
            Assert.Equal(JTokenType.Null, bad["ReturnData"].Type);
        }

        [Fact]
        public void DeviceLicenceIsAlwaysRefused()
        {
            Assert.False((bool)Post("DeviceLicence/SaveDevice", new { DeviceIdentifier = "x", UserName = "y" })["IsSucceeded"]);
            Assert.False((bool)Post("DeviceLicence/SelectDevice", new { DeviceIdentifier = "x" })["IsSucceeded"]);
        }

        [Fact]
        public void ModuleDatabaseDownloadOpensWithSqliteNet()
        {
            var result = Post("DataTransfer/TransferDatabase", new { Company, ModuleName = new[] { "Customer" } });
            Assert.True((bool)result["IsSucceeded"]);
            var file = result["ReturnData"].Single();
            string path = Path.Combine(dataDir, "copy-" + (string)file["FileName"]);
            File.WriteAllBytes(path, Convert.FromBase64String((string)file["Content"]));
            using (var db = new SQLite.SQLiteConnection(path))
            {
                var card = db.Query<GalnoLor.EntityMain.Customer.CARD.eCustomerCardDefination>("SELECT * FROM eCustomerCardDefination WHERE CODE= ?", "120.01.001").Single();
                // Opening balance 1500 + the seed sales invoice 1440 - the seed collection 500.
                Assert.Equal(2440, card.BALANCE);
            }
        }

        [Fact]
        public void PostedFicheShowsInLaterListsAndReports()
        {
            var line = new { STOCK_CODE = "ST003", STOCK_NAME = "Çamaşır Deterjanı 5 kg", IO_CODE = "C", AMOUNT = 2, PRICE = 320, TOTAL = 640, CEVRIM = 1 };
            var fiche = new { FicheHeader = new { SOURCE = 1, TRCODE = 1, DATE = DateTime.Today.ToString("yyyy-MM-dd"), CUSTOMERCODE = "120.01.002", WAREHOUSE_NR = 0, GENERAL_TOTAL = 768 }, FicheLines = new[] { line } };
            var saved = Post("Fiche/SaveFiche", new { Fiche = fiche, Company });
            Assert.True((bool)saved["IsSucceeded"]);
            string number = (string)saved["ReturnData"]["DOCUMENT_NUMBER"];

            var list = Post("Fiche/FicheList", new { Company, Parameters = new { FicheSource = 1, CustomerCode = "120.01.002" } });
            Assert.Equal(number, (string)list["ReturnData"].Single()["DOCUMENT_NUMBER"]);
            var extre = Post("Report/CariExtre", new { Company, Parameters = new { CustomerCode = "120.01.002", Date1 = DateTime.Today, Date2 = DateTime.Today } });
            Assert.Equal(768, (double)extre["ReturnData"][0]["Hareketler"].Single()["Bakiye"]);
            var stock = Post("Report/UrunHangiDepolarda", new { Company, Parameters = new { StockCode = "ST003" } });
            Assert.Equal(88, (double)stock["ReturnData"][0]["Hareketler"].Single()["Bakiye"]);

            Assert.False((bool)Post("Fiche/SaveFiche", new { Fiche = new { fiche.FicheHeader, FicheLines = new object[0] }, Company })["IsSucceeded"]);
        }
    }
}
