/*
 * Screen for adding or editing one temporary stock fiche line: the user types a quantity in a
 * chosen unit, and the page converts it to a main-unit amount for saving. The constructor fills
 * the unit picker from the stock card, shows general and warehouse balances, and loads the line's
 * saved amount and unit. The picker and focus-loss handlers both recompute the shared
 * MainUnitAmount field from the text box. SaveLine writes that amount and the per-unit figures
 * into the bound line, validates it through wStockFicheManager, stores it with StockFicheLocalDB,
 * and closes the page on success.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Worker.Fiche;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sfItemLine : mCntPage
    {
        private eStockCard _StockCard;
        private eTempStockLine _TempLine;
        private bool _isUpdate;
        private List<eStockUnit> _StockUnits;

        /// <summary>
        /// Quantity expressed in the main unit, computed as typed amount × BRMPAYDA ÷ BRMPAY of the
        /// selected unit; SaveLine copies it into AMOUNT.
        /// </summary>
        double MainUnitAmount;

        public sfItemLine(eStockCard StockCard, eTempStockLine TempLine, bool isUpdate)
        {
            InitializeComponent();

            // The amount field stays read-only during setup and is made editable in OnAppearing.
            txtLineAmount.IsEditable = false;
            _StockCard = StockCard;
            _isUpdate = isUpdate;
            _TempLine = TempLine;

            _StockUnits = StockCard.Units;

            this.Title = "Ürün Ekle";
            // The line passed in is the binding context, so edits on screen and in SaveLine change
            // the caller's object directly.
            BindingContext = _TempLine;

            using (new GeneralLocalDB())
            using (new StockFicheLocalDB())
            {
                if (_StockUnits != null && _StockUnits.Count > 0)
                {
                    // Picker items are added in list order, so a picker index is also an index
                    // into _StockUnits, which PickerUnitList_SelectedIndexChanged relies on.
                    foreach (eStockUnit item in _StockUnits)
                    {
                        PickerUnitList.Items.Add(item.NAME);
                    }
                }
              
                Title = _isUpdate ? "Ürün Güncelle" : "Ürün Ekle";
                GetBalance(_TempLine.MAIN_WAREHOUSE_NR);
                imgSaveTempLine.IsVisible = true;
                PrepareTempLineForScreen(_TempLine);

                SetAuthorize();

                sData.hideIndicator(indicator);
            }

        }
        protected override void OnAppearing()
        {
            txtLineAmount.IsEditable = true;

            sData.hideIndicator(indicator);
            Task.Delay(50);
            this.txtLineAmount.Focus();

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
       
        private void GetBalance(int WarehouseNumber)
        {
            List<eStockBalance> balancelist = this._StockCard.WarehouseBalance;
            if (balancelist != null && balancelist.Count > 0)
            {
                // Warehouse number 0 supplies the general balance; a row matches the user's
                // department and either the user's branch or branch -1.
                eStockBalance balance = balancelist.FirstOrDefault(x => x.WAREHOUESE_NR == 0 && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));

                if (balance != null)
                {
                    lblGeneralBalance.Text = "STOK : " + balance.BALANCE.ToString(sData.UnitDecimal()) +
                                             " - SİPARİŞ : " + balance.RESERVED.ToString(sData.UnitDecimal()) +
                                             " - SEVK B.: " + balance.AVAILABLE_BALANCE.ToString(sData.UnitDecimal());
                }
                else
                {
                    lblGeneralBalance.Text = "STOK : 0" +
                                               "- SİPARİŞ: 0 - SEVK B : 0";
                }
                // Same department and branch filter as above, but for the line's own warehouse.
                eStockBalance selectedBalance = balancelist.FirstOrDefault(x => x.WAREHOUESE_NR == WarehouseNumber && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                if (selectedBalance != null)
                {
                    lblWarehouseBalance.Text = "STOK : " + selectedBalance.BALANCE.ToString(sData.UnitDecimal()) +
                                               " - SİPARİŞ : " + selectedBalance.RESERVED.ToString(sData.UnitDecimal()) +
                                               " - SEVK B.: " + selectedBalance.AVAILABLE_BALANCE.ToString(sData.UnitDecimal());
                }
                else
                {
                    lblWarehouseBalance.Text = "STOK : 0" +
                                               "- SİPARİŞ: 0 - SEVK B : 0";
                }
            }
        }
        private void PickerUnitList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerUnitList.SelectedIndex != -1)
            {
                // Index lookup relies on the picker and _StockUnits sharing order, as filled in
                // the constructor.
                eStockUnit SelectedUnit = _StockUnits == null ? null : _StockUnits[PickerUnitList.SelectedIndex];
                if (SelectedUnit != null)
                {
                    double amount = string.IsNullOrWhiteSpace(txtLineAmount.Text) ? 0 : sData.convertDoubleFromString(txtLineAmount.Text);
                    // Example: typing 24 in a unit with BRMPAY 12 and BRMPAYDA 1 gives 24 × 1 ÷ 12
                    // = 2 main units.
                    this.MainUnitAmount = (amount * SelectedUnit.BRMPAYDA) / SelectedUnit.BRMPAY;
                    this.lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);
                    _TempLine.ACTIVEUNITNR = SelectedUnit.BRMNO;
                    // CEVRIM is the inverse factor (12 in that example), used by
                    // PrepareTempLineForScreen to turn the saved main amount back into the
                    // displayed unit.
                    _TempLine.CEVRIM = SelectedUnit.BRMPAY / SelectedUnit.BRMPAYDA;
                }
            }
        }
        private void SetAuthorize()
        {
            if (sData.ActiveUser != null)
            {
                eAuthorization Athorization = sData.ActiveUser.AuthorizationDetail;
                eGeneralSettings Setting = sData.ActiveUser.GeneralSettings;
            }
        }
        private void PrepareTempLineForScreen(eTempStockLine et)
        {
            MainUnitAmount = et.AMOUNT;
            // Reverses the conversion: with AMOUNT 2 and CEVRIM 12 the box shows 24; a CEVRIM of 0
            // means no unit was saved, so the amount is shown as is.
            double amount = et.CEVRIM == 0 ? et.AMOUNT : et.AMOUNT * et.CEVRIM;

            // The text must be set before the picker selection below, because selecting fires
            // PickerUnitList_SelectedIndexChanged, which reads this text.
            this.txtLineAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), amount);
            this.lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);
            // CEVRIM and ACTIVEUNITNR are captured first because selecting the first unit triggers
            // the change handler, which overwrites both on the same line object.
            var savedCevrim = et.CEVRIM;
            var savedActiveUnitNr = et.ACTIVEUNITNR;
            this.PickerUnitList.SelectedItem = (_StockCard.Units != null && _StockCard.Units.Count > 0 ? _StockCard.Units[0].NAME : "");
            if (savedCevrim != 0)
            {
                // Unit numbers are treated as 1-based positions in the Units list, so unit 2 maps
                // to index 1.
                this.PickerUnitList.SelectedItem = _StockCard.Units[savedActiveUnitNr - 1].NAME;
            }
        }
        private void imgSaveTempLine_Tapped(object sender, EventArgs e)
        {
            SaveLine();
        }
        private async void SaveLine()
        {
            await Task.Delay(50);
            // Hiding the save image blocks repeat taps while saving; every failure or cancel path
            // below shows it again.
            imgSaveTempLine.IsVisible = false;

            eTempStockLine BindingContext = this.BindingContext as eTempStockLine;
            // Recomputes MainUnitAmount from the current text in case the field still has focus
            // and its Unfocused event has not run.
            TxtLineAmount_Unfocused(txtLineAmount, null);
            BindingContext.AMOUNT = MainUnitAmount;
            BindingContext.PRICE = 0;
            BindingContext.TRACKTYPE = _StockCard.TRACKTYPE;

            double msure = BindingContext.AMOUNT;

            // Units 1 to 3 are looked up by BRMNO rather than position; a missing unit leaves its
            // fields on the line unchanged.
            eStockUnit unit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(f => f.BRMNO == 1);
            if (unit != null)
            {
                BindingContext.UNIT1_AMOUNT = msure;
                // Keeps the text before the first "(", so "Box (12)" becomes "Box ".
                BindingContext.UNIT1_NAME = unit.NAME.Split(new char[] { '(' })[0];
            }

            unit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(f => f.BRMNO == 2);
            if (unit != null)
            {
                BindingContext.UNIT2_MULTIPLE = unit.BRMPAY / unit.BRMPAYDA;
                // Example: 2 main units with BRMPAY 12 and BRMPAYDA 1 give UNIT2_AMOUNT 24.
                BindingContext.UNIT2_AMOUNT = (msure * BindingContext.UNIT2_MULTIPLE);
                BindingContext.UNIT2_NAME = unit.NAME.Split(new char[] { '(' })[0];
            }

            unit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(f => f.BRMNO == 3);
            if (unit != null)
            {
                BindingContext.UNIT3_MULTIPLE = unit.BRMPAY / unit.BRMPAYDA;
                BindingContext.UNIT3_AMOUNT = (msure * BindingContext.UNIT3_MULTIPLE);
                BindingContext.UNIT3_NAME = unit.NAME.Split(new char[] { '(' })[0];
            }


            using (wStockFicheManager wsfm = new wStockFicheManager())
            using (StockFicheLocalDB sfm = new StockFicheLocalDB())
            {

                // The manager checks the line and returns the line to store in ReturnData; a
                // failure stops the save, while a warning lets the user continue or cancel.
                var saveOperationResult = wsfm.PrepareTempLineForSave(BindingContext, _isUpdate, _StockCard);

                if (!saveOperationResult.IsSucceeded)
                {
                    imgSaveTempLine.IsVisible = true;
                    await DisplayAlert("HATA.", saveOperationResult.Message, "TAMAM");
                    return;
                }
                else if (saveOperationResult.IsWarning)
                {
                    bool result = await DisplayAlert("UYARI..", saveOperationResult.WarningMessage, "Devam Et", "Vazgeç");
                    if (!result)
                    {
                        imgSaveTempLine.IsVisible = true;
                        return;
                    }
                }

                eTempStockLine tempLine = saveOperationResult.ReturnData as eTempStockLine;
                // The local store reports its own outcome through the same result variable,
                // replacing the validation result.
                sfm.AddOrUpdateStockFicheLine(tempLine, _isUpdate, out saveOperationResult);

                if (saveOperationResult.IsSucceeded)
                {
                    // The page is popped before the toast, so the message appears over the
                    // previous screen.
                    await Navigation.PopAsync(true);
                    if (_isUpdate)
                    {
                        sData.ShortMessage("Ürün başarıyla güncellendi.");
                    }
                    else
                    {
                        sData.ShortMessage("Ürün başarıyla eklendi.");
                    }
                }
                else
                {
                    imgSaveTempLine.IsVisible = true;
                    await DisplayAlert("HATA.", "İşlem başarısız.Ürün eklenemedi.", "Tamam");
                }
            }

        }

        private void TxtLineAmount_Unfocused(object sender, FocusEventArgs e)
        {
            string UnitText = this.PickerUnitList.SelectedItem == null ? "" : this.PickerUnitList.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(UnitText))
            {
                // Unlike the index lookup in the picker handler, the unit is found by display
                // name, so with duplicate names the first match wins.
                eStockUnit SelectedUnit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(x => x.NAME == UnitText);
                if (SelectedUnit != null)
                {
                    double amount = string.IsNullOrWhiteSpace(txtLineAmount.Text) ? 0 : sData.convertDoubleFromString(txtLineAmount.Text);
                    this.MainUnitAmount = (amount * SelectedUnit.BRMPAYDA) / SelectedUnit.BRMPAY;
                    this.lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);
                }
            }
        }
    }
}
