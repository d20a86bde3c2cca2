using System;

namespace GalnoLor.Host
{
    /// <summary>
    /// The platform project's part on this machine. The app does not build whole yet, so there is
    /// nothing to start: this says so and stops.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.Error.WriteLine("GalnoLor.Host: the app is not in the build yet.");
            return 1;
        }
    }
}
