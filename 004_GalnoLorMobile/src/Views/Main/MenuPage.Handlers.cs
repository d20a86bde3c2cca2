/*
 * Handles taps on the side menu's accordion items. Most handlers hide the menu items and close the
 * menu first, then hand the page's Navigation to the shared `menu` worker, which performs the
 * action for that item. The fiche-related handlers call showMenuItem once the worker's task
 * completes, so the items come back; the other delegating handlers leave them hidden. The manager
 * report, logout, template and device-approval handlers skip the worker and act on Navigation or
 * on the `sData` state directly.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Newtonsoft.Json;

using GalnoLor.EntityMain.Stock;

using GalnoLor.Mobile.Views;

using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Worker.Menu;

namespace GalnoLor.Mobile.Views.Main
{
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// The menu is hidden and closed before the await, so the flyout is already out of the way
        /// while the worker runs.
        /// </summary>
        async void btnOtherReport_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();

            await menu.OtherReport_OnClick(this.Navigation);
        }

        async void btnStockProcess_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();    

            await menu.StockProcess_OnClick(this.Navigation);
        }

        async void btnAddBarcode_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();

            await menu.AddBarcode_OnClick(this.Navigation);
        }

        async void btnWarehouseFiche_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {          
            hideMenuItem();
            closeMenu();          

            // Unlike the other-report, stock-process, barcode, currency, company and transfer
            // handlers, the fiche handlers restore the menu items after this call returns.
            await menu.WarehouseFiche_OnClick(this.Navigation);
            showMenuItem();
        }

        async void btnCountFiche_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {          
            hideMenuItem();
            closeMenu();

            await menu.CountFiche_OnClick(this.Navigation);
            showMenuItem();
        }

        async void btnStockFicheListtUntransferred_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {           
            hideMenuItem();
            closeMenu();

            await menu.StockFicheListUntransferred_OnClick(this.Navigation);
            showMenuItem();
        }

        async void btnStockFicheList_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();

            await menu.StockFicheList_OnClick(this.Navigation);
            showMenuItem();
        }

        async void btnCurrencyRate_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();
                 
            await menu.CurrencyRate_OnClick(this.Navigation);
        }

        async void btnChangeCompany_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();

            await menu.ChangeCompany_OnClick(this.Navigation);
        }

        async void btnManagerReport_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            // The server connection is checked before the menu is touched. On failure, a short
            // message ("Server connection could not be established.") is shown, the menu stays
            // open and its items stay visible.
            if (!await sData.isServerConnected())
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }
            hideMenuItem();
            closeMenu();
            await this.Navigation.PushAsync(new Report.Manager.ManagerReport());
        }

        async void btnLogout_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            // DisplayAlert returns true only for the "Çık" (exit) button, so "Vazgeç" (cancel) or
            // dismissing the alert leaves the session unchanged.
            if (await DisplayAlert("UYARI.", "Uygulamadan çıkıyorsunuz !.", "Çık", "Vazgeç")) 
            {
                mainPage.IsPresented = false;
                // Clears the active fiche and user in `sData` before popping the page, so the next
                // page does not see the previous session's state.
                sData.ActiveFiche = null;
                sData.ActiveUser = null;
                await this.Navigation.PopAsync();
            }
        }

        async void btnTransfer_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            hideMenuItem();
            closeMenu();

            await menu.Transfer_OnClick(this.Navigation);
        }

        async void btnSaveTemplate_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            // Pushed without hiding or closing the menu, unlike the other navigation handlers.
            await Navigation.PushAsync(new Report.SaveLoadReport());
        }
        async void btnApproveDevice_OnClick(object sender, Xamarin.CustomControls.AccordionItemClickEventArgs e)
        {
            await Navigation.PushAsync(new Login.ApproveDevice());
        }
    }
}
