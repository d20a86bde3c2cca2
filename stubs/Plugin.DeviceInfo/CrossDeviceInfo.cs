// Stand-in for Plugin.DeviceInfo: the phone's identity. The host plays an Android phone; its Id
// is made once and kept in the file "device-id" of the data folder the host gives (the
// GALNOLOR_DATA variable), so it stays the same across runs of one data folder.
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public enum Platform { Android }

    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        Platform Platform { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();

        class DeviceInfoImplementation : IDeviceInfo
        {
            public string Id
            {
                get
                {
                    var folder = Environment.GetEnvironmentVariable("GALNOLOR_DATA")
                        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "GalnoLor");
                    var file = Path.Combine(folder, "device-id");
                    if (!File.Exists(file))
                    {
                        Directory.CreateDirectory(folder);
                        File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                    }
                    return File.ReadAllText(file).Trim();
                }
            }

            public string Model => Environment.MachineName;

            public Platform Platform => Platform.Android;
        }
    }
}
