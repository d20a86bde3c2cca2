// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown over the current page while it
// stands in the popup stack (see PopupNavigation).
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>How the popup comes in and goes out; set from the pages' XAML.</summary>
        public ScaleAnimation Animation { get; set; }

        /// <summary>A tap outside the popup closes it unless this returns false.</summary>
        protected virtual bool OnBackgroundClicked()
        {
            return true;
        }

        /// <summary>The phone's tap on the background around the popup.</summary>
        public async void SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                await PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
