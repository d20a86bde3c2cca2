using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GalnoLor.Mobile;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Visit;
using Platform;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// Jobs that need the phone to reach what the app builds in code (views without a name, by their
    /// handle "#N"), to raise its list cells' Appearing, to open a focused picker and to show a map,
    /// run from the main tiles as the host runs them, against the server stand-in.
    /// </summary>
    [Collection("sData")]
    public class PhoneTests
    {
        /// <summary>Signs the demo user in through the server and printer addresses saved on the login page; the job starts on the main tiles.</summary>
        static void Run(Action<Phone, TestDevice> job) => CustomerCollectionVisitTests.Run(job);

        /// <summary>The handle the view prints for the first KIND line after the line that ends with TEXT, as the user reads it.</summary>
        internal static string After(string view, string text, string kind)
        {
            // Lines are cut on '\n' and any trailing '\r' is dropped, so EndsWith and StartsWith
            // behave the same on CRLF and LF views.
            var lines = view.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            // The leading space makes TEXT match only as a whole last word. If no line ends with
            // it, FindIndex gives -1 and Skip(0) makes the search start from the top of the view.
            int start = lines.FindIndex(l => l.EndsWith(" " + text));
            // Padding KIND with spaces keeps "Entry" from matching a longer type name. First
            // throws if no later line qualifies. For a line "#7 Entry \"\"" the first
            // space-separated token, "#7", is returned.
            return lines.Skip(start + 1).First(l => l.StartsWith("#") && l.Contains(" " + kind + " ")).Split(' ')[0];
        }

        [Fact]
        public void ACurrencyRateIsTypedByHandleAndSaved()
        {
            Run((phone, device) =>
            {
                // The USD rate entry has no name, so its handle is the first Entry printed after
                // the line ending in "USD".
                string usd = After(phone.Run("tap DÖVİZ"), "USD", "Entry");
                phone.Run($"type {usd} 43,125");
                Assert.Contains("Döviz kurları kaydedildi.", phone.Run("tap btnSave"));
                phone.Run("back");
                // Reopening the page after back shows the stored value, formatted to four decimals
                // (43,125 becomes 43,1250). The check relies on the rebuilt page giving that entry
                // the same handle.
                Assert.Contains($"{usd} Entry \"43,1250\"", phone.Run("tap DÖVİZ"));
            });
        }

        [Fact]
        public void TheManagerReportShowsThePeriodPickedAndDated()
        {
            Run((phone, device) =>
            {
                string page = phone.Run("tap YÖNETİCİ");
                // The page heading line ends in " ==", so this picks the first Segments control on
                // the page. The picked segment is shown in brackets.
                Assert.Contains("Segments Bugün | Bu Hafta | [Bu Ay] | Bu Yıl", phone.Run($"pick {After(page, "==", "Segments")} Bu Ay"));
                // Both date handles come from the view taken before the period was picked, so the
                // assertions assume those handles do not change.
                phone.Run($"date {After(page, "Başlangıç", "Date")} 2026-11-01");
                string report = phone.Run($"date {After(page, "Bitiş", "Date")} 2026-11-30");
                Assert.Contains("KASA DURUMU | Girişler Toplamı : 500,00", report);
                Assert.Contains("Satış Faturaları : 1.440,00 | Alış Faturaları  : 3.000,00", report);
            });
        }

        /// <summary>A sales invoice for Deniz Bakkaliye with one Makarna, saved and sent; the phone then shows its print page.</summary>
        static string SaveInvoice(Phone phone)
        {
            phone.Run("tap FATURA");
            phone.Run("tap SATIŞ");
            phone.Run("tap imgCamera");
            phone.Run("scan 120.01.002");
            phone.Run("row lstCustomerCard 0");
            phone.Run("tap btnSelect");
            phone.Run("type txtSearchByCode ST001");
            string list = phone.Run("tap btnSearchByCode");
            // The quick-add image is unnamed; the regex takes the handle in front of the first
            // "Image QuickAdd.png" line of the search result.
            phone.Run("tap " + Regex.Match(list, @"(#\d+) Image QuickAdd\.png").Groups[1].Value);
            phone.Run("tap btnAddItem");
            phone.Run("back");
            phone.Run("tap Toplam");
            phone.Run("pick PickerProject 1");
            phone.Run("tap İşlemler");
            // The view after Kaydet is returned, and the callers expect it to be the print page.
            return phone.Run("tap Kaydet");
        }

        [Fact]
        public void AFicheIsEmailedFromThePrintPagesEMailSegment()
        {
            Run((phone, device) =>
            {
                string print = SaveInvoice(phone);
                Assert.Contains("(PrintFiche) ==", print);
                // The print type is a Segments control placed after the "Yazdırma Tipi" label;
                // picking E-Mail switches the page to sending mail.
                phone.Run($"pick {After(print, "Yazdırma Tipi", "Segments")} E-Mail");
                Assert.Contains("E-posta gönderildi.", phone.Run("tap Gönder"));
                var mail = Directory.GetFiles(Path.Combine(device.Data, "server", "outbox"), "*.eml").Single();
                Assert.Contains("To: deniz@bakkal.example", File.ReadAllText(mail));
            });
        }

        [Fact]
        public void AFicheIsPrintedOnTheBluetoothPrinterPicked()
        {
            Run((phone, device) =>
            {
                // The host's stand-in for the Bluetooth adapter and its paired printer.
                Xamarin.Forms.DependencyService.RegisterSingleton<GalnoLor.Mobile.Helper.BluetoothManager.IBluetoothManager>(new GalnoLor.Host.BluetoothManager(device.Data, phone));
                string print = SaveInvoice(phone);
                // Picking Bluetooth yields a view with the printer picker and the print button,
                // and both handles are read from that view.
                string bluetooth = phone.Run($"pick {After(print, "Yazdırma Tipi", "Segments")} Bluetooth Yazıcı");
                phone.Run($"pick {After(bluetooth, "YAZICI SEÇİMİ", "Picker")} Printer");
                phone.Run("tap " + Regex.Match(bluetooth, @"(#\d+) Button Yazdır").Groups[1].Value);
                // Single requires exactly one file in the Printer folder, holding the print job
                // whose JSON carries the customer's title.
                string job = File.ReadAllText(Directory.GetFiles(Path.Combine(device.Data, "Printer")).Single());
                Assert.Contains("\"CariUnvan\": \"Deniz Bakkaliye\"", job);
            });
        }

        /// <summary>
        /// Opens the customer balance list from the report menus and returns the view of its grid.
        /// </summary>
        static string CustomerBalances(Phone phone)
        {
            phone.Run("tap RAPORLAR");
            phone.Run("tap CARİ RAPORLARI");
            phone.Run("tap CARİ BAKİYE LİSTESİ");
            return phone.Run("tap imgShowReport");
        }

        [Fact]
        public void TheReportGridIsFilteredThroughItsFilterRowAndAColumnUncheckedInItsChooser()
        {
            Run((phone, device) =>
            {
                string report = CustomerBalances(phone);
                // The filter cell is taken as the second line that holds an Editor; ElementAt
                // throws if the grid prints fewer than two.
                string filter = report.Split('\n').Where(l => l.Contains(" Editor ")).ElementAt(1).Split(' ')[0];
                Assert.Contains("Tap 2.940,00", report);
                // The totals follow the filter: Anadolu Gıda Bayi's debit, credit and balance.
                string filtered = phone.Run($"type {filter} Anadolu Gıda Bayi");
                // Removing '\r' lets the "\n" fix the end of the cell, so 0,00 cannot match the
                // start of a longer amount.
                Assert.Contains("Tap 0,00\n", filtered.Replace("\r", ""));
                Assert.Contains("Tap 3.250,00", filtered);
                Assert.DoesNotContain("Tap 2.940,00", filtered);
                // Typing the handle with no text after it resets the filter before the column menu
                // is used.
                phone.Run($"type {filter} ");
                // Tapping the Borç header opens the column menu, and Kolon Seçimi is one of its
                // entries.
                phone.Run("tap Borç");
                string chooser = phone.Run("tap Kolon Seçimi");
                // Toggling the checkbox after the Alacak label turns it off; Tamam then applies
                // the choice, and the Alacak header disappears.
                Assert.Contains("CheckBox off", phone.Run("toggle " + After(chooser, "Alacak", "CheckBox")));
                Assert.DoesNotContain("Label Alacak", phone.Run("tap Tamam"));
            });
        }

        [Fact]
        public void AColumnWidthIsSetThroughThePickerItsMenuOpens()
        {
            Run((phone, device) =>
            {
                // This is the baseline: before the change the grid does not show Borç at width
                // 150.
                Assert.DoesNotContain("Borç 150", CustomerBalances(phone));
                phone.Run("tap Borç");
                // The answer is queued before the tap that opens the prompt, so the prompt takes
                // 150 when it appears (the same order as "answer" before "tap" elsewhere).
                phone.Run("answer 150");
                string set = phone.Run("tap Kolon Genişliğini Düzenle");
                // The prompt showed the old width of 100; after it, the grid line lists Borç at
                // 150.
                Assert.Contains("[pick] Mevcut Genişlik = 100", set);
                Assert.Contains("reportGrid Grid Cari Kodu 100 | Cari Ünvanı 250 | Borç 150", set);
            });
        }

        [Fact]
        public void AnOrdersRowsShowWhatTheirCellsFillInFromTheStockListToTracking()
        {
            Run((phone, device) =>
            {
                phone.Run("tap SİPARİŞ");
                phone.Run("tap MÜŞTERİ");
                phone.Run("tap imgCamera");
                phone.Run("scan 120.01.002");
                phone.Run("row lstCustomerCard 0");
                phone.Run("tap btnSelect");
                phone.Run("type txtSearchByCode ST001");
                string stock = phone.Run("tap btnSearchByCode");
                // The stock row's figures agree: 520 on hand minus 15 reserved leaves 505 to ship.
                Assert.Contains("Makarna 500 g | Kod : ST001 | Fiili Stok Bakiye: 520 | Sipariş Rezerve : 15 | Sevkedilebilir Mik.: 505 | Satış Fiyatı : 25,00", stock);
                phone.Run("tap " + Regex.Match(stock, @"(#\d+) Image QuickAdd\.png").Groups[1].Value);
                phone.Run("tap btnAddItem");
                phone.Run("back");
                phone.Run("tap Toplam");
                phone.Run("pick PickerProject 1");
                phone.Run("tap İşlemler");
                phone.Run("tap Kaydet");

                phone.Run("tap home.png");
                phone.Run("tap SİPARİŞ");
                // Multiline lets $ match at each line end, and Match takes the first fiche number
                // in the approval list. An empty capture fails the NotEmpty check.
                string number = Regex.Match(phone.Run("tap ONAYLAMA"), @"\| Fiş No : (\w+)$", RegexOptions.Multiline).Groups[1].Value;
                Assert.NotEmpty(number);
                // The queued answer selects the approve action when the first row is tapped.
                phone.Run("answer Onayla / Onayı Kaldır");
                Assert.Contains($"Fiş No : {number} | Save.png", phone.Run("row lstFicheList 0"));

                phone.Run("tap home.png");
                phone.Run("tap SİPARİŞ");
                Assert.Contains($"Fiş No : {number}   Kayıt Ref : ", phone.Run("tap TAKİBİ"));
                Assert.Contains("| MİKTAR : 1 | ADET | TESLİM : ", phone.Run("row lstFicheList 0"));
            });
        }

        [Fact]
        public void TheGpsReportPrintsThePinOfACollection()
        {
            // The coordinates are set before the app starts and cleared in finally, so other tests
            // in the "sData" collection do not see them.
            Environment.SetEnvironmentVariable("GALNOLOR_GPS", "41.0082,28.9784");
            try
            {
                Run((phone, device) =>
                {
                    phone.Run("tap TAHSİLAT/TEDİYE");
                    phone.Run("tap YENİ TAHSİLAT/TEDİYE");
                    phone.Run("tap imgCamera");
                    phone.Run("scan 120.01.002");
                    phone.Run("row lstCustomerCard 0");
                    phone.Run("tap NAKİT TAHSİLAT");
                    phone.Run("type txtTotal 150");
                    phone.Run("pick PickerProject 0");
                    phone.Run("tap imgSaveCollection");
                    phone.Run("tap home.png");
                    phone.Run("tap RAPORLAR");
                    phone.Run("tap DİĞER RAPORLAR");
                    phone.Run("tap PLASİYER GPS RAPORU");
                    string map = phone.Run("tap ShowReport.png");
                    Assert.Contains("Map region (41.0082, 28.9784) radius 10000 m", map);
                    // The collection time depends on the clock, so only its hh:mm shape is
                    // matched.
                    Assert.Matches(@"    pin 1 -Tahsilat - Saat : \d\d:\d\d - Deniz Bakkaliye \(41.0082, 28.9784\)", map);
                });
            }
            finally { Environment.SetEnvironmentVariable("GALNOLOR_GPS", null); }
        }
    }
}
