namespace GalnoLor.Mobile.Model
{
    /// <summary>
    /// Favourite groups (UserMenu MenuNumber): 0 main menu tiles, 1 documents; reports use 2.
    /// </summary>
    public class eModule
    {
        public enum Main
        {
            MainMenuItems = 0,
            SubMenuItems = 1
        }
    }
}
