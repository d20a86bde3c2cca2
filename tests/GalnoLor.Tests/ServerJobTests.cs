using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.DailySummary;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.Report.Customer.NotSales;
using GalnoLor.Mobile.Worker.Reports;
using GalnoLor.Mobile.Worker.User;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>The reports and files the server stand-in computes from its data, as the app's pages and workers ask for them.</summary>
    [Collection("sData")]
    public class ServerJobTests
    {
        /// <summary>
        /// The manager report of the day shows the firm's payments of the seed (dated the day the server starts):
        /// a bank transfer out, a cheque and a bond given; the bank's detail lists the transfer as an output.
        /// </summary>
        [Fact]
        public void ManagerReportShowsTheFirmsBankChequeAndBondOutputs()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                string report = phone.Run("tap YÖNETİCİ");
                Assert.Contains(string.Format("BANKA DURUMU | Girişler Toplamı : {0:N2} | Çıkışlar Toplamı : {1:N2} | Fark : {2:N2}", 0.0, 750.0, -750.0), report);
                Assert.Contains(string.Format("Firma Çekleri : {0:N2}", 1200.0), report);
                Assert.Contains(string.Format("Verilen Firma Senetleri : {0:N2}", 800.0), report);
                Assert.Contains("Banka Ödemesi | EFT000001 | 0,00 | 750,00", phone.Run("tap BANKA DURUMU"));
            });
        }

        /// <summary>The day's summary holds the asked salesman's documents and collections of that day, each kind named.</summary>
        [Fact]
        public async Task DailySummaryCountsTheSalesmansDocumentsOfTheDayByKind()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Online);
            using (var reports = new wReports())
            {
                var invoices = Assert.Single(await reports.DailySummary(new eDailySummarySP { Date = "2026-11-02", SalesmanCode = "S01" }));
                Assert.Equal(("Satış Faturası", 1, 1440.0), (invoices.Explanation, invoices.Count, invoices.Total));
                Assert.Empty(await reports.DailySummary(new eDailySummarySP { Date = "2026-11-02", SalesmanCode = "S02" }));
                Assert.Equal("Nakit Tahsilat", Assert.Single(await reports.DailySummary(new eDailySummarySP { Date = "2026-11-10", SalesmanCode = "S01" })).Explanation);
            }
        }

        /// <summary>The customers with no movement in the period are listed with their person in charge.</summary>
        [Fact]
        public async Task CustomersWithNoMovementShowTheirPersonInCharge()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Online);
            using (var reports = new wReports())
            {
                var result = await reports.customerNotSales(new eReportParameter { ReportName = "HareketGormeyenCariler", Date1 = new System.DateTime(2026, 1, 1), Date2 = new System.DateTime(2026, 12, 31) });
                var lines = Assert.Single(JsonConvert.DeserializeObject<List<eCNotSalesReport>>(result.ReturnData.ToString())).Hareketler;
                Assert.Equal("Deniz Kaya", lines.Single(l => l.CariKodu == "120.01.002").Yetkili);
            }
        }

        /// <summary>The settings module (lorlarix) is built for the asking user only: a user the server doesn't know gets none.</summary>
        [Fact]
        public async Task SettingsModuleIsRefusedToAnUnknownUser()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Online);
            var stranger = JObject.FromObject(sData.ActiveUser).ToObject<eUser>();
            stranger.SysUser.Code = "yabanci";
            using (var transfer = new TransferFile())
            {
                var result = await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string> { "lorlarix" }, User = stranger }, 60d);
                Assert.False(result.IsSucceeded);
                Assert.Equal("Kullanıcı bulunamadı.", result.Message);
            }
        }
    }
}
