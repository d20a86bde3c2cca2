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

        static string N2(double value) => value.ToString("N2");

        /// <summary>The view with the handles of unnamed views read as "-", so that lines that follow each other can be matched.</summary>
        static string Unnamed(string view) => System.Text.RegularExpressions.Regex.Replace(view, @"^#\d+ ", "- ", System.Text.RegularExpressions.RegexOptions.Multiline);

        [Fact]
        public void CustomerAndOrderReportsShowTheSeedsLinesAndTotals()
        {
            StartPathTests.Run((phone, main) =>
            {
                phone.Run("tap RAPORLAR");
                phone.Run("tap CARİ RAPORLARI");
                phone.Run("tap CARİ HAREKET LİSTESİ");
                phone.Run("date dtDate1 2026-01-01");
                string daily = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("- Label Fiş Tipi (tap)", daily);
                Assert.Contains("10-11-2026 | 120.01.001 | Yıldız Market | T | Nakit Tahsilat | TAH000001 | Nakit tahsilat | " + N2(0) + " | " + N2(500), daily);
                Assert.Contains("- Tap " + N2(1440) + "\n- Tap " + N2(5500), daily);
                phone.Run("back");
                phone.Run("back");

                phone.Run("tap MÜŞTERİ ÇEK LİSTESİ");
                phone.Run("date dtDate1 2026-01-01");
                string checks = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("- Label Çek/Senet No (tap)", checks);
                Assert.Contains("15-01-2027 | 15-11-2026 | 120.01.001 | Yıldız Market | Çek Tahsilatı | CEK000001 | 4455667 | B01 | Kadıköy | 12345678 | Yıldız Market | " + N2(750), checks);
                Assert.DoesNotContain("SNT000001", checks);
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
                phone.Run("pick PickerWarehouseList Araç Depo");
                string balance = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("ST001 | Makarna 500 g | " + N2(60), balance);
                Assert.Contains("ST004 | Zeytinyağı 1 L (ithal) | " + N2(0), balance);
                Assert.Contains("- Tap " + N2(60), balance);
                phone.Run("back");
                phone.Run("back");

                phone.Run("tap ÜRÜN HANGİ DEPOLARDA");
                phone.Run("type txtCardCode ST001");
                phone.Run("row lstCardList 0");
                phone.Run("tap btnSelect");
                string warehouses = Unnamed(phone.Run("tap imgShowReport"));
                Assert.Contains("ST001 | Makarna 500 g | 0 | Merkez Depo | " + N2(460), warehouses);
                Assert.Contains("ST001 | Makarna 500 g | 1 | Araç Depo | " + N2(60), warehouses);
                Assert.Contains("- Tap " + N2(520), warehouses);
            });
        }
    }
}
