/*
 * Base content page that adds two toolbar items to every page built from it. One opens the
 * Calculator popup. The other returns home by removing every page in the navigation stack except
 * the login and main master pages. Both actions catch and ignore any exception.
 */
using GalnoLor.Mobile.Views.Main;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.CustomControls
{
    public class mCntPage : ContentPage
    {
        public mCntPage()
        {
            this.ToolbarItems.Add(new ToolbarItem("", "Calculator.png", () =>
            {
                try
                {
                    Navigation.PushPopupAsync(new Calculator(), true);
                }
                catch (Exception)
                {

                }

            }, ToolbarItemOrder.Primary, 0));

            this.ToolbarItems.Add(new ToolbarItem("", "home.png", () =>
           {
               try
               {
                   var navigation = Navigation;
                   var pages = navigation.NavigationStack.ToList();
                   for (int i = 0; i < pages.Count; i++)
                   {
                       // A page type that does not override ToString returns its full type name,
                       // which is compared here against the two kept pages.
                       var name = pages[i].ToString();
                       if (name != "GalnoLor.Mobile.Views.Login.LoginPage" && name != "GalnoLor.Mobile.Views.Main.MasterMainPage")
                       {
                           navigation.RemovePage(pages[i]);
                       }
                   }
               }
               catch (Exception)
               {

               }
           }, ToolbarItemOrder.Primary, 1));
        }
    }
}
