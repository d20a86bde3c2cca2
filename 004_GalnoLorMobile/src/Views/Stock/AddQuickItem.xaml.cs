/*
 * Popup page that edits one temporary item line for a stock card: quantity in a chosen unit, unit
 * price and six discount rates. The constructor fills the boxes from the line, converting its
 * stored amount into the selected unit, and applies the active user's permissions. Changing the
 * unit, the amount or the stepper looks up a condition price that can overwrite the price and
 * discounts. The add button writes the boxes back, enforces the maximum discount, sets currency
 * and per-unit amounts, and, only when the source is 0, prepares and saves the line locally.
 * Whenever the page disappears it copies the boxes into the same line object and sends a
 * "fromAddQuick" message.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.Mobile.Worker;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Stock;
using Rg.Plugins.Popup.Animations;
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
    public partial class AddQuickItem : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Private Property
        /// <summary>
        /// Stock card being edited; its Units list supplies the picker entries, in the same order,
        /// so a picker index maps straight to a unit.
        /// </summary>
        private eStockCard _StockCard;
        /// <summary>
        /// Line object passed in by the caller and edited in place, so the caller sees every write
        /// made here, including those in OnDisappearing.
        /// </summary>
        private eTempItemLine _TempLine;
        private List<eStockPrice> _StockPrice;
        private List<eStockUnit> _StockUnits;
        /// <summary>
        /// Fiche reloaded from the local database for the active fiche; stays null when no fiche is
        /// active. Its currency fields and list price number feed saving and condition pricing.
        /// </summary>
        private eTempFiche _CurrentFiche;
        private bool _isUpdate;
        /// <summary>
        /// Database ID of the line being updated; set only in update mode and copied onto the
        /// prepared line before saving.
        /// </summary>
        private int _TempLineID;
        /// <summary>
        /// When true, the maximum discount check in the add handler is skipped.
        /// </summary>
        private bool _CampaignPriceUsed;
        /// <summary>
        /// Source selector: 0 enables last-price labels, currency handling and saving; 2 hides both
        /// discount panels. The constructor always replaces the default -1.
        /// </summary>
        private int _Source = -1;
        #endregion
        #region Public Property
        #endregion
        #region Method
        /// <summary>
        /// Builds the form from the line. The numeric boxes are made non-editable while the values
        /// are filled in and made editable again at the end.
        /// </summary>
        public AddQuickItem(eStockCard StockCard, eTempItemLine TempLine, bool isUpdate, int Source)
        {
            InitializeComponent();
            using (FicheLocalDB local = new FicheLocalDB())
            {
                if (sData.ActiveFiche != null)
                {
                    _CurrentFiche = local.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                }
            }
            SetDisabledNumericControl();
            _StockCard = StockCard;
            _TempLine = TempLine;
            _StockPrice = StockCard.Price;
            _StockUnits = StockCard.Units;
            _Source = Source;
            // Picker items are added in list order; the selection handler relies on this when it
            // indexes _StockUnits by SelectedIndex.
            if (_StockUnits != null && _StockUnits.Count > 0)
            {
                foreach (eStockUnit tempUnit in _StockUnits)
                {
                    PickerUnitList.Items.Add(tempUnit.NAME);
                }
            }

            txtAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), _TempLine.AMOUNT);
            txtPrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), _TempLine.PRICE);
            txtIsk1.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC1_RATE);
            txtIsk2.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC2_RATE);
            txtIsk3.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC3_RATE);
            txtIsk4.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC4_RATE);
            txtIsk5.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC5_RATE);
            txtIsk6.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempLine.DISC6_RATE);
            _isUpdate = isUpdate;
            btnAddItem.IsEnabled = true;
            btnAddItem.Text = _isUpdate ? "Güncelle" : "Ekle";

            // The stored unit number and conversion factor are read before the picker selection is
            // set, because the selection handler, when it fires, overwrites ACTIVEUNITNR and
            // CEVRIM on the line.
            var storedUnitNr = _TempLine.ACTIVEUNITNR;
            var storedCevrim = _TempLine.CEVRIM;
            PickerUnitList.SelectedItem = (_StockCard.Units != null && _StockCard.Units.Count > 0) ? _StockCard.Units[0].NAME : "";

            // A non-zero factor means the line already has a chosen unit. The stored amount is
            // shown in that unit: amount 2 with factor 12 shows 24. The unit number is 1-based,
            // hence the -1 when indexing Units.
            if (storedCevrim != 0)
            {
                txtAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), _TempLine.AMOUNT * storedCevrim);
                PickerUnitList.SelectedItem = _StockCard.Units[storedUnitNr - 1].NAME;
            }

            if (_isUpdate)
            {
                _TempLineID = TempLine.ID;
            }

            // Permissions are applied before the boxes become editable, so their enabled state
            // matches the active user from the start.
            setAuthorize();
            SetEnabledNumericControl();
        }
        protected override void OnAppearing()
        {
            // Third figure is balance minus reserved. For example, balance 50 and reserved 20
            // shows 30.
            lblItemBalance.Text = "BAKİYE : " + _StockCard.BALANCE.ToString(sData.UnitDecimal()) +
                                " - SİPARİŞ : " + _StockCard.RESERVED.ToString(sData.UnitDecimal()) +
                                " - SEVK B. : " + (_StockCard.BALANCE - _StockCard.RESERVED).ToString(sData.UnitDecimal());
            lblItemName.Text = _StockCard.CODE + " - " + _StockCard.NAME;
            CustomerLastPrice();
            PurchasePrice();
            // Focus is posted to the main thread so the amount box gets it after the page has
            // appeared.
            Device.BeginInvokeOnMainThread(() =>
            {
                txtAmount.Focus();
            });
            base.OnAppearing();
        }
        protected override bool OnBackgroundClicked()
        {
            // Prevent BackgroundClick from closing this page
            return false;
        }
        /// <summary>
        /// Turns off editing of the price, amount and discount boxes; paired with
        /// SetEnabledNumericControl in the constructor.
        /// </summary>
        private void SetDisabledNumericControl()
        {
            txtPrice.IsEditable = false;
            txtAmount.IsEditable = false;
            txtIsk1.IsEditable = false;
            txtIsk2.IsEditable = false;
            txtIsk3.IsEditable = false;
            txtIsk4.IsEditable = false;
            txtIsk5.IsEditable = false;
            txtIsk6.IsEditable = false;
        }
        private void SetEnabledNumericControl()
        {
            txtPrice.IsEditable = true;
            txtAmount.IsEditable = true;
            txtIsk1.IsEditable = true;
            txtIsk2.IsEditable = true;
            txtIsk3.IsEditable = true;
            txtIsk4.IsEditable = true;
            txtIsk5.IsEditable = true;
            txtIsk6.IsEditable = true;
        }
        /// <summary>
        /// Runs on every close, including after a save or the close button, so box edits always
        /// reach the caller's line. The amount is divided back to base terms only when a conversion
        /// factor is set: 24 with factor 12 becomes 2.
        /// </summary>
        protected override void OnDisappearing()
        {
            _TempLine.AMOUNT = _TempLine.CEVRIM != 0 ? sData.convertDoubleFromString(txtAmount.Text) / _TempLine.CEVRIM : sData.convertDoubleFromString(txtAmount.Text);
            _TempLine.PRICE = sData.convertDoubleFromString(txtPrice.Text);
            _TempLine.DISC1_RATE = sData.convertDoubleFromString(txtIsk1.Text);
            _TempLine.DISC2_RATE = sData.convertDoubleFromString(txtIsk2.Text);
            _TempLine.DISC3_RATE = sData.convertDoubleFromString(txtIsk3.Text);
            _TempLine.DISC4_RATE = sData.convertDoubleFromString(txtIsk4.Text);
            _TempLine.DISC5_RATE = sData.convertDoubleFromString(txtIsk5.Text);
            _TempLine.DISC6_RATE = sData.convertDoubleFromString(txtIsk6.Text);
            MessagingCenter.Send(this, "fromAddQuick", "ok");
            base.OnDisappearing();
        }
        /// <summary>
        /// Price and discount boxes follow the user's change rights. The maximum discount rule
        /// overrides them, leaving only the first discount enabled because that is the only rate
        /// the add handler checks against the limit.
        /// </summary>
        private void setAuthorize()
        {
            if (sData.ActiveUser != null)
            {
                eAuthorization tempAuthority = sData.ActiveUser.AuthorizationDetail;
                _ = sData.ActiveUser.GeneralSettings;
                txtPrice.IsEnabled = tempAuthority.ChangePrice;
                txtIsk1.IsEnabled = tempAuthority.ChangeDiscount;
                txtIsk2.IsEnabled = tempAuthority.ChangeDiscount;
                txtIsk3.IsEnabled = tempAuthority.ChangeDiscount;
                txtIsk4.IsEnabled = tempAuthority.ChangeDiscount;
                txtIsk5.IsEnabled = tempAuthority.ChangeDiscount;
                txtIsk6.IsEnabled = tempAuthority.ChangeDiscount;

                if (tempAuthority.UseMaximumDiscountRate)
                {
                    txtIsk1.IsEnabled = true;
                    txtIsk2.IsEnabled = false;
                    txtIsk3.IsEnabled = false;
                    txtIsk4.IsEnabled = false;
                    txtIsk5.IsEnabled = false;
                    txtIsk6.IsEnabled = false;
                }

                // For source 2 both discount panels are hidden. The price box keeps the same
                // permission value set above.
                if (_Source == 2)
                {
                    txtPrice.IsEnabled = tempAuthority.ChangePrice;
                    stackDiscount.IsVisible = false;
                    stackDiscount2.IsVisible = false;
                }
            }
            else
            {
                sData.ShortMessage("Kullanıcı bulunamadı");
            }
        }
        /// <summary>
        /// Shown only for source 0 with the permission and a non-empty list. It uses the first
        /// entry: net price, amount, unit name and date.
        /// </summary>
        private void CustomerLastPrice()
        {
            if (sData.ActiveUser.AuthorizationDetail.CustomerLastPrice && _Source == 0 &&
                _StockCard != null && _StockCard.CustomerLastPrice != null && _StockCard.CustomerLastPrice.Count > 0)
            {
                eCustomerLastPrice tempCL = _StockCard.CustomerLastPrice[0];
                lblCustomerLastPrice.IsVisible = true;
                lblCustomerLastPrice.Text = "SATIŞ F.: " + tempCL.NET_PRICE.ToString(sData.PriceDecimal()) + " - (" + tempCL.AMOUNT + "-" + tempCL.UNITNAME + ") - " + tempCL.DATE_;
            }
        }
        /// <summary>
        /// Same pattern as CustomerLastPrice, but it reads the first entry of the purchase price
        /// list into the purchase label.
        /// </summary>
        private void PurchasePrice()
        {
            if (sData.ActiveUser.AuthorizationDetail.PurchasePrice && _Source == 0 &&
                _StockCard != null && _StockCard.Top10PurchasePrice != null && _StockCard.Top10PurchasePrice.Count > 0)
            {
                eCustomerLastPrice tempCL = _StockCard.Top10PurchasePrice[0];
                lblPurchasePrice.IsVisible = true;
                lblPurchasePrice.Text = "ALIŞ F.: " + tempCL.NET_PRICE.ToString(sData.PriceDecimal()) + " - (" + tempCL.AMOUNT + "-" + tempCL.UNITNAME + ") - " + tempCL.DATE_;
            }
        }
        #endregion
        #region Event
        /// <summary>
        /// Records the selected unit's number and its conversion factor, pay over denominator, for
        /// example 12 / 1 gives 12. It then re-queries the condition price for the new unit.
        /// </summary>
        private void PickerUnitList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerUnitList.SelectedIndex != -1)
            {
                var selectedUnit = _StockUnits == null ? null : _StockUnits[PickerUnitList.SelectedIndex];
                if (selectedUnit != null)
                {
                    _TempLine.ACTIVEUNITNR = selectedUnit.BRMNO;
                    _TempLine.CEVRIM = selectedUnit.BRMPAY / selectedUnit.BRMPAYDA;

                    GetConditionPrice();
                }
            }
        }

        /// <summary>
        /// Empty boxes count as 0. Order matters: validation and currency run on the raw entered
        /// values, and only then is the amount converted to base terms.
        /// </summary>
        private async void btnAddItem_Clicked(object sender, EventArgs e)
        {
            _TempLine.AMOUNT = string.IsNullOrWhiteSpace(txtAmount.Text) ? 0 : sData.convertDoubleFromString(txtAmount.Text);
            _TempLine.DISC1_RATE = string.IsNullOrWhiteSpace(txtIsk1.Text) ? 0 : sData.convertDoubleFromString(txtIsk1.Text);
            _TempLine.DISC2_RATE = string.IsNullOrWhiteSpace(txtIsk2.Text) ? 0 : sData.convertDoubleFromString(txtIsk2.Text);
            _TempLine.DISC3_RATE = string.IsNullOrWhiteSpace(txtIsk3.Text) ? 0 : sData.convertDoubleFromString(txtIsk3.Text);
            _TempLine.DISC4_RATE = string.IsNullOrWhiteSpace(txtIsk4.Text) ? 0 : sData.convertDoubleFromString(txtIsk4.Text);
            _TempLine.DISC5_RATE = string.IsNullOrWhiteSpace(txtIsk5.Text) ? 0 : sData.convertDoubleFromString(txtIsk5.Text);
            _TempLine.DISC6_RATE = string.IsNullOrWhiteSpace(txtIsk6.Text) ? 0 : sData.convertDoubleFromString(txtIsk6.Text);
            _TempLine.PRICE = string.IsNullOrWhiteSpace(txtPrice.Text) ? 0 : sData.convertDoubleFromString(txtPrice.Text);
            _TempLine.SHELFCODE = _StockCard.SHELFCODE;

            var authority = sData.ActiveUser.AuthorizationDetail;

            // Only the first discount is compared with the limit. With a limit of 10, entering 12
            // shows the message and stops without saving.
            if (authority.UseMaximumDiscountRate && _TempLine.DISC1_RATE > authority.MaximumDiscountRate && !_CampaignPriceUsed)
            {
                sData.LongMessage("Maksimum iskonto oranı olan %" + authority.MaximumDiscountRate + " oranının üzerinde iskonto uygulanamaz.");
                return;
            }

            // Currency applies only to source 0 fiches with a currency order number. A zero rate
            // aborts the add. Entry fiches ("G") check the card's purchase currency type and
            // others its sales type.
            if (_Source == 0 && _CurrentFiche.CURRENCY_ORDERNO > 0)
            {
                if (_CurrentFiche.CURRENCY_CURR != 0)
                {
                    if (sData.ActiveFiche.InputOutput == "G")
                    {
                        if (_StockCard.PURCHASE_CURRENCYTYPE != 0)
                        {
                            _TempLine.CURRENCY_ORDERNO = _CurrentFiche.CURRENCY_ORDERNO;
                            _TempLine.CURRENCY_CURR = _CurrentFiche.CURRENCY_CURR;
                            // Price in fiche currency is the local price divided by the fiche
                            // rate: price 100 at rate 25 gives 4.
                            _TempLine.CURRENCY_PRICE = _TempLine.PRICE / _TempLine.CURRENCY_CURR;
                            _TempLine.CURRENCY_CODE = _CurrentFiche.CURRENCY_CODE;
                        }
                    }
                    else
                    {
                        if (_StockCard.SALES_CURRENCYTYPE != 0)
                        {
                            _TempLine.CURRENCY_ORDERNO = _CurrentFiche.CURRENCY_ORDERNO;
                            _TempLine.CURRENCY_CURR = _CurrentFiche.CURRENCY_CURR;
                            _TempLine.CURRENCY_PRICE = _TempLine.PRICE / _TempLine.CURRENCY_CURR;
                            _TempLine.CURRENCY_CODE = _CurrentFiche.CURRENCY_CODE;
                        }
                    }
                }
                else
                {
                    sData.ShortMessage(_CurrentFiche.CURRENCY_CODE + " dövizinin kur değerine ulaşılamadı.");
                    return;
                }
            }

            // Converts the entered amount into base terms using the picked unit: 24 in a unit with
            // pay 12 and denominator 1 becomes 2. The unit number and factor are refreshed to
            // match the picker.
            var unitText = (PickerUnitList.SelectedItem == null) ? "" : PickerUnitList.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(unitText))
            {
                var selectedUnit = _StockUnits == null ? null : (from f in _StockUnits where f.NAME == unitText select f).FirstOrDefault();
                if (selectedUnit != null)
                {
                    _TempLine.AMOUNT = _TempLine.AMOUNT * selectedUnit.BRMPAYDA / selectedUnit.BRMPAY;
                    _TempLine.ACTIVEUNITNR = selectedUnit.BRMNO;
                    _TempLine.CEVRIM = selectedUnit.BRMPAY / selectedUnit.BRMPAYDA;
                }
            }

            // The base amount is spread over up to three units by unit number. Unit 1 gets it
            // unchanged; units 2 and 3 multiply it by their factor. Names keep only the text
            // before the first '('.
            var amount = _TempLine.AMOUNT;

            var tempU1 = _StockUnits == null ? null : _StockUnits.Where(f => f.BRMNO == 1).FirstOrDefault();
            if (tempU1 != null)
            {
                _TempLine.UNIT1_AMOUNT = amount;
                _TempLine.UNIT1_NAME = tempU1.NAME.Split('(')[0];
            }

            var tempU2 = _StockUnits == null ? null : _StockUnits.Where(f => f.BRMNO == 2).FirstOrDefault();
            if (tempU2 != null)
            {
                _TempLine.UNIT2_MULTIPLE = tempU2.BRMPAY / tempU2.BRMPAYDA;
                _TempLine.UNIT2_AMOUNT = amount * _TempLine.UNIT2_MULTIPLE;
                _TempLine.UNIT2_NAME = tempU2.NAME.Split('(')[0];
            }

            var tempU3 = _StockUnits == null ? null : _StockUnits.Where(f => f.BRMNO == 3).FirstOrDefault();
            if (tempU3 != null)
            {
                _TempLine.UNIT3_MULTIPLE = tempU3.BRMPAY / tempU3.BRMPAYDA;
                _TempLine.UNIT3_AMOUNT = amount * _TempLine.UNIT3_MULTIPLE;
                _TempLine.UNIT3_NAME = tempU3.NAME.Split('(')[0];
            }

            // Saving happens only for source 0; for other sources the handler stops after filling
            // the line and the page stays open. The button is disabled so repeated taps cannot
            // start a second save while alerts are awaited.
            if (_Source == 0)
            {
                btnAddItem.IsEnabled = false;
                using (wFicheManager wf = new wFicheManager())
                {
                    using (FicheLocalDB fd = new FicheLocalDB())
                    {
                        eOperationResult<eTempItemLine> tempResult = wf.PrepareTempLineForSave(_TempLine, _isUpdate, _StockCard);
                        eTempItemLine TempResult = null;

                        // A failed preparation re-enables the button and shows the message. A
                        // warning asks for confirmation, and declining also re-enables the button.
                        if (!tempResult.IsSucceeded)
                        {
                            btnAddItem.IsEnabled = true;
                            await DisplayAlert("HATA.", tempResult.Message, "TAMAM");
                            return;
                        }

                        if (tempResult.IsWarning)
                        {
                            bool answerWarning = await DisplayAlert("UYARI..", tempResult.WarningMessage, "Devam Et", "Vazgeç");
                            if (!answerWarning)
                            {
                                btnAddItem.IsEnabled = true;
                                return;
                            }
                        }

                        TempResult = tempResult.ReturnData as eTempItemLine;

                        // The prepared line carries the original ID on update so the local store
                        // updates that row rather than adding one.
                        if (_isUpdate)
                        {
                            TempResult.ID = _TempLineID;
                        }

                        // The out parameter reuses tempResult, so from here it holds the outcome
                        // of the database write, not of the preparation.
                        fd.AddOrUpdateItemLine(TempResult, _isUpdate, false, false, false, out tempResult);

                        if (tempResult.IsSucceeded)
                        {
                            if (_isUpdate)
                            {
                                sData.ShortMessage("Ürün başarıyla güncellendi.");
                            }
                            else
                            {
                                sData.ShortMessage("Ürün başarıyla eklendi.");
                            }
                            // After success all popups are closed; closing triggers
                            // OnDisappearing, which copies the boxes into the line again.
                            await Task.Delay(50);
                            await Navigation.PopAllPopupAsync(true);
                        }
                        else
                        {
                            await DisplayAlert("HATA.", "İşlem başarısız.Ürün eklenemedi.", "Tamam");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Lowers the amount by one, never below 0, then refreshes the condition price for the new
        /// quantity.
        /// </summary>
        private void btnStepperMinus_Clicked(object sender, EventArgs e)
        {
            _ = ((Button)sender).BindingContext;

            double _current = sData.convertDoubleFromString(txtAmount.Text) - 1;

            if (_current < 0) _current = 0;

            txtAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), _current);

            GetConditionPrice();
        }
        /// <summary>
        /// Raises the amount by one with no upper bound, then refreshes the condition price.
        /// </summary>
        private void btnStepperPlus_Clicked(object sender, EventArgs e)
        {
            _ = ((Button)sender).BindingContext;

            double _current = sData.convertDoubleFromString(txtAmount.Text) + 1;

            txtAmount.Text = sData.convertStringFromDouble(sData.UnitDecimal(), _current);

            GetConditionPrice();
        }
        /// <summary>
        /// Closes every open popup after a short delay. OnDisappearing still writes the box values
        /// into the line and sends the message.
        /// </summary>
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(50);
            await Navigation.PopAllPopupAsync(true);
        }
        /// <summary>
        /// On tablets each side margin is one sixth of the width, so content takes two thirds:
        /// width 1200 gives 200 per side and 800 for content.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                stackPage.Margin = new Thickness(width / 6, 0, width / 6, 0);
            }

            base.OnSizeAllocated(width, height);
        }
        /// <summary>
        /// Shows the net price for the typed price and discounts without changing the line. Only
        /// positive rates are passed, in order: rates 10, 0, 5 become the list [10, 5].
        /// </summary>
        private void btnNetPrice_Clicked(object sender, EventArgs e)
        {
            using (wStockManager sm = new wStockManager())
            {
                double priceFromText = string.IsNullOrWhiteSpace(txtPrice.Text) ? 0 : sData.convertDoubleFromString(txtPrice.Text);
                double isk1 = string.IsNullOrWhiteSpace(txtIsk1.Text) ? 0 : sData.convertDoubleFromString(txtIsk1.Text);
                double isk2 = string.IsNullOrWhiteSpace(txtIsk2.Text) ? 0 : sData.convertDoubleFromString(txtIsk2.Text);
                double isk3 = string.IsNullOrWhiteSpace(txtIsk3.Text) ? 0 : sData.convertDoubleFromString(txtIsk3.Text);
                double isk4 = string.IsNullOrWhiteSpace(txtIsk4.Text) ? 0 : sData.convertDoubleFromString(txtIsk4.Text);
                double isk5 = string.IsNullOrWhiteSpace(txtIsk5.Text) ? 0 : sData.convertDoubleFromString(txtIsk5.Text);
                double isk6 = string.IsNullOrWhiteSpace(txtIsk6.Text) ? 0 : sData.convertDoubleFromString(txtIsk6.Text);

                List<double> discountList = new List<double>();

                if (isk1 > 0) discountList.Add(isk1);
                if (isk2 > 0) discountList.Add(isk2);
                if (isk3 > 0) discountList.Add(isk3);
                if (isk4 > 0) discountList.Add(isk4);
                if (isk5 > 0) discountList.Add(isk5);
                if (isk6 > 0) discountList.Add(isk6);

                var netPrice = sm.CalculateNetPrice(sData.ActiveFiche.FicheID, priceFromText, discountList);

                DisplayAlert("NET FİYAT", netPrice.ToString(sData.PriceDecimal()), "Tamam");
            }
        }
        /// <summary>
        /// Looks up a condition price for the current quantity and unit. Only the literal text "0"
        /// skips the lookup. The quantity is converted to base terms as in the add handler and
        /// stays 0 when no unit matches.
        /// </summary>
        private void GetConditionPrice()
        {
            if (txtAmount.Text != "0")
            {
                double multiplierValue = 0;
                var unitText = (PickerUnitList.SelectedItem == null) ? "" : PickerUnitList.SelectedItem.ToString();

                if (!string.IsNullOrWhiteSpace(unitText))
                {
                    var selectedUnit = _StockUnits == null ? null : (from f in _StockUnits where f.NAME == unitText select f).FirstOrDefault();
                    if (selectedUnit != null)
                    {
                        multiplierValue = (sData.convertDoubleFromString(txtAmount.Text) * selectedUnit.BRMPAYDA / selectedUnit.BRMPAY);
                    }
                }

                using (StockLocalDB sl = new StockLocalDB())
                {
                    // Price table 1 is used for entry fiches ("G") and table 2 for all others.
                    int priceTable = 2;

                    if (sData.ActiveFiche.InputOutput == "G") priceTable = 1;

                    var tempSP = sl.GetConditionPrice(_StockCard, priceTable, sData.ActiveFiche.ConditionCode, _CurrentFiche.LISTPRICE_NO, multiplierValue);

                    // A zero price from the lookup keeps the current price. The six discounts are
                    // always replaced with the returned values, formatted with two decimals,
                    // overwriting anything the user typed.
                    if (tempSP != null)
                    {
                        if (tempSP.PRICE1 != 0)
                        {
                            txtPrice.Text = sData.convertStringFromDouble(sData.PriceDecimal(), tempSP.PRICE1);
                        }

                        txtIsk1.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT1);
                        txtIsk2.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT2);
                        txtIsk3.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT3);
                        txtIsk4.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT4);
                        txtIsk5.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT5);
                        txtIsk6.Text = sData.convertStringFromDouble("N2", tempSP.DISCOUNT6);
                    }
                }
            }
        }

        /// <summary>
        /// Re-queries the condition price when the amount box loses focus, so typed quantities get
        /// the same pricing as stepper changes.
        /// </summary>
        private void txtAmount_Unfocused(object sender, FocusEventArgs e)
        {
            GetConditionPrice();
        }
        #endregion
    }
}
