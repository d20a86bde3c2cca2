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
        /// <summary>The demo user signed in to the server stand-in, as the login page leaves sData.</summary>
        internal static async Task SignIn(TestDevice device)
        {
            string url = device.StartServer();
            sData.LocalDb = new LoginSettings { ActiveAdress = "Lan", LocalAdress = url };
            using (var users = new wUserManager())
                sData.ActiveUser = await users.CheckUser(null, new UserSP { UserName = "demo", Password = "demo", IsFromLoginScreen = true });
            sData.Company = sData.ActiveUser.UserDetail.Company;
        }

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

        [Fact]
        public async Task StockBalanceReportShowsTheServersRowsAndTheirTotal()
        {
            using var device = new TestDevice();
            await SignIn(device);

            using (var phone = new Phone())
            {
                var grid = Open(phone, new eReportParameter { ReportName = "StokBakiye", Date1 = DateTime.Today, Date2 = DateTime.Today }, new eStockBalanceLines());
                Assert.Equal(new[] { "Kod", "Cinsi", "Bakiye" }, grid.VisibleColumns.Select(c => c.ActualCaption));
                Assert.Equal(4, grid.RowCount);
                var first = (eStockBalanceLines)grid.GetRow(0).DataObject;
                Assert.Equal("ST001", first.StokKodu);
                Assert.Equal(520, first.Bakiye);
                // The phone's text view of the page: the rows' cell texts and the balance total.
                string view = phone.Run("show");
                Assert.Contains("ST004 | Zeytinyağı 1 L (ithal) | " + 30.0.ToString("N2"), view);
                Assert.Contains(" " + 875.0.ToString("N2"), view);
                Assert.Empty(device.Toasts);
            }
        }
    }
}
