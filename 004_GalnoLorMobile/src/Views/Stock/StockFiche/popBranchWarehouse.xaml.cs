/*
 * Popup page where the user picks a source branch and warehouse, plus a target pair when TRCODE is
 * 25, before a new stock fiche is created. Branch and warehouse lists are read from the local
 * database; the pickers show only their NAME values, and each list keeps the entities in the same
 * order so picker indexes and names map back to records. The constructor preselects the active
 * user's branch and warehouse, then locks the branch pickers. On select, the choices are
 * validated, a fiche is prepared and inserted through StockFicheLocalDB, marked active, opened in
 * pageStockFiche, and every open popup is closed.
 */
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popBranchWarehouse : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Branch entities in the same order as the items of both branch pickers, so a picker's
        /// SelectedIndex indexes straight into this list.
        /// </summary>
        List<eBranch> _BranchList;
        List<eWareHouse> _MainWarehouseList;
        List<eWareHouse> _TargetWarehouseList;
        eTempFicheParameters _Parameters;

        /// <summary>
        /// Set once the popup disappears; validation and error messages are only shown while this
        /// is still false.
        /// </summary>
        bool isPageClosed = false;

        public popBranchWarehouse(eTempFicheParameters Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();

            // Branches must be loaded before the user's branch name can be selected in the
            // pickers.
            GetBranchList();
            eBranch MainBranch = sData.ActiveUser.UserDetail.Branch;
            if (_BranchList != null)
            {
                if (_BranchList.Count > 0)
                {
                    PickerMainBranch.SelectedItem = MainBranch.NAME;
                    PickerTargetBranch.SelectedItem = MainBranch.NAME;
                }
            }

            // Both warehouse lists are filled from the user's own branch NR, whatever the branch
            // picker handlers have already loaded, so the user's warehouse can then be selected by
            // name.
            GetMainWarehouseList(MainBranch.NR);
            GetTargetWarehouseList(MainBranch.NR);

            if (_MainWarehouseList != null)
            {
                if (_MainWarehouseList.Count > 0)
                {
                    eWareHouse MainWareHouse = sData.ActiveUser.UserDetail.Warehouse;
                    PickerMainWarehouse.SelectedItem = MainWareHouse.NAME;
                }
            }


            // Only TRCODE 50 changes the layout; every other code keeps the target section
            // visible.
            ShowView(Parameters.TRCODE);

            // Branches stay fixed to the user's branch, and the source warehouse can be changed
            // only with the AuthWarehouse permission; the target warehouse picker stays enabled.
            PickerMainBranch.IsEnabled = false;
            PickerTargetBranch.IsEnabled = false;
            PickerMainWarehouse.IsEnabled = sData.ActiveUser.AuthorizationDetail.AuthWarehouse;
        }

        /// <summary>
        /// Records that the page is gone so the delayed message calls in the button handlers are
        /// skipped.
        /// </summary>
        protected override void OnDisappearing()
        {
            isPageClosed = true;
            base.OnDisappearing();
        }

        /// <summary>
        /// For TRCODE 50 only the source pair is asked for: the label text changes and the target
        /// stack is hidden, which matches the else branch of btnSelect_Clicked that checks just the
        /// source fields.
        /// </summary>
        private void ShowView(int TRCODE)
        {
            if (TRCODE == 50)
            {
                lblKaynak.Text = "SAYIM YAPILACAK İŞYERİ VE DEPO";
                stackTarget.IsVisible = false;
            }
        }


        /// <summary>
        /// Returning false keeps the popup open when the area outside it is tapped, so it closes
        /// only through the buttons or after a fiche is created.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }


        /// <summary>
        /// Adds each branch name to both pickers in list order; with a null list both pickers stay
        /// empty.
        /// </summary>
        private void GetBranchList()
        {
            using (GeneralLocalDB DBGeneral = new GeneralLocalDB())
            {
                _BranchList = DBGeneral.GetBranchList();
                if (_BranchList != null)
                {
                    foreach (eBranch owBranch in _BranchList)
                    {
                        PickerMainBranch.Items.Add(owBranch.NAME);
                        PickerTargetBranch.Items.Add(owBranch.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the source warehouse list and clears the picker before refilling it, so names
        /// from a previously selected branch do not remain.
        /// </summary>
        private void GetMainWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB DBGeneral = new GeneralLocalDB())
            {
                _MainWarehouseList = DBGeneral.GetWareHouseList(BranchNumber);
                PickerMainWarehouse.Items.Clear();
                if (_MainWarehouseList != null)
                {
                    foreach (eWareHouse owWareHouse in _MainWarehouseList)
                    {
                        PickerMainWarehouse.Items.Add(owWareHouse.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the source version but for the target list and picker; the two lists are kept
        /// separately so each side can belong to a different branch.
        /// </summary>
        private void GetTargetWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB DBGeneral = new GeneralLocalDB())
            {
                _TargetWarehouseList = DBGeneral.GetWareHouseList(BranchNumber);
                PickerTargetWarehouse.Items.Clear();
                if (_TargetWarehouseList != null)
                {
                    foreach (eWareHouse owWareHouse in _TargetWarehouseList)
                    {
                        PickerTargetWarehouse.Items.Add(owWareHouse.NAME);
                    }
                }
            }
        }



        /// <summary>
        /// An index of -1 means nothing is selected. Otherwise the index maps to _BranchList, the
        /// warehouses for that branch are reloaded and the old warehouse selection is cleared.
        /// </summary>
        private void PickerMainBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerMainBranch.SelectedIndex != -1)
            {
                eBranch owBranch = _BranchList == null ? null : _BranchList[PickerMainBranch.SelectedIndex];
                if (owBranch != null)
                {
                    GetMainWarehouseList(owBranch.NR);
                    PickerMainWarehouse.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Mirrors the source handler for the target branch and target warehouse picker.
        /// </summary>
        private void PickerTargetBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerTargetBranch.SelectedIndex != -1)
            {
                eBranch owBranch = _BranchList == null ? null : _BranchList[PickerTargetBranch.SelectedIndex];
                if (owBranch != null)
                {
                    GetTargetWarehouseList(owBranch.NR);
                    PickerTargetWarehouse.SelectedItem = null;
                }
            }
        }



        /// <summary>
        /// Reads the four picker selections as text, with an empty string when nothing is picked,
        /// validates them per TRCODE, resolves them back to entities by name, then creates the
        /// fiche.
        /// </summary>
        private async void btnSelect_Clicked(object sender, EventArgs e)
        {
            eBranch MainBranch = null;
            eWareHouse MainWarehouse = null;
            eBranch TargetBranch = null;
            eWareHouse TargetWarehouse = null;

            string MainBranchText = PickerMainBranch.SelectedItem == null ? "" : PickerMainBranch.SelectedItem.ToString();
            string MainWarehouseText = PickerMainWarehouse.SelectedItem == null ? "" : PickerMainWarehouse.SelectedItem.ToString();
            string TargetBranchText = PickerTargetBranch.SelectedItem == null ? "" : PickerTargetBranch.SelectedItem.ToString();
            string TargetWarehouseText = PickerTargetWarehouse.SelectedItem == null ? "" : PickerTargetWarehouse.SelectedItem.ToString();


            // TRCODE 25 needs all four fields filled and two different warehouses; any other code
            // needs only the source branch and warehouse.
            if (_Parameters.TRCODE == 25)
            {
                if (string.IsNullOrWhiteSpace(MainBranchText) || string.IsNullOrWhiteSpace(MainWarehouseText)
                    || string.IsNullOrWhiteSpace(TargetBranchText) || string.IsNullOrWhiteSpace(TargetWarehouseText))
                {
                    await Task.Delay(50);
                    if (!isPageClosed)
                        sData.ShortMessage("İşyeri ve depo bilgileri boş bırakılamaz.");
                    return;
                }

                // Entities are matched by NAME, so if two entries share a name the first one in
                // the list is used.
                MainBranch = _BranchList.FirstOrDefault(f => f.NAME == MainBranchText);
                MainWarehouse = _MainWarehouseList.FirstOrDefault(f => f.NAME == MainWarehouseText);
                TargetBranch = _BranchList.FirstOrDefault(f => f.NAME == TargetBranchText);
                TargetWarehouse = _TargetWarehouseList.FirstOrDefault(f => f.NAME == TargetWarehouseText);
                // Warehouses are compared by NR, not by name: picking the same warehouse on both
                // sides stops here even when the branches differ.
                if (MainWarehouse.NR == TargetWarehouse.NR)
                {
                    if (!isPageClosed)
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Kaynak ve hedef depo kodu aynı olamaz.");
                    }
                    return;
                }
            }
            else
            {
                if (string.IsNullOrWhiteSpace(MainBranchText) || string.IsNullOrWhiteSpace(MainWarehouseText))
                {
                    if (!isPageClosed)
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("İşyeri ve depo bilgileri boş bırakılamaz.");
                    }
                    return;
                }

                MainBranch = _BranchList.FirstOrDefault(f => f.NAME == MainBranchText);
                MainWarehouse = _MainWarehouseList.FirstOrDefault(f => f.NAME == MainWarehouseText);
            }


            // PrepareStockFiche reports through the out result; the fiche is used only when
            // IsSucceeded is true, otherwise its Message is shown.
            using (StockFicheLocalDB DBStockFiche = new StockFicheLocalDB())
            {
                eOperationResult<eTempStockFiche> ficheOperationResult = null;
                eTempStockFiche Fiche = DBStockFiche.PrepareStockFiche(_Parameters, out ficheOperationResult);
                if (ficheOperationResult.IsSucceeded)
                {
                    // Each created fiche gets a new GUID from sData before it is stored.
                    Fiche.GUID = sData.GUID();
                    if (_Parameters.TRCODE == 25)
                    {
                        // TRCODE 25 stores both branch and warehouse pairs; the else branch stores
                        // only the source pair and leaves the target fields as prepared.
                        Fiche.CUSTOMERCODE = "Depo Fişi";
                        Fiche.MAIN_BRANCH_NR = MainBranch.NR;
                        Fiche.MAIN_WAREHOUSE_NR = MainWarehouse.NR;
                        Fiche.TARGET_BRANCH_NR = TargetBranch.NR;
                        Fiche.TARGET_WAREHOUSE_NR = TargetWarehouse.NR;
                    }                    
                    else
                    {
                        Fiche.CUSTOMERCODE = "Sayım Fişi";
                        Fiche.MAIN_BRANCH_NR = MainBranch.NR;
                        Fiche.MAIN_WAREHOUSE_NR = MainWarehouse.NR;
                    }


                    // The same result variable is reused, so the check below reflects the insert,
                    // not the earlier preparation.
                    DBStockFiche.InsertFiche(Fiche, out ficheOperationResult);
                    if (ficheOperationResult.IsSucceeded)
                    {
                        // The fiche is registered as active before its page opens; the detail page
                        // is pushed first and only then are all popups, including this one,
                        // removed.
                        sData.SetStockActiveFiche(Fiche, _Parameters);
                        await Task.Delay(50);
                        await this.Navigation.PushAsync(new pageStockFiche(Fiche), true);
                        await Task.Delay(50);
                        await this.Navigation.PopAllPopupAsync(true);
                    }
                    else
                    {
                        if (!isPageClosed)
                        {
                            await Task.Delay(50);
                            sData.ShortMessage(ficheOperationResult.Message);
                        }
                    }
                }
                else
                {
                    if (!isPageClosed)
                    {
                        await Task.Delay(50);
                        sData.ShortMessage(ficheOperationResult.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Closes this popup together with any other open popups after a short delay.
        /// </summary>
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await this.Navigation.PopAllPopupAsync(true);
        }

        /// <summary>
        /// On tablets each side margin is a sixth of the width, e.g. 1200 wide gives 200 on both
        /// sides and leaves 800 for the content; phones keep the margin set in XAML.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                stackPage.Margin = new Thickness(width / 6, 0, width / 6, 0);
            }

            base.OnSizeAllocated(width, height);
        }
    }
}
