/*
 * Drives a Xamarin.Forms page where one stock item line is added to or edited on the active fiche.
 * The constructor copies the price, unit, campaign and balance lists from the stock card. It fills
 * the warehouse, unit, price-list and currency pickers from local SQLite stores in list order,
 * then shows balances, loads the line onto the screen and applies the user's permissions. The
 * picker and amount handlers read the choice back by index or by name, and write conversion and
 * currency values into the text fields and the bound _TempLine. Recalculation is left to the price
 * and currency routines, and prices picked on popup pages arrive through MessagingCenter
 * subscriptions made in OnAppearing.
 */
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Views.Customers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;

namespace GalnoLor.Mobile.Views.Stock
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemLine : mCntPage
    {
        /// <summary>
        /// Source stock card; its lists are copied into the fields below, and its WarehouseBalance
        /// rows feed GetBalance.
        /// </summary>
        eStockCard _StockCard;
        /// <summary>
        /// The line being added or edited. It is the page's BindingContext, and the unit,
        /// price-list and currency handlers write values straight into it.
        /// </summary>
        eTempItemLine _TempLine;
        List<eCustomerLastPrice> _CustomerLastPrice;
        List<eCustomerLastPrice> _PurchasePrice;
        /// <summary>
        /// Price lists in the same order as the PickerPriceList items, so the picker's
        /// SelectedIndex indexes this list directly.
        /// </summary>
        List<eStockPrice> _StockPrice;
        /// <summary>
        /// Units in the same order as the PickerUnitList items, so the unit picker's SelectedIndex
        /// maps straight to an entry here.
        /// </summary>
        List<eStockUnit> _StockUnits;

        /// <summary>
        /// Warehouses of the user's branch, added to PickerWarehouse in this order, so
        /// SelectedIndex picks the matching entry.
        /// </summary>
        List<EntityMain.Common.Warehouse.eWareHouse> _WarehouseList;
        bool isPageLoaded = false;

        /// <summary>
        /// Local copy of the active fiche loaded in the constructor; the currency section's
        /// visibility is set only when this lookup finds a fiche.
        /// </summary>
        eTempFiche _CurrentFiche;
        bool _CampaignPriceUsed;
        List<eStockSpecialPrice> _SpecialCampaignPrice;
        bool _isUpdate;
        /// <summary>
        /// Entered quantity converted into the main unit. It is recomputed when the amount field
        /// loses focus or the unit changes, and shown in lblAmount.
        /// </summary>
        double MainUnitAmount;
        /// <summary>
        /// The stock card fields are set only when StockCard is non-null. InitializeComponent has
        /// to run before any control is touched, and all pickers are filled before
        /// PrepareTempLineForScreen and SetAuthorize work on the screen.
        /// </summary>
        public ItemLine(eStockCard StockCard, eTempItemLine TempLine, bool isUpdate)
        {
            if (StockCard != null)
            {
                _StockCard = StockCard;
                _TempLine = TempLine;

                _CustomerLastPrice = StockCard.CustomerLastPrice;
                _PurchasePrice = StockCard.Top10PurchasePrice;
                _StockPrice = StockCard.Price;
                _StockUnits = StockCard.Units;
                _isUpdate = isUpdate;
                _SpecialCampaignPrice = StockCard.SpecialCampaignPrice;

            }
            InitializeComponent();

            // The numeric fields stay non-editable from here until OnAppearing makes them editable
            // again.
            SetDisabledNumericControl();
            BindingContext = _TempLine;


            // The three local database connections are opened together and disposed of when the
            // nested using blocks end, so every lookup below has to happen inside them.
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                using (FicheLocalDB Fdb = new FicheLocalDB())
                {
                    using (CurrencyLocalDB Cdb = new CurrencyLocalDB())
                    {
                        // Only warehouses of the signed-in user's branch are listed.
                        _WarehouseList = db.GetWareHouseList(sData.ActiveUser.UserDetail.Branch.NR);

                        if (_WarehouseList != null)
                        {
                            foreach (var item in _WarehouseList)
                            {
                                PickerWarehouse.Items.Add(item.NAME);
                            }
                        }

                        if (_StockUnits != null && _StockUnits.Count > 0)
                        {
                            foreach (var item in _StockUnits)
                            {
                                PickerUnitList.Items.Add(item.NAME);
                            }
                        }

                        if (_StockPrice != null && _StockPrice.Count > 0)
                        {
                            foreach (var item in _StockPrice)
                            {
                                PickerPriceList.Items.Add(item.NAME);
                            }
                        }

                        // The Turkish texts switch the title and save label between update mode
                        // and add mode.
                        Title = _isUpdate ? "Ürün Güncelle" : "Ürün Ekle";
                        lblSaveTempLine.Text = _isUpdate ? "Güncelle" : "Ekle";


                        var currencyList = Cdb.GetCurrencyCodes();

                        if (currencyList != null && currencyList.Count > 0)
                        {
                            foreach (var item in currencyList)
                            {
                                PickerCurrencyCode.Items.Add(item.CURCODE);
                            }
                        }

                        if (sData.ActiveFiche != null)
                        {
                            _CurrentFiche = Fdb.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);

                            if (_CurrentFiche != null)
                            {
                                // For a "G" fiche the card's purchase currency type decides, and
                                // for any other direction the sales currency type decides. The
                                // currency section is shown only when that type is non-zero.
                                // Without an active fiche it keeps its XAML default.
                                if (sData.ActiveFiche.InputOutput == "G")
                                {
                                    if (_StockCard.PURCHASE_CURRENCYTYPE != 0)
                                    {
                                        stackCurrency.IsVisible = true;
                                    }
                                    else
                                    {
                                        stackCurrency.IsVisible = false;
                                    }
                                }
                                else
                                {
                                    if (_StockCard.SALES_CURRENCYTYPE != 0)
                                    {
                                        stackCurrency.IsVisible = true;
                                    }
                                    else
                                    {
                                        stackCurrency.IsVisible = false;
                                    }
                                }
                            }
                        }

                        // Shows the overall balance and the balance of the warehouse already on
                        // the line.
                        GetBalance(_TempLine.WAREHOUSE_NR);
                        stackSaveTempLine.IsVisible = true;
                        PrepareTempLineForScreen(_TempLine);
                        SetAuthorize();

                        sData.hideIndicator(indicator);
                    }
                }
            }
        }
        /// <summary>
        /// Counterpart of SetEnabledNumericControl; it sets IsEditable only, while SetAuthorize
        /// controls IsEnabled separately.
        /// </summary>
        private void SetDisabledNumericControl()
        {

            txtLinePrice.IsEditable = false;
            txtLineAmount.IsEditable = false;
            txtLineVatRate.IsEditable = false;
            txtLineDisc1.IsEditable = false;
            txtLineDisc2.IsEditable = false;
            txtLineDisc3.IsEditable = false;
            txtLineDisc4.IsEditable = false;
            txtLineDisc5.IsEditable = false;
            txtLineDisc6.IsEditable = false;
            txtLineCurrencyRate.IsEditable = false;
            txtLineCurrencyPrice.IsEditable = false;
        }
        private void SetEnabledNumericControl()
        {

            txtLinePrice.IsEditable = true;
            txtLineAmount.IsEditable = true;
            txtLineVatRate.IsEditable = true;
            txtLineDisc1.IsEditable = true;
            txtLineDisc2.IsEditable = true;
            txtLineDisc3.IsEditable = true;
            txtLineDisc4.IsEditable = true;
            txtLineDisc5.IsEditable = true;
            txtLineDisc6.IsEditable = true;
            txtLineCurrencyRate.IsEditable = true;
            txtLineCurrencyPrice.IsEditable = true;
        }

        /// <summary>
        /// Does nothing when the card has no balance rows, so the labels keep their earlier text.
        /// Otherwise one row fills the overall label and another fills the warehouse label. When a
        /// row is missing, the label shows zeros.
        /// </summary>
        private void GetBalance(int WarehouseNumber)
        {
            if (_StockCard.WarehouseBalance != null && _StockCard.WarehouseBalance.Count > 0)
            {
                // A row with warehouse number 0 is read as the overall figure. It must match the
                // user's department, and its branch must be the user's or -1, which matches any
                // branch.
                var balance = _StockCard.WarehouseBalance.FirstOrDefault(
                    x => x.WAREHOUESE_NR == 0 &&
                    x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR &&
                    (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                if (balance != null)
                {
                    // Shows stock, order and available figures in the unit decimal format from
                    // sData.UnitDecimal(); FirstOrDefault takes the first row if several match.
                    lblGeneralBalance.Text = "STOK : " + balance.BALANCE.ToString(sData.UnitDecimal()) + " - SİPARİŞ : " + balance.RESERVED.ToString(sData.UnitDecimal()) + " - SEVK B.: " + balance.AVAILABLE_BALANCE.ToString(sData.UnitDecimal());
                }
                else
                {
                    lblGeneralBalance.Text = "STOK : 0" + "- SİPARİŞ: 0" + " - SEVK B : 0";
                }

                var warehousebalance = _StockCard.WarehouseBalance.FirstOrDefault(
                    x => x.WAREHOUESE_NR == WarehouseNumber &&
                    x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR &&
                    (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));

                if (warehousebalance != null)
                {
                    lblWarehouseBalance.Text = "STOK : " + warehousebalance.BALANCE.ToString(sData.UnitDecimal()) + " - SİPARİŞ : " + warehousebalance.RESERVED.ToString(sData.UnitDecimal()) + " - SEVK B.: " + warehousebalance.AVAILABLE_BALANCE.ToString(sData.UnitDecimal());
                }
                else
                {
                    lblWarehouseBalance.Text = "STOK : 0" + "- SİPARİŞ: 0" + " - SEVK B : 0";
                }
            }
        }

        /// <summary>
        /// Does nothing when no user is signed in. Otherwise it shows price-history sections,
        /// enables fields and pickers by permission flags, and then either opens the customer price
        /// popup or focuses the amount field.
        /// </summary>
        private void SetAuthorize()
        {

            if (sData.ActiveUser != null)
            {
                var authDetail = sData.ActiveUser.AuthorizationDetail;
                var GeneralSetting = sData.ActiveUser.GeneralSettings;
                if (!_isUpdate)
                {
                    // For a new line, each history section needs both its permission and a
                    // non-empty list. For an update, both sections are always hidden.
                    stackCustomerLastPrice.IsVisible = authDetail.CustomerLastPrice == true && (_CustomerLastPrice != null && _CustomerLastPrice.Count > 0) ? true : false;
                    stackPurchasePrice.IsVisible = authDetail.PurchasePrice == true && (_PurchasePrice != null && _PurchasePrice.Count > 0) ? true : false;
                }
                else
                {
                    stackCustomerLastPrice.IsVisible = false;
                    stackPurchasePrice.IsVisible = false;
                }
                txtLinePrice.IsEnabled = authDetail.ChangePrice;
                txtLineDisc1.IsEnabled = authDetail.ChangeDiscount;
                txtLineDisc2.IsEnabled = authDetail.ChangeDiscount;
                txtLineDisc3.IsEnabled = authDetail.ChangeDiscount;
                txtLineDisc4.IsEnabled = authDetail.ChangeDiscount;
                txtLineDisc5.IsEnabled = authDetail.ChangeDiscount;
                txtLineDisc6.IsEnabled = authDetail.ChangeDiscount;
                // This flag overrides ChangeDiscount: discount 1 becomes editable even without
                // discount permission, and discounts 2 to 6 are locked.
                if (authDetail.UseMaximumDiscountRate)
                {
                    txtLineDisc1.IsEnabled = true;//indirim izni: 1. indirim açık, 2,3,4,5,6 indirimler kapalı.
                    txtLineDisc2.IsEnabled = false;
                    txtLineDisc3.IsEnabled = false;
                    txtLineDisc4.IsEnabled = false;
                    txtLineDisc5.IsEnabled = false;
                    txtLineDisc6.IsEnabled = false;
                }
                stackSpecialCampaignPrice.IsVisible = authDetail.UseSpecialCampaignPrice && (_SpecialCampaignPrice != null && _SpecialCampaignPrice.Count > 0) ? true : false;
                txtLineVatRate.IsEnabled = authDetail.ChangeVat;
                stackWarehouse.IsVisible = authDetail.AuthWarehouse;
                // The delivery date is shown only for lines whose SOURCE_ is 3 or 5.
                stackDeliveryDate.IsVisible = _TempLine.SOURCE_ == 3 || _TempLine.SOURCE_ == 5;

                // The customer last-price popup opens by itself only for a new line on an active
                // fiche whose direction is "C". In every other case the amount field gets focus
                // instead.
                if (sData.ActiveUser.AuthorizationDetail.AutoCustomerLastPrice == true && !_isUpdate && sData.ActiveFiche != null && sData.ActiveFiche.InputOutput == "C")
                {
                    showCustomerPrice();

                }
                else
                {
                    // Focus is posted to the main thread after a 50 ms delay rather than called
                    // straight away.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Task.Delay(50);
                        txtLineAmount.Focus();
                    });
                }

                PickerPriceList.IsEnabled = authDetail.UseDefinedPrice;
                PickerCurrencyCode.IsEnabled = authDetail.ChangePrice;
                PickerWarehouse.IsEnabled = authDetail.AuthWarehouse;
            }
        }

        /// <summary>
        /// Subscribes to price choices sent by the customer last-price and special campaign popups.
        /// Each choice is applied and then focus returns to the amount field. The numeric fields,
        /// locked since construction, become editable here.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<CustomerLastPrice, eCustomerLastPrice>(this, "customerPrice", (page, price) =>
            {

                selectCustomerPrice(price);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    txtLineAmount.Focus();
                });
            });

            MessagingCenter.Subscribe<popSpecialCampaignPrice, eStockSpecialPrice>(this, "SpecialCampaignPrice", (page, price) =>
            {

                setSpecialCampaignPrice(price);
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    txtLineAmount.Focus();
                });
            });

            SetEnabledNumericControl();
            sData.hideIndicator(indicator);
            isPageLoaded = true;
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Removes the customer-price subscription when the page goes away, so that later popup
            // messages do not reach this page.
            MessagingCenter.Unsubscribe<CustomerLastPrice, eCustomerLastPrice>(this, "customerPrice");
            base.OnDisappearing();
        }

        #region ControlChanged
        /// <summary>
        /// Index -1 means nothing is selected. The chosen price is applied only while a fiche is
        /// active. A price in a foreign currency fills the currency fields, and a price with
        /// CURRENCY 0 fills the local price and clears the currency fields.
        /// </summary>
        private void PickerPriceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerPriceList.SelectedIndex != -1)
            {
                // This works because price list items were added in _StockPrice order.
                var selectedPrice = _StockPrice == null ? null : _StockPrice[PickerPriceList.SelectedIndex];

                if (selectedPrice != null)
                {
                    double temPrice = selectedPrice.PRICE;

                    if (sData.ActiveFiche != null)
                    {
                        if (selectedPrice.CURRENCY != 0)
                        {
                            txtLineCurrencyPrice.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), temPrice);
                            using (CurrencyLocalDB db = new CurrencyLocalDB())
                            {
                                var currency = db.GetCurrency(selectedPrice.CURRENCY);
                                if (currency != null)
                                {
                                    // If the currency selection changes, setting SelectedItem can
                                    // raise PickerCurrencyCode_SelectedIndexChanged first. The
                                    // currency price, the rate looked up by currency number and
                                    // CalculateFromForeignCurrency are set after it, so they
                                    // decide the final line values.
                                    PickerCurrencyCode.SelectedItem = currency.CURCODE;
                                    txtLineCurrencyPrice.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), temPrice);
                                    double rate = db.GetCurrencyRate(DateTime.Now.Date, currency.CURNUMBER);
                                    txtLineCurrencyRate.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), rate);
                                    _TempLine.CURRENCY_ORDERNO = currency.ORDERNUMBER;
                                    CalculateFromForeignCurrency();
                                }
                            }
                        }
                        else
                        {
                            // Setting SelectedItem to null clears the currency picker to index -1,
                            // which the currency handler ignores.
                            txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), temPrice);
                            PickerCurrencyCode.SelectedItem = null;
                            txtLineCurrencyRate.Text = "0";
                            txtLineCurrencyPrice.Text = "0";
                            _TempLine.CURRENCY_ORDERNO = 0;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Converts the typed quantity of the chosen unit, found by its name, into the main unit.
        /// Empty text counts as 0. GetConditionPrice runs even when no unit is selected or found.
        /// </summary>
        private void TxtLineAmount_Unfocused(object sender, FocusEventArgs e)
        {
            string UnitText = PickerUnitList.SelectedItem == null ? "" : PickerUnitList.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(UnitText))
            {
                var selectedUnit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(x => x.NAME == UnitText);

                if (selectedUnit != null)
                {
                    double amount = string.IsNullOrWhiteSpace(txtLineAmount.Text) ? 0 : sData.convertDoubleFromString(txtLineAmount.Text);
                    // Example: amount 3 with BRMPAYDA 12 and BRMPAY 1 gives 3 * 12 / 1 = 36, which
                    // lblAmount shows as 36.00 with the N2 format.
                    MainUnitAmount = amount * selectedUnit.BRMPAYDA / selectedUnit.BRMPAY;
                    lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);

                }
            }
            GetConditionPrice();
        }

        /// <summary>
        /// Same conversion as on amount unfocus, but the unit comes from the picker index. The unit
        /// number and conversion factor are stored on the line before condition prices are fetched.
        /// </summary>
        private void PickerUnitList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerUnitList.SelectedIndex != -1)
            {
                var selectedUnit = _StockUnits == null ? null : _StockUnits[PickerUnitList.SelectedIndex];
                if (selectedUnit != null)
                {
                    double amount = string.IsNullOrWhiteSpace(txtLineAmount.Text) ? 0 : sData.convertDoubleFromString(txtLineAmount.Text);
                    MainUnitAmount = amount * selectedUnit.BRMPAYDA / selectedUnit.BRMPAY;
                    lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);
                    _TempLine.ACTIVEUNITNR = selectedUnit.BRMNO;
                    // CEVRIM stores BRMPAY / BRMPAYDA, the inverse of the ratio applied to the
                    // amount just above.
                    _TempLine.CEVRIM = selectedUnit.BRMPAY / selectedUnit.BRMPAYDA;
                    GetConditionPrice();
                }
            }
        }

        /// <summary>
        /// Refreshes only the balance labels for the chosen warehouse, whose entry is found by
        /// index because the picker was filled in _WarehouseList order.
        /// </summary>
        private void PickerWarehouse_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerWarehouse.SelectedIndex != -1 && _WarehouseList != null)
            {
                var warehouse = _WarehouseList[PickerWarehouse.SelectedIndex];

                if (warehouse != null)
                {
                    GetBalance(warehouse.NR);
                }
            }
        }

        /// <summary>
        /// Looks up today's rate by currency code, shows it and recalculates from the local price.
        /// An empty selection zeroes the currency price and rate.
        /// </summary>
        private void PickerCurrencyCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerCurrencyCode.SelectedIndex != -1)
            {
                string currencyText = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();

                if (!string.IsNullOrWhiteSpace(currencyText))
                {
                    using (CurrencyLocalDB db = new CurrencyLocalDB())
                    {

                        // Here the rate is fetched by currency code, while the price-list handler
                        // fetches it by currency number.
                        double rate = db.GetCurrencyRate(DateTime.Now.Date, currencyText);
                        txtLineCurrencyRate.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), rate);

                        CalculateFromLocalCurrency();
                    }
                }
                else
                {
                    txtLineCurrencyPrice.Text = "0";
                    txtLineCurrencyRate.Text = "0";
                }
            }
        }
        #endregion
    }
}
