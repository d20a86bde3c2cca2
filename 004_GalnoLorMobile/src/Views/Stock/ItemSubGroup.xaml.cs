/*
 * Shows a popup listing the stock subgroups for one level of a category hierarchy, loaded from
 * wStockManager by level number and parent code. The search bar filters the loaded list in place.
 * Picking a row either pushes another instance of this popup one level deeper or, when no deeper
 * level exists, loads that group's stock cards, pushes StockCardList onto the normal navigation
 * stack and closes every popup. A switch in each row skips the depth check and loads the cards
 * directly. The level number also indexes the user's comma-separated StockCategoryCriteria setting
 * to choose the area sent with the card query.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Worker.Stock;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemSubGroup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private string _GroupCode = "";
        /// <summary>
        /// Passed unchanged to each deeper popup and to StockCardList; nothing else here reads it.
        /// </summary>
        private int _Source = -1;
        private List<eStockGroup> _SubGroupList;
        private int _CriteriaNumber;
        /// <summary>
        /// Entry of the criteria setting that matches this level; it stays empty when the setting
        /// has no entry at that index.
        /// </summary>
        private string _StockGroupArea = "";

        public ItemSubGroup(
                           int Source,
                           string GroupCode,
                           int CriteriaNumber)
        {

            _CriteriaNumber = CriteriaNumber;

            _Source = Source;

            _GroupCode = GroupCode;

            InitializeComponent();

            using (wStockManager wsStockManager = new wStockManager())
            {
               _SubGroupList = wsStockManager.StockSubGroupList(_CriteriaNumber, _GroupCode);
                lstItemSubGroup.BindingContext = _SubGroupList;

                // Spaces are stripped first, so "A, B" splits into "A" and "B": level 1 picks "B",
                // and level 2 gets "" because the array has only two entries.
                string[] arr = sData.ActiveUser.GeneralSettings.StockCategoryCriteria.Replace(" ", "").Trim().Split(',');

                if (arr != null && arr.Length > 0)
                {
                    _StockGroupArea = _CriteriaNumber < arr.Length ? arr[_CriteriaNumber] : "";
                }

                // The list has already been loaded synchronously above, so the indicator can be
                // hidden before the popup appears.
                sData.hideIndicator(indicator);
            }
        }

        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps the popup open when the area outside it is tapped.
            return false;
        }

 
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var list = _SubGroupList;

            // With a null or empty source list the current binding is left untouched.
            if (_SubGroupList != null && _SubGroupList.Count > 0)
            {
                // A blank query rebinds the full list; otherwise a row matches when CODE or NAME
                // contains the query in any letter case, so "ab" matches code "XAB1".
                if (!string.IsNullOrWhiteSpace(e.NewTextValue))
                    list = list.Where(c => c.CODE.ToLower().Contains(e.NewTextValue.ToLower()) || c.NAME.ToLower().Contains(e.NewTextValue.ToLower())
                    || c.CODE.ToUpper().Contains(e.NewTextValue.ToUpper()) || c.NAME.ToUpper().Contains(e.NewTextValue.ToUpper())
                    || c.CODE.Contains(e.NewTextValue) || c.NAME.Contains(e.NewTextValue)).ToList();

                if (list != null)
                {
                    List<GalnoLor.EntityMain.Stock.eStockGroup> lst = list.ToList();
                    lstItemSubGroup.BindingContext = lst;
                }
                else lstItemSubGroup.BindingContext = list;
            }
        }


        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            // Closes the whole popup stack, including the parent levels.
            await this.Navigation.PopAllPopupAsync();
        }

        private async void btnCloseThisPage_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            // Closes only this level and returns to the parent popup.
            await this.Navigation.PopPopupAsync();
        }

        private async void LstItemSubGroup_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            using (wStockManager ws = new wStockManager())
            {
                sData.showIndicator(indicator);

                eStockGroup stockGroup = lstItemSubGroup.SelectedItem as eStockGroup;

                if (stockGroup != null)
                {
                    // Re-queries one level deeper with the picked CODE; a non-empty result means
                    // another popup level exists, an empty or null one means this is the last
                    // level, so its stock cards open instead. The list the search box filters
                    // is left as it is.
                    var childList = ws.StockSubGroupList(_CriteriaNumber + 1, stockGroup.CODE);

                    if (childList != null && childList.Count > 0)
                    {

                        await Task.Delay(50);
                        await this.Navigation.PushPopupAsync(new ItemSubGroup( _Source, stockGroup.CODE, _CriteriaNumber + 1), true);
                        // Clearing the selection lets the same row be picked again after the user
                        // comes back from the deeper level.
                        lstItemSubGroup.SelectedItem = null;

                    }
                    else
                    {
                        this.SelectItem(stockGroup);
                    }
                }

                // SelectItem is async void, so this runs once SelectItem reaches its first await,
                // not after the cards have loaded.
                sData.hideIndicator(indicator);
            }

        }

        private async void SelectItem(eStockGroup group)
        {
            if (group != null)
            {
                using (wStockManager ws = new wStockManager())
                {
                    sData.showIndicator(indicator);

                    IList<GalnoLor.EntityMain.Stock.eStockCardForList> list = await ws.stockCardList("", group.CODE, _StockGroupArea);

                    // With no card list the popup stays open and the selection is cleared.
                    if (list == null)
                    {
                        lstItemSubGroup.SelectedItem = null;
                        return;
                    }

                    await Task.Delay(50);
                    // StockCardList goes onto the page stack beneath the popups; closing all
                    // popups afterwards brings it into view.
                    await this.Navigation.PushAsync(new StockCardList(_Source, list), true);
                    await Task.Delay(50);
                    await this.Navigation.PopAllPopupAsync();
                    sData.hideIndicator(indicator);
                }
            }
        }

        private void RbSelect_Toggled(object sender, ToggledEventArgs e)
        {
            var _RbSelect = sender as Switch;

            if (_RbSelect != null)
            {
                if (_RbSelect.IsToggled)
                {
                    var cbMember = _RbSelect.BindingContext as eStockGroup;

                    if (cbMember != null)
                    {
                        SelectItem(cbMember);
                        // Turning the switch back off lets the row fire again; the Toggled event
                        // this raises is ignored by the IsToggled check.
                        _RbSelect.IsToggled = false;
                    }

                }
            }
        }
    }
}
