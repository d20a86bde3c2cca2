/*
 * Tests the mobile app's core against two kinds of server: the local server that TestDevice
 * starts, and one-request HTTP listeners that record what the client sent. The first test signs
 * in, fetches a company database, downloads a report and queries the invoice registry, in that
 * order, because each step needs the session the step before it sets. The next two tests check how
 * ServiceObject picks its address, keeps the raw reply data and turns errors into failed results.
 * The last two check the working-period rule and the conversions of dates and numbers between the
 * screen and the database. All of them write the static sData fields directly before they use
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Services;
using GalnoLor.EntityMain.Common.Licence;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.Worker.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// Every test here rewrites the static sData fields, so the shared collection name keeps them
    /// from running at the same time as any other test class in the "sData" collection.
    /// </summary>
    [Collection("sData")]
    public class AppCoreTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each [Fact], so each test gets its own TestDevice, which
        /// Dispose releases afterwards.
        /// </summary>
        readonly TestDevice device = new TestDevice();

        public void Dispose() => device.Dispose();

        [Fact]
        public async Task SignInThenCompanyDatabasesReportFilesAndTheInvoiceRegistryComeFromTheServer()
        {
            string url = device.StartServer();
            using (var login = new LoginManager())
            {
                login.Delete();
                login.Insert(Settings("Lan", url, null, null, null));
                // LocalDb is read back from the login table rather than taken from the object
                // inserted, so the assertion checks the round trip through storage.
                sData.LocalDb = login.Get();
                Assert.Equal(url, sData.LocalDb.LocalAdress);
            }
            Assert.True(await sData.isServerConnected());

            using (var users = new wUserManager())
            {
                // A wrong password is expected to give a null user and at least one toast on the
                // device, not an exception.
                Assert.Null(await users.CheckUser(null, new UserSP { UserName = "demo", Password = "x", IsFromLoginScreen = true }));
                Assert.NotEmpty(device.Toasts);
                // The server used here answers every device-licence request with a failure, so the
                // check must fail.
                Assert.False((await users.CheckLicence(new eDeviceLicence { DeviceIdentifier = "X" })).IsSucceeded);

                // The demo/demo pair signs in; the user and its company are stored in sData, and
                // the transfer request below is built from them.
                eUser user = await users.CheckUser(null, new UserSP { UserName = "demo", Password = "demo", IsFromLoginScreen = true });
                Assert.Equal("demo", user.SysUser.Code);
                sData.ActiveUser = user;
                sData.Company = user.UserDetail.Company;
            }

            using (var transfer = new TransferFile())
            {
                // result.Message is passed to Assert.True so that a failed transfer reports the
                // server's reason.
                var result = await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string> { "Stock" }, User = sData.ActiveUser }, 60d);
                Assert.True(result.IsSucceeded, result.Message);
            }
            // The Stock.db3 file in the company's database folder must hold at least one stock
            // card row; the connection is closed before the test goes on.
            var stock = DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), "Stock.db3");
            Assert.NotEmpty(stock.Table<eStockCardForList>().ToList());
            stock.Close();

            string share = System.IO.Path.Combine(device.Data, "Share");
            var indicator = new Syncfusion.SfBusyIndicator.XForms.SfBusyIndicator();
            using (var download = new GalnoLor.Mobile.Helper.ShareDialog.DownloadFile())
            {
                // A PDF report for today only; it must be saved as StokBakiye.pdf in the Share
                // folder under the device's data path and start with the PDF header "%PDF".
                var report = new GalnoLor.EntityMain.Report.eReportParameter { ReportName = "StokBakiye", FileType = "PDF", Date1 = DateTime.Today, Date2 = DateTime.Today };
                Assert.True(await download.DownloadFilesForReport(indicator, report, share));
                Assert.StartsWith("%PDF", File.ReadAllText(System.IO.Path.Combine(share, "StokBakiye.pdf")));
            }
            using (var registry = new eInvoiceServices())
            {
                // The spaces are removed first, so the registry is asked about the ten-digit
                // number 1234567890, and the first alias found must be of type POSTBOX.
                var found = await registry.GetData(10, "123 456 7890".Replace(" ", ""));
                Assert.True(found.OperationResult.IsSucceeded);
                Assert.Equal("POSTBOX", found.EInvoiceUser.Aliases[0].AliasType);
                // A one-digit number must give a failed result, not an exception.
                Assert.False((await registry.GetData(10, "1")).OperationResult.IsSucceeded);
            }
        }
        /// <summary>A one-request HTTP server on a free loopback port that answers with the given reply.</summary>
        sealed class OneShotServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Address;
            /// <summary>
            /// The serving task fills these; they are only set once Served has completed, so read
            /// them after awaiting it.
            /// </summary>
            public string Path, Method, Body;
            public readonly Task Served;
            public OneShotServer(int status, string reply)
            {
                // Binding a TcpListener to port 0 lets the operating system choose a free port;
                // the listener is stopped at once so that HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Address = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Add(Address);
                listener.Start();
                // Only one GetContextAsync is awaited, so only the first request is served; the
                // task ends once the reply is written and the response is closed.
                Served = Task.Run(async () =>
                {
                    var ctx = await listener.GetContextAsync();
                    Path = ctx.Request.Url.AbsolutePath;
                    Method = ctx.Request.HttpMethod;
                    // The whole request body is read before the reply goes out, so Body holds the
                    // JSON that the client posted.
                    using (var r = new StreamReader(ctx.Request.InputStream)) Body = await r.ReadToEndAsync();
                    // The status must be set before any body bytes are written, because
                    // HttpListenerResponse sends its headers with the first write.
                    ctx.Response.StatusCode = status;
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    await ctx.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                });
            }
            public void Dispose() { listener.Close(); }
        }

        /// <summary>
        /// ActiveAdress holds the key of the address in use ("Lan", "Wan1", "Wan2" or "Wan3");
        /// addresses that are not needed are passed as null.
        /// </summary>
        static LoginSettings Settings(string active, string lan, string wan1, string wan2, string wan3) =>
            new LoginSettings { ActiveAdress = active, LocalAdress = lan, Wan1Adress = wan1, Wan2Adress = wan2, Wan3Adress = wan3 };

        [Fact]
        public async Task ServiceObjectPostsToTheActiveAddressAndLeavesReturnDataRawPrintJobsToThePrinterAddress()
        {
            // The reply carries a DATE value that looks like a date and a nested array, so that
            // the test can see whether ReturnData keeps the raw JSON.
            using (var server = new OneShotServer(200, "{\"IsSucceeded\":true,\"Message\":\"ok\",\"ReturnData\":{\"CODE\":\"C1\",\"DATE\":\"2024-01-05T10:00:00+03:00\",\"Lines\":[1,2]}}"))
            {
                // Only the Wan2 address answers; the trailing slash must not double up.
                sData.LocalDb = Settings("Wan2", "http://127.0.0.1:1/", "http://127.0.0.1:1/", server.Address, "http://127.0.0.1:1/");
                // The anonymous object becomes the request body, with a null Company and the user
                // under Parameters.
                var result = await new ServiceObject<eUser>().GetData(10, "User/checkUser", new { Company = (eCompanyInfo)null, Parameters = new UserSP { UserName = "demo" } });
                // Awaiting Served makes sure Method, Path and Body are filled before they are
                // checked.
                await server.Served;

                Assert.Equal("POST", server.Method);
                Assert.Equal("/User/checkUser", server.Path);
                Assert.Equal("demo", (string)JObject.Parse(server.Body)["Parameters"]["UserName"]);
                Assert.True(result.IsSucceeded);
                // Callers re-parse ReturnData.ToString(); a date-like string must stay the string sent.
                var data = Assert.IsAssignableFrom<JObject>(result.ReturnData);
                Assert.Equal(JTokenType.String, data["DATE"].Type);
                // ReturnData stays a JObject even though the service is typed for eUser, and its
                // text can be deserialised into another type, here eSysUser with Code "C1".
                Assert.Equal("C1", JsonConvert.DeserializeObject<eSysUser>(result.ReturnData.ToString()).Code);
            }
            // Print jobs go to the printer address instead.
            using (var printer = new OneShotServer(200, "{\"IsSucceeded\":true,\"ReturnData\":\"1\"}"))
            {
                // ActiveAdress still names Wan2, yet the print job must reach the printer listener
                // at PrinterAdress.
                sData.LocalDb.PrinterAdress = printer.Address;
                Assert.True((await new PrinterService<string>().PrintData(10, "Printer/PrintFiche", "x")).IsSucceeded);
                await printer.Served;
                Assert.Equal("/Printer/PrintFiche", printer.Path);
            }
        }

        [Fact]
        public async Task ServiceObjectTurnsServerErrorsAndDeadAddressesIntoFailedResults()
        {
            // A 500 status with a body that is not JSON must come back as a failed result whose
            // message contains the status code.
            using (var server = new OneShotServer(500, "boom"))
            {
                sData.LocalDb = Settings("Lan", server.Address, null, null, null);
                var failed = await new ServiceObject<string>().GetData(10, "Fiche/SaveFiche", new { });
                Assert.False(failed.IsSucceeded);
                Assert.Contains("500", failed.Message);
            }
            // Wan1 is active and points at port 1, where nothing listens; both the call and the
            // connectivity check must fail rather than throw.
            sData.LocalDb = Settings("Wan1", "http://127.0.0.1:1/", "http://127.0.0.1:1", null, null);
            var dead = await new ServiceObject<string>().GetData(5, "Fiche/SaveFiche", new { });
            Assert.False(dead.IsSucceeded);
            Assert.False(await sData.isServerConnected());
            // With no login settings at all, GetData must still return a failed result. This also
            // leaves LocalDb null for whatever runs next.
            sData.LocalDb = null;
            Assert.False((await new ServiceObject<string>().GetData(5, "Fiche/SaveFiche", new { })).IsSucceeded);
        }

        [Fact]
        public void WorkingDateMustLieInTheCompanyPeriodUnlessOutOfPeriodWorkIsAllowed()
        {
            // Today's date in the database form yyyy-MM-dd, used below as both ends of a one-day
            // period.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            sData.ActiveUser = new eUser { GeneralSettings = new eGeneralSettings { OutOfPeriodProcess = false } };
            sData.Company = new eCompanyInfo { PeriodBeginDate = "2001-01-01", PeriodEndDate = "2001-12-31" };
            // A period in 2001 cannot contain today, and the failure message must show the period
            // end in the screen form dd-MM-yyyy, here 31-12-2001.
            Assert.False(sData.isWorkingDateCorrect(out eOperationResult<bool> outside));
            Assert.False(outside.IsSucceeded);
            Assert.Contains("31-12-2001", outside.Message);

            // A period that begins and ends today must accept today.
            sData.Company = new eCompanyInfo { PeriodBeginDate = today, PeriodEndDate = today };
            Assert.True(sData.isWorkingDateCorrect(out eOperationResult<bool> inside));
            Assert.True(inside.IsSucceeded);

            sData.Company = new eCompanyInfo { PeriodBeginDate = "2001-01-01", PeriodEndDate = "2001-12-31" };
            // The same 2001 period is accepted once OutOfPeriodProcess is true.
            sData.ActiveUser.GeneralSettings.OutOfPeriodProcess = true;
            Assert.True(sData.isWorkingDateCorrect(out _));
        }

        [Fact]
        public void DatesAndNumbersConvertBetweenScreenAndDatabase()
        {
            // Groups are separated by "." and decimals by ","; with N2, 1234567.5 becomes
            // 1.234.567,50 and parses back to the same double.
            sData.numberFormat = new System.Globalization.NumberFormatInfo { NumberGroupSeparator = ".", NumberDecimalSeparator = "," };
            Assert.Equal("1.234.567,50", sData.convertStringFromDouble("N2", 1234567.5));
            Assert.Equal(1234567.5, sData.convertDoubleFromString("1.234.567,50"));
            // Database dates are yyyy-MM-dd and screen dates are dd-MM-yyyy; the leap day 29
            // February 2024 is checked in both directions.
            Assert.Equal("2024-02-29", sData.DateStringForDatabase("29-02-2024"));
            Assert.Equal("29-02-2024", sData.DateStringFromDatabase("2024-02-29"));

            // With argument 1, the range must run from this week's Monday (0 to 6 days back, or
            // today on a Monday) up to today.
            sData.GetDateStringForReport(1, out string weekBegin, out string weekEnd);
            DateTime begin = sData.DateTimeFromScreen(weekBegin);
            Assert.Equal(DayOfWeek.Monday, begin.DayOfWeek);
            Assert.InRange((DateTime.Now.Date - begin).Days, 0, 6);
            Assert.Equal(DateTime.Now.Date, sData.DateTimeFromScreen(weekEnd));

            // The fraction .5 turns into a second word group ending in Kr after the TL group; a
            // whole number such as 100000 gives only the TL group.
            Assert.Equal("BinİkiYüzOnBirTL ElliKr", sData.NumberToText(1211.5));
            Assert.Equal("YüzBinTL", sData.NumberToText(100000));
        }
    }
}
