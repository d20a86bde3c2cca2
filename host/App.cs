namespace GalnoLor.Host
{
    public static partial class Program
    {
        static partial void CreateApp(ref Xamarin.Forms.Application app) => app = new Mobile.App();
    }
}
