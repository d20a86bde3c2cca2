// Stand-in for Syncfusion.Licensing: the licence registration. No key is valid here, so every
// key is refused and the Syncfusion controls run unlicensed.
using System;

namespace Syncfusion.Licensing
{
    public class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
            Console.Error.WriteLine("Syncfusion: the licence key is refused; the controls run unlicensed.");
        }
    }
}
