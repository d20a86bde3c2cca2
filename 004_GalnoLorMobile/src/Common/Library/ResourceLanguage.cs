namespace GalnoLor.Mobile.Common.Library
{
    /// <summary>
    /// The page texts of the app's language (Turkish), read through Current.
    /// </summary>
    public class ResourceLanguage
    {
        public static ResourceLanguage Current { get; } = new ResourceLanguage();

        public string General => "Genel";
    }
}
