/*
 * Drives customer and warehouse fiches in two ways: through the local fiche database, the workers
 * and the fiche service directly, and as page commands on the phone from the main tiles. The
 * direct tests sign in first, set the shared active fiche before lines are prepared and clear it
 * at the end, because sData is static and shared by every test. The phone tests run through the
 * sign-in helper and read each page's text dump after a command. The Send helper posts fiches
 * straight to the server so that order tracking and status changes can be checked without the
 * pages.
 */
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
using Platform;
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
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own device, which
        /// Dispose below releases.
        /// </summary>
        readonly TestDevice device = new TestDevice();

        public void Dispose() => device.Dispose();

        [Fact]
        public async Task SalesInvoiceIsTotalledSavedAndSentToTheServer()
        {
            // The customer module is downloaded after signing in, so the fiche draft below can
            // read the customer card locally.
            await device.SignIn(UsageType.Hybrid);
            // With this off, VAT is worked out on the amounts left after discounts, which the
            // expected totals below depend on.
            sData.ActiveUser.GeneralSettings.VatBeforeDiscount = false;
            using (var transfer = new TransferFile())
                Assert.True((await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string> { "Customer" }, User = sData.ActiveUser }, 60d)).IsSucceeded);

            var parameters = new eTempFicheParameters { FicheSource = 1, TRCODE = sData.ActiveUser.AuthorizationDetail.SalesInvoiceType, InputOutput = "C", CustomerCode = "120.01.002" };
            using (var db = new FicheLocalDB())
            {
                eTempFiche fiche = db.PrepareTempFiche(parameters, out var prepared);
                Assert.True(prepared.IsSucceeded, prepared.Message);
                // Prepared on the device (as offline), it is an open sales invoice (2), not a return (4).
                Assert.Equal(2, fiche.DOCUMENT_TYPE);
                fiche.VAT_STATUS = "H";
                db.InsertFiche(fiche, out var inserted);
                Assert.True(inserted.IsSucceeded);
                // This fiche becomes the shared active fiche before any line is prepared for it;
                // the end of the test sets it back to null.
                sData.SetActiveFiche(fiche, parameters);

                // Lines as ItemLine adds them: the card from the server, the line prepared and priced by the fiche worker.
                foreach (var (code, amount, price, disc) in new[] { ("ST003", 2d, 320d, 0d), ("ST001", 10d, 50d, 10d) })
                {
                    GalnoLor.EntityMain.Stock.eStockCard card;
                    using (var stock = new GalnoLor.Mobile.Worker.Stock.wStockManager())
                        card = await stock.GetCard(code, "", parameters.CustomerCode);
                    using (var worker = new GalnoLor.Mobile.Worker.Fiche.wFicheManager())
                    {
                        // The worker prepares the line from the card, then price, VAT rate and
                        // discount are overwritten before PrepareTempLineForSave returns the line
                        // to store in ReturnData.
                        eTempItemLine line = worker.PrepareTempLine(card, amount, out var ready);
                        Assert.True(ready.IsSucceeded, ready.Message);
                        line.PRICE = price; line.VATRATE = code == "ST003" ? 20 : 10; line.DISC1_RATE = disc;
                        var priced = worker.PrepareTempLineForSave(line, false, card);
                        Assert.True(priced.IsSucceeded, priced.Message);
                        db.AddOrUpdateItemLine((eTempItemLine)priced.ReturnData, false, false, false, false, out var added);
                        Assert.True(added.IsSucceeded);
                    }
                }
                // Lines are numbered 1 and 2 in the order they were added.
                Assert.Equal(new[] { 1, 2 }, db.GetLineList(fiche.ID).Select(l => l.LINE_NUMBER));

                // 10% general discount: 640 → 576 (VAT 20% → 115.20); (500 - 50) → 405 (VAT 10% → 40.50).
                fiche = db.GetFicheLocalDB(1, fiche.ID);
                fiche.GENDISC1RATE = 10;
                db.UpdateFiche(fiche, out _);
                db.CalculateGeneralDiscountAndFicheTotal(fiche, out var totalled);
                Assert.True(totalled.IsSucceeded);
                // The fiche is read back after totalling, so the assertions check the totals as
                // stored.
                fiche = db.GetFicheLocalDB(1, fiche.ID);
                // Subtotal 576 + 405 = 981; VAT 115.20 + 40.50 = 155.70; general 981 + 155.70 =
                // 1136.70; line discounts are ST001's 50; gross 640 + 500 = 1140.
                Assert.Equal(981, fiche.SUBTOTAL, 2);
                Assert.Equal(155.70, fiche.VAT_TOTAL, 2);
                Assert.Equal(1136.70, fiche.GENERAL_TOTAL, 2);
                Assert.Equal(50, fiche.LINE_DISCOUNTS, 2);
                Assert.Equal(1140, fiche.BRUT_TOTAL, 2);

                db.SaveFiche(fiche, out var saved);
                Assert.True(saved.IsSucceeded);
                // Single also proves that this saved fiche is the only source-1 fiche waiting to
                // be sent.
                FICHE toSend = db.FicheListWilBeSaved(1).Single();
                Assert.Equal(2, toSend.FicheLines.Count);

                using (var service = new FicheService())
                {
                    var sent = await service.SaveFiche(toSend);
                    Assert.True(sent.IsSucceeded, sent.Message);
                    var list = await service.FicheList(new eTempFicheParameters { FicheSource = 1, CustomerCode = "120.01.002", BeginDate = DateTime.Today.ToString("yyyy-MM-dd"), EndDate = DateTime.Today.ToString("yyyy-MM-dd") });
                    Assert.True(list.IsSucceeded, list.Message);
                    // The sent fiche is found in today's server list for the customer by its
                    // general total, compared within 0.01 because the totals are doubles.
                    Assert.Contains(Newtonsoft.Json.JsonConvert.DeserializeObject<List<eTempFiche>>(list.ReturnData.ToString()), f => Math.Abs(f.GENERAL_TOTAL - 1136.70) < 0.01);
                }
            }
            sData.ActiveFiche = null;
        }

        /// <summary>
        /// On the phone, from the main tiles: a customer order for Anadolu Gıda Bayi (card condition K01) with the condition
        /// K02 (Vadeli Satış, 2% on GIDA) picked at 60 days and 40 ST001 at 25,00, saved and sent; the job gets the fiche's
        /// total page as it was before saving and starts on the list of sent orders.
        /// </summary>
        static void Order(Action<Phone, string> job) => CustomerCollectionVisitTests.Run(phone =>
        {
            // In order: sales order, customer row 2, condition row 1 picked at a 60-day term, 40 ×
            // ST001 on one line, then the total page.
            foreach (var command in new[] { "tap SİPARİŞ", "tap MÜŞTERİ", "row lstCustomerCard 2", "tap KOŞUL", "row lstCardList 1", "tap btnSelect", "pick PickerExpiry 60", "tap btnSelect",
                "type txtSearchByCode ST001", "tap btnSearchByCode", "row lstStockCard 0", "type txtLineAmount 40", "tap lblSaveTempLine", "back", "tap Toplam" })
                phone.Run(command);
            // The total page text is taken after the project is picked and before saving, and the
            // job receives it as it stands here.
            string total = phone.Run("pick PickerProject 1");
            phone.Run("tap İşlemler");
            Assert.Contains("Fiş transfer işlemi başarıyla tamamlandı.", phone.Run("tap Kaydet"));
            phone.Run("back");
            phone.Run("tap SİPARİŞ");
            phone.Run("tap LİSTESİ");
            job(phone, total);
        });

        /// <summary>The page the phone shows, under its menu, navigation and tabs.</summary>
        static Page Top(Phone phone)
        {
            Page page = phone.App.MainPage;
            // Unwraps the flyout's detail and the current page of each navigation or tab container
            // until a plain page is left, for example flyout → navigation → content page.
            while (page is FlyoutPage || page is IPageContainer<Page>)
                page = page is FlyoutPage flyout ? flyout.Detail : ((IPageContainer<Page>)page).CurrentPage;
            return page;
        }

        /// <summary>On the phone: a sales invoice for Deniz Bakkaliye (no condition), opened up to the line of the stock card.</summary>
        static string InvoiceLine(Phone phone, string stock)
        {
            // Sales invoice, customer row 1, then a search by stock code; the first result row
            // opens the line page.
            foreach (var command in new[] { "tap FATURA", "tap SATIŞ", "row lstCustomerCard 1", "tap btnSelect", "type txtSearchByCode " + stock, "tap btnSearchByCode" })
                phone.Run(command);
            return phone.Run("row lstStockCard 0");
        }

        [Fact]
        public void AConditionPickedForAnOrderGivesItsTermAndLineDiscount()
        {
            Order((phone, total) =>
            {
                Assert.Contains("lblCondition Label Vadeli Satış", total);
                // The 60 picked in the term picker shows as the due date today + 60 days.
                Assert.Contains("dtExpiryDate Date " + DateTime.Today.AddDays(60).ToString("yyyy-MM-dd"), total);
                // 40 × 25,00 = 1.000,00; 2% = 20,00; VAT 1% of 980,00 = 9,80.
                Assert.Contains("lblItemDiscountTotal Label 20,00", total);
                Assert.Contains("lblGeneralTotal Label 989,80", total);
            });
        }

        [Fact]
        public void ATransferredOrderIsEditedAndSavedAgain()
        {
            Order((phone, total) =>
            {
                // The choice of action is answered before the row tap that raises it.
                phone.Run("answer Düzenle");
                phone.Run("row lstFicheList 0");
                phone.Run("tap Toplam");
                phone.Run("tap İşlemler");
                Assert.Contains("Fiş transfer işlemi başarıyla tamamlandı.", phone.Run("tap Kaydet"));
            });
        }

        [Fact]
        public void AnOrdersFicheAnalysisCoversItsLines()
        {
            Order((phone, total) =>
            {
                phone.Run("answer Fiş Analizi");
                Assert.Contains("(ReportPage) ==", phone.Run("row lstFicheList 0"));
                // The grid is looked up by name on the page under the menu and tabs that Top
                // returns.
                var grid = Top(phone).FindByName<DevExpress.Mobile.DataGrid.GridControl>("reportGrid");
                Assert.Equal(1, grid.RowCount);
                // Net 980,00 against the cost 40 × 18,00 = 720,00.
                var line = (GalnoLor.Mobile.Model.Report.Customer.FicheCost.eCFicheCostLines)grid.GetRow(0).DataObject;
                // Net 1000 less the condition's 2% = 980; cost 720; profit 980 − 720 = 260.
                Assert.Equal(("ST001", 40d, 980d, 720d, 260d), (line.StokKodu, line.Miktar, line.NetTutar, line.MaliyetTutar, line.KarZarar));
            });
        }

        [Fact]
        public void ALineInBoxesCountsInTheMainUnitOnThePhoneInTheTotalAndInTheServersStock()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                // The general row holds all the warehouses (460 in Merkez Depo, 60 in Araç Depo) and the seed order's 15 to deliver.
                string line = InvoiceLine(phone, "ST001");
                // Stock 520 = 460 + 60; available after orders 520 − 15 = 505; the warehouse row
                // shows Merkez Depo's 460 only.
                Assert.Contains("lblGeneralBalance Label STOK : 520,00 - SİPARİŞ : 15,00 - SEVK B.: 505,00", line);
                Assert.Contains("lblWarehouseBalance Label STOK : 460,00", line);
                phone.Run("pick PickerUnitList KOLİ");
                // Two boxes show as 40 in the main unit, so one box here is 20 units.
                Assert.Contains("lblAmount Label 40,00", phone.Run("type txtLineAmount 2"));
                phone.Run("tap lblSaveTempLine");
                phone.Run("back");
                string total = phone.Run("tap Toplam");
                // 40 units × 25,00 = 1.000,00, so the total counts the line in the main unit.
                Assert.Contains("lblProductTotal Label 1.000,00", total);
                Assert.Contains("PickerDocumentType Picker 2-Açık", total);
                phone.Run("pick PickerProject 1");
                phone.Run("tap İşlemler");
                Assert.Contains("Fiş transfer işlemi başarıyla tamamlandı.", phone.Run("tap Kaydet"));
                phone.Run("back");
                // A new invoice read after sending shows 460 − 40 = 420, the server's stock less
                // the boxes converted to the main unit.
                Assert.Contains("STOK : 420,00", InvoiceLine(phone, "ST001"));
            });
        }

        /// <summary>
        /// A warehouse fiche's line in boxes opens again in boxes and keeps its 40 in the main unit; once saved, the stock fiche
        /// list shows the fiche as it opens.
        /// </summary>
        [Fact]
        public void AWarehouseFichesLineInBoxesIsUpdatedInBoxesAndTheSavedFicheIsListed()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                // A warehouse fiche to Araç Depo, found by barcode, with 2 boxes entered.
                foreach (var command in new[] { "tap STOK", "tap DEPO FİŞİ", "pick PickerTargetWarehouse Araç Depo", "tap btnSelect",
                    "pick SegStkCardControl Barkod", "type txtSearchByBarcode 8690000000011", "pick PickerUnitList KOLİ", "type txtLineAmount 2", "tap imgSaveTempLine" })
                    phone.Run(command);
                Assert.Contains("ADET : 40", phone.Run("tap Liste"));
                string line = phone.Run("row lstSelectedItems 0");
                Assert.Contains("PickerUnitList Picker KOLİ", line);
                Assert.Contains("lblAmount Label 40,00", line);
                // Saving the reopened line again keeps the count at 40, so the update replaces the
                // line rather than adding to it.
                Assert.Contains("ADET : 40", phone.Run("tap imgSaveTempLine"));
                foreach (var command in new[] { "tap Toplam", "pick PickerProject 0", "tap imgGeneralMenu" })
                    phone.Run(command);
                Assert.Contains("Fiş transfer işlemi başarıyla tamamlandı.", phone.Run("tap imgSaveTempFiche"));
                phone.Run("tap STOK");
                Assert.Contains("1 Adet", phone.Run("tap STOK FİŞ LİSTESİ"));
            });
        }

        /// <summary>
        /// Offline, the quick item popup reads the stock card the phone downloaded: ST003's 90 with the seed order's 4 to deliver;
        /// the item page reads the downloaded balances' general row.
        /// </summary>
        [Fact]
        public void OfflineTheQuickItemPopupShowsTheDownloadedOrderedAndAvailableAmounts()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                // Signs out, switches the connection type to Offline on the server settings page,
                // and signs in again before opening a sales invoice.
                foreach (var command in new[] { "tap ÇIKIŞ", "answer Sunucu Ayarları", "tap Settings.png", "pick SegConnectionTypeControl Offline", "tap btnSave", "back", "tap btnLogin",
                    "tap FATURA", "tap SATIŞ", "row lstCustomerCard 2", "tap btnSelect", "pick SegStkCardControl Barkod" })
                    phone.Run(command);
                // Balance 90, ordered 4, available 90 − 4 = 86, all read from the downloaded stock
                // card.
                Assert.Contains("lblItemBalance Label BAKİYE : 90,00 - SİPARİŞ : 4,00 - SEVK B. : 86,00", phone.Run("type txtSearchByBarcode 8690000000035"));
                foreach (var command in new[] { "tap btnClose", "pick SegStkCardControl Kod/Ad", "type txtSearchByCode ST001", "tap btnSearchByCode" })
                    phone.Run(command);
                // Offline, the item page's general row shows the same figures as the online test
                // above.
                Assert.Contains("lblGeneralBalance Label STOK : 520,00 - SİPARİŞ : 15,00 - SEVK B.: 505,00", phone.Run("row lstStockCard 0"));
            });
        }

        [Fact]
        public void ACommonInvoiceLeavesTheCommonListOnceInvoiced()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                InvoiceLine(phone, "ST003");
                foreach (var command in new[] { "tap lblSaveTempLine", "back", "tap Toplam", "pick PickerProject 1", "tap İşlemler" })
                    phone.Run(command);
                // The invoice is first kept as a common fiche and then shows in the common
                // invoices list.
                Assert.Contains("Ortak fiş başarıyla kaydedildi", phone.Run("tap Ortak Fiş"));
                phone.Run("tap ORTAK FİŞLER");
                Assert.Contains("Deniz Bakkaliye", phone.Run("tap FATURALAR"));
                foreach (var command in new[] { "answer Düzenle", "row lstFicheList 0", "tap Toplam", "tap İşlemler" })
                    phone.Run(command);
                // Editing it and saving it as a transferred fiche removes it from the common
                // invoices, as the empty list below shows.
                Assert.Contains("Fiş transfer işlemi başarıyla tamamlandı.", phone.Run("tap Kaydet"));
                phone.Run("back");
                phone.Run("tap ORTAK FİŞLER");
                Assert.Contains("lstFicheList List\n    (no rows)", phone.Run("tap FATURALAR"));
            });
        }

        [Fact]
        public void ACustomersLocationOpensAtItsPointOnTheMap()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                phone.Run("tap CARİ HESAP");
                phone.Run("answer Detaylı Bilgi");
                phone.Run("row lstCustomerCard 0");
                phone.Run("tap İletişim");
                Assert.Contains("(CustomerMap) ==", phone.Run("tap Location.png"));
                // The map page is the only content of the top page and must hold exactly one pin,
                // compared to four decimals.
                var pin = Assert.Single(((Xamarin.Forms.Maps.Map)((ContentPage)Top(phone)).Content).Pins);
                Assert.Equal(40.98, pin.Position.Latitude, 4);
                Assert.Equal(29.06, pin.Position.Longitude, 4);
            });
        }

        /// <summary>A sales order, waybill or invoice of 10 (or the given amount) ST001 for Deniz Bakkaliye, sent through the fiche service; a delivery names the order line it delivers.</summary>
        static async Task<eTempFiche> Send(int source, int trcode, double amount, int order = 0)
        {
            using (var service = new FicheService())
            {
                var sent = await service.SaveFiche(new FICHE
                {
                    FicheHeader = new eTempFiche { SOURCE = source, TRCODE = trcode, CUSTOMERCODE = "120.01.002", DATE = DateTime.Today.ToString("yyyy-MM-dd") },
                    FicheLines = new List<eTempItemLine> { new eTempItemLine { STOCK_CODE = "ST001", LINE_NUMBER = 1, AMOUNT = amount, SOURCE_FICHEREF = order, SHIPPED_LOGICALREF = order == 0 ? 0 : 1 } }
                });
                Assert.True(sent.IsSucceeded, sent.Message);
                // Returns the header as the server stored it, with its document number and
                // reference, read from ReturnData.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<eTempFiche>(sent.ReturnData.ToString());
            }
        }

        [Fact]
        public async Task OrderTrackingListsAnOrderUntilItsLinesAreDelivered()
        {
            await device.SignIn(UsageType.Hybrid);
            // An order of 10, then a waybill (source 2, trcode 3) delivering 4 of it.
            eTempFiche order = await Send(3, 6, 10);
            await Send(2, 3, 4, order.DORLEVEL_REC_REFNO);
            var tracking = new eTempFicheParameters { Status = 5, BeginDate = order.DATE, EndDate = order.DATE };
            using (var orders = new GalnoLor.Mobile.Services.Order.OrderService())
            using (var service = new FicheService())
            {
                var listed = await orders.NotDeliveredOrders(tracking);
                Assert.True(listed.IsSucceeded, listed.Message);
                Assert.Equal(order.DOCUMENT_NUMBER, Assert.Single(Newtonsoft.Json.JsonConvert.DeserializeObject<List<eTempFiche>>(listed.ReturnData.ToString())).DOCUMENT_NUMBER);
                var line = Assert.Single(Newtonsoft.Json.JsonConvert.DeserializeObject<FICHE>((await service.GetFICHE(new eTempFicheParameters { DorlevelRecRefNo = order.DORLEVEL_REC_REFNO })).ReturnData.ToString()).FicheLines);
                // After that waybill the order's line shows 4 shipped and 10 − 4 = 6 left, so the
                // order stays in the status 5 tracking list.
                Assert.Equal((4d, 6d), (line.SHIPPED_AMOUNT, line.REMAINED_AMOUNT));

                // An invoice for the remaining 6 completes the line, and tracking then answers
                // that no waiting order was found.
                await Send(1, 1, 6, order.DORLEVEL_REC_REFNO);
                Assert.Equal("Bekleyen sipariş bulunamadı.", (await orders.NotDeliveredOrders(tracking)).Message);
            }
        }

        [Fact]
        public async Task AnOrderIsConfirmedAsTheFicheTypeAsked()
        {
            await device.SignIn(UsageType.Hybrid);
            eTempFiche order = await Send(3, 6, 10);
            using (var service = new FicheService())
            {
                // The order was sent with trcode 6; changing its status with "7" is refused while
                // "6" succeeds.
                Assert.False((await service.ChangeFicheStatus(order.DOCUMENT_NUMBER, "7")).IsSucceeded);
                Assert.True((await service.ChangeFicheStatus(order.DOCUMENT_NUMBER, "6")).IsSucceeded);
            }
        }
    }
}
