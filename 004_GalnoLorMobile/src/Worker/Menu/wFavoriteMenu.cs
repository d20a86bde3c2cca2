/*
 * Builds the tiles of a favourites menu and keeps the stored favourites list in step with them.
 * Almost every public method returns a Task<StackLayout> tile, and most of them pass an icon name,
 * a label and a menu key to PrepareMenu. That key links several things: the switch case that
 * decides what a tap on the tile opens, the eUserMenu row that RemoveFromFavorite deletes, and the
 * ClassId of report icons that LoadFavoriteIcon and ReportFavoriteImage_Pressed match. Each tile
 * pairs a small favourite icon, which asks for confirmation and then removes the favourite, with a
 * framed icon-and-label button that closes any open popups and then calls the matching
 * wMenuManager handler.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.UserMenu;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.UserMenu;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Worker.Menu
{
    /// <summary>
    /// Exposes one tile-building method per menu entry, plus the styles the tiles share and the
    /// helpers that add, remove and mark favourites in UserMenuLocalDB. Each tile owns its own
    /// controls and its own tap handlers, which capture the navigation passed in. A tile therefore
    /// keeps acting on that navigation for as long as it is shown.
    /// </summary>
    public class wFavoriteMenu : Helper.WorkerBase
    {
        //Yönetici
        public Task<StackLayout> ManagerMain(INavigation navigation)
        {
            // Group 0 tile. Its key "ManagerMain" selects the switch case that first checks the
            // server connection and only then pushes the manager report page. Its icon file is
            // "ManagerReport.png".
            return PrepareMenu(navigation, "ManagerReport", "YÖNETİCİ", "ManagerMain", 0);
        }



        //Cari
        public Task<StackLayout> CustomerMenu(INavigation navigation)
        {
            // Group 0 tile with the key "CustomerMenu". A tap goes to
            // wMenuManager.CustomerProcess_OnClick, and removing it from favourites deletes the
            // row (CustomerMenu, 0).
            return PrepareMenu(navigation, "customerMenu", "CARİ HESAP", "CustomerMenu", 0);
        }


        //Döviz      
        public Task<StackLayout> CurrencyMenu(INavigation navigation)
        {
            // Group 0 tile. The key "CurrencyMenu" is routed to CurrencyRate_OnClick, and its icon
            // file is currencyMenu.png.
            return PrepareMenu(navigation, "currencyMenu", "DÖVİZ", "CurrencyMenu", 0);
        }


        //Firmalar      
        public Task<StackLayout> ChangeCompanyMenu(INavigation navigation)
        {
            // Group 0 tile for the company list. The key "ChangeCompanyMenu" reaches
            // ChangeCompany_OnClick.
            return PrepareMenu(navigation, "changeCompany", "ŞİRKETLER", "ChangeCompanyMenu", 0);
        }

        //Transfer      
        public Task<StackLayout> TransferMenu(INavigation navigation)
        {
            // Group 0 tile. The key "TransferMenu" reaches Transfer_OnClick. The icon name is used
            // as given, so the file looked up is "Transfer.png", with that exact capital T.
            return PrepareMenu(navigation, "Transfer", "GÜNCELLEME", "TransferMenu", 0);
        }

        //Çıkış   
        public Task<StackLayout> ExitMenu(INavigation navigation)
        {
            // Group 0 tile. Its switch case does not call wMenuManager. It clears the active fiche
            // and the active user and then pops the current page.
            return PrepareMenu(navigation, "exit", "ÇIKIŞ", "ExitMenu", 0);
        }


        //Satış Faturası        
        public Task<StackLayout> SalesInvoiceMenu(INavigation navigation)
        {
            // Builds the same tile layout as PrepareMenu, but by hand, with a fixed icon, label
            // and key. A tap calls SalesInvoice_OnClick directly instead of going through the
            // switch. The key "SalesInvoiceMenu" and group 1 are written out twice, once here and
            // once in PrepareMenu's switch, so a rename has to change both places.
            return Task.Run(() =>
            {
                // The GeneralLocalDB is opened and then disposed when the finished layout is
                // returned, which is before either tap handler can run. Neither handler uses it.
                using (new GeneralLocalDB())
                {
                    // stackmain is captured by the remove handler below, so that a confirmed
                    // removal can hide this whole tile.
                    StackLayout stackmain = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    // This 20x20 icon always starts as userMenu1.png, because every tile built
                    // here is already a favourite. Tapping it starts removal; it never adds.
                    Image img_Transfer = new Image() { WidthRequest = 20, HeightRequest = 20, Source = "userMenu1.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                    TapGestureRecognizer tap_imgTransfer = new TapGestureRecognizer();
                    tap_imgTransfer.Tapped += async (s, e) =>
                    {
                        // Copies the navigation stack when the tap happens, so the search below
                        // works on a fixed list of the pages open at that moment.
                        var pages = navigation.NavigationStack.ToList();
                        if (pages != null)
                        {
                            // The host page is found by comparing ToString() with a fully
                            // qualified type name. This only matches while that page keeps the
                            // default object ToString. If no page matches, the tap does nothing
                            // and no prompt appears.
                            var page = pages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                            if (page != null)
                            {
                                // DisplayAlert returns true only when the accept button is
                                // pressed. The cancel button, or closing the alert, leaves the
                                // favourite in place.
                                bool answer = await page.DisplayAlert("UYARI !.", "Favori listesinden kaldırılısın mı?.", "Kaldır", "Vazgeç");
                                if (answer)
                                {
                                    // The key and group given here must equal the stored row
                                    // exactly. If they don't, Delete finds nothing, but the tile
                                    // is still hidden.
                                    RemoveFromFavorite(stackmain, "SalesInvoiceMenu", 1);
                                }
                            }
                        }
                    };
                    img_Transfer.GestureRecognizers.Add(tap_imgTransfer);
                    stackmain.Children.Add(img_Transfer);

                    // Each call to stlFrame makes a new Style object, so no two tiles share a
                    // Style instance.
                    Frame frmetti = new Frame() { Style = stlFrame(), Padding = new Thickness(5), Margin = new Thickness(1) };
                    StackLayout stackdetail = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img = new Image() { Source = "invoiceMenu.png", Style = stlXimage() };
                    // The "\n" splits the label into two lines under the icon. For example,
                    // "SATIŞ\nFATURASI" shows as two stacked words.
                    Label lblMese = new Label() { Text = "SATIŞ\nFATURASI", Style = stlMenuLabelMicro() };

                    stackdetail.Children.Add(img);
                    stackdetail.Children.Add(lblMese);

                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.Tapped += async (s, e) =>
                    {
                        // A fresh wMenuManager is created for each tap. It is disposed once the
                        // awaited handler call completes.
                        using (wMenuManager wController = new wMenuManager())
                        {
                            // Waits 50 ms, then closes every popup on the Rg.Plugins.Popup stack,
                            // and only then opens the target. This way the invoice screen does not
                            // open underneath a popup.
                            await Task.Delay(50);
                            await navigation.PopAllPopupAsync();
                            await wController.SalesInvoice_OnClick  (navigation);
                        }
                    };
                    frmetti.GestureRecognizers.Add(tap);
                    frmetti.Content = stackdetail;
                    stackmain.Children.Add(frmetti);

                    // The caller gets a horizontal stack with two children: the favourite icon
                    // first and the framed button second.
                    return stackmain;
                }
            });
        }


        //Alış Faturası        
        public Task<StackLayout> PurchInvoiceMenu(INavigation navigation)
        {
            // Hand-built tile with the same layout as SalesInvoiceMenu. It shares the
            // invoiceMenu.png icon but has its own label and the key "PurchInvoiceMenu".
            return Task.Run(() =>
            {
                using (new GeneralLocalDB())
                {
                    StackLayout stackmain = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img_Transfer = new Image() { WidthRequest = 20, HeightRequest = 20, Source = "userMenu1.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                    TapGestureRecognizer tap_imgTransfer = new TapGestureRecognizer();
                    tap_imgTransfer.Tapped += async (s, e) =>
                    {
                        var pages = navigation.NavigationStack.ToList();
                        if (pages != null)
                        {
                            var page = pages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                            if (page != null)
                            {
                                bool answer = await page.DisplayAlert("UYARI !.", "Favori listesinden kaldırılısın mı?.", "Kaldır", "Vazgeç");
                                if (answer)
                                {
                                    // Deletes the row (PurchInvoiceMenu, 1), which is the same key
                                    // that PrepareMenu's switch maps to PurchInvoice_OnClick.
                                    RemoveFromFavorite(stackmain, "PurchInvoiceMenu", 1);
                                }
                            }
                        }
                    };
                    img_Transfer.GestureRecognizers.Add(tap_imgTransfer);
                    stackmain.Children.Add(img_Transfer);

                    Frame frmetti = new Frame() { Style = stlFrame(), Padding = new Thickness(5), Margin = new Thickness(1) };
                    StackLayout stackdetail = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img = new Image() { Source = "invoiceMenu.png", Style = stlXimage() };
                    Label lblMese = new Label() { Text = "ALIŞ\nFATURASI", Style = stlMenuLabelMicro() };

                    stackdetail.Children.Add(img);
                    stackdetail.Children.Add(lblMese);
                    
                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.Tapped += async (s, e) =>
                    {
                        using (wMenuManager wController = new wMenuManager())
                        {
                            await Task.Delay(50);
                            await navigation.PopAllPopupAsync();
                            // Calls the purchase-invoice handler directly, after the same 50 ms
                            // delay and popup close used by every tile.
                            await wController.PurchInvoice_OnClick(navigation);
                        }
                    };
                    frmetti.GestureRecognizers.Add(tap);
                    frmetti.Content = stackdetail;
                    stackmain.Children.Add(frmetti);

                    return stackmain;
                }
            });
        }

        //Alış Faturası (Fiyatsız GSM)       
        public Task<StackLayout> PurchInvoiceForGSMMenu(INavigation navigation)
        {
            // Uses the same icon and label text as PurchInvoiceMenu. Because its key is
            // "PurchInvoiceForGSMMenu", it is stored and removed as a separate favourite row.
            return PrepareMenu(navigation, "invoiceMenu", "ALIŞ\nFATURASI", "PurchInvoiceForGSMMenu", 1);
        }


        //WaitingInvoice        
        public Task<StackLayout> WaitingInvoiceMenu(INavigation navigation)
        {
            // Group 1 invoice-family tile. The key "WaitingInvoiceMenu" is dispatched to
            // WaitingInvoice_OnClick.
            return PrepareMenu(navigation, "invoiceMenu", "BEKLEYEN\nFATURALAR", "WaitingInvoiceMenu", 1);
        }

        //CompletedInvoice        
        public Task<StackLayout> CompletedInvoiceMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "invoiceMenu", "FATURA\nLİSTESİ", "CompletedInvoiceMenu", 1);
        }


        //UnCompletedInvoice        
        public Task<StackLayout> UnCompletedInvoiceMenu(INavigation navigation)
        {
            // The longer first line, "TRANSFER EDİLMEYEN", comes before the line break, so this
            // label is wider than most. The Micro font with word wrap keeps it inside the frame.
            return PrepareMenu(navigation, "invoiceMenu", "TRANSFER EDİLMEYEN\nFATURALAR", "UnCompletedInvoiceMenu", 1);
        }



        //SalesWaybill Menu         
        public Task<StackLayout> SalesWaybillMenu(INavigation navigation)
        {
            // Hand-built waybill tile with the same structure as SalesInvoiceMenu. The icon is
            // stockMenu.png and a tap opens SalesWaybill_OnClick.
            return Task.Run(() =>
            {
                using (new GeneralLocalDB())
                {
                    StackLayout stackmain = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img_Transfer = new Image() { WidthRequest = 20, HeightRequest = 20, Source = "userMenu1.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                    TapGestureRecognizer tap_imgTransfer = new TapGestureRecognizer();
                    tap_imgTransfer.Tapped += async (s, e) =>
                    {
                        var pages = navigation.NavigationStack.ToList();
                        if (pages != null)
                        {
                            var page = pages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                            if (page != null)
                            {
                                bool answer = await page.DisplayAlert("UYARI !.", "Favori listesinden kaldırılısın mı?.", "Kaldır", "Vazgeç");
                                if (answer)
                                {
                                    // The removal key "SalesWaybillMenu" matches the PrepareMenu
                                    // switch case, so a tile made either way deletes the same
                                    // stored row.
                                    RemoveFromFavorite(stackmain, "SalesWaybillMenu", 1);
                                }
                            }
                        }
                    };
                    img_Transfer.GestureRecognizers.Add(tap_imgTransfer);
                    stackmain.Children.Add(img_Transfer);

                    Frame frmetti = new Frame() { Style = stlFrame(), Padding = new Thickness(5), Margin = new Thickness(1) };
                    StackLayout stackdetail = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    // Waybill tiles reuse the stock icon instead of having an icon of their own.
                    Image img = new Image() { Source = "stockMenu.png", Style = stlXimage() };
                    Label lblMese = new Label() { Text = "SATIŞ\nİRSALİYESİ", Style = stlMenuLabelMicro() };

                    stackdetail.Children.Add(img);
                    stackdetail.Children.Add(lblMese);

                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.Tapped += async (s, e) =>
                    {
                        using (wMenuManager wController = new wMenuManager())
                        {
                            await Task.Delay(50);
                            await navigation.PopAllPopupAsync();
                            // Same sequence as every tile: wait 50 ms, close all popups, then
                            // await the sales waybill handler.
                            await wController.SalesWaybill_OnClick(navigation);
                        }
                    };

                    frmetti.GestureRecognizers.Add(tap);
                    frmetti.Content = stackdetail;
                    stackmain.Children.Add(frmetti);

                    return stackmain;
                }
            });
        }


        //PurchWaybill Menu         
        public Task<StackLayout> PurchWaybillMenu(INavigation navigation)
        {
            // Hand-built purchase waybill tile, identical to SalesWaybillMenu except for the
            // label, the key "PurchWaybillMenu" and the handler it calls.
            return Task.Run(() =>
            {
                using (new GeneralLocalDB())
                {
                    StackLayout stackmain = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img_Transfer = new Image() { WidthRequest = 20, HeightRequest = 20, Source = "userMenu1.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                    TapGestureRecognizer tap_imgTransfer = new TapGestureRecognizer();
                    tap_imgTransfer.Tapped += async (s, e) =>
                    {
                        var pages = navigation.NavigationStack.ToList();
                        if (pages != null)
                        {
                            var page = pages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                            if (page != null)
                            {
                                bool answer = await page.DisplayAlert("UYARI !.", "Favori listesinden kaldırılısın mı?.", "Kaldır", "Vazgeç");
                                if (answer)
                                {
                                    // Removing this tile deletes the row (PurchWaybillMenu, 1).
                                    RemoveFromFavorite(stackmain, "PurchWaybillMenu", 1);
                                }
                            }
                        }
                    };
                    img_Transfer.GestureRecognizers.Add(tap_imgTransfer);
                    stackmain.Children.Add(img_Transfer);

                    Frame frmetti = new Frame() { Style = stlFrame(), Padding = new Thickness(5), Margin = new Thickness(1) };
                    StackLayout stackdetail = new StackLayout() { Orientation = StackOrientation.Horizontal };

                    Image img = new Image() { Source = "stockMenu.png", Style = stlXimage() };
                    Label lblMese = new Label() { Text = "ALIŞ\nİRSALİYESİ", Style = stlMenuLabelMicro() };

                    stackdetail.Children.Add(img);
                    stackdetail.Children.Add(lblMese);

                    TapGestureRecognizer tap = new TapGestureRecognizer();
                    tap.Tapped += async (s, e) =>
                    {
                        using (wMenuManager wController = new wMenuManager())
                        {
                            await Task.Delay(50);
                            await navigation.PopAllPopupAsync();
                            await wController.PurchWaybill_OnClick(navigation);
                        }
                    };

                    frmetti.GestureRecognizers.Add(tap);
                    frmetti.Content = stackdetail;
                    stackmain.Children.Add(frmetti);

                    return stackmain;
                }
            });
        }


        //WaitingWaybill Menu        
        public Task<StackLayout> WaitingWaybillMenu(INavigation navigation)
        {
            // Group 1 waybill list tile. The key "WaitingWaybillMenu" is routed to
            // WaitingWaybill_OnClick.
            return PrepareMenu(navigation, "stockMenu", "BEKLEYEN\nİRSALİYELER", "WaitingWaybillMenu", 1);
        }

        //CompletedWaybill Menu        
        public Task<StackLayout> CompletedWaybillMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "İRSALİYE\nLİSTESİ", "CompletedWaybillMenu", 1);
        }


        //UnCompletedWaybill Menu        
        public Task<StackLayout> UnCompletedWaybillMenu(INavigation navigation)
        {
            // The key "UnCompletedWaybillMenu" is routed to UntransfrerredWaybill_OnClick. The
            // handler name differs from the key, so searching by the key alone will not find the
            // handler.
            return PrepareMenu(navigation, "stockMenu", "TRANSFER EDİLMEYEN\nİRSALİYELER", "UnCompletedWaybillMenu", 1);
        }






        //SaesOrder Menu        
        public Task<StackLayout> SalesOrderMenu(INavigation navigation)
        {
            // The order tiles all share orderMenu.png and group 1. Only the label and the key
            // differ, and the key alone decides which order handler runs.
            return PrepareMenu(navigation, "orderMenu", "MÜŞTERİ\nSİPARİŞİ", "SalesOrderMenu", 1);
        }


        //PurchOrder Menu        
        public Task<StackLayout> PurchOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderMenu", "SATICI\nSİPARİŞİ", "PurchOrderMenu", 1);
        }


        //WaitingOrder Menu        
        public Task<StackLayout> WaitingOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderMenu", "BEKLEYEN\nSİPARİŞLER", "WaitingOrderMenu", 1);
        }


        //CompletedOrder Menu        
        public Task<StackLayout> CompletedOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderMenu", "SİPARİŞ\nLİSTESİ", "CompletedOrderMenu", 1);
        }


        //UnCompletedOrder Menu        
        public Task<StackLayout> UnCompletedOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderMenu", "TRANSFER EDİLMEYEN\nSİPARİŞLER", "UnCompletedOrderMenu", 1);
        }


        //OrderConfirm Menu        
        public Task<StackLayout> OrderConfirmMenu(INavigation navigation)
        {
            // The key "OrderConfirmMenu" is routed to OrderConfirm_OnClick.
            return PrepareMenu(navigation, "orderMenu", "SİPARİŞ\nONAYLAMA", "OrderConfirmMenu", 1);
        }

        //OrderTracking Menu        
        public Task<StackLayout> OrderTrackingMenu(INavigation navigation)
        {
            // The key "OrderTrackingMenu" is routed to OrderTracking_OnClick.
            return PrepareMenu(navigation, "orderMenu", "SİPARİŞ\nTAKİBİ", "OrderTrackingMenu", 1);
        }





        //Sales Offer  Menu        
        public Task<StackLayout> SalesOfferMenu(INavigation navigation)
        {
            // The offer tiles share offerMenu.png and group 1. Each key is mapped to its own
            // *Offer_OnClick handler in the switch.
            return PrepareMenu(navigation, "offerMenu", "SATIŞ\nTEKLİFİ", "SalesOfferMenu", 1);
        }


        //Purch Offer  Menu        
        public Task<StackLayout> PurchOfferMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "offerMenu", "ALIŞ\nTEKLİFİ", "PurchOfferMenu", 1);
        }

        //Waiting Offer  Menu        
        public Task<StackLayout> WaitingOfferMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "offerMenu", "BEKLEYEN\nTEKLİFLER", "WaitingOfferMenu", 1);
        }

        //Offer Confirm  Menu        
        public Task<StackLayout> OfferConfirmMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "offerMenu", "TEKLİF\nONAYLAMA", "OfferConfirmMenu", 1);
        }

        //Completed Offer  Menu        
        public Task<StackLayout> CompletedOfferMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "offerMenu", "TEKLİF\nLİSTESİ", "CompletedOfferMenu", 1);
        }

        //Untransferred Offer  Menu        
        public Task<StackLayout> UnCompletedOfferMenu(INavigation navigation)
        {
            // The key "UnCompletedOfferMenu" is routed to UntransferredOffer_OnClick.
            return PrepareMenu(navigation, "offerMenu", "TRANSFER EDİLMEYEN\nTEKLİFLER", "UnCompletedOfferMenu", 1);
        }








        //Common Invoice   
        public Task<StackLayout> CommonInvoiceMenu(INavigation navigation)
        {
            // The common-document tiles reuse the icon of their document type: invoiceMenu,
            // stockMenu or orderMenu. They call the Common*_OnClick handlers.
            return PrepareMenu(navigation, "invoiceMenu", "ORTAK\nFATURALAR", "CommonInvoiceMenu", 1);
        }

        //Common Waybill   
        public Task<StackLayout> CommonWaybillMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "ORTAK\nİRSALİYELER", "CommonWaybillMenu", 1);
        }

        //Common Orders   
        public Task<StackLayout> CommonOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderMenu", "ORTAK\nSİPARİŞLER", "CommonOrderMenu", 1);
        }



        //Delivery Order Menu        
        public Task<StackLayout> DeliverOrderMenu(INavigation navigation)
        {
            // The delivery tiles use orderDeliveryMenu.png. The key "DeliverOrderMenu" is routed
            // to OrderDelivery_OnClick.
            return PrepareMenu(navigation, "orderDeliveryMenu", "SİPARİŞ\nTESLİMATI", "DeliverOrderMenu", 1);
        }


        //Waiting Orders Delivery Menu        
        public Task<StackLayout> WaitingDeliveryOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderDeliveryMenu", "BEKLEMEYE ALINAN\nTESLİMATLAR", "WaitingDeliveryOrderMenu", 1);
        }

        //Uncompleted Orders Delivery Menu        
        public Task<StackLayout> UncompletedDeliveryOrderMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "orderDeliveryMenu", "AKTARILMAYAN SİPARİŞ\nTESLİMATLARI", "UncompletedDeliveryOrderMenu", 1);
        }



        //New Cashier Menu        
        public Task<StackLayout> NewCollectionMenu(INavigation navigation)
        {
            // The collection tiles use collectionMenu.png. The key "NewCollectionMenu" is routed
            // to NewCollection_OnClick.
            return PrepareMenu(navigation, "collectionMenu", "YENİ\nTAHSİLAT/TEDİYE", "NewCollectionMenu", 1);
        }

        //Cashier List Menu        
        public Task<StackLayout> CollectionListMenu(INavigation navigation)
        {
            // The key "CollectionListMenu" is routed to CompletedCollection_OnClick.
            return PrepareMenu(navigation, "collectionMenu", "TAHSİLAT/TEDİYE\nLİSTESİ", "CollectionListMenu", 1);
        }


        //StockCard Info   
        public Task<StackLayout> StockCardinfoMenu(INavigation navigation)
        {
            // The stock tiles share stockMenu.png. The key "StockCardinfoMenu", with a lowercase
            // "i", is matched case-sensitively to the StockProcess_OnClick case.
            return PrepareMenu(navigation, "stockMenu", "STOK KART\nDETAY", "StockCardinfoMenu", 1);
        }

        //Add Barcode   
        public Task<StackLayout> AddBarcodeMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "BARKOD\nEKLE", "AddBarcodeMenu", 1);
        }

        //Count Fiche   
        public Task<StackLayout> CountFicheMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "SAYIM\nFİŞİ", "CountFicheMenu", 1);
        }

        //Warehouse Fiche   
        public Task<StackLayout> WarehouseFicheMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "DEPO\nFİŞİ", "WarehouseFicheMenu", 1);
        }

        //Stock Fiche List   
        public Task<StackLayout> StockFicheListMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "stockMenu", "STOK FİŞ\nLİSTESİ", "StockFicheListMenu", 1);
        }


        //Stock Fiche List Untransferred   
        public Task<StackLayout> UnTransferredStockFicheListMenu(INavigation navigation)
        {
            // The key "UnTransferredStockFicheListMenu" is routed to
            // StockFicheListUntransferred_OnClick.
            return PrepareMenu(navigation, "stockMenu", "TRANSFER EDİLMEYEN\nSTOK FİŞ", "UnTransferredStockFicheListMenu", 1);
        }




        //Old Visit   
        public Task<StackLayout> OldCustomerVisitMenu(INavigation navigation)
        {
            // The visit tiles use "Visit.png" and group 1. For example, "OldCustomerVisitMenu" is
            // routed to OldCustomerVisit_OnClick.
            return PrepareMenu(navigation, "Visit", "MEVCUT CARİ\nHESAP ZİYARET", "OldCustomerVisitMenu", 1);            
        }

        //New Visit   
        public Task<StackLayout> NewCustomerVisitMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "Visit", "YENİ CARİ\nHESAP ZİYARET", "NewCustomerVisitMenu", 1);
        }

        //Visit List   
        public Task<StackLayout> VisitListMenu(INavigation navigation)
        {
            // The key "VisitListMenu" is routed to CompletedVisit_OnClick.
            return PrepareMenu(navigation, "Visit", "GEÇMİŞ\nZİYARETLER", "VisitListMenu", 1);
        }

        //UnTransferred Visit List   
        public Task<StackLayout> UnTransferredVisitListMenu(INavigation navigation)
        {
            return PrepareMenu(navigation, "Visit", "TRANSFER EDİLMEYEN\nZİYARETLER", "UnTransferredVisitListMenu", 1);
        }






        //Cari Raporu        
        public Task<StackLayout> CariBakiyeListe(INavigation navigation)
        {
            // The report tiles all use reportsMenu.png and group 2. Group 2 is also the group that
            // LoadFavoriteIcon reads and that ReportFavoriteImage_Pressed writes. Their keys are
            // the same strings that those methods compare against report icon ClassIds.
            return PrepareMenu(navigation, "reportsMenu", "CARİ BAKİYE\nLİSTESİ", "CariBakiyeListe", 2);
        }

        //Cari Extresi
        public Task<StackLayout> CariExtre(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "CARİ HESAP\nEXTRESİ", "CariExtre", 2);
        }

        //Stoklu Cari
        public Task<StackLayout> StokluCariExtre(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "STOKLU CARİ \nHESAP EXTRESİ", "StokluCariExtre", 2);
        }

        //Cari Hareketleri
        public Task<StackLayout> CariHareketListe(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "CARİ HAREKET\nLİSTESİ", "CariHareketListe", 2);
        }

        //Cari En Çok Hareket Gösteren Stoklar-SATIŞ        
        public Task<StackLayout> CariStokTercihSatis(INavigation navigation)
        {
            // The label text includes spaces and parentheses, so it shows as two lines: "ENÇOK
            // TERCİH" and "( SATIŞ )".
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK TERCİH\n( SATIŞ )", "CariStokTercihSatis", 2);
        }

        //Cari En Çok Hareket Gösteren Stoklar-ALIŞ        
        public Task<StackLayout> CariStokTercihAlis(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK TERCİH\n( ALIŞ )", "CariStokTercihAlis", 2);
        }

        //Hareket Görmeyen Cariler
        public Task<StackLayout> HareketGormeyenCariler(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "HAREKETSİZ\nCARİLER", "HareketGormeyenCariler", 2);
        }

        //En Çok Satış Yapılan Cariler
        public Task<StackLayout> EncokSatisYapilanCari(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK SATIŞ\nYAPILAN CARİ", "EncokSatisYapilanCari", 2);
        }

        //En Çok Alım Yapılan Cariler
        public Task<StackLayout> EncokAlimYapilanCari(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK ALIM\nYAPILAN CARİ", "EncokAlimYapilanCari", 2);
        }

        //Müşteri Çek Listeleri
        public Task<StackLayout> MusteriCekSenetListe(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "MÜŞTERİ\nÇEKLERİ", "MusteriCekSenetListe", 2);
        }



        //Stok Bakiyesi
        public Task<StackLayout> StokBakiye(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "STOK\nBAKİYE", "StokBakiye", 2);
        }

        //Stok Envanteri
        public Task<StackLayout> StokEnvanter(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "STOK\nENVANTERİ", "StokEnvanter", 2);
        }

        //Depodaki Ürünler
        public Task<StackLayout> DepodakiUrunler(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "DEPODAKİ\nÜRÜNLER", "DepodakiUrunler", 2);
        }

        //Ürün Hangi Depolarda
        public Task<StackLayout> UrunHangiDepolarda(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ÜRÜN HANGİ\nDEPOLARDA", "UrunHangiDepolarda", 2);
        }

        //Hareket Görmeyen Stoklar
        public Task<StackLayout> HareketGormeyenStoklar(INavigation navigation)
        {
            // The key "HareketGormeyenStoklar" is routed to StockNotSales_OnClick.
            return PrepareMenu(navigation, "reportsMenu", "SATIŞ YAPILMAYAN\nÜRÜNLER", "HareketGormeyenStoklar", 2);
        }



        //En Çok Satılan Stoklar
        public Task<StackLayout> EncokSatilanStok(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK SATILAN\nÜRÜNLER", "EncokSatilanStok", 2);
        }

        //En Çok Alınan Stoklar
        public Task<StackLayout> EncokAlinanStok(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ENÇOK ALINAN\nÜRÜNLER", "EncokAlinanStok", 2);
        }


        //Satış Sipariş Raporu     
        public Task<StackLayout> SatisSiparisListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "MÜŞTERİ\nSİPARİŞLERİ", "SatisSiparisListesi", 2);
        }

        //Alış Sipariş Raporu     
        public Task<StackLayout> AlisSiparisListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "SATICI\nSİPARİŞLERİ", "AlisSiparisListesi", 2);
        }

        //Bekleyen Satış Siparişler
        public Task<StackLayout> BekleyenSatisSiparisler(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "BEKLEYEN SATIŞ\nSİPARİŞLERİ", "BekleyenSatisSiparisler", 2);
        }

        //Bekleyen Alış Siparişler
        public Task<StackLayout> BekleyenAlisSiparisler(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "BEKLEYEN ALIŞ\nSİPARİŞLERİ", "BekleyenAlisSiparisler", 2);
        }


        //Satış Faturaları     
        public Task<StackLayout> SatisFaturaListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "SATIŞ\nFATURALARI", "SatisFaturaListesi", 2);
        }

        //Alış Faturaları     
        public Task<StackLayout> AlisFaturaListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ALIŞ\nFATURALARI", "AlisFaturaListesi", 2);
        }

        //Fiş Maliyet     
        public Task<StackLayout> FisMaliyet(INavigation navigation)
        {
            // The key "FisMaliyet" is handled in the switch among the customer report cases and
            // calls FisMaliyet_OnClick.
            return PrepareMenu(navigation, "reportsMenu", "FATURA KARLILIK\nDURUMU", "FisMaliyet", 2);
        }


        //Satış İrsaliye Listesi     
        public Task<StackLayout> SatisIrsaliyeListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "SATIŞ\nİRSALİYELERİ", "SatisIrsaliyeListesi", 2);
        }

        //Alış İrsaliye Listesi     
        public Task<StackLayout> AlisIrsaliyeListesi(INavigation navigation)
        {
            return PrepareMenu(navigation, "reportsMenu", "ALIŞ\nİRSALİYELERİ", "AlisIrsaliyeListesi", 2);
        }


        //Plasiyer Gps Raporu    
        public Task<StackLayout> SaticiGPSRapor(INavigation navigation)
        {
            // The key "SaticiGPSRapor" is routed to SalesmanGPSReport_OnClick. Unlike the other
            // report handlers, it is called with navigation only.
            return PrepareMenu(navigation, "reportsMenu", "PLASİYER GPS\nRAPORU", "SaticiGPSRapor", 2);
        }



        //Ziyaret Listesi    
        public Task<StackLayout> ZiyaretListesi(INavigation navigation)
        {
            // The key "ZiyaretListesi" is routed to VisitList_OnClick. It is kept apart from the
            // group 1 "VisitListMenu" tile.
            return PrepareMenu(navigation, "reportsMenu", "ZİYARET\nLİSTESİ", "ZiyaretListesi", 2);
        }


        //Görsel elementler için geçici stil create edilerek dönülür
        Style stlXimage()
        {
            // Each call builds a new Style. The icon sits at the top, centred horizontally, so it
            // lines up with the first line of a two-line label.
            return new Style(typeof(Image))
            {
                Setters = {
                            new Setter { Property = Image.VerticalOptionsProperty, Value = LayoutOptions.Start },
                            new Setter { Property = Image.HorizontalOptionsProperty, Value = LayoutOptions.Center }
                }
            };
        }

       
        /// <summary>
        /// The label style uses maroon text, centred and word-wrapped, at the platform's Micro
        /// named size. The size comes from Device.GetNamedSize, so it depends on the device.
        /// </summary>
        Style stlMenuLabelMicro()
        {
            return new Style(typeof(Label))
            {
                Setters = {
                            new Setter { Property = Label.TextColorProperty, Value = Color.Maroon },
                            new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                            new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap },
                            new Setter { Property =Label.FontSizeProperty , Value=Device.GetNamedSize(NamedSize.Micro, typeof(Label))}
                        }
            };
        }

        /// <summary>
        /// The frame style is a white card with a shadow, a WhiteSmoke border and a corner radius
        /// of 5. Padding and margin are set separately on each Frame.
        /// </summary>
        Style stlFrame()
        {

            return new Style(typeof(Frame))
            {
                Setters = {
                                new Setter { Property = Frame.BackgroundColorProperty, Value = Color.White },
                                new Setter { Property = Frame.HasShadowProperty, Value = true },
                                new Setter { Property =Frame.BorderColorProperty, Value = Color.WhiteSmoke},
                                new Setter { Property =Frame.CornerRadiusProperty, Value = 5}
                }
            };
        }




        //Menu Methodu  GENEl BÖYLE  StackLayout dönen
        private Task<StackLayout> PrepareMenu(INavigation navigation, string MenuImageName, string MenuText, string MenuName, int MenuNumber)
        {
            // Builds one tile from the given icon name, label and key, inside Task.Run, and
            // returns it through the task. Trace: ("stockMenu", "SAYIM\nFİŞİ", "CountFicheMenu",
            // 1) gives a stockMenu.png icon and a two-line label. A tap on the frame calls
            // CountFiche_OnClick. A confirmed tap on the favourite icon deletes the row
            // (CountFicheMenu, 1) and hides the tile.
            return Task.Run(() =>
            {
                // stackmain is captured by the remove handler, so hiding it removes the whole tile
                // from view, favourite icon and button together.
                StackLayout stackmain = new StackLayout() { Orientation = StackOrientation.Horizontal };

                Image img_Transfer = new Image() { WidthRequest = 20, HeightRequest = 20, Source = "userMenu1.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
                TapGestureRecognizer tap_imgTransfer = new TapGestureRecognizer();
                tap_imgTransfer.Tapped += async (s, e) =>
                {
                    // Takes a snapshot of the navigation stack. The host page is then looked up by
                    // its type name, and if it is not on the stack, no prompt appears and nothing
                    // is removed.
                    var pages = navigation.NavigationStack.ToList();
                    if (pages != null)
                    {
                        var page = pages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                        if (page != null)
                        {
                            bool answer = await page.DisplayAlert("UYARI !.", "Favori listesinden kaldırılısın mı?.", "Kaldır", "Vazgeç");
                            if (answer)
                            {
                                // Passes MenuName and MenuNumber exactly as this tile was built
                                // with them, so the delete targets the same row that produced the
                                // tile.
                                RemoveFromFavorite(stackmain, MenuName, MenuNumber);
                            }
                        }
                    }
                };
                img_Transfer.GestureRecognizers.Add(tap_imgTransfer);
                stackmain.Children.Add(img_Transfer);

                // The frame is the tappable area. The favourite icon sits outside it, so the two
                // tap handlers never fire for the same touch.
                Frame frmetti = new Frame() { Style = stlFrame(), Padding = new Thickness(5), Margin = new Thickness(1) };
                StackLayout stackdetail = new StackLayout() { Orientation = StackOrientation.Horizontal };

                // The icon file name is MenuImageName plus ".png". For example, "reportsMenu"
                // becomes "reportsMenu.png".
                Image img = new Image() { Source = MenuImageName + ".png", Style = stlXimage() };
                Label lblMese = new Label() { Text = MenuText, Style = stlMenuLabelMicro() };

                stackdetail.Children.Add(img);
                stackdetail.Children.Add(lblMese);

                // The frame's tap handler captures MenuName. The switch below therefore sees the
                // key this tile was built with, whenever the tap happens.
                TapGestureRecognizer tap = new TapGestureRecognizer();
                tap.Tapped += async (s, e) =>
                {
                    // A new wMenuManager is created for each tap and disposed when the switch
                    // exits or a case returns early.
                    using (wMenuManager wController = new wMenuManager())
                    {
                        // Every case runs after a 50 ms wait and after all popups are closed, so
                        // no case has to close popups itself.
                        await Task.Delay(50);
                        await navigation.PopAllPopupAsync();

                        // Menu
                        switch (MenuName)
                        {
                            //MANAGER      
                            case "ManagerMain":
                                {
                                    /*Yönetici modunda rapor modu açılır*/
                                    if (!await GalnoLor.Mobile.Helper.sData.isServerConnected())
                                    {
                                        await Task.Delay(50);
                                        // If the server check fails, a short message is shown and
                                        // the handler returns before any page is pushed. The using
                                        // block still disposes wController.
                                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                                        return;
                                    }
                                    // Pushes the report page onto the stack that came in as
                                    // navigation, not onto a stack looked up at tap time.
                                    await navigation.PushAsync(new GalnoLor.Mobile.Views.Report.Manager.ManagerReport());
                                    break;
                                }

                            //CUSTOMER                      
                            case "CustomerMenu":
                                {
                                    /*Cari Ekle*/
                                    await wController.CustomerProcess_OnClick(navigation); break;
                                }


                            //CURRENCY                      
                            case "CurrencyMenu":
                                {
                                    /*Döviz Kuru*/
                                    await wController.CurrencyRate_OnClick(navigation); break;
                                }

                            //COMPANY LIST                      
                            case "ChangeCompanyMenu":
                                {
                                    /*Firma Listesi*/
                                    await wController.ChangeCompany_OnClick(navigation); break;
                                }

                            //UPDATE                      
                            case "TransferMenu":
                                {
                                    /*Güncelleme*/
                                    await wController.Transfer_OnClick(navigation); break;
                                }

                            //EXIT                    
                            case "ExitMenu":
                                {
                                    /*Çıkış*/
                                    sData.ActiveFiche = null;
                                    // The fiche and the user are cleared before PopAsync, so the
                                    // page that becomes visible already sees no active user.
                                    sData.ActiveUser = null;
                                    await navigation.PopAsync();
                                    break;
                                }


                            //Invoices                      
                            case "SalesInvoiceMenu":
                                {
                                    /*Satis Faturası*/
                                    await wController.SalesInvoice_OnClick(navigation); break;
                                }

                            case "PurchInvoiceMenu":
                                {
                                    /*Alış Faturası*/
                                    await wController.PurchInvoice_OnClick(navigation); break;
                                }

                            case "WaitingInvoiceMenu":
                                {
                                    /*Bekleyen Fatura*/
                                    await wController.WaitingInvoice_OnClick(navigation); break;
                                }

                            case "CompletedInvoiceMenu":
                                {
                                    /*Fatura Listesi*/
                                    await wController.CompletedInvoice_OnClick(navigation); break;
                                }

                            // The key "UnCompletedInvoiceMenu" is routed to
                            // UntransfrerredInvoice_OnClick. The handler's name is spelled
                            // differently from the key.
                            case "UnCompletedInvoiceMenu":
                                {
                                    /*Transfer edilmeyen Faturalar*/
                                    await wController.UntransfrerredInvoice_OnClick(navigation); break;
                                }


                            //WAYBILLS                       
                            case "SalesWaybillMenu":
                                {
                                    /*Satis İrsaliye*/
                                    await wController.SalesWaybill_OnClick(navigation); break;
                                }

                            case "PurchWaybillMenu":
                                {
                                    /*Alış İrsaliyesi*/
                                    await wController.PurchWaybill_OnClick(navigation); break;
                                }

                            case "WaitingWaybillMenu":
                                {
                                    /*Bekleyen İrsaliyeler*/
                                    await wController.WaitingWaybill_OnClick(navigation); break;
                                }

                            case "CompletedWaybillMenu":
                                {
                                    /*İrsaliye Listesi*/
                                    await wController.CompletedWaybill_OnClick(navigation); break;
                                }

                            case "UnCompletedWaybillMenu":
                                {
                                    /*Transfer edilmeyen İrsaliyeler*/
                                    await wController.UntransfrerredWaybill_OnClick(navigation); break;
                                }

                            //ORDERS                       
                            case "SalesOrderMenu":
                                {
                                    /*Satis Sipariş*/
                                    await wController.SalesOrder_OnClick(navigation); break;
                                }

                            case "PurchOrderMenu":
                                {
                                    /*Alış Sipariş*/
                                    await wController.PurchOrder_OnClick(navigation); break;
                                }

                            case "WaitingOrderMenu":
                                {
                                    /*Bekleyen Siparişler*/
                                    await wController.WaitingOrder_OnClick(navigation); break;
                                }

                            case "CompletedOrderMenu":
                                {
                                    /*Sipariş Listesi*/
                                    await wController.CompletedOrder_OnClick(navigation); break;
                                }

                            case "UnCompletedOrderMenu":
                                {
                                    /*Transfer edilmeyen Siparişler*/
                                    await wController.UntransferredOrder_OnClick(navigation); break;
                                }
                            case "OrderConfirmMenu":
                                {
                                    /*Sipariş Onayla*/
                                    await wController.OrderConfirm_OnClick(navigation); break;
                                }
                            case "OrderTrackingMenu":
                                {
                                    /*Sipariş Takip*/
                                    await wController.OrderTracking_OnClick(navigation); break;
                                }
                            //OFFERS                       
                            case "SalesOfferMenu":
                                {
                                    /*Satis Teklif*/
                                    await wController.SalesOffer_OnClick(navigation); break;
                                }

                            case "PurchOfferMenu":
                                {
                                    /*Alış Teklif*/
                                    await wController.PurchOffer_OnClick(navigation); break;
                                }

                            case "WaitingOfferMenu":
                                {
                                    /*Bekleyen Teklifler*/
                                    await wController.WaitingOffer_OnClick(navigation); break;
                                }
                            case "OfferConfirmMenu":
                                {
                                    /*Teklif Onaylama*/
                                    await wController.OfferConfirm_OnClick(navigation); break;
                                }
                            case "CompletedOfferMenu":
                                {
                                    /*Teklif Listesi*/
                                    await wController.CompletedOffer_OnClick(navigation); break;
                                }

                            case "UnCompletedOfferMenu":
                                {
                                    /*Transfer edilmeyen Teklifler*/
                                    await wController.UntransferredOffer_OnClick(navigation); break;
                                }


                            //Common                       
                            case "CommonInvoiceMenu":
                                {
                                    await wController.CommonInvoice_OnClick(navigation); break;
                                }
                            case "CommonWaybillMenu":
                                {
                                    await wController.CommonWaybill_OnClick(navigation); break;
                                }
                            case "CommonOrderMenu":
                                {
                                    await wController.CommonOrder_OnClick(navigation); break;
                                }


                            //Teslimatlar       
                            case "DeliverOrderMenu":
                                {
                                    await wController.OrderDelivery_OnClick(navigation); break;
                                }
                            case "WaitingDeliveryOrderMenu":
                                {
                                    await wController.WaitingDeliveryOrder_OnClick(navigation); break;
                                }
                            case "UncompletedDeliveryOrderMenu":
                                {
                                    await wController.UncompletedDeliveryOrder_OnClick(navigation); break;
                                }

                            //Tahsilatlar     
                            case "NewCollectionMenu":
                                {
                                    await wController.NewCollection_OnClick(navigation); break;
                                }
                            case "CollectionListMenu":
                                {
                                    // The collection list tile opens CompletedCollection_OnClick,
                                    // not a handler named after its key.
                                    await wController.CompletedCollection_OnClick(navigation); break;
                                }


                            //Stock     
                            case "StockCardinfoMenu":
                                {
                                    await wController.StockProcess_OnClick(navigation); break;
                                }
                            case "AddBarcodeMenu":
                                {
                                    await wController.AddBarcode_OnClick(navigation); break;
                                }
                            case "CountFicheMenu":
                                {
                                    await wController.CountFiche_OnClick(navigation); break;
                                }
                            case "WarehouseFicheMenu":
                                {
                                    await wController.WarehouseFiche_OnClick(navigation); break;
                                }
                            case "StockFicheListMenu":
                                {
                                    await wController.StockFicheList_OnClick(navigation); break;
                                }
                            case "UnTransferredStockFicheListMenu":
                                {
                                    await wController.StockFicheListUntransferred_OnClick(navigation); break;
                                }


                            //Visit   
                            case "OldCustomerVisitMenu":
                                {
                                    await wController.OldCustomerVisit_OnClick(navigation); break;
                                }
                            case "NewCustomerVisitMenu":
                                {
                                    await wController.NewCustomerVisit_OnClick(navigation); break;
                                }
                            case "VisitListMenu":
                                {
                                    await wController.CompletedVisit_OnClick(navigation); break;
                                }
                            case "UnTransferredVisitListMenu":
                                {
                                    await wController.UntransferredVisit_OnClick(navigation); break;
                                }



                            //CariRapor 
                            case "CariBakiyeListe":
                                {
                                    // From here the report cases call their handlers without await
                                    // and pass null as the first argument, next to navigation.
                                    // wController is disposed as soon as the switch exits after
                                    // the call returns.
                                    wController.CustomerBalance_OnClick(null, navigation);
                                    break;
                                }
                            case "CariExtre":
                                {
                                    wController.CustomerExtre_OnClick(null, navigation);
                                    break;
                                }
                            case "StokluCariExtre":
                                {
                                    wController.CustomerExtreWithStock_OnClick(null, navigation);
                                    break;
                                }
                            case "CariHareketListe":
                                {
                                    wController.CustomerDailyTransaction_OnClick(null, navigation);
                                    break;
                                }
                            case "FisMaliyet":
                                {
                                    wController.FisMaliyet_OnClick(null, navigation);
                                    break;
                                }
                            case "CariStokTercihSatis":
                                {
                                    wController.CustomerTopStocksSales_OnClick(null, navigation);
                                    break;
                                }
                            case "CariStokTercihAlis":
                                {
                                    wController.CustomerTopStocksPurch_OnClick(null, navigation);
                                    break;
                                }
                            case "HareketGormeyenCariler":
                                {
                                    wController.CustomerNotSales_OnClick(null, navigation);
                                    break;
                                }
                            case "EncokSatisYapilanCari":
                                {
                                    wController.CustomerTopSales_OnClick(null, navigation);
                                    break;
                                }
                            case "EncokAlimYapilanCari":
                                {
                                    wController.CustomerTopBuy_OnClick(null, navigation);
                                    break;
                                }
                            case "MusteriCekSenetListe":
                                {
                                    wController.CustomerChecks_OnClick(null, navigation);
                                    break;
                                }

                            //StokRapor 
                            case "StokBakiye":
                                {
                                    wController.ItemBalance_OnClick(null, navigation);
                                    break;
                                }
                            case "StokEnvanter":
                                {
                                    wController.ItemEnvanter_OnClick(null, navigation);
                                    break;
                                }
                            case "DepodakiUrunler":
                                {
                                    wController.WarehouseBalance_OnClick(null, navigation);
                                    break;
                                }
                            case "UrunHangiDepolarda":
                                {
                                    wController.ItemWhichWarehouse_OnClick(null, navigation);
                                    break;
                                }
                            case "HareketGormeyenStoklar":
                                {
                                    wController.StockNotSales_OnClick(null, navigation);
                                    break;
                                }
                            case "EncokSatilanStok":
                                {
                                    wController.TopStocksSales_OnClick(null, navigation);
                                    break;
                                }

                            case "EncokAlinanStok":
                                {
                                    wController.TopStocksBuy_OnClick(null, navigation);
                                    break;
                                }


                            //Siparişler 
                            case "SatisSiparisListesi":
                                {
                                    wController.SalesOrderReport_OnClick(null, navigation);
                                    break;
                                }
                            case "AlisSiparisListesi":
                                {
                                    wController.PurchOrderReport_OnClick(null, navigation);
                                    break;
                                }
                            case "BekleyenSatisSiparisler":
                                {
                                    wController.PendingOrderSalesReport_OnClick(null, navigation);
                                    break;
                                }
                            case "BekleyenAlisSiparisler":
                                {
                                    wController.PendingOrderPurchReport_OnClick(null, navigation);
                                    break;
                                }

                            //Faturalar  
                            case "SatisFaturaListesi":
                                {
                                    wController.SalesInvoiceReport_OnClick(null, navigation);
                                    break;
                                }
                            case "AlisFaturaListesi":
                                {
                                    wController.PurchInvoiceReport_OnClick(null, navigation);
                                    break;
                                }

                            //İrsaliyeler  
                            case "SatisIrsaliyeListesi":
                                {
                                    wController.SalesWaybillReport_OnClick(null, navigation);
                                    break;
                                }
                            case "AlisIrsaliyeListesi":
                                {
                                    wController.PurchWaybillReport_OnClick(null, navigation);
                                    break;
                                }

                            //Diğerleri 
                            case "SaticiGPSRapor":
                                {
                                    // The two cases under "Diğerleri" take only navigation as
                                    // their argument.
                                    wController.SalesmanGPSReport_OnClick(navigation);
                                    break;
                                }

                            case "ZiyaretListesi":
                                {
                                    wController.VisitList_OnClick(navigation);
                                    break;
                                }

                            // A key with no case ends up here. The tap then only waits and closes
                            // popups, and nothing is opened.
                            default: break;
                        }

                    }

                };
                // The tap recognizer is attached to the frame before its content is set. The whole
                // framed area, icon and label, responds to the tap.
                frmetti.GestureRecognizers.Add(tap);
                frmetti.Content = stackdetail;
                stackmain.Children.Add(frmetti);

                // The result has two children: the favourite icon first and the framed button
                // second. LoadFavoriteIcon looks for Grids inside Frames, so it does not match
                // this layout.
                return stackmain;
            });
        }





        //MenuNumber=0 Muhasebe  |   1=Objeler       |   2=Raporlar   |   3=Settings       
        private void RemoveFromFavorite(StackLayout Stack, string MenuName, int MenuNumber)
        {
            // Deletes the favourite row identified by MenuName and MenuNumber, shows the result
            // message, and hides the tile. The tile is hidden, not removed from its parent.
            using (UserMenuLocalDB lDB = new UserMenuLocalDB())
            {
                eUserMenu mdl_favoriteMenu = new eUserMenu();
                mdl_favoriteMenu.MenuName = MenuName;
                mdl_favoriteMenu.MenuNumber = MenuNumber;
                // Delete only needs MenuName and MenuNumber set on a new eUserMenu, so those two
                // fields are what identify a stored favourite.
                lDB.Delete(mdl_favoriteMenu, out eOperationResult<eUserMenu> result);

                sData.ShortMessage(result.Message);
                // The tile is hidden whatever the delete result was. The outcome is only reported
                // through the message shown just before.
                Stack.IsVisible = false;
            }
        }
        //MenuNumber=0 Muhasebe  |   1=Objeler       |   2=Raporlar   |   3=Settings       
        public void LoadFavoriteIcon(StackLayout stackMain)
        {
            // Walks stackMain down to the report icons and marks as favourite every icon whose
            // ClassId matches a stored group 2 row. It only ever switches icons to userMenu1.png,
            // so icons that are not favourites keep whatever source they already had.
            using (UserMenuLocalDB lDB = new UserMenuLocalDB())
            {
                // Reads the stored favourites of group 2. If the list is null or empty, the walk
                // is skipped and no icon changes.
                var frmFavorite = lDB.GetList(2);
                if (frmFavorite != null && frmFavorite.Count > 0)
                {
                    // Only one fixed nesting is visited: StackLayout children of stackMain, then
                    // Frames inside those, then Grids inside each Frame, then Images inside each
                    // Grid. Icons placed at any other depth are never marked.
                    foreach (var item in stackMain.Children)
                    {
                        if (item is StackLayout)
                        {
                            foreach (var iteminner in ((StackLayout)item).Children)
                            {
                                if (iteminner is Frame)
                                {
                                    // Goes through each Frame's children, and looks further only
                                    // at the ones that are Grids.
                                    foreach (var itemfrm in ((Frame)iteminner).Children)
                                    {
                                        if (itemfrm is Grid)
                                        {
                                            Grid grd = itemfrm as Grid;
                                            if (grd != null)
                                            {
                                                foreach (var grdItem in grd.Children)
                                                {
                                                    // Only Images with a non-blank ClassId are
                                                    // candidates. Other images in the grid, such as
                                                    // decorative ones, are skipped.
                                                    if (grdItem is Image && !string.IsNullOrWhiteSpace(((Image)grdItem).ClassId))
                                                    {
                                                        // The comparison is an exact, case-sensitive match
                                                        // between the icon's ClassId and the stored
                                                        // MenuName. For example, ClassId "StokBakiye"
                                                        // matches the row written by the StokBakiye report
                                                        // tile.
                                                        var Item = frmFavorite.FirstOrDefault(d => d.MenuName == ((Image)grdItem).ClassId) ?? null;
                                                        if (Item != null)
                                                        {
                                                            //ilgili menü favorilere eklenmiş. İkonu 1 yap
                                                            ((Image)grdItem).Source = "userMenu1.png";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        //Report için favori secenek
        public void ReportFavoriteImage_Pressed(Image image, Page page)
        {
            // The toggle is queued onto the UI thread, so this method returns before the database
            // work and the icon change have happened.
            Device.BeginInvokeOnMainThread(() =>
            {
                Image img = image;
                if (img != null)
                {
                    // Works on the grid that holds the pressed image. If the image is null or its
                    // parent is not a Grid, nothing happens.
                    Grid grd = img.Parent as Grid;
                    if (grd != null)
                    {
                        foreach (var item in grd.Children)
                        {
                            if (item is Image)
                            {
                                Image img2 = item as Image;
                                // The first Image in the grid with a non-blank ClassId is the one
                                // toggled. Both branches below return, so any later images in the
                                // same grid are never reached.
                                if (img2 != null && !string.IsNullOrWhiteSpace(img2.ClassId))
                                {
                                    bool favadd = false;
                                    // If that image's source is not a FileImageSource, the loop
                                    // stops and nothing is stored or changed.
                                    FileImageSource imgImage = img2.Source as FileImageSource; if (imgImage == null) { break; }
                                    // userMenu0.png means "not a favourite", so pressing it adds
                                    // one. Any other file name, including userMenu1.png, means the
                                    // press removes the favourite.
                                    favadd = imgImage.File == "userMenu0.png" ? true : false;
                                    using (UserMenuLocalDB lDB = new UserMenuLocalDB())
                                    {
                                        eUserMenu mdl_favoriteMenu = new eUserMenu();
                                        mdl_favoriteMenu.MenuName = img2.ClassId;
                                        // Favourites toggled here are always stored under group 2,
                                        // the same group that LoadFavoriteIcon reads back.
                                        mdl_favoriteMenu.MenuNumber = 2;
                                        if (favadd)
                                        {
                                            // Inserts the row (ClassId, 2), shows the insert's
                                            // message, and flips the icon to userMenu1.png. The
                                            // icon is flipped whatever the insert result was.
                                            lDB.Insert(mdl_favoriteMenu, out eOperationResult<eUserMenu> result);
                                            sData.ShortMessage(result.Message);

                                            img2.Source = "userMenu1.png";
                                            return;
                                        }
                                        else
                                        {
                                            // Deletes the row (ClassId, 2), shows the delete's
                                            // message, and flips the icon back to userMenu0.png,
                                            // the same way the insert branch does.
                                            lDB.Delete(mdl_favoriteMenu, out eOperationResult<eUserMenu> result);
                                            sData.ShortMessage(result.Message);

                                            img2.Source = "userMenu0.png";
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            });
        }






    }
}
