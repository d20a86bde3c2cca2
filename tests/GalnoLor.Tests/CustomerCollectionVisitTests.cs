using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.User;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile;
using Platform;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The collection, customer and visit jobs as the user runs them on the phone stand-in, from
    /// the main tiles, against the server stand-in.
    /// </summary>
    [Collection("sData")]
    public class CustomerCollectionVisitTests
    {
        /// <summary>Signs the demo user in through the server address saved on the login page; the job starts on the main tiles.</summary>
        internal static void Run(Action<Phone> job) => Run((phone, device) => job(phone));

        internal static void Run(Action<Phone, TestDevice> job)
        {
            using (var device = new TestDevice())
            using (var phone = device.Phone = new Phone())
            {
                string url = device.StartServer();
                phone.Start(() => new App());
                phone.Run("answer Sunucu Ayarları");
                phone.Run("tap Settings.png");
                phone.Run("type txtWan3Address " + url + "/");
                phone.Run("type txtPrinterAddress " + url);
                phone.Run("tap btnSave");
                Assert.Contains("(MainPage) ==", phone.Run("back"));
                job(phone, device);
            }
        }

        /// <summary>The demo user picks customers by barcode: the camera page reads the code.</summary>
        static string Pick(Phone phone, string code)
        {
            phone.Run("tap imgCamera");
            return phone.Run("scan " + code);
        }

        [Fact]
        public void CashCollectionIsSavedSentPrintedAndListed()
        {
            Run((phone, device) =>
            {
                phone.Run("tap TAHSİLAT/TEDİYE");
                phone.Run("tap YENİ TAHSİLAT/TEDİYE");
                Pick(phone, "120.01.002");
                Assert.Contains("(CollectionMain) ==", phone.Run("row lstCustomerCard 0"));
                Assert.Contains("txtCardCode Entry \"K01\"", phone.Run("tap NAKİT TAHSİLAT"));
                phone.Run("type txtTotal 150");
                phone.Run("pick PickerProject 0");
                string saved = phone.Run("tap imgSaveCollection");
                Assert.Contains("Tahsilat transfer işlemi başarıyla tamamlandı.", saved);
                Assert.Contains("(PrintCollection) ==", saved);
                Assert.Contains("Yazdırma işlemi tamamlandı.", phone.Run("tap btnLocalPrint"));
                string job = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(device.Data, "server", "print"))));
                Assert.Contains("CariUnvan: Deniz Bakkaliye", job);
                Assert.Contains("Tutar: 150 |", job);
                phone.Run("back");
                phone.Run("back");
                string list = phone.Run("tap TAHSİLAT/TEDİYE LİSTESİ");
                Assert.Contains("Deniz Bakkaliye | 2", list);
                Assert.Contains("150,00", list);
                Assert.Contains("(PrintCollection) ==", phone.Run("row lstCollectionList 0"));
            });
        }

        [Fact]
        public void CustomerDetailOpensItsTabsAndANewCustomerIsSaved()
        {
            Run(phone =>
            {
                phone.Run("tap CARİ HESAP");
                // A code that no customer has empties the list that the opening filled.
                Assert.Contains("lstCustomerCard List\n    (no rows)", Pick(phone, "999.99.999").Replace("\r", ""));
                Pick(phone, "120.01.001");
                phone.Run("answer Detaylı Bilgi");
                Assert.Contains("[Grafik] | İşlemler | Genel | İletişim | Risk", phone.Run("row lstCustomerCard 0"));
                // The open order counts what is left to deliver: 15 × 25,00 × 1,01 + 4 × 250,00 × 1,20.
                Assert.Contains("Label 1.578,75", phone.Run("tap Risk"));
                phone.Run("back");
                phone.Run("tap btnNewCustomer");
                Assert.Contains("Cari ünvan boş bırakılamaz.", phone.Run("tap imgSaveCustomer"));
                phone.Run("type txtCustomerName YENİ BAKKAL");
                string saved = phone.Run("tap imgSaveCustomer");
                Assert.Contains("kodu ile cari kart kaydedildi.", saved);
                Assert.Contains("(CustomerCardList) ==", saved);
            });
        }

        /// <summary>The new customer page's address lookup fills the nearest known place's address; far from every place it finds none.</summary>
        [Fact]
        public void NewCustomerAddressIsFoundForAPositionNearAKnownPlace()
        {
            Run(phone =>
            {
                phone.Run("tap CARİ HESAP");
                phone.Run("tap btnNewCustomer");
                try
                {
                    CrossGeolocator.Position = new Position { Latitude = 38.4237, Longitude = 27.1428 };
                    Assert.Contains("Adres bilgisine erişilemedi.", phone.Run("tap imgUpdateGps"));
                    CrossGeolocator.Position = new Position { Latitude = 41.0205, Longitude = 29.0155 };
                    string found = phone.Run("tap imgUpdateGps");
                    Assert.Contains("txtCustomerADDRESS Entry \"" + "Mimar Sinan Çarşı Sk.No:5".ToUpper() + "\"", found);
                    Assert.Contains("txtCustomerCity Entry \"" + "İstanbul".ToUpper() + "\"", found);
                }
                finally { CrossGeolocator.Position = null; }
            });
        }

        [Fact]
        public void VisitIsCompletedSentAndShownInThePastVisits()
        {
            Run(phone =>
            {
                phone.Run("tap ZİYARET");
                phone.Run("tap MEVCUT");
                Pick(phone, "120.01.002");
                Assert.Contains("(VisitPage) ==", phone.Run("row lstCustomerCard 0"));
                phone.Run("answer Kaydet");
                phone.Run("tap Ziyareti Tamamla");
                phone.Run("tap RAPORLAR");
                phone.Run("tap DİĞER RAPORLAR");
                phone.Run("tap ZİYARET LİSTESİ");
                Assert.Contains("Ali Satıcı | 120.01.002 | Deniz Bakkaliye", phone.Run("tap ShowReport.png"));
                phone.Run("back");
                phone.Run("back");
                phone.Run("back");
                phone.Run("tap ZİYARET");
                Assert.Contains("Deniz Bakkaliye", phone.Run("tap GEÇMİŞ"));
                phone.Run("answer İncele");
                string detail = phone.Run("row lstVisitList 0");
                Assert.Contains("popVisitDetail (popup over", detail);
                Assert.Contains("120.01.002", detail);
            });
        }

        /// <summary>
        /// A visit for a customer outside the records, its unnamed fields typed by their handles, keeps an empty code:
        /// the server takes it, the past visits list it as a new customer's, and the untransferred list (Status 1) no longer holds it.
        /// </summary>
        [Fact]
        public void VisitOfANewCustomerIsSentAndListed()
        {
            Run(phone =>
            {
                phone.Run("tap ZİYARET");
                string page = phone.Run("tap YENİ CARİ");
                Assert.Contains("(VisitPage) ==", page);
                phone.Run($"type {PhoneTests.After(page, "ÜNVAN", "Entry")} YENİ BAKKAL");
                phone.Run($"type {PhoneTests.After(page, "İL", "Entry")} İstanbul");
                phone.Run($"type {PhoneTests.After(page, "NOTLAR", "Editor")} İlk görüşme");
                phone.Run("answer Kaydet");
                Assert.Contains("Ziyaret transfer işlemi başarıyla tamamlandı.", phone.Run("tap Ziyareti Tamamla"));
                phone.Run("tap ZİYARET");
                string past = phone.Run("tap GEÇMİŞ");
                Assert.Contains("( YENİ MÜŞTERİ ) YENİ BAKKAL", past);
                Assert.Contains("1 Adet", past);
                phone.Run("back");
                phone.Run("tap Menü");
                phone.Run("tap menuVisit");
                Assert.Contains("0 Adet", phone.Run("tap Transfer Edilmeyen Ziyaretler"));
                using (var visits = new VisitLocalDB())
                {
                    var visit = visits.GetList(new eVisitSP { Status = 2, Date1 = DateTime.Today, Date2 = DateTime.Today }).Single();
                    Assert.Equal(("YENİ BAKKAL", "İstanbul", "İlk görüşme"), (visit.CustomerName, visit.City, visit.Notes));
                }
            });
        }
    }

    /// <summary>
    /// A customer made while offline and sent later, with a collection made for it meanwhile.
    /// </summary>
    [Collection("sData")]
    public class CustomerTransferTests : IAsyncLifetime
    {
        readonly TestDevice device = new TestDevice();

        /// <summary>Server stand-in up, signed in as demo (hybrid), customer database downloaded.</summary>
        public Task InitializeAsync() => device.SignIn(UsageType.Hybrid, "Customer");

        public Task DisposeAsync() { device.Dispose(); return Task.CompletedTask; }

        static eCollection Cash(string customerCode, double total) => new eCollection
        {
            CUSTOMER_CODE = customerCode, CUSTOMER_NAME = customerCode, SOURCE = 38, TOTAL = total, STATUS = 1,
            DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase()), SALESMAN_CODE = sData.ActiveUser.UserDetail.Salesman.CODE,
        };

        /// <summary>
        /// A customer made while offline keeps a local "M-" code; when the server answers, it is
        /// sent (in Offline usage too) and dropped from the device, its waiting collection is
        /// pointed at the code the server gave, and the server then takes that collection.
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

            using (var customers = new wCustomerManager())
                Assert.True((await customers.transferCustomerCard()).IsSucceeded);
            using (var local = new CustomerCard())
                Assert.Empty(local.GetAllCustomer());
            using (var db = new CollectionLocalDB())
            using (var service = new FicheService())
            {
                eCollection waiting = Assert.Single(db.GetList(1));
                Assert.StartsWith("120.", waiting.CUSTOMER_CODE);
                var sent = await service.SaveCollection(waiting);
                Assert.True(sent.IsSucceeded, sent.Message);
            }
        }
    }
}
