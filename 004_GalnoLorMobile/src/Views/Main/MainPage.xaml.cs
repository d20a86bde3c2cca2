/*
 * Builds the home screen: a column of main-menu frames whose taps either reveal one sub-menu panel
 * or call a menu manager that navigates elsewhere, plus a favourites popup, a logout prompt and a
 * busy indicator. All navigation uses the Navigation of the MasterDetailPage handed to the
 * constructor, not this page's own stack. A main-menu tap first whitens every frame and hides
 * every sub-menu panel, then highlights the tapped frame, so each tap leaves at most one panel
 * showing. Most actions run their awaited call between showIndicator/HideMenuItems and
 * ShowMenuItems/hideIndicator, and these calls must stay paired or the menu stays hidden. The
 * hardware back button does not leave this page.
 */
using System;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Extensions;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Views.Main;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Stock;
using GalnoLor.Mobile.Views.Visit;
using GalnoLor.Mobile.Views.Report.Manager;
using GalnoLor.Mobile.SQLiteManager.UserMenu;

namespace GalnoLor.Mobile.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// The master-detail page that holds this page: its drawer and its navigation.
        /// </summary>
        MasterDetailPage mainPage;

        /// <summary>
        /// Keeps the holder page for navigation and the drawer, fills the two-line captions and may
        /// open the favourites popup. The order matters: the labels exist only after
        /// InitializeComponent, and mainPage must be set before OpenFavoriteMenu reads
        /// mainPage.Navigation.
        /// </summary>
        public MainPage(MasterDetailPage mPage)
        {
            // Creates the XAML controls (labels, frames, stacks, indicator) that every later step
            // in this class touches.
            InitializeComponent();
            mainPage = mPage;
            Title = "Ana Sayfa";
            // OpenFavoriteMenu below is async void and is not awaited, so the constructor returns
            // before any popup is pushed.
            setMenuLabel();
            // At start-up the favourites open by themselves when there are any; an empty list says nothing.
            OpenFavoriteMenu(false);
        }

        /// <summary>
        /// Runs each time the page becomes visible, including when a page pushed from here is
        /// popped, so the favourite icons are reloaded on every return.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            LoadMainMenuFavoriteIcon();
            LoadSubMenuFavoriteIcon();
            // Awaited last, so both icon loads have already been started before it begins; as an
            // async void override, nothing waits for it to finish.
            await UntransferredFiches();
        }

        /// <summary>
        /// Gives each sub-menu tile a two-word caption, with the newline putting each word on its
        /// own line.
        /// </summary>
        private void setMenuLabel()
        {
            lblSalesInvoiceName.Text = "SATIŞ"+ "\n" +"FATURASI";
            lblPurchInvoiceName.Text = "ALIŞ" + "\n" + "FATURASI";
            lblSalesWaybillName.Text = "SATIŞ" + "\n" + "İRSALİYESİ";
            lblPurchWaybillName.Text = "ALIŞ" + "\n" + "İRSALİYESİ";
            lblSalesOrder.Text = "MÜŞTERİ" + "\n" + "SİPARİŞİ";
            lblPurchOrder.Text = "SATICI"+ "\n" + "SİPARİŞİ";
            lblCommonInvoice.Text = "ORTAK" + "\n" + "FATURALAR";
            lblWaitingInvoice.Text = "BEKLEYEN" + "\n" + "FATURALAR";
            lblCompletedInvoice.Text = "FATURA" + "\n" + "LİSTESİ";
            lblCommonWaybill.Text = "ORTAK" + "\n" + "İRSALİYELER";
            lblWaitingWaybill.Text = "BEKLEYEN" + "\n" + "İRSALİYELER";
            lblCompletedWaybill.Text = "İRSALİYE" + "\n" + "LİSTESİ";
            lblCommonOrder.Text = "ORTAK" + "\n" + "SİPARİŞLER";
            lblOrderConfirm.Text = "SİPARİŞ"+ "\n" + "ONAYLAMA";
            lblWaitingOrder.Text = "BEKLEYEN" + "\n" + "SİPARİŞLER";
            lblCompletedOrder.Text = "SİPARİŞ" + "\n" + "LİSTESİ";
            lblOrderTracking.Text = "SİPARİŞ" + "\n" + "TAKİBİ";
            lblSalesOffer.Text = "SATIŞ" + "\n" + "TEKLİFİ";
            lblPurchOffer.Text = "ALIŞ" + "\n" + "TEKLİFİ";
            lblOfferConfirm.Text = "TEKLİF" + "\n" + "ONAYLAMA";
            lblWaitingOffer.Text = "BEKLEYEN" + "\n" + "TEKLİFLER";
            lblCompletedOffer.Text = "TEKLİF" + "\n" + "LİSTESİ";
            lblCurrentCustomerVisit.Text = "MEVCUT CARİ" + "\n" + "HESAP";
            lblNewCustomerVisit.Text = "YENİ CARİ" + "\n" + "HESAP";
            // This caption has three spaces before the newline, so its first line differs from the
            // others in width.
            lblCompletedVisit.Text = "GEÇMİŞ" +"   \n"+ "ZİYARETLER";
        }

        #region Favori
        /// <summary>
        /// Opens the favourites popup when the local user-menu store holds at least one favourite.
        /// FromMenu only matters when the list is empty: true shows a short "list empty" message,
        /// while false, as at start-up, stays silent.
        /// </summary>
        private async void OpenFavoriteMenu(bool FromMenu)
        {
            // The store object stays open across both awaits and is disposed only after the popup
            // push or the message has run.
            using (UserMenuLocalDB user = new UserMenuLocalDB())
            {
                if (user.IsExistFavoriteItem())
                {
                    // A 50 ms pause comes before the push; because callers do not await this
                    // method, the push always happens after the calling code has moved on.
                    await Task.Delay(50);
                    // The popup gets the holder page's Navigation, not this page's, so whatever it
                    // opens goes onto the master-detail stack.
                    await Navigation.PushPopupAsync(new UserMenu(mainPage.Navigation));
                }
                else
                {
                    if (FromMenu)
                    {
                        // A 20 ms pause comes before the message in the same way as the popup
                        // path.
                        await Task.Delay(20);
                        GalnoLor.Mobile.Helper.sData.ShortMessage("Favori listesi boş.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens the drawer of the holder master-detail page.
        /// </summary>
        private void btnMenu_Clicked(object sender, EventArgs e)
        {
            mainPage.IsPresented = true;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the hardware back button never pops
        /// this page; leaving goes through the exit item's confirmation instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        #region OnClick
        /// <summary>
        /// Handles a tap on a main-menu frame. Its visual reset happens on every tap, whatever the
        /// ClassId: all frames turn white, all sub-menu panels hide, and the tapped frame turns
        /// light grey. Some cases show one panel; others call the menu manager and wait for it.
        /// </summary>
        private async void TapMainMenu_Tapped(object sender, EventArgs e)
        {
            ClearBackgroundColor();
            HideFrames();
            // The sender must be a Frame: with any other sender the cast yields null and the next
            // line throws.
            var frame = sender as Frame;
            frame.BackgroundColor = Color.LightGray;
            // A new manager is created for each tap and disposed when the switch ends; the
            // favourites and exit cases start async void work that does not use it.
            using (Worker.Menu.wMenuManager mManager = new Worker.Menu.wMenuManager())
            {
                // ClassId set in the XAML decides the case, so a renamed ClassId falls through to
                // default and the tap only resets and highlights.
                switch (frame.ClassId)
                {
                    case "frameFavoriteMain":
                        // Passing true makes an empty favourites list show a message instead of
                        // doing nothing.
                        OpenFavoriteMenu(true);
                        break;
                    // This case shows the indicator but does not hide the menus, unlike the
                    // manager-driven cases below.
                    case "frameManagerMain":
                        showIndicator();
                        // On a failed server check this already hides the indicator; the extra
                        // hideIndicator call after it sets the same values again.
                        await ManagerReport_OnClick();
                        hideIndicator();
                        break;

                    case "frameInvoiceMain":
                        // HideFrames has just hidden every panel, so this one becomes the only
                        // visible sub-menu; a second tap on the same frame shows it again.
                        stackInvoiceMainSubMenu.IsVisible = true;
                        break;
                    case "frameWaybillMain":
                        stackWaybillMainSubMenu.IsVisible = true;
                        break;
                    case "frameOrderMain":
                        stackOrderMainSubMenu.IsVisible = true;
                        break;
                    case "frameOfferMain":
                        stackOfferMainSubMenu.IsVisible = true;
                        break;
                    case "frameCommonMain":
                        stackCommonMainSubMenu.IsVisible = true;
                        break;
                    case "frameCollectionMain":
                        stackCollectionMainSubMenu.IsVisible = true;
                        break;
                    case "frameVisitMain":
                        stackVisitMainSubMenu.IsVisible = true;
                        break;
                    case "frameReportMain":
                        stackReportMainSubMenu.IsVisible = true;
                        break;
                    case "frameCustomerMain":
                        showIndicator();
                        HideMenuItems();
                        // The menus stay hidden until the awaited call returns; if it throws, the
                        // lines after it do not run and the menu and indicator stay as they are.
                        await mManager.CustomerProcess_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameStockMain":
                        stackStockMainSubMenu.IsVisible = true;
                        break;
                    case "frameCurrencyMain":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CurrencyRate_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameChangeCompanyMain":
                        showIndicator();
                        HideMenuItems();
                        await mManager.ChangeCompany_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    // Only the reset and highlight happen for this frame.
                    case "frameOrderDeliveryMain":
                        break;
                    case "frameTransferMain":
                        showIndicator();
                        HideMenuItems();
                        await mManager.Transfer_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameExitMain":
                        // Not awaited: the switch ends and the manager is disposed while the
                        // confirmation dialog is still open.
                        Logout_OnClick();
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Handles a tap on a sub-menu tile, whose sender is a StackLayout identified by ClassId.
        /// Every case but one follows the same shape: show the indicator, hide both menu areas,
        /// await the manager call with the holder's Navigation, then restore. Unlike main-menu
        /// taps, this neither whitens frames nor changes which panel is open, so the same panel
        /// reappears after ShowMenuItems.
        /// </summary>
        private async void TapSubMenuItem_Tapped(object sender, EventArgs e)
        {
            // A non-StackLayout sender gives null here, and reading ClassId then throws.
            var stack = sender as StackLayout;
            // As in the main-menu handler, one manager per tap, disposed once the awaited call and
            // the restore steps finish.
            using (Worker.Menu.wMenuManager mManager = new Worker.Menu.wMenuManager())
            {
                switch (stack.ClassId)
                {
                    case "frameSalesInvoice":
                        showIndicator();
                        HideMenuItems();
                        await mManager.SalesInvoice_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "framePurchInvoice":
                        showIndicator();
                        HideMenuItems();
                        await mManager.PurchInvoice_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCommonInvoice":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CommonInvoice_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaitingInvoice":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaitingInvoice_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCompletedInvoice":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedInvoice_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;


                    case "frameSalesWaybill":
                        showIndicator();
                        HideMenuItems();
                        await mManager.SalesWaybill_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "framePurchWaybill":
                        showIndicator();
                        HideMenuItems();
                        await mManager.PurchWaybill_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCommonWaybill":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CommonWaybill_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaitingWaybill":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaitingWaybill_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCompletedWaybill":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedWaybill_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;


                    case "frameSalesOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.SalesOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "framePurchOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.PurchOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOrderConfirm":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OrderConfirm_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaitingOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaitingOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCommonOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CommonOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCompletedOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOrderTracking":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OrderTracking_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;


                    case "frameSalesOffer":
                        showIndicator();
                        HideMenuItems();
                        await mManager.SalesOffer_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "framePurchOffer":
                        showIndicator();
                        HideMenuItems();
                        await mManager.PurchOffer_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOfferConfirm":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OfferConfirm_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaitingOffer":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaitingOffer_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCompletedOffer":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedOffer_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameDeliverOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OrderDelivery_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameUncompletedDeliveryOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.UncompletedDeliveryOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaitingDeliveryOrder":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaitingDeliveryOrder_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOldCustomerVisit":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OldCustomerVisit_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    // This case hides the menus without calling showIndicator first; hideIndicator
                    // afterwards still resets the indicator and both sections.
                    case "frameNewCustomerVisit":
                        HideMenuItems();
                        await mManager.NewCustomerVisit_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameVisitList":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedVisit_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameNewCollection":
                        showIndicator();
                        HideMenuItems();
                        await mManager.NewCollection_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameUntransferredCollectionList":
                        showIndicator();
                        HideMenuItems();
                        await mManager.UntransferredCollection_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCollectionList":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CompletedCollection_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCustomerReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CustomerReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameStockReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.StockReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOrderReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OrderReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameInvoiceReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.InvoiceReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWaybillReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WaybillReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameStockCardinfo":
                        showIndicator();
                        HideMenuItems();
                        await mManager.StockProcess_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameAddBarcode":
                        showIndicator();
                        HideMenuItems();
                        await mManager.AddBarcode_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameCountFiche":
                        showIndicator();
                        HideMenuItems();
                        await mManager.CountFiche_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameWarehouseFiche":
                        showIndicator();
                        HideMenuItems();
                        await mManager.WarehouseFiche_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameStockFicheList":
                        showIndicator();
                        HideMenuItems();
                        await mManager.StockFicheList_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    case "frameOtherReport":
                        showIndicator();
                        HideMenuItems();
                        await mManager.OtherReport_OnClick(mainPage.Navigation);
                        ShowMenuItems();
                        hideIndicator();
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Walks two levels only: for each StackLayout child of stackMainMenuItems, its Frame
        /// children turn white. Frames placed directly under stackMainMenuItems or nested deeper
        /// keep their colour, so a highlight there would not be cleared.
        /// </summary>
        private void ClearBackgroundColor()
        {
            foreach (var item in stackMainMenuItems.Children)
            {
                if (item is StackLayout)
                {
                    foreach (var content in ((item as StackLayout).Children))
                    {
                        if (content is Frame)
                        {
                            content.BackgroundColor = Color.White;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hides every StackLayout child of stackSubMenuDetail, which are the sub-menu panels;
        /// children of other types and the container itself keep their visibility.
        /// </summary>
        private void HideFrames()
        {
            foreach (var item in stackSubMenuDetail.Children)
            {
                if (item is StackLayout)
                {
                    item.IsVisible = false;
                }
            }
        }


       /// <summary>
       /// Checks the server first. On failure it hides the indicator, shows a short message and
       /// returns without navigating; on success it pushes the manager report onto the holder's
       /// stack. The indicator is left for the caller to hide after the push completes.
       /// </summary>
       private async Task ManagerReport_OnClick()
        {
            if (!await sData.isServerConnected())
            {
                hideIndicator();
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }
            await mainPage.Navigation.PushAsync(new ManagerReport());
        }


        /// <summary>
        /// Asks for confirmation; on "Vazgeç" nothing changes. On accept it clears the shared
        /// active fiche and user before popping, so whatever page is revealed sees no signed-in
        /// user.
        /// </summary>
        private async void Logout_OnClick()
        {
            var accept = await DisplayAlert("UYARI.", "Uygulamadan çıkıyorsunuz !.", "Çık", "Vazgeç");
            if (accept)
            {
                sData.ActiveFiche = null;
                sData.ActiveUser = null;
                // Pops the holder's stack, not this page's, returning to whatever page was below
                // the master-detail page.
                await mainPage.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Restores both menu areas together; the visibility of each panel inside
        /// stackSubMenuDetail is untouched by this and by HideMenuItems.
        /// </summary>
        private void ShowMenuItems()
        {
            stackMainMenu.IsVisible = true;
            stackSubMenuDetail.IsVisible = true;
        }
        private void HideMenuItems()
        {
            stackMainMenu.IsVisible = false;
            stackSubMenuDetail.IsVisible = false;
        }
        /// <summary>
        /// Only shows the indicator; both sections keep their current visibility until
        /// hideIndicator runs.
        /// </summary>
        private void showIndicator()
        {
            indicator.IsVisible = true;
            indicator.IsBusy = true;
        }
        /// <summary>
        /// Besides hiding the indicator, this always makes the top section visible and shows the
        /// bottom section only in portrait-like sizes.
        /// </summary>
        private void hideIndicator()
        {
            stackTopSection.IsVisible = true;
            // Visible when exactly one dimension is negative or the page is taller than wide.
            // Example: 400 by 800 gives 400 < 800, so it is shown; 800 by 400 gives a positive
            // product and 800 < 400 false, so it is hidden; before layout, both -1, the product is
            // 1 and -1 < -1 is false, so it is hidden.
            stackBottomSection.IsVisible = (this.Width * this.Height < 0 || this.Width < this.Height);
            indicator.IsVisible = false;
            indicator.IsBusy = false;
        }
    }
}
