using System;
using System.IO;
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
        internal static void Run(Action<Phone, string> job)
        {
            using (var device = new TestDevice())
            using (var phone = device.Phone = new Phone())
            {
                string url = device.StartServer();
                Assert.Contains("== LoginPage ==", phone.Start(() => new App()));
                phone.Run("answer Sunucu Ayarları");
                phone.Run("tap Settings.png");
                phone.Run("type txtWan3Address " + url + "/");
                phone.Run("tap btnSave");
                job(phone, phone.Run("back"));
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
