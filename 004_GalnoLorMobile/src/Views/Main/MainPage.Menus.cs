/*
 * Handles orientation layout, the pending-record count and favorite markers for the main page.
 * Each size change calls SetScreenShow, which shows or hides the bottom section by comparing Width
 * and Height. UntransferredFiches adds up the pending records from four local stores and writes
 * the total into lblTransfer. For favorites, the image file name is the state shared between UI
 * and store: userMenu1.png means a UserMenu row exists for that ClassId and menu number, and
 * userMenu0.png means none. The Load methods reset every marker and then mark the stored ones, and
 * the Pressed handlers insert or delete a row and flip the file.
 */
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Visit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    public partial class MainPage : ContentPage
    {



        #region Event Functions
        protected override void OnSizeAllocated(double width, double height)
        {
            // Runs on every size allocation, including rotation, so the layout switches between
            // the portrait and landscape arrangements each time the page is resized.
            SetScreenShow();
            base.OnSizeAllocated(width, height);
        }
        #endregion

        #region Other Functions
        /// <summary>
        /// The returned task only queues work on the main thread and finishes once that is queued,
        /// so all database reads and the label update happen later on the UI thread.
        /// </summary>
        private Task UntransferredFiches()
        {
            return Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Running total; each source adds its count only when the list is non-null and
                    // non-empty, so a null result counts as zero.
                    int countUntransferredFiches = 0;
                    #region Controls
                    // Type codes passed to StockFicheLocalDB.FicheListWilBeSaved; these two are
                    // the only stock types counted.
                    int ficheTypeStock = 25;
                    int ficheTypeStockWarehouseTransfer = 50;
                    #endregion

                    using (FicheLocalDB db = new FicheLocalDB())
                    {
                        // Type codes 1, 2, 3 and 5 are queried from the same store instance and
                        // summed; other codes are not included.
                        var ficheListSale = db.FicheListWilBeSaved(1);
                        if (ficheListSale != null && ficheListSale.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListSale.Count;
                        }

                        var ficheListPurchase = db.FicheListWilBeSaved(2);
                        if (ficheListPurchase != null && ficheListPurchase.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListPurchase.Count;
                        }

                        var ficheListOffer = db.FicheListWilBeSaved(3);
                        if (ficheListOffer != null && ficheListOffer.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListOffer.Count;
                        }

                        var ficheListExpenditure = db.FicheListWilBeSaved(5);
                        if (ficheListExpenditure != null && ficheListExpenditure.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListExpenditure.Count;
                        }

                    }
                    // Stock records live in a separate store, so they are counted with their own
                    // connection after the first store is disposed.
                    using (StockFicheLocalDB db = new StockFicheLocalDB())
                    {
                        //Stock Fiches
                        var ficheListOffer = db.FicheListWilBeSaved(ficheTypeStock);
                        if (ficheListOffer != null && ficheListOffer.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListOffer.Count;
                        }
                        //Stock Warehouse Transfer Fiches
                        var ficheListReturn = db.FicheListWilBeSaved(ficheTypeStockWarehouseTransfer);
                        if (ficheListReturn != null && ficheListReturn.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheListReturn.Count;
                        }
                    }
                    // Collection and visit stores take no type argument, and their whole pending
                    // list is counted.
                    using (CollectionLocalDB db = new CollectionLocalDB())
                    {
                        //Collection Fiches
                        var ficheList = db.CollectionListWilBeSaved();
                        if (ficheList != null && ficheList.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + ficheList.Count;
                        }
                    }
                    using (VisitLocalDB db = new VisitLocalDB())
                    {
                        //Visit
                        var visitList = db.VisitListWilBeSaved();
                        if (visitList != null && visitList.Count > 0)
                        {
                            countUntransferredFiches = countUntransferredFiches + visitList.Count;
                        }
                    }
                    // Example: 2 records from type 1, 1 stock record and 3 visits give 6, so the
                    // label reads GÜNCELLEME(6); a total of 0 shows the text without a count.
                    if (countUntransferredFiches > 0)
                    {
                        lblTransfer.Text = "GÜNCELLEME(" + countUntransferredFiches + ")";
                    }
                    else
                    {
                        lblTransfer.Text = "GÜNCELLEME";
                    }
                });
            });
        }
        /// <summary>
        /// Shows top panel and subpanel for landscape , bottom panel is hidden for landscape.
        /// </summary>
        private void SetScreenShow()
        {
            // Xamarin.Forms reports -1 for unset sizes, but the product is negative only when
            // exactly one dimension is negative; if both are -1 the product is 1 and the code
            // continues into the landscape branch.
            if (this.Width * this.Height < 0)
            {
                return;
            }
            // Portrait: the bottom section is visible and each section keeps a single row.
            if (this.Width < this.Height)
            {
                stackBottomSection.IsVisible = true;
                Grid.SetRowSpan(stackTopSection, 1);
                Grid.SetRowSpan(stackBottomSection, 1);
            }
            else
            {
                // Landscape: the top section spans two rows to fill the hidden bottom's space; the
                // bottom section's row span is left unchanged.
                stackBottomSection.IsVisible = false;
                Grid.SetRowSpan(stackTopSection, 2);
            }
        }
        /// <summary>
        /// Yarım Ay ikonu Eklemek
        /// </summary>
        private void LoadSubMenuFavoriteIcon()
        {
            using (SQLiteManager.UserMenu.UserMenuLocalDB db = new SQLiteManager.UserMenu.UserMenuLocalDB())
            {
                // Clearing first makes menus no longer in the store revert to the unmarked image
                // before the matches are marked again.
                CleanSubMenuFavoriteIcon();
                // Rows are filtered by the SubMenuItems number, so main-menu and sub-menu
                // favorites stay separate.
                List<Model.UserMenu.eUserMenu> userMenus = db.GetList((int)eModule.Main.SubMenuItems);
                if (userMenus != null && userMenus.Count > 0)
                {
                    // Walks exactly three levels (stackSubMenuDetail, StackLayout, StackLayout,
                    // Image); images at any other depth are never touched.
                    foreach (var item in stackSubMenuDetail.Children)
                    {
                        if (item is StackLayout)
                        {
                            foreach (var item2 in (item as StackLayout).Children)
                            {
                                if (item2 is StackLayout)
                                {
                                    foreach (var lastItem in (item2 as StackLayout).Children)
                                    {
                                        // Only images with a non-blank ClassId act as markers, and
                                        // that ClassId is the key compared with MenuName.
                                        if (lastItem is Image && !string.IsNullOrWhiteSpace(lastItem.ClassId))
                                        {
                                            // Linear search per image; duplicate rows with the
                                            // same MenuName mark the image once and have no
                                            // further effect.
                                            if (userMenus.FirstOrDefault(d => d.MenuName == lastItem.ClassId) != null)
                                            {
                                                (lastItem as Image).Source = "userMenu1.png";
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
        /// <summary>
        /// Yarım Ay ikonu Eklemek
        /// </summary>
        private void LoadMainMenuFavoriteIcon()
        {
            using (SQLiteManager.UserMenu.UserMenuLocalDB db = new SQLiteManager.UserMenu.UserMenuLocalDB())
            {
                // Same reset-then-mark order as the sub-menu version, but reading rows stored
                // under the MainMenuItems number.
                CleanMainMenuFavoriteIcon();
                List<Model.UserMenu.eUserMenu> userMenus = db.GetList((int)eModule.Main.MainMenuItems);
                if (userMenus != null && userMenus.Count > 0)
                {
                    // Main-menu markers sit one level shallower: stackMainMenuItems, StackLayout,
                    // Image.
                    foreach (var item in stackMainMenuItems.Children)
                    {
                        if (item is StackLayout)
                        {
                            foreach (var control in (item as StackLayout).Children)
                            {
                                if (control is Image && !string.IsNullOrWhiteSpace(control.ClassId))
                                {
                                    if (userMenus.FirstOrDefault(d => d.MenuName == control.ClassId) != null)
                                    {
                                        (control as Image).Source = "userMenu1.png";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Yarım Ay İkonu Çıkarmak
        /// </summary>
        private void CleanSubMenuFavoriteIcon()
        {
            // Resets every marker at the same depth LoadSubMenuFavoriteIcon uses to the unmarked
            // file, without consulting the store.
            foreach (var item in stackSubMenuDetail.Children)
            {
                if (item is StackLayout)
                {
                    foreach (var item2 in (item as StackLayout).Children)
                    {
                        if (item2 is StackLayout)
                        {
                            foreach (var lastItem in (item2 as StackLayout).Children)
                            {
                                if (lastItem is Image && !string.IsNullOrWhiteSpace(lastItem.ClassId))
                                {
                                    (lastItem as Image).Source = "userMenu0.png";
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Yarım Ay İkonu Çıkarmak
        /// </summary>
        private void CleanMainMenuFavoriteIcon()
        {
            // Resets every main-menu marker to the unmarked file at the depth
            // LoadMainMenuFavoriteIcon reads.
            foreach (var item in stackMainMenuItems.Children)
            {
                if (item is StackLayout)
                {
                    foreach (var control in (item as StackLayout).Children)
                    {
                        if (control is Image && !string.IsNullOrWhiteSpace(control.ClassId))
                        {
                            (control as Image).Source = "userMenu0.png";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ana menü resimleri aktif/pasif etme metodu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainMenuImage_Pressed(object sender, EventArgs e)
        {
            // The lambda is async but awaits nothing, so its whole body runs synchronously once
            // the main thread picks it up.
            Device.BeginInvokeOnMainThread(async () =>
            {
                var image = (sender as Image);
                if (image != null)
                {
                    // The handler scans the tapped image's parent layout, so the Image toggled is
                    // the first sibling with a ClassId, which is not necessarily the sender.
                    var layout = (image.Parent as StackLayout);
                    if (layout != null)
                    {
                        foreach (var control in layout.Children)
                        {
                            if (control is Image)
                            {
                                var innerImage = (control as Image);
                                if (innerImage != null && !string.IsNullOrWhiteSpace(innerImage.ClassId))
                                {
                                    bool isInsert = false;
                                    FileImageSource fileImageSource = innerImage.Source as FileImageSource;
                                    if (fileImageSource == null)
                                    {
                                        // A source that is not a FileImageSource ends the loop, so
                                        // nothing is toggled for this tap.
                                        break;
                                    }
                                    // The current file decides the action: the unmarked file means
                                    // insert, and any other file name means delete.
                                    isInsert = (fileImageSource.File == "userMenu0.png");


                                    using (SQLiteManager.UserMenu.UserMenuLocalDB db = new SQLiteManager.UserMenu.UserMenuLocalDB())
                                    {
                                        Model.UserMenu.eUserMenu eUserMenu = new Model.UserMenu.eUserMenu();
                                        eUserMenu.MenuName = innerImage.ClassId;
                                        // The row is keyed by ClassId and the MainMenuItems
                                        // number, matching what LoadMainMenuFavoriteIcon reads
                                        // back.
                                        eUserMenu.MenuNumber = (int)eModule.Main.MainMenuItems;
                                        Model.eOperationResult<Model.UserMenu.eUserMenu> eOperationResult;
                                        if (isInsert)
                                        {
                                            db.Insert(eUserMenu, out eOperationResult);
                                            // Shows the store's message as a short notice, then
                                            // sets the icon to the marked state.
                                            Helper.sData.ShortMessage(eOperationResult.Message);
                                            innerImage.Source = "userMenu1.png";
                                        }
                                        else
                                        {
                                            db.Delete(eUserMenu, out eOperationResult);
                                            Helper.sData.ShortMessage(eOperationResult.Message);
                                            innerImage.Source = "userMenu0.png";
                                        }
                                        // Returning after the first toggled image limits each tap
                                        // to changing at most one main-menu favorite.
                                        return;
                                    }

                                }
                            }
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Alt menü resimleri aktif/pasif etme metodu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubMenuImage_Pressed(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var image = (sender as Image);
                if (image != null)
                {
                    var layout = (image.Parent as StackLayout);
                    if (layout != null)
                    {
                        // Unlike the main-menu handler there is no return, so every qualifying
                        // Image in the parent layout is toggled on one tap.
                        foreach (var control in layout.Children)
                        {
                            if (control is Image)
                            {
                                var innerImage = (control as Image);
                                if (innerImage != null && !string.IsNullOrWhiteSpace(innerImage.ClassId))
                                {
                                    bool isInsert = false;
                                    FileImageSource fileImageSource = innerImage.Source as FileImageSource;
                                    // A non-file source here skips only this image and the loop
                                    // continues with the next sibling.
                                    if (fileImageSource != null)
                                    {
                                        isInsert = (fileImageSource.File == "userMenu0.png");
                                        using (SQLiteManager.UserMenu.UserMenuLocalDB db = new SQLiteManager.UserMenu.UserMenuLocalDB())
                                        {
                                            Model.UserMenu.eUserMenu eUserMenu = new Model.UserMenu.eUserMenu();
                                            eUserMenu.MenuName = innerImage.ClassId;
                                            // Stored under the SubMenuItems number so
                                            // LoadSubMenuFavoriteIcon finds the row later.
                                            eUserMenu.MenuNumber = (int)eModule.Main.SubMenuItems;
                                            Model.eOperationResult<Model.UserMenu.eUserMenu> eOperationResult;

                                            if (isInsert)
                                            {
                                                db.Insert(eUserMenu, out eOperationResult);
                                                Helper.sData.ShortMessage(eOperationResult.Message);
                                                innerImage.Source = "userMenu1.png";
                                            }
                                            else
                                            {
                                                // Deletion targets the row matching ClassId and the
                                                // sub-menu number, after which the icon reverts to
                                                // unmarked.
                                                db.Delete(eUserMenu, out eOperationResult);
                                                Helper.sData.ShortMessage(eOperationResult.Message);
                                                innerImage.Source = "userMenu0.png";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            });
        }
        #endregion
    }
}
