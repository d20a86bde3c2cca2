using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.Services.Visit;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.User;
using GalnoLor.Mobile.Worker.Visit;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// Collections, new customers and visits as their pages drive them: kept in the local
    /// databases, then sent to the server stand-in.
    /// </summary>
    [Collection("sData")]
    public class CustomerCollectionVisitTests : IAsyncLifetime
    {
        class PlatformSide : ISqLiteConnection, IDBFiles, lorlarix.Helper.IMessage
        {
            public readonly string Data = Path.Combine(Path.GetTempPath(), "GalnoLorCustomerTests" + Guid.NewGuid().ToString("N"));
            public readonly List<string> Toasts = new List<string>();
            public SQLite.SQLiteConnection GetSqLiteConnection(string path, string dbName)
            {
                Directory.CreateDirectory(Path.Combine(Data, path));
                return new SQLite.SQLiteConnection(Path.Combine(Data, path, dbName));
            }
            public Task<bool> DeleteFiles(string folder)
            {
                foreach (var f in Directory.GetFiles(Path.Combine(Data, folder))) File.Delete(f);
                return Task.FromResult(true);
            }
            public Task<bool> CopyFiles(string source, string destination)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Data, destination)));
                File.Copy(Path.Combine(Data, source), Path.Combine(Data, destination), true);
                return Task.FromResult(true);
            }
            public void LongAlert(string message) { Toasts.Add(message); }
            public void ShortAlert(string message) { Toasts.Add(message); }
        }

        readonly PlatformSide device = new PlatformSide();
        Microsoft.AspNetCore.Builder.WebApplication server;

        /// <summary>Server stand-in up, signed in as demo (hybrid), customer database downloaded.</summary>
        public async Task InitializeAsync()
        {
            try { Assert.NotNull(Device.PlatformServices); }
            catch (InvalidOperationException) { new Platform.Phone().Dispose(); }
            DependencyService.RegisterSingleton<ISqLiteConnection>(device);
            DependencyService.RegisterSingleton<IDBFiles>(device);
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(device);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = GalnoLor.Server.ServerApp.Start(url, Path.Combine(device.Data, "server"));
            sData.LocalDb = new LoginSettings { ActiveAdress = "Lan", LocalAdress = url, UsageType = (int)UsageType.Hybrid };
            using (var users = new wUserManager())
                sData.ActiveUser = await users.CheckUser(null, new UserSP { UserName = "demo", Password = "demo", IsFromLoginScreen = true });
            sData.Company = sData.ActiveUser.UserDetail.Company;
            using (var transfer = new TransferFile())
                Assert.True((await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string> { "Customer" }, User = sData.ActiveUser }, 60d)).IsSucceeded);
        }

        public async Task DisposeAsync() { await server.StopAsync(); }

        static eCollection Cash(string customerCode, double total) => new eCollection
        {
            CUSTOMER_CODE = customerCode, CUSTOMER_NAME = customerCode, SOURCE = 38, TOTAL = total, STATUS = 1,
            DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase()), SALESMAN_CODE = sData.ActiveUser.UserDetail.Salesman.CODE,
        };

        /// <summary>The collections CollectionList(1) and CollectionList(2) show, as the save and send steps move them.</summary>
        [Fact]
        public async Task CollectionIsSavedListedAsUntransferredThenSentAndListedAsCompleted()
        {
            using (var db = new CollectionLocalDB())
            {
                db.Insert(Cash("120.01.002", 250), out var inserted);
                Assert.True(inserted.IsSucceeded, inserted.Message);
                eCollection waiting = Assert.Single(db.GetList(1));
                Assert.Empty(db.GetList(2));

                using (var service = new FicheService())
                {
                    var sent = await service.SaveCollection(waiting);
                    Assert.True(sent.IsSucceeded, sent.Message);
                }
                waiting.STATUS = 2;
                db.Update(waiting, out _);
                Assert.Empty(db.GetList(1));
                Assert.Equal(250, Assert.Single(db.GetList(2)).TOTAL);
            }
        }

        /// <summary>
        /// A customer made while offline keeps a local "M-" code; when the server answers, it is
        /// sent and dropped from the device, its waiting collection is pointed at the code the
        /// server gave, and the server then takes that collection.
        /// </summary>
        [Fact]
        public async Task NewCustomerMadeOfflineIsSentAndItsCollectionFollowsItsNewCode()
        {
            var card = new eCustomerCard { CardDefination = new eCustomerCardDefination { DEFINITION_ = "YENİ MÜŞTERİ A.Ş.", CITY = "İSTANBUL", ROOT_USERCODE = "demo" } };
            sData.LocalDb.UsageType = (int)UsageType.Local;
            using (var customers = new wCustomerManager())
                Assert.True((await customers.saveCustomerCard(card)).IsSucceeded);
            string localCode;
            using (var local = new CustomerCard())
                localCode = Assert.Single(local.GetAllCustomer()).CardDefination.CODE;
            Assert.StartsWith("M-", localCode);
            using (var db = new CollectionLocalDB())
                db.Insert(Cash(localCode, 100), out _);

            sData.LocalDb.UsageType = (int)UsageType.Hybrid;
            using (var customers = new wCustomerManager())
                Assert.True((await customers.transferCustomerCard()).IsSucceeded);
            using (var local = new CustomerCard())
                Assert.Empty(local.GetAllCustomer());
            using (var db = new CollectionLocalDB())
            using (var service = new FicheService())
            {
                eCollection waiting = Assert.Single(db.GetList(1));
                Assert.False(string.IsNullOrWhiteSpace(waiting.CUSTOMER_CODE));
                var sent = await service.SaveCollection(waiting);
                Assert.True(sent.IsSucceeded, sent.Message);
            }
        }

        /// <summary>A visit started for a customer, completed, sent, then found in the server's visit list.</summary>
        [Fact]
        public async Task VisitIsStartedCompletedAndSent()
        {
            using (var db = new VisitLocalDB())
            {
                Assert.False(db.PrepareVisit(new eVisitSP { CustomerCode = "YOK-001" }).IsSucceeded);
                var started = db.PrepareVisit(new eVisitSP { CustomerCode = "120.01.002", Status = 0 });
                Assert.True(started.IsSucceeded, started.Message);
                eVisit visit = db.isExistActiveVisit();
                Assert.Equal("120.01.002", visit.CustomerCode);
                Assert.False(string.IsNullOrWhiteSpace(visit.CustomerName));

                visit.Notes = "Sipariş görüşüldü";
                visit.Status = 1;
                db.Update(visit, out _);
                Assert.Null(db.isExistActiveVisit());
                eVisit waiting = Assert.Single(db.VisitListWilBeSaved());
                using (var service = new VisitService())
                    Assert.True((await service.SaveVisit(waiting)).IsSucceeded);
            }
            using (var visits = new wVisitManager())
            {
                var list = await visits.VisitList(new eVisitSP { Date1 = DateTime.Now.Date, Date2 = DateTime.Now.Date, Status = 2, CompanyID = sData.Company.ID });
                Assert.Equal("Sipariş görüşüldü", Assert.Single(list).Notes);
            }
        }
    }
}
