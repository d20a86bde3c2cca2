/*
 * Lets the user add a barcode to one stock card, or find a card by code when the page opens
 * without one. When it appears, the page reloads the card by its code, fills the unit picker and
 * lists the card's existing barcodes. A scanned value arrives from the camera popup through a
 * MessagingCenter subscription, which exists only between appearing and disappearing. Saving sends
 * the new barcode, then removes this page from the navigation stack.
 */
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Views.Camera;
using GalnoLor.Mobile.Worker.Stock;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.Barcode
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddBarcode : mCntPage
	{
        /// <summary>
        /// Card being edited; replaced by the freshly loaded copy in OnAppearing and cleared in
        /// OnDisappearing.
        /// </summary>
        eStockCard _Card;
        List<eStockUnit> _StockUnits;
        List<eStockBarcode> _BarcodeList;
        public AddBarcode(eStockCard Card = null)
        {
            _Card = Card;
            InitializeComponent();

            // Without a card there is nothing to attach a barcode to, so the entry and save
            // sections are hidden and only the code search stays usable. This also keeps the save
            // handler, which reads _Card.CODE, out of reach.
            if (_Card == null)
            {
                stackBarcode.IsVisible = false;
                stackSave.IsVisible = false;
            }

            indicator.IsBusy = false;
            indicator.IsVisible = false;
        }

        protected override async void OnAppearing()
        {
            if (_Card != null)
            {
                using (wStockManager sm = new wStockManager())
                {
                    sData.showIndicator(indicator);

                    // Reloads the full card by its code, because the card passed in may not carry
                    // Units or the barcode fields.
                    _Card = await sm.GetCard(_Card.CODE, "", "");
                    _StockUnits = _Card.Units;
                    if (_StockUnits != null && _StockUnits.Count > 0)
                    {
                        foreach (eStockUnit item in _StockUnits)
                        {
                            PickerUnit.Items.Add(item.NAME);
                        }

                        // Preselects the first unit, so the save handler's check for an empty unit
                        // passes unless the card has no units.
                        PickerUnit.SelectedItem = _StockUnits[0].NAME;
                    }

                    _BarcodeList = GetBarcodes(_Card);

                    lblStockCode.Text = _Card.CODE;
                    lblStockName.Text = _Card.NAME;
                    if (_BarcodeList != null && _BarcodeList.Count > 0)
                    {
                        for (int i = 0; i < _BarcodeList.Count; i++)
                        {
                            // Each barcode is appended followed by " - ", so two barcodes A and B
                            // read "A - B - ".
                            lblBarcodes.Text += _BarcodeList[i].BARCODE + " - ";
                        }
                    }
                    else
                    {
                        lblBarcodes.Text = "Ürüne ait tanımlı barkod bulunamadı.";
                    }

                    sData.hideIndicator(indicator);
                }
            }

            // The camera popup publishes the scanned text under this key, and it lands in the
            // barcode entry. The subscription is removed in OnDisappearing, so one is active per
            // appearance.
            MessagingCenter.Subscribe<CameraPage, string>(this, "scannerSerialKey", (page, barcode) =>
            {
                txtBarcode.Text = barcode;
            });

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            _Card = null;
            MessagingCenter.Unsubscribe<CameraPage, string>(this, "scannerSerialKey");
            base.OnDisappearing();
        }

        /// <summary>
        /// Searches stock cards by the typed code and opens the result list. The button is disabled
        /// while the call runs, so repeated taps cannot start parallel searches.
        /// </summary>
        async void btnSearchByCode_Clicked(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);
            btnSearchByCode.IsEnabled = false;

            IList<eStockCardForList> list;
            using (wStockManager ws = new wStockManager())
            {
                list = await ws.stockCardList(txtSearchByCode.Text, "", "");
                // A null list ends the search here, and the button, search text and indicator are
                // reset.
                if (list == null)
                {
                    btnSearchByCode.IsEnabled = true;
                    txtSearchByCode.Text = "";
                    sData.hideIndicator(indicator);
                    return;
                }
            }

            await Task.Delay(50);

            await this.Navigation.PushAsync(new StockCardList(5, list));
            btnSearchByCode.IsEnabled = true;

            await Task.Delay(50);
            // Once the list page is pushed, this page is removed from the stack by its full type
            // name, so going back does not return to it.
            sData.RemoveNavigationPage(this.Navigation, new List<string> { "GalnoLor.Mobile.Views.Stock.Barcode.AddBarcode" });
            sData.hideIndicator(indicator);
        }

        #region MVVM - Business

        /// <summary>
        /// Turns the card's three fixed barcode fields into a list, or returns null when all three
        /// are blank. ORDERNR keeps the field's position rather than counting the entries kept: if
        /// only BARCODE3 is set, the result is one entry with ORDERNR 3.
        /// </summary>
        List<eStockBarcode> GetBarcodes(eStockCard Card)
        {
            List<eStockBarcode> result = null;

            if (string.IsNullOrWhiteSpace(Card.BARCODE1) == false || string.IsNullOrWhiteSpace(Card.BARCODE2) == false || string.IsNullOrWhiteSpace(Card.BARCODE3) == false)
            {
                result = new List<eStockBarcode>();

                eStockBarcode stockBarcode = null;
                if (string.IsNullOrWhiteSpace(Card.BARCODE1) == false)
                {
                    stockBarcode = new eStockBarcode();
                    stockBarcode.BARCODE = Card.BARCODE1;
                    stockBarcode.ITEMCODE = Card.CODE;
                    stockBarcode.ORDERNR = 1;
                    result.Add(stockBarcode);
                }
                if (string.IsNullOrWhiteSpace(Card.BARCODE2) == false)
                {
                    stockBarcode = new eStockBarcode();
                    stockBarcode.BARCODE = Card.BARCODE2;
                    stockBarcode.ITEMCODE = Card.CODE;
                    stockBarcode.ORDERNR = 2;
                    result.Add(stockBarcode);
                }
                if (string.IsNullOrWhiteSpace(Card.BARCODE3) == false)
                {
                    stockBarcode = new eStockBarcode();
                    stockBarcode.BARCODE = Card.BARCODE3;
                    stockBarcode.ITEMCODE = Card.CODE;
                    stockBarcode.ORDERNR = 3;
                    result.Add(stockBarcode);
                }
            }

            return result;
        }
        #endregion

        #region MVVM - Camera
        /// <summary>
        /// The image is disabled until the permission check and popup push finish, so a second tap
        /// cannot open two camera pages.
        /// </summary>
        async void TapCamera_Tapped(object sender, EventArgs e)
        {
            imgCamera.IsEnabled = false;

            // Without camera permission the tap only re-enables the image.
            if (!await GalnoLor.Mobile.Helper.Permissions.CheckPermissions(Permission.Camera))
            {
                imgCamera.IsEnabled = true;
                return;
            }

            await Task.Delay(50);
            // The scanned result does not return here; it comes back through the MessagingCenter
            // subscription set up in OnAppearing.
            await this.Navigation.PushPopupAsync(new CameraPage());

            imgCamera.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// Checks that the barcode text and a unit are present, then saves a barcode that holds
        /// only the entered text and the card code.
        /// </summary>
        async void btnSaveBarcode_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtBarcode.Text))
            {
                sData.ShortMessage("Barkod kodu boş bırakılamaz.");
                return;
            }

            // A picker with no selection gives an empty string, so the blank check below catches
            // it.
            string UnitText = PickerUnit.SelectedItem == null ? "" : PickerUnit.SelectedItem.ToString();
            if (string.IsNullOrWhiteSpace(UnitText))
            {
                sData.ShortMessage("Birim kodu boş bırakılamaz.");
                return;
            }

            using (wStockManager w = new wStockManager())
            {
                sData.showIndicator(indicator);

                eStockBarcode Barcode = new eStockBarcode();
                Barcode.BARCODE = txtBarcode.Text;
                Barcode.ITEMCODE = _Card.CODE;

                eStockUnit Unit = _StockUnits == null ? null : _StockUnits.FirstOrDefault(f => f.NAME == UnitText);

                eOperationResult<string> Result = await w.SaveBarcode(Barcode);
                // On success the entry and save sections are hidden and this page is removed from
                // the stack. On failure the page stays open with its input, so the user can
                // correct it and retry.
                if (Result.IsSucceeded)
                {
                    stackBarcode.IsVisible = false;
                    stackSave.IsVisible = false;

                    await Task.Delay(50);
                    sData.ShortMessage(Result.Message);
                    sData.RemoveNavigationPage(this.Navigation, new List<string> { "GalnoLor.Mobile.Views.Stock.Barcode.AddBarcode" });
                }
                else
                {
                    sData.LongMessage(Result.Message);
                }

                // The indicator is hidden on both branches, but only if SaveBarcode returns rather
                // than throws.
                sData.hideIndicator(indicator);
            }
        }
    }
}
