/*
 * Handles the price and currency entries of a stock line page and saves the line. Leaving the
 * local or foreign price entry recalculates the other through the line's currency rate. The
 * customer, purchase, campaign and condition price choices write into the same price and discount
 * entries. A campaign choice sets _CampaignPriceUsed, which the save handler reads to decide
 * whether to skip its maximum discount check. Saving copies the entries into the bound
 * eTempItemLine, adds warehouse, unit and currency data from the loaded lists, has wFicheManager
 * prepare the line and writes the prepared copy to the local fiche database;
 * PrepareTempLineForScreen does the reverse.
 */
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Customer;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.Mobile.Views.Customers;
using GalnoLor.Mobile.Views.Fiche;
using GalnoLor.Mobile.Worker;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Stock;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock
{
    public partial class ItemLine : mCntPage
    {
        #region Calculation Methods
        /// <summary>
        /// Derives the local price from the foreign price and the rate: foreign 10 at rate 30 puts
        /// 300 into txtLinePrice with the price format. When the foreign price is zero or blank but
        /// a local price exists, the foreign price is filled from the local one instead. A rate of
        /// zero or less changes nothing.
        /// </summary>
        private void CalculateFromForeignCurrency()
        {
            // A missing picker selection becomes an empty code, which takes the reset branch
            // below.
            var CurCode = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(CurCode))
            {
                double localCurrencyValue = 0;
                // Blank entries read as zero, so they fall into the positive-value guards below
                // instead of being converted.
                double CurrencyRate = string.IsNullOrWhiteSpace(txtLineCurrencyRate.Text) ?
                                        0 :
                                        sData.convertDoubleFromString(txtLineCurrencyRate.Text);
                double ForeignCurrencyValue = string.IsNullOrWhiteSpace(txtLineCurrencyPrice.Text) ?
                                                0 :
                                                sData.convertDoubleFromString(txtLineCurrencyPrice.Text);

                if (CurrencyRate > 0)
                {
                    if (ForeignCurrencyValue > 0)
                    {
                        localCurrencyValue = ForeignCurrencyValue * CurrencyRate;
                        txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), localCurrencyValue);
                    }
                    else
                    {
                        // With no foreign price entered, the direction reverses: a positive local
                        // price is divided by the rate rather than being overwritten with zero.
                        localCurrencyValue = string.IsNullOrWhiteSpace(txtLinePrice.Text) ?
                                                0 :
                                                sData.convertDoubleFromString(txtLinePrice.Text);

                        if (localCurrencyValue > 0)
                        {
                            CalculateFromLocalCurrency();
                        }
                    }
                }

            }
            else
            {
                // Without a currency both currency entries are zeroed; the save handler also
                // stores zero currency fields in this case.
                txtLineCurrencyRate.Text = "0";
                txtLineCurrencyPrice.Text = "0";
            }
        }

        /// <summary>
        /// Derives the foreign price as the local price divided by the rate: 300 at rate 30 gives
        /// 10, formatted with the currency format. A rate of zero or less shows a foreign price of
        /// 0. With no currency selected, both the rate and the foreign price are zeroed. Called on
        /// leaving the local price entry, after a customer price is chosen and from
        /// CalculateFromForeignCurrency.
        /// </summary>
        private void CalculateFromLocalCurrency()
        {
            var CurCode = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(CurCode))
            {
                //calculate foreign currency  
                double localCurrencyValue = string.IsNullOrWhiteSpace(txtLinePrice.Text)
                                              ? 0
                                              : sData.convertDoubleFromString(txtLinePrice.Text);

                double CurrencyRate = string.IsNullOrWhiteSpace(txtLineCurrencyRate.Text)
                                            ? 0
                                            : sData.convertDoubleFromString(txtLineCurrencyRate.Text);
                double ForeignCurrencyValue = 0;
                // The positive-rate guard keeps the division away from zero.
                if (CurrencyRate > 0)
                {
                    ForeignCurrencyValue = localCurrencyValue / CurrencyRate;
                    txtLineCurrencyPrice.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), ForeignCurrencyValue);
                }
                else
                {
                    txtLineCurrencyPrice.Text = "0";
                }

            }
            else
            {
                txtLineCurrencyPrice.Text = "0";
                txtLineCurrencyRate.Text = "0";
            }
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Recalculation runs when the entry loses focus, so a typed value is converted once the
        /// user leaves the field.
        /// </summary>
        private void txtLinePrice_Unfocused(object sender, FocusEventArgs e)
        {
            CalculateFromLocalCurrency();
        }
        /// <summary>
        /// Leaving the foreign price entry converts it back into the local price.
        /// </summary>
        private void txtForeignCurrency_Unfocused(object sender, FocusEventArgs e)
        {
            CalculateFromForeignCurrency();
        }
        private async void imgSaveTempLine_Tapped(object sender, EventArgs e)
        {
            using (wFicheManager fm = new wFicheManager())
            using (FicheLocalDB ldb = new FicheLocalDB())
            using (CurrencyLocalDB currency = new CurrencyLocalDB())
            {
                await Task.Delay(50);

                // The save control stays hidden while the save runs; every path that stops before
                // success makes it visible again so the user can retry.
                this.stackSaveTempLine.IsVisible = false;

                // The page's binding context must be an eTempItemLine. The fields below are
                // written straight into that object, so they stay changed even if a later check or
                // the user cancels the save.
                var eti = BindingContext as eTempItemLine;

                // The amount comes from MainUnitAmount rather than from the amount entry.
                eti.AMOUNT = MainUnitAmount;
                eti.PRICE = string.IsNullOrWhiteSpace(txtLinePrice.Text) ? 0 : sData.convertDoubleFromString(txtLinePrice.Text);

                eti.VATRATE = string.IsNullOrWhiteSpace(txtLineVatRate.Text) ? 0 : sData.convertDoubleFromString(txtLineVatRate.Text);

                eti.DISC1_RATE = string.IsNullOrWhiteSpace(txtLineDisc1.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc1.Text);
                eti.DISC2_RATE = string.IsNullOrWhiteSpace(txtLineDisc2.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc2.Text);
                eti.DISC3_RATE = string.IsNullOrWhiteSpace(txtLineDisc3.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc3.Text);
                eti.DISC4_RATE = string.IsNullOrWhiteSpace(txtLineDisc4.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc4.Text);
                eti.DISC5_RATE = string.IsNullOrWhiteSpace(txtLineDisc5.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc5.Text);
                eti.DISC6_RATE = string.IsNullOrWhiteSpace(txtLineDisc6.Text) ? 0 : sData.convertDoubleFromString(txtLineDisc6.Text);

                // Only the date part of the picker is kept, formatted with the screen format and
                // then converted by sData into the database form.
                eti.DELIVERY_DATE = sData.DateStringForDatabase(dtDeliveryDate.Date.Date.ToString(sData.DateStringFormatForScreen()));

                // Each explanation is cut to at most 35 characters, so a 40-character text keeps
                // its first 35. These lines expect the three texts to be non-null.
                eti.LINEEXP = eti.LINEEXP.Length > 35 ? eti.LINEEXP.Substring(0, 35) : eti.LINEEXP;
                eti.LINEEXP2 = eti.LINEEXP2.Length > 35 ? eti.LINEEXP2.Substring(0, 35) : eti.LINEEXP2;
                eti.LINEEXP3 = eti.LINEEXP3.Length > 35 ? eti.LINEEXP3.Substring(0, 35) : eti.LINEEXP3;

                // Track type and shelf code come from the loaded stock card and are not edited on
                // this page.
                eti.TRACKTYPE = _StockCard.TRACKTYPE;
                eti.SHELFCODE = _StockCard.SHELFCODE;

                eAuthorization auth = sData.ActiveUser.AuthorizationDetail;

                // The discount limit applies only when the user's authorization turns it on, and
                // it is skipped when a campaign price set the discount. The check reads
                // _TempLine's first discount rate. With a limit of 10, a rate of 15 stops the save
                // and shows a message.
                if (auth.UseMaximumDiscountRate &&
                    _TempLine.DISC1_RATE > auth.MaximumDiscountRate &&
                    !_CampaignPriceUsed)
                {
                    sData.LongMessage("Maksimum iskonto oranı olan %" + auth.MaximumDiscountRate + " oranının üzerinde iskonto uygulanamaz.");

                    this.stackSaveTempLine.IsVisible = true;

                    return;
                }

                string WarehouseText = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();

                // The warehouse is matched by display name in _WarehouseList. If no name matches,
                // the line keeps its previous warehouse number and name.
                if (!string.IsNullOrWhiteSpace(WarehouseText))
                {
                    var Warehouse = _WarehouseList == null ?
                                        null :
                                        _WarehouseList.FirstOrDefault(f => f.NAME == WarehouseText);

                    if (Warehouse != null)
                    {
                        eti.WAREHOUSE_NR = Warehouse.NR;
                        eti.WAREHOUSE_NAME = Warehouse.NAME;
                    }
                }

                //unit 1
                var AmountValue = eti.AMOUNT;
                // Unit 1 keeps the amount as it is. Its name is the text before the first '(', so
                // "Box (12)" becomes "Box ".
                var StockUnit =
                    _StockUnits == null ?
                        null :
                        _StockUnits.FirstOrDefault(f => f.BRMNO == 1);

                if (StockUnit != null)
                {
                    eti.UNIT1_AMOUNT = AmountValue;
                    eti.UNIT1_NAME = StockUnit.NAME.Split('(')[0];
                }

                //unit 2
                StockUnit =
                   _StockUnits == null ?
                       null :
                       _StockUnits.FirstOrDefault(f => f.BRMNO == 2);

                if (StockUnit != null)
                {
                    // The second unit's factor is BRMPAY divided by BRMPAYDA and scales the
                    // amount: values 12 and 1 with an amount of 5 give a multiple of 12 and a unit
                    // 2 amount of 60. A missing unit leaves these fields as they were.
                    eti.UNIT2_MULTIPLE = StockUnit.BRMPAY / StockUnit.BRMPAYDA;
                    eti.UNIT2_AMOUNT = AmountValue * eti.UNIT2_MULTIPLE;
                    eti.UNIT2_NAME = StockUnit.NAME.Split('(')[0];
                }

                //unit 3
                StockUnit =
                    _StockUnits == null ?
                        null :
                        _StockUnits.FirstOrDefault(f => f.BRMNO == 3);

                if (StockUnit != null)
                {
                    // Unit 3 uses the same factor rule as unit 2.
                    eti.UNIT3_MULTIPLE = StockUnit.BRMPAY / StockUnit.BRMPAYDA;
                    eti.UNIT3_AMOUNT = AmountValue * eti.UNIT3_MULTIPLE;
                    eti.UNIT3_NAME = StockUnit.NAME.Split('(')[0];
                }


                // The four currency fields are filled only when CurrencyLocalDB finds the picker's
                // code. Otherwise they are reset to zero or empty, so no rate is kept without a
                // code.
                string CurrencyText = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();
                if (!string.IsNullOrWhiteSpace(CurrencyText))
                {
                    var CurrencyObject = currency.GetCurrency(CurrencyText);
                    if (CurrencyObject != null)
                    {
                        eti.CURRENCY_ORDERNO = CurrencyObject.ORDERNUMBER;
                        eti.CURRENCY_CURR = string.IsNullOrWhiteSpace(txtLineCurrencyRate.Text)
                                              ? 0
                                              : sData.convertDoubleFromString(txtLineCurrencyRate.Text);
                        eti.CURRENCY_PRICE = string.IsNullOrWhiteSpace(txtLineCurrencyPrice.Text)
                                               ? 0
                                               : sData.convertDoubleFromString(txtLineCurrencyPrice.Text);
                        eti.CURRENCY_CODE = CurrencyObject.CURCODE;
                    }
                    else
                    {
                        eti.CURRENCY_ORDERNO = 0;
                        eti.CURRENCY_CURR = 0;
                        eti.CURRENCY_PRICE = 0;
                        eti.CURRENCY_CODE = "";
                    }
                }
                else
                {
                    eti.CURRENCY_ORDERNO = 0;
                    eti.CURRENCY_CURR = 0;
                    eti.CURRENCY_PRICE = 0;
                    eti.CURRENCY_CODE = "";
                }

                // wFicheManager checks and prepares the line. A failure shows its message and
                // stops; a warning lets the user either continue or cancel.
                var saveOperationResult = fm.PrepareTempLineForSave(eti, _isUpdate, _StockCard);
                if (saveOperationResult.IsSucceeded == false)
                {
                    this.stackSaveTempLine.IsVisible = true;

                    await DisplayAlert("HATA.", saveOperationResult.Message, "TAMAM");

                    return;
                }

                if (saveOperationResult.IsWarning)
                {
                    if (await DisplayAlert("UYARI..", saveOperationResult.WarningMessage, "Devam Et", "Vazgeç") == false)
                    {
                        this.stackSaveTempLine.IsVisible = true;

                        return;
                    }
                }

                // The prepared copy from ReturnData, not eti, is written to the local database.
                // The out argument replaces saveOperationResult with the database outcome.
                eTempItemLine PrepaireFromLocalToWeb = saveOperationResult.ReturnData as eTempItemLine;

                ldb.AddOrUpdateItemLine(PrepaireFromLocalToWeb, _isUpdate, false, false, false, out saveOperationResult);

                if (saveOperationResult.IsSucceeded)
                {
                    // On success the page is popped first, and then a short message is shown whose
                    // wording depends on whether an existing line was updated.
                    await this.Navigation.PopAsync(true);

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
                    this.stackSaveTempLine.IsVisible = true;

                    await DisplayAlert("HATA.", "İşlem başarısız. Ürün eklenemedi." + "\n" + saveOperationResult.Message, "Tamam");
                }
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Loads a line into the page entries, the reverse of the save handler. MainUnitAmount gets
        /// the stored amount, while the amount entry shows it multiplied by CEVRIM when that is
        /// nonzero: amount 10 with CEVRIM 2 shows 20, and with CEVRIM 0 it shows 10. The label
        /// shows the unconverted amount with two decimals.
        /// </summary>
        private void PrepareTempLineForScreen(eTempItemLine et)
        {
            using (CurrencyLocalDB currency = new CurrencyLocalDB())
            {
                MainUnitAmount = et.AMOUNT;

                double MainUnitCheck = et.CEVRIM == 0
                                        ? et.AMOUNT
                                        : et.AMOUNT * et.CEVRIM;

                this.txtLineAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), MainUnitCheck);
                this.lblAmount.Text = sData.convertStringFromDouble("N2", MainUnitAmount);

                // ACTIVEUNITNR is one-based, so unit number 2 selects _StockCard.Units[1]. The
                // first unit, or an empty selection when there are no units, is chosen first and
                // is replaced only when CEVRIM is nonzero.
                var nr = et.ACTIVEUNITNR - 1;
                this.PickerUnitList.SelectedItem = _StockCard.Units != null && _StockCard.Units.Count > 0 ? //first unit selected first
                                                        _StockCard.Units[0].NAME :
                                                        "";

                if (et.CEVRIM != 0)
                {
                    this.PickerUnitList.SelectedItem = _StockCard.Units[nr].NAME;
                }

                this.txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), et.PRICE);
                this.txtLineVatRate.Text = sData.convertStringFromDouble("N0", et.VATRATE);
                this.txtLineDisc1.Text = sData.convertStringFromDouble("N2", et.DISC1_RATE);
                this.txtLineDisc2.Text = sData.convertStringFromDouble("N2", et.DISC2_RATE);
                this.txtLineDisc3.Text = sData.convertStringFromDouble("N2", et.DISC3_RATE);
                this.txtLineDisc4.Text = sData.convertStringFromDouble("N2", et.DISC4_RATE);
                this.txtLineDisc5.Text = sData.convertStringFromDouble("N2", et.DISC5_RATE);
                this.txtLineDisc6.Text = sData.convertStringFromDouble("N2", et.DISC6_RATE);

                // Pickers are set by their display text: the warehouse by its name and, last, the
                // currency by its code.
                this.PickerWarehouse.SelectedItem = et.WAREHOUSE_NAME;

                this.dtDeliveryDate.Date = sData.DateTimeFromDatabase(et.DELIVERY_DATE);

                this.txtLineCurrencyRate.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), et.CURRENCY_CURR);
                this.txtLineCurrencyPrice.Text = sData.convertStringFromDouble(sData.CurrencyDecimal(), et.CURRENCY_PRICE);

                this.PickerCurrencyCode.SelectedItem = et.CURRENCY_CODE;
            }
        }
        #endregion

        #region Event Registry
        /// <summary>
        /// Opens the customer's last prices in a popup with mode 2 when any were loaded. With none,
        /// focus goes to the amount entry on the main thread after a short delay.
        /// </summary>
        private async void showCustomerPrice()
        {
            if (_CustomerLastPrice != null && _CustomerLastPrice.Count > 0)
            {
                await Task.Delay(50);

                await Navigation.PushPopupAsync(new CustomerLastPrice(2, _CustomerLastPrice));
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    this.txtLineAmount.Focus();
                });
            }
        }

        /// <summary>
        /// Works the same way for purchase prices, opening the same popup with mode 1.
        /// </summary>
        private async void showPurchasePrice()
        {
            if (_PurchasePrice != null && _PurchasePrice.Count > 0)
            {
                await Task.Delay(50);

                await Navigation.PushPopupAsync(new CustomerLastPrice(1, _PurchasePrice));
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    this.txtLineAmount.Focus();
                });
            }
        }

        /// <summary>
        /// Applies a chosen last price only when there is an active user with the ChangePrice
        /// permission and a price was passed. The foreign price is then recomputed from the new
        /// local price.
        /// </summary>
        private void selectCustomerPrice(eCustomerLastPrice Price)
        {
            if (sData.ActiveUser != null &&
                sData.ActiveUser.AuthorizationDetail.ChangePrice &&
                Price != null)
            {
                this.txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), Price.NET_PRICE);

                CalculateFromLocalCurrency();
            }
        }

        private void imgCustomerLastPrice_Tapped(object sender, EventArgs e)
        {
            showCustomerPrice();
        }

        private void imgPurchasePrice_Tapped(object sender, EventArgs e)
        {
            showPurchasePrice();
        }

        private void imgSpecialCampaign_Tapped(object sender, EventArgs e)
        {
            showSpecialCampaignPrice();
        }

        /// <summary>
        /// Shows the net price without changing any entry. Only positive discount rates are passed,
        /// in entry order: 10, 0 and 5 in the first three give the list 10, 5.
        /// wStockManager.CalculateNetPrice computes the result for the active fiche, and it is
        /// shown with the price format.
        /// </summary>
        private void imgCalculateNetPrice_Tapped(object sender, EventArgs e)
        {
            using (wStockManager sw = new wStockManager())
            {
                double LinePrice = string.IsNullOrWhiteSpace(txtLinePrice.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLinePrice.Text);

                double LineDisc1 = string.IsNullOrWhiteSpace(txtLineDisc1.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc1.Text);

                double LineDisc2 = string.IsNullOrWhiteSpace(txtLineDisc2.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc2.Text);

                double LineDisc3 = string.IsNullOrWhiteSpace(txtLineDisc3.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc3.Text);

                double LineDisc4 = string.IsNullOrWhiteSpace(txtLineDisc4.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc4.Text);

                double LineDisc5 = string.IsNullOrWhiteSpace(txtLineDisc5.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc5.Text);

                double LineDisc6 = string.IsNullOrWhiteSpace(txtLineDisc6.Text) ?
                                     0 :
                                     sData.convertDoubleFromString(txtLineDisc6.Text);

                List<double> DiscountRates = new List<double>();

                if (LineDisc1 > 0)
                {
                    DiscountRates.Add(LineDisc1);
                }

                if (LineDisc2 > 0)
                {
                    DiscountRates.Add(LineDisc2);
                }

                if (LineDisc3 > 0)
                {
                    DiscountRates.Add(LineDisc3);
                }

                if (LineDisc4 > 0)
                {
                    DiscountRates.Add(LineDisc4);
                }

                if (LineDisc5 > 0)
                {
                    DiscountRates.Add(LineDisc5);
                }

                if (LineDisc6 > 0)
                {
                    DiscountRates.Add(LineDisc6);
                }

                double NetPrice = sw.CalculateNetPrice(sData.ActiveFiche.FicheID, LinePrice, DiscountRates);

                DisplayAlert("NET FİYAT", (NetPrice).ToString(sData.PriceDecimal()), "Tamam");
            }
        }

        /// <summary>
        /// Opens the warehouse balance page for the loaded stock card when it has any balance rows.
        /// </summary>
        private async void imgWarehouseBalance_Tapped(object sender, EventArgs e)
        {
            using (wStockManager sw = new wStockManager())
            {
                await Task.Delay(50);

                // The indicator is hidden again after the page push returns, including when there
                // is no balance to show.
                sData.showIndicator(indicator);

                var Balance = _StockCard.WarehouseBalance;
                if (Balance != null && Balance.Count > 0)
                {
                    await Task.Delay(50);

                    await Navigation.PushAsync(new StockDetail.sDetailWarehouse(Balance));
                }

                await Task.Delay(50);

                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Fills the price, discounts and currency from a condition price for the current amount.
        /// Runs only after the page has loaded and when the amount label is not exactly "0"; the
        /// label text is parsed back to a number for the lookup.
        /// </summary>
        private void GetConditionPrice()
        {
            if (isPageLoaded && this.lblAmount.Text != "0")
            {
                using (StockLocalDB sdb = new StockLocalDB())
                {
                    // SendType is 1 when the active fiche's InputOutput is "G" and 2 otherwise.
                    var SendType = 2;
                    if (sData.ActiveFiche.InputOutput == "G") { SendType = 1; }

                    var ConditionPrice = sdb.GetConditionPrice(_StockCard, SendType, sData.ActiveFiche.ConditionCode, _CurrentFiche.LISTPRICE_NO, sData.convertDoubleFromString(this.lblAmount.Text));
                    if (ConditionPrice != null)
                    {
                        // A zero PRICE1 leaves the current price alone, but all six discount
                        // entries are overwritten, zeros included.
                        if (ConditionPrice.PRICE1 != 0)
                            this.txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), ConditionPrice.PRICE1);

                        this.txtLineDisc1.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT1);
                        this.txtLineDisc2.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT2);
                        this.txtLineDisc3.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT3);
                        this.txtLineDisc4.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT4);
                        this.txtLineDisc5.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT5);
                        this.txtLineDisc6.Text = sData.convertStringFromDouble("N2", ConditionPrice.DISCOUNT6);

                        // A nonzero CURRENCY number is looked up and its code selected. The
                        // picker's change handler is then called directly with a null sender and
                        // null arguments, so that handler must not rely on them.
                        if (ConditionPrice.CURRENCY != 0)
                        {
                            using (CurrencyLocalDB clo = new CurrencyLocalDB())
                            {
                                var Currency = clo.GetCurrency(ConditionPrice.CURRENCY);
                                if (Currency != null)
                                {
                                    this.PickerCurrencyCode.SelectedItem = Currency.CURCODE;
                                    this.PickerCurrencyCode_SelectedIndexChanged(null, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the special campaign price popup when any prices exist. Otherwise it focuses the
        /// amount entry, like the other price choices.
        /// </summary>
        private async void showSpecialCampaignPrice()
        {
            if (_SpecialCampaignPrice != null && _SpecialCampaignPrice.Count > 0)
            {
                await Task.Delay(50);

                await Navigation.PushPopupAsync(new popSpecialCampaignPrice(_SpecialCampaignPrice));
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Task.Delay(50);
                    this.txtLineAmount.Focus();
                });
            }
        }

        /// <summary>
        /// Applies a campaign price and sets _CampaignPriceUsed, which lets the save handler skip
        /// its maximum discount check. The flag is cleared first, so it stays false when the price
        /// is applied without a discount or when there is no active user.
        /// </summary>
        private void setSpecialCampaignPrice(eStockSpecialPrice Price)
        {
            _CampaignPriceUsed = false;

            if (sData.ActiveUser != null)
            {
                double CurrentPrice = sData.convertDoubleFromString(this.txtLinePrice.Text);

                // If the current price is zero, or the campaign price is at or above it, the
                // campaign price replaces the current price. For example, a current price of 100
                // and a campaign price of 120 give 120, and the flag stays false.
                if (CurrentPrice == 0 || Price.PRICE1 >= CurrentPrice)
                {
                    this.txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), Price.PRICE1);
                }
                else if (sData.ActiveUser.AuthorizationDetail.CampaignPriceOnDiscount)
                {
                    // When the campaign price is lower and CampaignPriceOnDiscount is set, the
                    // price is kept and the difference becomes discount 1 with four decimals: 100
                    // and 80 give a 20.0000 percent rate.
                    var Discount = CurrentPrice - Price.PRICE1;
                    var DiscountRate = 100 * (Discount) / CurrentPrice;

                    this.txtLineDisc1.Text = sData.convertStringFromDouble("N4", DiscountRate);

                    _CampaignPriceUsed = true;
                }
                else
                {
                    // Otherwise the campaign price replaces the price and discount 1 is cleared,
                    // so 100 and 80 give a price of 80 with no discount.
                    this.txtLinePrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), Price.PRICE1);

                    this.txtLineDisc1.Text = sData.convertStringFromDouble("N2", 0);

                    _CampaignPriceUsed = true;
                }
            }
        }

        #endregion
    }
}
