/*
 * Popup that fills three stacks with favourite tiles read from UserMenuLocalDB groups 0, 1 and 2.
 * Each item's MenuName is looked up by reflection as a public wFavoriteMenu method that takes an
 * INavigation and returns Task<StackLayout>. Items whose name matches no such method are skipped
 * without notice.
 */
using GalnoLor.Mobile.Model.UserMenu;
using GalnoLor.Mobile.SQLiteManager.UserMenu;
using GalnoLor.Mobile.Worker.Menu;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    /// <summary>
    /// The user's favourites: one tile per saved item, each built by the wFavoriteMenu method of
    /// the item's MenuName. A tile opens its screen on the navigation given; its star removes it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserMenu : PopupPage
    {
        /// <summary>
        /// Navigation of the page that opened the popup. Tiles get it so their screens open there
        /// and not on the popup's own stack.
        /// </summary>
        INavigation _navigation;

        public UserMenu(INavigation navigation)
        {
            InitializeComponent();
            _navigation = navigation;
            // async void and not awaited, so the constructor returns before the tiles exist, and
            // they appear as each one finishes.
            LoadFavorites();
        }

        async void LoadFavorites()
        {
            // The awaits sit inside both using blocks, so the database and wFavoriteMenu stay open
            // until all three groups are added.
            using (UserMenuLocalDB db = new UserMenuLocalDB())
            {
                using (wFavoriteMenu favorite = new wFavoriteMenu())
                {
                    await AddTiles(favorite, db.GetList(0), stackGeneral);
                    await AddTiles(favorite, db.GetList(1), stackDocuments);
                    await AddTiles(favorite, db.GetList(2), stackReports);
                }
            }
        }

        async Task AddTiles(wFavoriteMenu favorite, List<eUserMenu> items, StackLayout stack)
        {
            if (items == null) return;
            foreach (eUserMenu item in items)
            {
                // Only a method with exactly one INavigation parameter matches. The cast below
                // throws if that method returns anything other than Task<StackLayout>.
                var method = typeof(wFavoriteMenu).GetMethod(item.MenuName, new[] { typeof(INavigation) });
                if (method != null)
                    stack.Children.Add(await (Task<StackLayout>)method.Invoke(favorite, new object[] { _navigation }));
            }
        }

        async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopPopupAsync();
        }
    }
}
