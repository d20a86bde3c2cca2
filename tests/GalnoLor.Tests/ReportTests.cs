using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Internal;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Model.Report.Stock.Balance;
using GalnoLor.Mobile.Views.Report;
using GalnoLor.Mobile.Worker.User;
using Platform;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>A report as the report pages run it: ReportPage asks the server stand-in through wReports and fills its grid.</summary>
    [Collection("sData")]
    public class ReportTests
    {
        /// <summary>The report page as the parameter pages push it, shown on the phone; its grid.</summary>
        internal static GridControl Open(Phone phone, eReportParameter parameters, object lines)
        {
            var app = new Application();
            app.Resources["stlIndicator"] = new Style(typeof(SfBusyIndicator));
            app.Resources["stlPickerMicro"] = new Style(typeof(Picker));
            var page = new ReportPage(parameters, lines);
            app.MainPage = new NavigationPage(page);
            phone.Start(() => app);
            return page.FindByName<GridControl>("reportGrid");
        }

        /// <summary>
        /// N2 uses the current culture, so 1440 becomes "1.440,00" under tr-TR and "1,440.00" under
        /// en-US. The expected text follows whatever culture the run uses.
        /// </summary>
        static string N2(double value) => value.ToString("N2");

        /// <summary>The view with the handles of unnamed views read as "-", so that lines that follow each other can be matched.</summary>
        static string Unnamed(string view) => System.Text.RegularExpressions.Regex.Replace(view, @"^#\d+ ", "- ", System.Text.RegularExpressions.RegexOptions.Multiline);

        [Fact]
        public void CustomerAndOrderReportsShowTheSeedsLinesAndTotals()
        {
            // StartPathTests.Run signs in through the login page, and the job starts on the main
            // tiles.
            StartPathTests.Run((phone, main) =>
            {
                phone.Run("tap RAPORLAR");
                phone.Run("tap CARİ RAPORLARI");
                phone.Run("tap CARİ HAREKET LİSTESİ");
                // The start date is moved back to 2026-01-01 so that the seed's movements fall
                // inside the period.
                phone.Run("date dtDate1 2026-01-01");
                string daily = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("- Label Fiş Tipi (tap)", daily);
                Assert.Contains("10-11-2026 | 120.01.001 | Yıldız Market | T | Nakit Tahsilat | TAH000001 | Nakit tahsilat | " + N2(0) + " | " + N2(500), daily);
                // Footer cells are matched as adjacent lines, which only works after Unnamed has
                // replaced their handles.
                Assert.Contains("- Tap " + N2(1440) + "\n- Tap " + N2(5500), daily);
                // Two backs lead back to the customer report list, where the next report is
                // picked.
                phone.Run("back");
                phone.Run("back");

                phone.Run("tap MÜŞTERİ ÇEK LİSTESİ");
                phone.Run("date dtDate1 2026-01-01");
                string checks = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("- Label Çek/Senet No (tap)", checks);
                Assert.Contains("15-01-2027 | 15-11-2026 | 120.01.001 | Yıldız Market | Çek Tahsilatı | CEK000001 | 4455667 | B01 | Kadıköy | 12345678 | Yıldız Market | " + N2(750), checks);
                Assert.DoesNotContain("SNT000001", checks);
                // Three backs climb out to the report menu, so the order reports can be opened
                // from there.
                phone.Run("back");
                phone.Run("back");
                phone.Run("back");

                phone.Run("tap SİPARİŞ RAPORLARI");
                phone.Run("tap BEKLEYEN SATIŞ SİPARİŞLERİ");
                phone.Run("date dtDate1 2026-01-01");
                string pending = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("- Label Bekleyen (tap)", pending);
                Assert.Contains("ST001 | Makarna 500 g | " + N2(20) + " | " + N2(5) + " | " + N2(15) + " | " + N2(25) + " | " + N2(500), pending);
                Assert.DoesNotContain("Ayçiçek", pending);
                // The bare "- Tap" is a footer cell with no total, placed between two totalled
                // columns.
                Assert.Contains("- Tap " + N2(24) + "\n- Tap " + N2(5) + "\n- Tap " + N2(19) + "\n- Tap\n- Tap " + N2(1500), pending);
            });
        }

        [Fact]
        public void StockReportsTakeAWarehouseAndAStockCode()
        {
            StartPathTests.Run((phone, main) =>
            {
                phone.Run("tap RAPORLAR");
                phone.Run("tap STOK RAPORLARI");
                phone.Run("tap STOK BAKİYE");
                // The warehouse is picked by its shown text rather than by index.
                phone.Run("pick PickerWarehouseList Araç Depo");
                string balance = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("ST001 | Makarna 500 g | " + N2(60), balance);
                Assert.Contains("ST004 | Zeytinyağı 1 L (ithal) | " + N2(0), balance);
                Assert.Contains("- Tap " + N2(60), balance);
                phone.Run("back");
                phone.Run("back");

                phone.Run("tap ÜRÜN HANGİ DEPOLARDA");
                // Without a stock code, every stock in every warehouse is listed, and the footer
                // sums them to 875.
                string all = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("ST002 | Ayçiçek Yağı 1 L | 3 | Ankara Depo | " + N2(40), all);
                Assert.Contains("- Tap " + N2(875), all);
                phone.Run("back");
                // Typing the code filters the card list; its first row is then chosen and applied
                // with btnSelect.
                phone.Run("type txtCardCode ST001");
                phone.Run("row lstCardList 0");
                phone.Run("tap btnSelect");
                string warehouses = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("ST001 | Makarna 500 g | 1 | Merkez Depo | " + N2(460), warehouses);
                Assert.Contains("ST001 | Makarna 500 g | 2 | Araç Depo | " + N2(60), warehouses);
                // The footer adds up the two warehouses: 460 + 60 = 520.
                Assert.Contains("- Tap " + N2(520), warehouses);
            });
        }

        /// <summary>
        /// STOK ENVANTER for "Tüm Depolar" after two purchases of ST001 on the phone (100 at 20,00 and 50 at 24,00,
        /// each 10% off): the year's average net price, the last net and gross prices, and the card's price, the
        /// imported oil's 7 USD at the day's 42,50.
        /// </summary>
        [Fact]
        public void TheInventoryOfAllWarehousesTakesTheCostMethodPicked()
        {
            CustomerCollectionVisitTests.Run(phone =>
            {
                // Each pass saves one purchase invoice of ST001 from the third customer row with a
                // 10% line discount, then goes back to the main tiles.
                foreach (var (amount, price) in new[] { (100, 20), (50, 24) })
                    foreach (var command in new[] { "tap FATURA", "tap ALIŞ", "row lstCustomerCard 2", "tap btnSelect", "type txtSearchByCode ST001", "tap btnSearchByCode", "row lstStockCard 0",
                        "type txtLineAmount " + amount, "type txtLinePrice " + price, "type txtLineDisc1 10", "tap lblSaveTempLine", "back", "tap Toplam", "pick PickerProject 1", "tap İşlemler", "tap Kaydet", "back" })
                        phone.Run(command);
                phone.Run("tap RAPORLAR");
                phone.Run("tap STOK RAPORLARI");
                phone.Run("tap STOK ENVANTER");
                phone.Run("pick PickerWarehouseList Tüm Depolar");
                // Inventory picks a cost method, shows the report and goes back, so each call
                // starts again from the parameter page with the same warehouse.
                string Inventory(string method)
                {
                    phone.Run("pick PickerCostList " + method);
                    string report = Unnamed(phone.Run("tap imgShowReport"));
                    phone.Run("back");
                    return report;
                }
                // 520 in the seed's warehouses and 150 bought; (1.800,00 + 1.080,00) / 150 = 19,20.
                Assert.Contains("ST001 | Makarna 500 g | " + N2(670) + " | " + N2(19.2) + " | " + N2(12864), Inventory("YILLIK ORTALAMA ALIŞ"));
                // The last purchase was 24,00 less 10%, giving 21,60, and 21,60 × 670 = 14.472,00.
                Assert.Contains("ST001 | Makarna 500 g | " + N2(670) + " | " + N2(21.6) + " | " + N2(14472), Inventory("SON ALIŞ FİYATI (NET FİYAT)"));
                // The gross last price ignores the discount: 24,00 × 670 = 16.080,00.
                Assert.Contains("ST001 | Makarna 500 g | " + N2(670) + " | " + N2(24) + " | " + N2(16080), Inventory("SON ALIŞ FİYATI (BRÜT FİYAT)"));
                string defined = Inventory("TANIMLI ALIŞ FİYATI");
                // The card's defined price is 18,00, and 18,00 × 670 = 12.060,00.
                Assert.Contains("ST001 | Makarna 500 g | " + N2(670) + " | " + N2(18) + " | " + N2(12060), defined);
                // 7 × 42,50 = 297,50 per unit, and 30 × 297,50 = 8.925,00.
                Assert.Contains("ST004 | Zeytinyağı 1 L (ithal) | " + N2(30) + " | " + N2(297.5) + " | " + N2(8925), defined);
            });
        }
    }
}
