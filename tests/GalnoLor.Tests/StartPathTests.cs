using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalnoLor.Mobile;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using Platform;
using Xamarin.Forms;
using Xunit;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The app's start on the phone stand-in: the login page, its server settings, sign-in and the
    /// main page, against the server stand-in on a free loopback port.
    /// </summary>
    [Collection("sData")]
    public class StartPathTests
    {


        /// <summary>Starts the app and the server stand-in, saves the server's address on the login page and goes back to it,
        /// where the remembered demo user signs in; the job gets the phone and the page signed in to.</summary>
        static void Run(Action<Phone, string> job)
        {
            var device = new TestDevice();
            DependencyService.RegisterSingleton<ISqLiteConnection>(device);
            DependencyService.RegisterSingleton<IDBFiles>(device);
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(device);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = GalnoLor.Server.ServerApp.Start(url, Path.Combine(device.Data, "server"));
            try
            {
                using (var phone = device.Phone = new Phone())
                {
                    Assert.Contains("== LoginPage ==", phone.Start(() => new App()));
                    phone.Run("answer Sunucu Ayarları");
                    phone.Run("tap Settings.png");
                    phone.Run("type txtWan3Address " + url + "/");
                    phone.Run("tap btnSave");
                    job(phone, phone.Run("back"));
                }
            }
            finally
            {
                server.StopAsync().GetAwaiter().GetResult();
                Directory.Delete(device.Data, true);
            }
        }

        [Fact]
        public void TheServerAddressSavedOnTheLoginPageTakesTheDemoUserToTheMainTiles()
        {
            Run((phone, main) =>
            {
                Assert.Contains("== Ana Sayfa (MainPage) ==", main);
                Assert.Contains("CARİ HESAP", main);
                Assert.Contains("SATIŞ\nFATURASI", phone.Run("tap FATURA"));
            });
        }

        [Fact]
        public void AStarredTileOpensFromTheFavourites()
        {
            Run((phone, main) =>
            {
                Assert.Contains("Favori listesi boş.", phone.Run("tap FAVORİLER"));
                // The first star is the manager tile's.
                Assert.Contains("Image userMenu1.png", phone.Run("tap userMenu0.png"));
                string favourites = phone.Run("tap FAVORİLER");
                Assert.Contains("UserMenu (popup over", favourites);
                Assert.Contains("YÖNETİCİ", favourites);
                Assert.Contains("(ManagerReport) ==", phone.Run("tap YÖNETİCİ"));
            });
        }
    }
}
