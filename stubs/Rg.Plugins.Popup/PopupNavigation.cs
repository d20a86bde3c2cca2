// Stand-in for Rg.Plugins.Popup's PopupNavigation and its INavigation extensions: the popup
// stack. A pushed popup is shown over the current page (the phone stand-in reads
// PopupNavigation.Instance.PopupStack and shows its top) and gets its appearing; a popped one
// gets its disappearing.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        /// <summary>The open popups, the top one last.</summary>
        public IReadOnlyList<PopupPage> PopupStack => stack;

        /// <summary>
        /// The popup lives in the app's tree (its styles and resources apply) and its Navigation
        /// reaches the navigation of the page that opened it, so pages it pushes go under it.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true, INavigation opener = null)
        {
            page.Parent = Application.Current;
            if (opener != null && page.Navigation is NavigationProxy proxy && proxy.Inner == null)
                proxy.Inner = opener;
            stack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            return stack.Count == 0 ? Task.CompletedTask : RemovePageAsync(stack[stack.Count - 1]);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                await PopAsync(animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (stack.Remove(page))
            {
                page.SendDisappearing();
                page.Parent = null;
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate, sender);
        }

        public static Task PopPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAsync(animate);
        }

        public static Task PopAllPopupAsync(this INavigation sender, bool animate = true)
        {
            return PopupNavigation.Instance.PopAllAsync(animate);
        }
    }
}
