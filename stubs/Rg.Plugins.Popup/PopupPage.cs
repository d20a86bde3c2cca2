// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown over the current page while it
// stands in the popup stack (see PopupNavigation).
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>How the popup comes in and goes out; set from the pages' XAML.</summary>
        public ScaleAnimation Animation { get; set; }

        /// <summary>On a phone, a tap outside the popup closes it unless this returns false; the app's popups override it (the host has no such tap).</summary>
        protected virtual bool OnBackgroundClicked()
        {
            return true;
        }
    }
}
