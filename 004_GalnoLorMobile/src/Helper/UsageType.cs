namespace GalnoLor.Mobile.Helper
{
    /// <summary>
    /// LoginSettings.UsageType under the names of the settings page (0 Online, 1 Offline, 2 Hybrid).
    /// </summary>
    public enum UsageType
    {
        Online = 0,
        Local = 1,
        Hybrid = 2
    }
}
