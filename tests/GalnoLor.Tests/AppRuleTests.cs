using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.ProcessManager;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Stock;
using GalnoLor.Mobile.Worker.User;
using Platform;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The app's own rules where a slip gave a wrong figure or a wrong list: the fiche, stock,
    /// balance, currency, visit and collection pages and workers, against the server stand-in.
    /// </summary>
    [Collection("sData")]
    public class AppRuleTests
    {
        /// <summary>The demo user signed in on the phone through the server address saved on the login page.</summary>
        static void Run(Action<Phone> job) => CustomerCollectionVisitTests.Run(job);

        /// <summary>
        /// A new sales line takes the sales price number (ST003: 300 as price 2, while the purchase
        /// number stays 1), and the item list's footer shows the document's total with VAT once:
        /// 2 × 300 less the customer's 2% is 588, with 20% VAT 705,60.
        /// </summary>
        [Fact]
        public void SalesLineTakesTheSalesPriceNumberAndTheListFooterTheDocumentTotal()
        {
            Run(phone =>
            {
                sData.ActiveUser.GeneralSettings.sPriceNo = 2;
                phone.Run("tap FATURA");
                phone.Run("tap SATIŞ");
                phone.Run("row lstCustomerCard 1");
                phone.Run("tap btnSelect");
                phone.Run("type txtSearchByCode ST003");
                phone.Run("tap btnSearchByCode");
                Assert.Contains("txtLinePrice Entry \"300,00\"", phone.Run("row lstStockCard 0"));
                phone.Run("type txtLineAmount 2");
                phone.Run("tap lblSaveTempLine");
                phone.Run("back");
                Assert.Contains("ADET : 2   -   TUTAR : 705,60", phone.Run("tap Liste"));
                sData.ActiveFiche = null;
            });
        }

        /// <summary>
        /// The negative-stock check adds the main-unit quantity already on the document: ST001 has
        /// no third unit; a sale up to its balance goes through, one past it is refused, on a sales
        /// invoice and on a warehouse transfer alike.
        /// </summary>
        [Fact]
        public async Task StockCheckCountsWhatTheDocumentAlreadyHas()
        {
            using (var device = new TestDevice())
            {
                await device.SignIn(UsageType.Hybrid, "Customer", "Currency");
                var settings = sData.ActiveUser.GeneralSettings;
                settings.NegativeBalCont = Parameter.NEGATIVEBALCONTROL.CLOSEOPERATE;
                settings.NegativeBalanceControlType = 0;
                settings.NegativeBalanceControlArea = 0;
                GalnoLor.EntityMain.Stock.eStockCard card;
                using (var stock = new wStockManager())
                    card = await stock.GetCard("ST001", "", "120.01.002");
                double balance = card.WarehouseBalance.Single(b => b.WAREHOUESE_NR == 0).BALANCE;

                var parameters = new eTempFicheParameters { FicheSource = 1, TRCODE = 1, InputOutput = "C", CustomerCode = "120.01.002" };
                using (var db = new FicheLocalDB())
                using (var worker = new wFicheManager())
                {
                    eTempFiche fiche = db.PrepareTempFiche(parameters, out _);
                    db.InsertFiche(fiche, out _);
                    sData.SetActiveFiche(fiche, parameters);
                    eOperationResult<eTempItemLine> Add(double amount)
                    {
                        eTempItemLine line = worker.PrepareTempLine(card, amount, out _);
                        line.PRICE = 25;
                        var ready = worker.PrepareTempLineForSave(line, false, card);
                        if (ready.IsSucceeded)
                            db.AddOrUpdateItemLine((eTempItemLine)ready.ReturnData, false, false, false, false, out _);
                        return ready;
                    }
                    Assert.True(Add(balance - 5).IsSucceeded);
                    Assert.Contains("Ürün bakiyesi yetersiz.", Add(10).Message);
                    Assert.True(Add(5).IsSucceeded);
                    db.DeleteFiche(fiche, out _);
                }

                var transfer = new eTempFicheParameters { TRCODE = 25, InputOutput = "C", SalesmanCode = "S01" };
                using (var db = new StockFicheLocalDB())
                using (var worker = new wStockFicheManager())
                {
                    var fiche = db.PrepareStockFiche(transfer, out _);
                    db.InsertFiche(fiche, out _);
                    sData.SetStockActiveFiche(fiche, transfer);
                    eOperationResult<GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockLine> Add(double amount)
                    {
                        var line = worker.PrepareTempLine(card, false, out _);
                        line.AMOUNT = amount;
                        var ready = worker.PrepareTempLineForSave(line, false, card);
                        if (ready.IsSucceeded)
                            db.AddOrUpdateStockFicheLine((GalnoLor.EntityMain.lorlarixProcess.Stock.eTempStockLine)ready.ReturnData, false, out _);
                        return ready;
                    }
                    Assert.True(Add(balance - 5).IsSucceeded);
                    Assert.Contains("Ürün bakiyesi yetersiz.", Add(10).Message);
                    Assert.True(Add(5).IsSucceeded);
                }
                sData.ActiveFiche = null;
            }
        }

        /// <summary>
        /// Offline, a EUR customer's document takes the day's EUR rate, and saving an invoice moves
        /// the customer's stored balance by its total while an order leaves it, as the print page
        /// and the customer list read it.
        /// </summary>
        [Fact]
        public async Task OfflineDocumentTakesTheDaysRateAndOnlyAnInvoiceMovesTheBalance()
        {
            using var device = new TestDevice();
            await device.SignIn(UsageType.Local, "Customer", "Currency");
            using (var db = new FicheLocalDB())
            using (var customers = new CustomerLocalDB())
            {
                var eur = db.PrepareTempFiche(new eTempFicheParameters { FicheSource = 1, TRCODE = 1, InputOutput = "C", CustomerCode = "120.03.001" }, out _);
                Assert.Equal("EUR", eur.CURRENCY_CODE);
                Assert.Equal(49.75, eur.CURRENCY_CURR);

                double before = customers.GetCustomerCard("120.01.001").BALANCE;
                foreach (var (source, trcode) in new[] { (1, 1), (3, 6) })
                {
                    var parameters = new eTempFicheParameters { FicheSource = source, TRCODE = trcode, InputOutput = "C", CustomerCode = "120.01.001" };
                    eTempFiche fiche = db.PrepareTempFiche(parameters, out _);
                    fiche.GENERAL_TOTAL = 120;
                    db.InsertFiche(fiche, out _);
                    sData.SetActiveFiche(fiche, parameters);
                    db.AddOrUpdateItemLine(new eTempItemLine { FICHE_ID = fiche.ID, STOCK_CODE = "ST001", AMOUNT = 1 }, false, false, false, false, out _);
                    db.SaveFiche(fiche, out var saved);
                    Assert.True(saved.IsSucceeded, saved.Message);
                    Assert.Equal(before + 120, customers.GetCustomerCard("120.01.001").BALANCE, 2);
                }
                sData.ActiveFiche = null;
            }
        }

        /// <summary>
        /// A visit completed on the phone and not yet sent shows in "Transfer Edilmeyen Ziyaretler"
        /// with its date as the other lists show dates; a credit-card collection's cash card picker
        /// lists the cash cards.
        /// </summary>
        [Fact]
        public void UnsentVisitIsListedAndACreditCardCollectionPicksACashCard()
        {
            Run(phone =>
            {
                using (var visits = new VisitLocalDB())
                {
                    var visit = (eVisit)visits.PrepareVisit(new eVisitSP { CustomerCode = "120.01.002" }).ReturnData;
                    visit.Status = 1;
                    visits.Update(visit, out _);
                }
                phone.Run("tap Menü");
                phone.Run("tap Ziyaret");
                string list = phone.Run("tap Transfer Edilmeyen Ziyaretler");
                Assert.Contains("Deniz Bakkaliye | Başlangıç : " + DateTime.Today.ToString("dd-MM-yyyy"), list);

                phone.Run("back");
                phone.Run("tap TAHSİLAT/TEDİYE");
                phone.Run("tap YENİ TAHSİLAT/TEDİYE");
                phone.Run("tap imgCamera");
                phone.Run("scan 120.01.002");
                phone.Run("row lstCustomerCard 0");
                phone.Run("tap KREDİ KART TAHSİLATI");
                Assert.Contains("[0] K01 | Merkez Kasa", phone.Run("type txtCardCode K"));
            });
        }
    }
}
