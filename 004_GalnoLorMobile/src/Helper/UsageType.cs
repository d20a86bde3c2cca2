namespace GalnoLor.Mobile.Helper
{
    /// <summary>
    /// LoginSettings.UsageType, the settings page's segment index: 0 Online, 1 Local (shown there as
    /// "Offline"), 2 Hybrid.
    /// </summary>
    public enum UsageType
    {
        Online = 0,
        Local = 1,
        Hybrid = 2
    }
}
