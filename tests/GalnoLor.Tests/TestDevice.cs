using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.Worker.User;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.User;
using Platform;
using Xamarin.Forms;

namespace GalnoLor.Tests
{
    /// <summary>
    /// The platform side the tests give the app: the host's files under a temporary data folder of its own,
    /// toasts kept in a list and, where a phone runs, written to the phone's log; and the server stand-in,
    /// started in-process on a free loopback port, with its data in the same folder.
    /// </summary>
    class TestDevice : ISqLiteConnection, IDBFiles, lorlarix.Helper.IMessage, IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "GalnoLorTests" + Guid.NewGuid().ToString("N"));
        public readonly List<string> Toasts = new List<string>();
        public Phone Phone;
        Microsoft.AspNetCore.Builder.WebApplication server;

        /// <summary>The device's data folder, as the host gives it (device id, local storage), and its platform side registered.</summary>
        public TestDevice()
        {
            Directory.CreateDirectory(Data);
            Environment.SetEnvironmentVariable("GALNOLOR_DATA", Data);
            // DependencyService needs the phone's platform services once; the phone stand-in gives them.
            try { _ = Device.PlatformServices; }
            catch (InvalidOperationException) { new Phone().Dispose(); }
            DependencyService.RegisterSingleton<ISqLiteConnection>(this);
            DependencyService.RegisterSingleton<IDBFiles>(this);
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(this);
        }

        /// <summary>Starts the server stand-in on a free loopback port; its address.</summary>
        public string StartServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = GalnoLor.Server.ServerApp.Start(url, Path.Combine(Data, "server"));
            return url;
        }

        /// <summary>Starts the server stand-in and signs the demo user in through the app's workers, as the login page leaves sData, with the modules named downloaded.</summary>
        public async Task SignIn(UsageType usage, params string[] modules)
        {
            sData.LocalDb = new LoginSettings { ActiveAdress = "Lan", LocalAdress = StartServer(), UsageType = (int)usage };
            using (var users = new wUserManager())
                sData.ActiveUser = await users.CheckUser(null, new UserSP { UserName = "demo", Password = "demo", IsFromLoginScreen = true });
            sData.Company = sData.ActiveUser.UserDetail.Company;
            if (modules.Length > 0)
                using (var transfer = new TransferFile())
                    Xunit.Assert.True((await transfer.TransferDatabase(new eDataTransfer { Company = sData.Company, ModuleName = new List<string>(modules), User = sData.ActiveUser }, 60d)).IsSucceeded);
        }

        public void Dispose()
        {
            server?.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(Data, true); } catch (IOException) { }
        }

        // The files go through the host's own platform side, as in the program.
        public SQLite.SQLiteConnection GetSqLiteConnection(string path, string dbName) => new GalnoLor.Host.SqLiteConnection(Data).GetSqLiteConnection(path, dbName);
        public Task<bool> DeleteFiles(string folder) => new GalnoLor.Host.DBFiles(Data).DeleteFiles(folder);
        public Task<bool> CopyFiles(string source, string destination) => new GalnoLor.Host.DBFiles(Data).CopyFiles(source, destination);
        public void LongAlert(string message) => Toast(message);
        public void ShortAlert(string message) => Toast(message);
        void Toast(string message)
        {
            Toasts.Add(message);
            Phone?.Log("[toast] " + message);
        }
    }
}
