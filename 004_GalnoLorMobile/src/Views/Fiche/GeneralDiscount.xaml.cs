/*
 * Popup page for editing the three general discount rates of a fiche. The constructor stores the
 * fiche, makes the six numeric fields non-editable, fills them from the fiche, then makes them
 * editable again. Calculating writes the entered rates into the fiche, saves it through
 * FicheLocalDB, recalculates discounts and fiche total, and closes all popups on success. Whenever
 * the page disappears it sends the same fiche object through MessagingCenter under
 * "popGeneralDiscount", so subscribers see whatever state it has then.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralDiscount : PopupPage
    {
        #region GENERAL DISCOUNT INITIALIZE
        /// <summary>
        /// Shared between loading, calculation and the disappear message; calculation changes this
        /// same instance.
        /// </summary>
        eTempFiche _TempFiche;
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return false;
        }

        protected override void OnDisappearing()
        {
            // Sent on every close, including the Close button, so the subscriber gets the fiche
            // unchanged if nothing was calculated.
            MessagingCenter.Send(this, "popGeneralDiscount", _TempFiche);
            base.OnDisappearing();
        }

        public GeneralDiscount(eTempFiche Fiche)
        {
            _TempFiche = Fiche;
            InitializeComponent();
            // Fields are non-editable while their text is filled in from the fiche and editable
            // again afterwards.
            SetDisableNumericItem();
            InitializeDiscount(Fiche);
            SetEnableNumericItem();
        }

        private void SetDisableNumericItem()
        {
            txtDiscrate1.IsEditable = false;
            txtDiscTotal1.IsEditable = false;
            txtDiscrate2.IsEditable = false;
            txtDiscTotal2.IsEditable = false;
            txtDiscrate3.IsEditable = false;
            txtDiscTotal3.IsEditable = false;
        }
        private void SetEnableNumericItem()
        {
            txtDiscrate1.IsEditable = true;
            txtDiscTotal1.IsEditable = true;
            txtDiscrate2.IsEditable = true;
            txtDiscTotal2.IsEditable = true;
            txtDiscrate3.IsEditable = true;
            txtDiscTotal3.IsEditable = true;
        }

        private void InitializeDiscount(eTempFiche Fiche)
        {
            // With a null fiche the fields keep their initial text.
            if (_TempFiche != null)
            {
                // Rates use the fixed "N2" format, while totals use the format returned by
                // sData.TotalDecimal().
                txtDiscrate1.Text = sData.convertStringFromDouble("N2", _TempFiche.GENDISC1RATE);
                txtDiscrate2.Text = sData.convertStringFromDouble("N2", _TempFiche.GENDISC2RATE);
                txtDiscrate3.Text = sData.convertStringFromDouble("N2", _TempFiche.GENDISC3RATE);
                txtDiscTotal1.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempFiche.GENDISC1TOTAL);
                txtDiscTotal2.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempFiche.GENDISC2TOTAL);
                txtDiscTotal3.Text = sData.convertStringFromDouble(sData.TotalDecimal(), _TempFiche.GENDISC3TOTAL);
            }
        }
        #endregion

        #region GENERAL DISCOUNT EVENTS
        private void btnCalculateDiscount_Clicked(object sender, EventArgs e)
        {
            CalculateDiscount();
        }
        private async void CalculateDiscount()
        {
            using (var fiche = new FicheLocalDB())
            {
                // A blank or whitespace-only field counts as a rate of 0.
                _TempFiche.GENDISC1RATE = string.IsNullOrWhiteSpace(txtDiscrate1.Text) ? 0 : sData.convertDoubleFromString(txtDiscrate1.Text);
                _TempFiche.GENDISC2RATE = string.IsNullOrWhiteSpace(txtDiscrate2.Text) ? 0 : sData.convertDoubleFromString(txtDiscrate2.Text);
                _TempFiche.GENDISC3RATE = string.IsNullOrWhiteSpace(txtDiscrate3.Text) ? 0 : sData.convertDoubleFromString(txtDiscrate3.Text);
                // Totals are reset so only the entered rates are saved with the fiche before
                // recalculating.
                _TempFiche.GENDISC1TOTAL = 0;
                _TempFiche.GENDISC2TOTAL = 0;
                _TempFiche.GENDISC3TOTAL = 0;
                Model.eOperationResult<eTempFiche> operationResult;
                fiche.UpdateFiche(_TempFiche, out operationResult);
                // This call overwrites operationResult, so only its outcome decides whether the
                // popup closes; on failure the popup stays open.
                fiche.CalculateGeneralDiscountAndFicheTotal(_TempFiche, out operationResult);
                if (operationResult.IsSucceeded)
                {
                    await Task.Delay(100);
                    await Navigation.PopAllPopupAsync();
                }
            }
        }
        #endregion

        #region CLOSE DIALOG
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await Navigation.PopAllPopupAsync();
        }
        #endregion
    }
}
