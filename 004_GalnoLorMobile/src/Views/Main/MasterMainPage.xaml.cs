/*
 * Builds the app's root shell: a menu page as master and a NavigationPage-wrapped main page as
 * detail, each given this shell, with a maroon, white-text bar on iOS.
 */
using Xamarin.Forms;

namespace GalnoLor.Mobile.Views.Main
{
    public class MasterMainPage : MasterDetailPage
    {

        public MasterMainPage()
        {
           
            Master = new MenuPage(this);
            if (Device.RuntimePlatform == Device.Android)
            {
                Detail = new NavigationPage(new MainPage(this));
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                Detail = new NavigationPage(new MainPage(this))
                {
                    BarBackgroundColor = Color.FromHex("#800000"),
                    BarTextColor = Color.White
                };
                
            }
                
            NavigationPage.SetHasNavigationBar(this, false);

            Title = "Ana Sayfa";


        }

        protected override bool OnBackButtonPressed()
        {
            // Reporting the back press as handled keeps the hardware back button from leaving this
            // root page.
            return true;

        }


    }


}
