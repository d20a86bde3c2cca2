/*
 * Exercises the app's SQLite local stores for stock fiches, currency rates, route stops, the user
 * menu, Bluetooth print designs, collections and visits, using real sqlite-net files. The
 * constructor registers a TestDevice with DependencyService and fills sData with a company whose
 * database name is a new GUID and with an active user whose warehouse, salesman and user codes
 * several tests depend on. Tests that need seed rows open the store's own file through Module,
 * create tables and insert rows, then call the store's methods and assert on what comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.Common.Department;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;
using GalnoLor.EntityMain.User;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.Rota;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Rota;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.SQLiteManager.UserMenu;
using GalnoLor.Mobile.SQLiteManager.lorlarix;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The local databases over sqlite-net files in a temporary folder; each test works in a
    /// company folder of its own (the phone stand-in of the "sData" collection gives DependencyService
    /// its platform).
    /// </summary>
    [Collection("sData")]
    public class LocalDbTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test and each test
        /// gets its own GUID.
        /// </summary>
        public LocalDbTests()
        {
            var device = new TestDevice();
            DependencyService.RegisterSingleton<ISqLiteConnection>(device);
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(device);
            // The "N" format gives 32 hex digits with no hyphens.
            sData.Company = new eCompanyInfo() { ID = 1, CompanyDatabase = Guid.NewGuid().ToString("N") };
            // Warehouse NR 3 becomes MAIN_WAREHOUSE_NR in the stock fiche test, salesman S1 is
            // what the visit list filters on, and user code U1 matches the route rows that are
            // returned.
            sData.ActiveUser = new eUser()
            {
                UserDetail = new eUserDetail()
                {
                    Branch = new eBranch() { NR = 1, NAME = "MERKEZ" },
                    Department = new eDepartment(),
                    Warehouse = new eWareHouse() { NR = 3 },
                    Salesman = new eSalesman() { CODE = "S1", DEFINITION_ = "Satıcı" }
                },
                SysUser = new eSysUser() { Code = "U1" }
            };
        }

        static SQLiteConnection Module(string name)
        {
            // The name must be the file the store under test opens, so rows seeded through this
            // connection are the rows that store reads.
            return DependencyService.Get<ISqLiteConnection>().GetSqLiteConnection(sData.CompanyDBPath(), name);
        }

        [Fact]
        public void StockFicheGoesFromDraftToTheSendListWithNumberedLines()
        {
            using (var db = new StockFicheLocalDB())
            {
                var parameters = new eTempFicheParameters() { TRCODE = 50, SalesmanCode = "S1" };
                // TRCODE 50 draft; the fiche takes its main warehouse from the active user's
                // warehouse.
                var fiche = db.PrepareStockFiche(parameters, out var prepared);
                Assert.True(prepared.IsSucceeded);
                Assert.Equal(3, fiche.MAIN_WAREHOUSE_NR);
                db.InsertFiche(fiche, out _);
                Assert.Equal(fiche.ID, db.isExistActiveStockFiche(parameters).ID);
                // The active-fiche lookup keys on TRCODE, so TRCODE 25 finds nothing.
                Assert.Null(db.isExistActiveStockFiche(new eTempFicheParameters() { TRCODE = 25, SalesmanCode = "S1" }));

                db.SaveFiche(fiche, out var emptySave);
                // Saving a fiche that has no lines fails.
                Assert.False(emptySave.IsSucceeded);

                db.AddOrUpdateStockFicheLine(new eTempStockLine() { FICHE_ID = fiche.ID, STOCK_CODE = "A" }, false, out _);
                db.AddOrUpdateStockFicheLine(new eTempStockLine() { FICHE_ID = fiche.ID, STOCK_CODE = "B" }, false, out _);
                // Line numbers are assigned 1 and 2 in insertion order.
                Assert.Equal(new[] { 1, 2 }, db.GetLineList(fiche.ID).Select(l => l.LINE_NUMBER));
                // Returns null, not an empty list, while nothing waits to be sent.
                Assert.Null(db.FicheListWilBeSaved(50));

                db.SaveFiche(fiche, out var saved);
                Assert.True(saved.IsSucceeded);
                // Once saved, the fiche is no longer active but is queued for sending, with its
                // lines in insertion order.
                Assert.Null(db.isExistActiveStockFiche(parameters));
                var toSend = Assert.Single(db.FicheListWilBeSaved(50));
                Assert.Equal(new[] { "A", "B" }, toSend.StockLine.Select(l => l.STOCK_CODE));
                Assert.Null(db.FicheListWilBeSaved(25));

                db.DeleteFiche(fiche, out _);
                // GetStockFICHE still returns a wrapper whose StockFiche is null, and the lines
                // are deleted with the fiche.
                Assert.Null(db.GetStockFICHE(fiche.ID).StockFiche);
                Assert.Empty(db.GetLineList(fiche.ID));
            }
        }

        [Fact]
        public void CurrencyRateIsThatOfTheDayAndSavingReplacesTheDownloadedOne()
        {
            var file = Module("Currency.db3");
            file.CreateTable<eCurrencyCode>();
            file.CreateTable<EntityMain.Currency.eCurrencyRate>();
            file.Insert(new eCurrencyCode() { ORDERNUMBER = 1, CURNUMBER = 1, CURCODE = "USD" });
            file.Insert(new eCurrencyCode() { ORDERNUMBER = 2, CURNUMBER = 20, CURCODE = "EUR" });
            // Only USD has a rate, and only for that day, with CURDATE stored as year-month-day
            // text.
            file.Insert(new EntityMain.Currency.eCurrencyRate() { CURDATE = "2026-01-05", CURNUMBER = 1, CURCODE = "USD", CURVALUE = 30 });

            var day = new DateTime(2026, 1, 5);
            using (var db = new CurrencyLocalDB())
            {
                Assert.Equal(30, db.GetCurrencyRate(day, 1));
                Assert.Equal(30, db.GetCurrencyRate(day, "USD"));
                // A day with no rate row gives 0 rather than an error.
                Assert.Equal(0, db.GetCurrencyRate(day.AddDays(1), 1));
                Assert.Equal("EUR", db.GetCurrency(20).CURCODE);

                var list = db.CurrencyRateList(day);
                // One entry per currency code, USD first; EUR gets 0 because it has no rate that
                // day.
                Assert.Equal(new[] { 30d, 0d }, list.Select(r => r.CURVALUE));
                list[0].CURVALUE = 31;
                list[1].CURVALUE = 33;
                db.SaveCurrencyRate(list, out var result);
                Assert.True(result.IsSucceeded);
                Assert.Equal(31, db.GetCurrencyRate(day, 1));
                Assert.Equal(33, db.GetCurrencyRate(day, "EUR"));
                // Saving replaced the existing USD row instead of adding to it, so there are still
                // two entries.
                Assert.Equal(2, db.CurrencyRateList(day).Count);
            }
        }

        [Fact]
        public void RouteStopIsCompletedOnlyForItsUserDateOrderAndCustomer()
        {
            var file = Module("Rota.db3");
            file.CreateTable<eRoot>();
            file.Insert(new eRoot() { UserCode = "U1", RootDate = "2026-01-05", OrderNumber = 1, CustomerCode = "C1" });
            file.Insert(new eRoot() { UserCode = "U1", RootDate = "2026-01-05", OrderNumber = 2, CustomerCode = "C2" });
            file.Insert(new eRoot() { UserCode = "U2", RootDate = "2026-01-05", OrderNumber = 1, CustomerCode = "C1" });
            // Only the first two rows match user U1 on the queried day; the U2 row and the
            // next-day row must stay out.
            file.Insert(new eRoot() { UserCode = "U1", RootDate = "2026-01-06", OrderNumber = 1, CustomerCode = "C1" });

            using (var db = new RotaLocalDB())
            {
                // The object passed carries only the key fields and leaves isCompleted unset, yet
                // the stored stop comes back completed.
                db.Update(new eRoot() { UserCode = "U1", RootDate = "2026-01-05", OrderNumber = 1, CustomerCode = "C1" });
                var stops = db.GetRootList(new DateTime(2026, 1, 5));
                Assert.Equal(new[] { "C1", "C2" }, stops.OrderBy(s => s.OrderNumber).Select(s => s.CustomerCode));
                Assert.Equal(new[] { true, false }, stops.OrderBy(s => s.OrderNumber).Select(s => s.isCompleted));
            }
            // Read through the Module connection after the store is disposed; the other three rows
            // stay incomplete.
            Assert.Equal(1, file.Table<eRoot>().Count(r => r.isCompleted));
        }

        [Fact]
        public void FavouriteIsRemovedOnlyFromItsOwnMenuGroup()
        {
            using (var db = new UserMenuLocalDB())
            {
                Assert.False(db.IsExistFavoriteItem());
                db.Insert(new Mobile.Model.UserMenu.eUserMenu() { MenuName = "Rapor", MenuNumber = 2 }, out _);
                db.Insert(new Mobile.Model.UserMenu.eUserMenu() { MenuName = "Rapor", MenuNumber = 0 }, out _);
                // Deleted through a new object carrying only the name and menu number.
                db.Delete(new Mobile.Model.UserMenu.eUserMenu() { MenuName = "Rapor", MenuNumber = 2 }, out var deleted);
                Assert.True(deleted.IsSucceeded);
                Assert.Empty(db.GetList(2));
                Assert.Single(db.GetList(0));
                // The item in group 0 remains, and IsExistFavoriteItem now reports true.
                Assert.True(db.IsExistFavoriteItem());
            }
        }

        [Fact]
        public void BluetoothDesignsAreListedOncePerDesignAndReadInStepOrder()
        {
            var file = Module("lorlarix.db3");
            file.CreateTable<eBluetoothDesign>();
            file.Insert(new eBluetoothDesign() { DesignName = "Fatura", DesignType = 1, OrderNumber = 2, FieldName = "GenelToplam", BranchCode = "MERKEZ" });
            file.Insert(new eBluetoothDesign() { DesignName = "Fatura", DesignType = 1, OrderNumber = 1, FieldName = "EvrakNo", BranchCode = "MERKEZ" });
            file.Insert(new eBluetoothDesign() { DesignName = "Tahsilat", DesignType = 38, OrderNumber = 1, BranchCode = "MERKEZ" });
            // The ŞUBE row shares the design name and must not show for MERKEZ.
            file.Insert(new eBluetoothDesign() { DesignName = "Fatura", DesignType = 1, OrderNumber = 1, BranchCode = "ŞUBE" });

            using (var db = new lorlarixLocalDB())
            {
                // Fatura has two MERKEZ rows but is listed once; the store's order is not checked,
                // hence OrderBy.
                Assert.Equal(new[] { "Fatura", "Tahsilat" }, db.geti2bBluetoothDesigns("MERKEZ").Select(d => d.DesignName).OrderBy(n => n));
                // Details come in OrderNumber order even though they were inserted 2 then 1.
                Assert.Equal(new[] { "EvrakNo", "GenelToplam" }, db.GetBluetoothDesingDetail("Fatura", "MERKEZ").Select(d => d.FieldName));
                // An unknown design gives null, not an empty list.
                Assert.Null(db.GetBluetoothDesingDetail("Sipariş", "MERKEZ"));
            }
        }

        [Fact]
        public void OnlySavedUnsentCollectionsAreSentAndACustomerCodeChangeReachesAll()
        {
            using (var db = new CollectionLocalDB())
            {
                var sent = new eCollection() { STATUS = 1, CUSTOMER_CODE = "M-1" };
                db.Insert(sent, out _);
                db.Insert(new eCollection() { STATUS = 1, CUSTOMER_CODE = "M-1" }, out _);
                // Only the second collection keeps STATUS 1, and it alone is queued for sending.
                sent.STATUS = 2;
                db.Update(sent, out var updated);
                Assert.True(updated.IsSucceeded);
                Assert.NotEqual(sent.ID, Assert.Single(db.CollectionListWilBeSaved()).ID);
                // The customer-code update takes both collections regardless of status.
                Assert.Equal(2, db.GetAllColForCustCodeUpdate(new eCollectionSP() { CustomerCode = "M-1" }).Count);
            }
        }

        [Fact]
        public void VisitStartsOpenForAKnownOrNewCustomerAndIsSentOnceCompleted()
        {
            var customers = Module("Customer.db3");
            customers.CreateTable<eCustomerCardDefination>();
            customers.Insert(new eCustomerCardDefination() { CODE = "C1", DEFINITION_ = "Müşteri", CITY = "İzmir" });

            using (var db = new VisitLocalDB())
            {
                // An unknown customer code fails and leaves no open visit.
                Assert.False(db.PrepareVisit(new Mobile.Model.Visit.eVisitSP() { CustomerCode = "YOK" }).IsSucceeded);
                Assert.Null(db.isExistActiveVisit());

                var started = db.PrepareVisit(new Mobile.Model.Visit.eVisitSP() { CustomerCode = "C1" });
                var visit = Assert.IsType<Mobile.Model.Visit.eVisit>(started.ReturnData);
                // City is copied from the customer card.
                Assert.Equal("İzmir", visit.City);
                Assert.Equal(visit.ID, db.isExistActiveVisit().ID);
                // An empty customer code succeeds and leaves a second open visit, which the
                // NotEqual below needs, since a null active visit would throw there.
                Assert.True(db.PrepareVisit(new Mobile.Model.Visit.eVisitSP() { CustomerCode = "" }).IsSucceeded);

                visit.Status = 1;
                db.Update(visit, out _);
                // Status 1 puts the visit into the send list and it stops being the active visit.
                Assert.Equal(visit.ID, Assert.Single(db.VisitListWilBeSaved()).ID);
                Assert.NotEqual(visit.ID, db.isExistActiveVisit().ID);

                var today = new Mobile.Model.Visit.eVisitSP() { Status = 1, OnlyOwnFiches = true, SalesmanCode = "S1" };
                Assert.Single(db.GetList(today));
                today.SalesmanCode = "S2";
                // Restricted to own fiches, salesman S2 sees none of S1's visits.
                Assert.Empty(db.GetList(today));
                today.Date1 = today.Date2 = DateTime.Now.Date.AddDays(1);
                today.OnlyOwnFiches = false;
                // A range covering only tomorrow finds nothing, even with the own-fiche filter
                // turned off.
                Assert.Empty(db.GetList(today));
            }
        }
    }
}
