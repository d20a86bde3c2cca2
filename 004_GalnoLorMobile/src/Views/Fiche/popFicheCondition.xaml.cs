/*
 * Shows a popup where the user picks a sales condition and one of its payment terms, and returns
 * the choice to whoever listens. The constructor loads the master and general condition lists from
 * the local database and preselects the condition whose code was passed in. A condition chosen
 * later in popConditionList arrives through MessagingCenter and refills the term picker. Select
 * builds an eKosulGenel result and Close clears it. The popup then closes, and OnDisappearing
 * broadcasts the result: null on close, an empty code for "no condition", or the chosen code with
 * term data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.Mobile.SQLiteManager.General;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popFicheCondition : PopupPage
    {
        public popFicheCondition(string ConditionCode)
        {
            InitializeComponent();

            using (GeneralLocalDB DB = new GeneralLocalDB())
            {
                // Koşul master listesini al
                _KosulMasterList = DB.GetMasterConditionList();

                // Genel koşul listesini al
                _GenelKosulList = DB.GetGeneralConditionList();

                // Master listeden koşul koduna göre koşulu al
                if (_KosulMasterList != null && _KosulMasterList.Count > 0)
                {
                    // If no master entry has this code, nothing is preselected and the term picker
                    // stays empty until a condition arrives from popConditionList.
                    _masterCondition = _KosulMasterList.FirstOrDefault(x => x.KOSUL_KOD == ConditionCode);

                    // Koşul bulunduysa vade günlerini doldur.
                    if (_masterCondition != null)
                        LoadExpiryDays();
                }
            }
        }

        #region Members

        private List<eKosulMaster> _KosulMasterList;
        private List<eKosulGenel> _GenelKosulList;
        private eKosulGenel _selectedValues;
        private eKosulMaster _masterCondition;

        #endregion Members

        #region Control Events
        /// <summary>
        /// Returning false keeps the popup open when the user taps outside it, so it can only close
        /// through Select or Close.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }

        /// <summary>
        /// The condition is found again by matching the label text against ACIKLAMA, so the first
        /// master entry with that description wins. LoadExpiryDays is what sets the label.
        /// </summary>
        private async void btnSelect_Clicked(object sender, EventArgs e)
        {
            // Ekranda seçili koşulu Master Listeden eşleştiriyoruz
            eKosulMaster mas = string.IsNullOrWhiteSpace(lblPickerCondition.Text)
                                            ? null
                                            : _KosulMasterList.FirstOrDefault(x => x.ACIKLAMA == lblPickerCondition.Text);
            // If the master entry exists but has no general condition, neither branch acts and the
            // popup stays open without any message.
            if (mas != null)
            {
                // Genel Koşul Listesinden vade günlerini ve vadeli fiyat type'ını buluyoruz. Amacımız -> Fiyat Type'ına göre Liste fiyatını bulmak.
                eKosulGenel genelKosulSecilenOwm = (_GenelKosulList == null)
                                            ? null
                                            : _GenelKosulList.FirstOrDefault(x => x.KOSUL_KOD == mas.KOSUL_KOD);

                // Seçilen koşul ve vade bilgisini hazırlayıp popup'ı kapatıyoruz.
                if (genelKosulSecilenOwm != null)
                {
                    // Picker items are the integer term days turned into strings, so parsing them
                    // back gives the days. For example, the item "30" gives 30.
                    int vadeGunleri = (PickerExpiry.SelectedItem == null)
                                        ? 0
                                        : Convert.ToInt32(PickerExpiry.SelectedItem.ToString());

                    // The index picks the matching price-list field, because LoadExpiryDays adds
                    // the four terms in the same order as VADELISTEFIATI1 to 4. For example, index
                    // 2 selects VADELISTEFIATI3.
                    int selectedIndex = (PickerExpiry.SelectedItem == null)
                                        ? 0
                                        : PickerExpiry.SelectedIndex;

                    int priceType = 1;

                    // gelen index değerine göre fiyat tipi seçilir.
                    switch (selectedIndex)
                    {
                        case 0:

                            priceType = genelKosulSecilenOwm.VADELISTEFIATI1;
                            break;

                        case 1:

                            priceType = genelKosulSecilenOwm.VADELISTEFIATI2;
                            break;

                        case 2:

                            priceType = genelKosulSecilenOwm.VADELISTEFIATI3;
                            break;

                        case 3:

                            priceType = genelKosulSecilenOwm.VADELISTEFIATI4;
                            break;

                        // Any index outside 0 to 3 falls back to price type 1.
                        default:
                            priceType = 1;
                            break;
                    }

                    // In this result object, VADEGUNLERI1 holds the chosen term days and
                    // VADEGUNLERI2 holds the price type, not a day count.
                    _selectedValues = new eKosulGenel();
                    _selectedValues.KOSUL_KOD = mas.KOSUL_KOD;
                    _selectedValues.VADEGUNLERI1 = vadeGunleri;
                    _selectedValues.VADEGUNLERI2 = priceType;

                    // Waits briefly before closing the popup.
                    await Task.Delay(100);
                    // Popup'ı kapatıyoruz.
                    await Navigation.PopAllPopupAsync(true);
                }
            }
            else
            {
                // Koşul seçilmemişse kullanıcıdan onay al.
                bool cevap = await DisplayAlert("Uyarı!", "Koşul seçmeden devam ediyorsunuz. Ürünlere özel fiyat uygulanmayacaktır. Emin misiniz?", "Evet", "Hayır");

                if (cevap)
                {
                    // An empty code, unlike a null result, tells the receiver that the user chose
                    // to continue without any condition.
                    _selectedValues = new eKosulGenel();
                    _selectedValues.KOSUL_KOD = "";

                    await Task.Delay(100);
                    // Popup'ı kapatıyoruz.
                    await Navigation.PopAllPopupAsync(true);
                }
            }
        }

        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            // A null result tells the receiver that the popup was dismissed without a choice.
            _selectedValues = null;
            await Task.Delay(100);
            // Popup'ı kapatıyoruz.
            await Navigation.PopAllPopupAsync(true);
        }

        #endregion Control Events

        #region popMusteriList
        /// <summary>
        /// Popup kapanırken seçilen koşul bilgisini MessagingCenter ile gönderir.
        /// </summary>
        protected override void OnDisappearing()
        {
            // Sends whatever _selectedValues holds when the popup goes away. If neither button set
            // it, that value is null.
            MessagingCenter.Send<popFicheCondition, eKosulGenel>(this, "popFicheCondition", _selectedValues);
            base.OnDisappearing();
        }

        /// <summary>
        /// Pop yüklendiğinde MessageCenterdan master conditionu yakalayacak metod.
        /// </summary>
        protected override void OnAppearing()
        {
            // Receives the condition chosen in popConditionList. A null condition clears the term
            // picker, and the label keeps its old text.
            MessagingCenter.Subscribe<popConditionList, eKosulMaster>(this, "popCondition", (page, Condition) =>
            {
                _masterCondition = Condition;

                // Koşul seçilmişse vade günlerini doldur.
                if (_masterCondition != null)
                    LoadExpiryDays();
                else
                    PickerExpiry.Items.Clear();
            });
            base.OnAppearing();
        }

        /// <summary>
        /// PopCondition listeden gelen bilgilere göre vade bilgisini doldurur.
        /// </summary>
        private void LoadExpiryDays()
        {
            // Genel Koşul Listesinden vade günlerini ve vadeli fiyat type'ını buluyoruz. Amacımız -> Fiyat Type'ına göre Liste fiyatını bulmak.
            eKosulGenel genelKosulSecilenCondition = (_GenelKosulList == null)
                                        ? null
                                        : _GenelKosulList.FirstOrDefault(x => x.KOSUL_KOD == _masterCondition.KOSUL_KOD);

            // Koşulun vade günlerini Picker'a doldur.
            if (genelKosulSecilenCondition != null)
            {
                // The label is set only when a general condition exists, so btnSelect can later
                // match it back to the master list.
                lblPickerCondition.Text = _masterCondition.ACIKLAMA;

                PickerExpiry.Items.Clear();

                // The order of these four items must match the VADELISTEFIATI1 to 4 switch in
                // btnSelect_Clicked.
                PickerExpiry.Items.Add(genelKosulSecilenCondition.VADEGUNLERI1.ToString());
                PickerExpiry.Items.Add(genelKosulSecilenCondition.VADEGUNLERI2.ToString());
                PickerExpiry.Items.Add(genelKosulSecilenCondition.VADEGUNLERI3.ToString());
                PickerExpiry.Items.Add(genelKosulSecilenCondition.VADEGUNLERI4.ToString());

                // Preselects the first term, so pressing Select without changing the picker uses
                // index 0 and VADELISTEFIATI1.
                PickerExpiry.SelectedItem = genelKosulSecilenCondition.VADEGUNLERI1.ToString();
            }
            else
            {
                // Koşul genel listede bulunamazsa vade günleri combosunu boşalt.
                PickerExpiry.Items.Clear();
            }
        }
        #endregion popMusteriList

        #region Pop Page Events

        /// <summary>
        /// Koşul seçim popup'ı açar.
        /// </summary>
        private void framePickerCondition_Tapped(object sender, EventArgs e)
        {
            // Opens the condition list on the main thread after a short delay. Its choice returns
            // through the subscription set up in OnAppearing.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new popConditionList());
            });
        }

        #endregion Pop Page Events
    }
}
