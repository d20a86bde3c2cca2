namespace GalnoLor.Mobile.Model
{
    public class eModule
    {
        /// <summary>
        /// eUserMenu.MenuNumber of a favourite, as wFavoriteMenu numbers them: 0 main menu,
        /// 1 sub menu items (2 are the reports).
        /// </summary>
        public enum Main
        {
            MainMenuItems = 0,
            SubMenuItems = 1
        }
    }
}
