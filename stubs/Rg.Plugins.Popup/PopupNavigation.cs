// Stand-in for Rg.Plugins.Popup's PopupNavigation and its INavigation extensions: the popup
// stack. A pushed popup is shown over the current page (the phone stand-in reads PopupStack and
// shows its top) and gets its appearing; a popped one gets its disappearing.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Rg.Plugins.Popup.Extensions
{
    public static class PopupNavigation
    {
        static readonly List<PopupPage> stack = new List<PopupPage>();

        /// <summary>The open popups, the top one last.</summary>
        public static IReadOnlyList<PopupPage> PopupStack => stack;

        /// <summary>
        /// The popup lives in the app's tree (its styles and resources apply) and its Navigation
        /// reaches the navigation of the page that opened it, so pages it pushes go under it.
        /// </summary>
        public static Task PushAsync(PopupPage page, INavigation opener = null)
        {
            page.Parent = Application.Current;
            if (opener != null && page.Navigation is NavigationProxy proxy && proxy.Inner == null)
                proxy.Inner = opener;
            stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public static Task PopAsync()
        {
            return stack.Count == 0 ? Task.CompletedTask : RemovePageAsync(stack[stack.Count - 1]);
        }

        public static async Task PopAllAsync()
        {
            while (stack.Count > 0)
                await PopAsync();
        }

        public static Task RemovePageAsync(PopupPage page)
        {
            if (stack.Remove(page))
            {
                page.SendDisappearing();
                page.Parent = null;
            }
            return Task.CompletedTask;
        }
    }

    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.PushAsync(page, sender);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.PopAsync();
        }

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.PopAllAsync();
        }
    }
}
