using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Worker.User;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// A customer fiche as the fiche pages drive it: draft from the downloaded customer card,
    /// lines and totals in the local fiche database, saved, then sent to the server stand-in.
    /// </summary>
    [Collection("sData")]
    public class FicheTests : IDisposable
    {
        readonly TestDevice device = new TestDevice();

        public void Dispose() => device.Dispose();

        [Fact]
        public async Task SalesInvoiceIsTotalledSavedAndSentToTheServer()
        {
            string url = device.StartServer();
            sData.LocalDb = new LoginSettings { ActiveAdress = "Lan", LocalAdress = url, UsageType = (int)UsageType.Hybrid };
            using (var users = new wUserManager())
                sData.ActiveUser = await users.CheckUser(null, new UserSP { UserName = "demo", Password = "demo", IsFromLoginScreen = true });
            sData.Company = sData.ActiveUser.UserDetail.Company;
            sData.ActiveUser.GeneralSettings.VatBeforeDiscount = false;
            using (var transfer = new TransferFile())
                Assert.True((await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string> { "Customer" }, User = sData.ActiveUser }, 60d)).IsSucceeded);

            var parameters = new eTempFicheParameters { FicheSource = 1, TRCODE = sData.ActiveUser.AuthorizationDetail.SalesInvoiceType, InputOutput = "C", CustomerCode = "120.01.002" };
            using (var db = new FicheLocalDB())
            {
                eTempFiche fiche = db.PrepareTempFiche(parameters, out var prepared);
                Assert.True(prepared.IsSucceeded, prepared.Message);
                fiche.VAT_STATUS = "H";
                db.InsertFiche(fiche, out var inserted);
                Assert.True(inserted.IsSucceeded);
                sData.SetActiveFiche(fiche, parameters);

                // Lines as ItemLine adds them: the card from the server, the line prepared and priced by the fiche worker.
                foreach (var (code, amount, price, disc) in new[] { ("ST003", 2d, 320d, 0d), ("ST001", 10d, 50d, 10d) })
                {
                    GalnoLor.EntityMain.Stock.eStockCard card;
                    using (var stock = new GalnoLor.Mobile.Worker.Stock.wStockManager())
                        card = await stock.GetCard(code, "", parameters.CustomerCode);
                    using (var worker = new GalnoLor.Mobile.Worker.Fiche.wFicheManager())
                    {
                        eTempItemLine line = worker.PrepareTempLine(card, amount, out var ready);
                        Assert.True(ready.IsSucceeded, ready.Message);
                        line.PRICE = price; line.VATRATE = code == "ST003" ? 20 : 10; line.DISC1_RATE = disc;
                        var priced = worker.PrepareTempLineForSave(line, false, card);
                        Assert.True(priced.IsSucceeded, priced.Message);
                        db.AddOrUpdateItemLine((eTempItemLine)priced.ReturnData, false, false, false, false, out var added);
                        Assert.True(added.IsSucceeded);
                    }
                }
                Assert.Equal(new[] { 1, 2 }, db.GetLineList(fiche.ID).Select(l => l.LINE_NUMBER));

                // 10% general discount: 640 → 576 (VAT 20% → 115.20); (500 - 50) → 405 (VAT 10% → 40.50).
                fiche = db.GetFicheLocalDB(1, fiche.ID);
                fiche.GENDISC1RATE = 10;
                db.UpdateFiche(fiche, out _);
                db.CalculateGeneralDiscountAndFicheTotal(fiche, out var totalled);
                Assert.True(totalled.IsSucceeded);
                fiche = db.GetFicheLocalDB(1, fiche.ID);
                Assert.Equal(981, fiche.SUBTOTAL, 2);
                Assert.Equal(155.70, fiche.VAT_TOTAL, 2);
                Assert.Equal(1136.70, fiche.GENERAL_TOTAL, 2);
                Assert.Equal(50, fiche.LINE_DISCOUNTS, 2);
                Assert.Equal(1140, fiche.BRUT_TOTAL, 2);

                db.SaveFiche(fiche, out var saved);
                Assert.True(saved.IsSucceeded);
                FICHE toSend = db.FicheListWilBeSaved(1).Single();
                Assert.Equal(2, toSend.FicheLines.Count);

                using (var service = new FicheService())
                {
                    var sent = await service.SaveFiche(toSend);
                    Assert.True(sent.IsSucceeded, sent.Message);
                    var list = await service.FicheList(new eTempFicheParameters { FicheSource = 1, CustomerCode = "120.01.002", BeginDate = DateTime.Today.ToString("yyyy-MM-dd"), EndDate = DateTime.Today.ToString("yyyy-MM-dd") });
                    Assert.True(list.IsSucceeded, list.Message);
                    Assert.Contains(Newtonsoft.Json.JsonConvert.DeserializeObject<List<eTempFiche>>(list.ReturnData.ToString()), f => Math.Abs(f.GENERAL_TOTAL - 1136.70) < 0.01);
                }
            }
            sData.ActiveFiche = null;
        }
    }
}
