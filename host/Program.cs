using System;
using System.IO;
using Platform;
using Xamarin.Forms;

namespace GalnoLor.Host
{
    /// <summary>
    /// The platform project's part on this machine: starts the phone stand-in, registers the platform
    /// implementations the app asks DependencyService for, loads the app and reads the user's commands
    /// from standard input, one a line, printing what the phone shows after each.
    /// </summary>
    public static partial class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "GalnoLor");
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--data") data = args[i + 1];

            using (var phone = Start(Path.GetFullPath(data), out string shown))
            {
                if (phone == null)
                {
                    Console.Error.WriteLine("GalnoLor.Host: the app is not in the build yet.");
                    return 1;
                }
                Console.Write(shown);
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                    Console.Write(phone.Run(line));
                }
            }
            return 0;
        }

        /// <summary>
        /// Starts the phone with its data folder and the platform implementations, and loads the app on it
        /// (null while the app is not in the build). Tests start the app through this too.
        /// </summary>
        public static Phone Start(string data, out string shown)
        {
            Directory.CreateDirectory(data);
            var phone = new Phone();
            DependencyService.RegisterSingleton<Mobile.Helper.ISqLiteConnection>(new SqLiteConnection(data));
            DependencyService.RegisterSingleton<Mobile.Helper.ShareDialog.IShare>(new Share(data, phone));
            DependencyService.RegisterSingleton<Mobile.Helper.ShareDialog.ISharePath>(new Share(data, phone));
            DependencyService.RegisterSingleton<Mobile.Helper.TransferManager.IDBFiles>(new DBFiles(data));
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(new Message(phone));
            RegisterBluetooth(data, phone);
            Application app = null;
            CreateApp(ref app);
            if (app == null)
            {
                phone.Dispose();
                shown = null;
                return null;
            }
            shown = phone.Start(() => app);
            return phone;
        }

        /// <summary>Registers the Bluetooth printer stand-in (in BluetoothManager.cs, which builds once the app's interface does).</summary>
        static partial void RegisterBluetooth(string data, Phone phone);

        /// <summary>Creates the app (in App.cs, which builds once the app's App class does).</summary>
        static partial void CreateApp(ref Application app);
    }
}
