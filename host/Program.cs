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
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "GalnoLor");
            for (int i = 0; i < args.Length - 1; i++)
                if (args[i] == "--data") data = args[i + 1];

            using (var phone = Start(Path.GetFullPath(data), out string shown))
            {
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

        /// <summary>Starts the phone with its data folder and the platform implementations, and loads the app on it.</summary>
        public static Phone Start(string data, out string shown)
        {
            Directory.CreateDirectory(data);
            // The device stand-ins (device id, local storage) keep their files in the same data folder.
            Environment.SetEnvironmentVariable("GALNOLOR_DATA", data);
            var phone = new Phone();
            DependencyService.RegisterSingleton<Mobile.Helper.ISqLiteConnection>(new SqLiteConnection(data));
            var share = new Share(data, phone);
            DependencyService.RegisterSingleton<Mobile.Helper.ShareDialog.IShare>(share);
            DependencyService.RegisterSingleton<Mobile.Helper.ShareDialog.ISharePath>(share);
            DependencyService.RegisterSingleton<Mobile.Helper.TransferManager.IDBFiles>(new DBFiles(data));
            DependencyService.RegisterSingleton<lorlarix.Helper.IMessage>(new Message(phone));
            DependencyService.RegisterSingleton<Mobile.Helper.BluetoothManager.IBluetoothManager>(new BluetoothManager(data, phone));
            shown = phone.Start(() => new Mobile.App());
            return phone;
        }
    }
}
