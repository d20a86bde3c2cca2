/*
 * Loads customer cards for the active user, filters them as search text changes, and sends a
 * tapped card into one of several flows chosen by the source number given to the constructor.
 * Source 0 may run a risk check and then either opens the condition popup or starts a temporary
 * fiche. Source 3 prepares a local visit, source 1 offers detail or report pages, and any other
 * value opens the collection page. The fetched list is kept in customerList, and
 * TxtSearchBar_TextChanged narrows it into the list view. Barcode-scan and condition-popup
 * messages are handled only between OnAppearing and OnDisappearing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Visit;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using System.Threading.Tasks;
using GalnoLor.Mobile.Views.Camera;
using GalnoLor.Mobile.Views.Fiche;
using GalnoLor.EntityMain.Common.Condition;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Views.Visit;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Customers.CustomerDetail;
using GalnoLor.Mobile.Views.Report.Reports;

namespace GalnoLor.Mobile.Views.Customers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerCardList : mCntPage
    {
        /// <summary>
        /// Full result of the last fetch. Filtering always starts from this list, not from what is
        /// displayed. It stays null until a fetch returns, and in barcode mode a blank code never
        /// fetches.
        /// </summary>
        IList<eCustomerCardDefination> customerList;

        /// <summary>
        /// Code of the last tapped card. The selection handler sets it, and the detail, report and
        /// fiche methods read it afterwards.
        /// </summary>
        string _CustomerCode = "";
        /// <summary>
        /// Chooses the flow for a tapped card in lstCustomerCard_ItemSelected and
        /// StartFicheProcess: 0, 1, 3, or any other value.
        /// </summary>
        int _Source;
        /// <summary>
        /// One parameter object filled in stages: the tap adds customer and route fields, the
        /// condition popup adds condition, expiry and price list, and SetTempFiche then receives
        /// it.
        /// </summary>
        eTempFicheParameters _Parameters;
        /// <summary>
        /// Filled only for source 3; SetVisitFiche reads it.
        /// </summary>
        eVisitSP _VisitParameters;
        /// <summary>
        /// Route order number of the last tapped card. It is copied into the fiche or visit
        /// parameters and into the card shown on the detail page.
        /// </summary>
        int RootOrderNumber;

        /// <summary>
        /// A null Parameters is replaced with an empty instance, so later steps can assign its
        /// fields directly. GetCustomerList is async void, so the constructor returns before the
        /// list is loaded.
        /// </summary>
        public CustomerCardList(int Source, eTempFicheParameters Parameters)
        {
            eAuthorization Authorization = sData.ActiveUser.AuthorizationDetail;
            _Source = Source;

            _Parameters = Parameters;

            if (_Parameters == null)
                _Parameters = new eTempFicheParameters();

            InitializeComponent();

            Title = "Cari Kart Listesi";
            btnNewCustomer.IsVisible = Authorization.OpenCustomerCard;

            // When customers must be picked by barcode, typing and the search button are disabled,
            // so a camera scan is the only input. GetCustomerList also skips the fetch when the
            // code is blank.
            if (Authorization.CustomerSelectionByBarcode)
            {
                btnSearch.IsEnabled = false;
                txtSearchBar.IsEnabled = false;
            }

            // The search bar normally holds no text yet. In barcode mode this leaves the list
            // unfetched; otherwise the fetch uses whatever text the bar holds.
            GetCustomerList(txtSearchBar.Text);
        }

        protected override void OnAppearing()
        {
            // A tap disables the list, so it is enabled again here when the page shows after a
            // pushed page returns.
            lstCustomerCard.IsEnabled = true;

            var _Login = sData.ActiveUser;

            // The scanned code is first written into the search bar, which fires the text filter.
            // GetCustomerList then returns at its first await, and clearing the bar fires the
            // filter again. When the fetch finishes, its own filter call runs with the cleared
            // text and shows the whole new list.
            MessagingCenter.Subscribe<CameraPage, string>(this, "scannerSerialKey", (page, _Barcode) =>
            {
                if (!String.IsNullOrWhiteSpace(_Barcode))
                {
                    txtSearchBar.Text = _Barcode;
                    GetCustomerList(_Barcode);
                    txtSearchBar.Text = "";
                }
            });

            // Receives the condition chosen in the popup that StartFicheProcess opened. A null
            // condition changes no parameters and starts no fiche.
            MessagingCenter.Subscribe<popFicheCondition, eKosulGenel>(this, "popFicheCondition", (page, condition) =>
            {
                using (wFicheManager _FicheManager = new wFicheManager())
                {
                    if (condition != null)
                    {
                        // A condition with a code overrides the condition, expiry day and price
                        // list number in the fiche parameters. VADEGUNLERI2 is stored as the list
                        // price number. A blank code also takes these values from the popup, so
                        // nothing from an earlier customer is kept.
                        if (!String.IsNullOrWhiteSpace(condition.KOSUL_KOD))
                        {
                            _Parameters.ConditionCode = condition.KOSUL_KOD;
                            _Parameters.ExpiryDay = condition.VADEGUNLERI1;
                            _Parameters.ListPriceNo = condition.VADEGUNLERI2;
                            // The same _Parameters object, now holding the condition values,
                            // continues the fiche flow.
                            _FicheManager.SetTempFiche(Navigation, indicator, _Source, _Parameters);
                            sData.hideIndicator(indicator);
                        }
                        else
                        {
                            _Parameters.ConditionCode = condition.KOSUL_KOD;
                            _Parameters.ExpiryDay = condition.VADEGUNLERI1;
                            _Parameters.ListPriceNo = condition.VADEGUNLERI2;
                            _FicheManager.SetTempFiche(Navigation, indicator, _Source, _Parameters);
                        }
                    }
                }
            });
            // Hides any indicator still showing, for example one left by the flow that pushed
            // another page.
            sData.hideIndicator(indicator);
        }

        protected override void OnDisappearing()
        {
            lstCustomerCard.IsEnabled = true;

            // Both subscriptions are removed here and added again in OnAppearing, so the handlers
            // are not registered twice after the page shows again.
            MessagingCenter.Unsubscribe<CameraPage, string>(this, "scannerSerialKey");
            MessagingCenter.Unsubscribe<popFicheCondition, eKosulGenel>(this, "popFicheCondition");
            base.OnDisappearing();
        }

        /// <summary>
        /// Shows the indicator and disables the list while a tapped card is handled, so a second
        /// tap cannot start a parallel flow. Every exit clears the selection, waits 50 ms, hides
        /// the indicator and enables the list again, which lets the same row be tapped again. A
        /// null selection, raised when the selection is cleared, falls straight to that tail.
        /// </summary>
        async void lstCustomerCard_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            sData.showIndicator(indicator);
            eCustomerCardDefination _CardDefination = lstCustomerCard.SelectedItem as eCustomerCardDefination;

            if (_CardDefination != null)
            {
                RootOrderNumber = _CardDefination.ROOT_ORDERNUMBER;
                lstCustomerCard.IsEnabled = false;
                _CustomerCode = _CardDefination.CODE;
                // Sources 0 and 3 both continue through StartFicheProcess. The inner check decides
                // whether fiche parameters or visit parameters are filled.
                if (_Source == 0 || _Source == 3)
                {
                    if (_Source == 0)
                    {
                        // The risk check runs only for fiches with InputOutput "C" and for users
                        // whose RiskControl flag is set.
                        if (_Parameters.InputOutput == "C" && sData.ActiveUser.AuthorizationDetail.RiskControl)
                        {
                            bool isError = false;
                            bool isWarning = false;
                            string Message = "";

                            using (wCustomerManager w = new wCustomerManager())
                            {
                                eCustomerCard customerCard = await w.customerCardDetail(_CustomerCode);
                                if (customerCard != null)
                                {
                                    if (customerCard.CustomerRisk != null && customerCard.CustomerRisk.Count > 0)
                                    {
                                        // The total is found by its explanation text. A card that
                                        // has risk rows but none with this text stops the flow
                                        // with a message. A card with no risk rows at all skips
                                        // the check and carries on.
                                        eCustomerAnalyze risk = customerCard.CustomerRisk.FirstOrDefault(x => x.EXPLANATION == "TOPLAM RİSKİ");
                                        if (risk != null)
                                        {
                                            double value = risk.TOTAL;

                                            // Only a positive total is judged. OverRisk 1 blocks
                                            // the fiche, OverRisk 2 asks the user, and any other
                                            // value lets it through. For example, TOTAL 1500.5
                                            // with OverRisk 2 shows the warning with the value
                                            // formatted to two decimals.
                                            if (value > 0)
                                            {
                                                switch (sData.ActiveUser.AuthorizationDetail.OverRisk)
                                                {
                                                    case 1:
                                                        isError = true;
                                                        Message = "Risk limiti aşıldığı için işlem yapamazsınız. (Risk: " + value.ToString("N2") + ")";
                                                        break;
                                                    case 2:
                                                        isWarning = true;
                                                        Message = "Risk limiti aşılıyor. İşleme devam edilsin mi? (Risk: " + value.ToString("N2") + ")";
                                                        break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            sData.ShortMessage("Cari risk toplamı bilgisine ulaşılamadı.");

                                            lstCustomerCard.SelectedItem = null;
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator);
                                            lstCustomerCard.IsEnabled = true;
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    sData.ShortMessage("Cari kart detayına ulaşılamadı.");

                                    lstCustomerCard.SelectedItem = null;
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    lstCustomerCard.IsEnabled = true;
                                    return;
                                }
                            }

                            if (isError)
                            {
                                await DisplayAlert("HATA..", Message, "Tamam");

                                lstCustomerCard.SelectedItem = null;
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                lstCustomerCard.IsEnabled = true;
                                return;
                            }

                            if (isWarning)
                            {
                                // "Vazgeç" makes DisplayAlert return false, which abandons the
                                // fiche. "Devam Et" falls through to fill the parameters.
                                if (!await DisplayAlert("UYARI..", Message, "Devam Et", "Vazgeç"))
                                {
                                    lstCustomerCard.SelectedItem = null;
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    lstCustomerCard.IsEnabled = true;
                                    return;
                                }
                            }
                        }

                        _Parameters.CustomerCode = _CustomerCode;
                        // Route tracking flags come from the user's authorization each time, so a
                        // change in permissions applies from the next tap.
                        _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                        _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                        _Parameters.RootOrderNumber = RootOrderNumber;
                    }
                    else
                    {
                        // Source 3 builds new visit parameters on every tap, with Status 0 and the
                        // same route fields as the fiche path.
                        _VisitParameters = new eVisitSP
                        {
                            CustomerCode = _CustomerCode,
                            Status = 0,
                            RootEnable = sData.ActiveUser.AuthorizationDetail.RootTracking,
                            RootOrderEnable = sData.ActiveUser.AuthorizationDetail.OrderRootTracking,
                            RootOrderNumber = RootOrderNumber
                        };
                    }

                    // The card's CONDITION_CODE is passed on to the condition popup. The indicator
                    // is shown again afterwards, and the common tail below hides it.
                    await StartFicheProcess(_CustomerCode, _CardDefination.CONDITION_CODE);
                    sData.showIndicator(indicator);
                }
                else
                {
                    if (_Source == 1)
                    {
                        // The cancel button returns "Vazgeç", the same as its case.
                        // CustomerCardDetail and CustomerReports are not awaited, so the tail
                        // below clears the selection while their fetch may still be running.
                        var action = await DisplayActionSheet("Seçim.", "Vazgeç", null,
                            "Detaylı Bilgi", "Raporlar");

                        switch (action)
                        {
                            case "Vazgeç":
                                break;
                            case "Detaylı Bilgi":
                                CustomerCardDetail();
                                break;
                            case "Raporlar":
                                CustomerReports();
                                break;
                        }
                    }
                    else
                    {
                        // Any source other than 0, 1 or 3 opens the collection page with the
                        // tapped card definition.
                        await Navigation.PushAsync(new CollectionMain(_CardDefination), true);
                    }
                }
            }

            lstCustomerCard.SelectedItem = null;
            await Task.Delay(50);
            sData.hideIndicator(indicator);
            lstCustomerCard.IsEnabled = true;
        }

        /// <summary>
        /// Fetches the full card for _CustomerCode and copies the route order number from the list
        /// row into its definition before pushing the detail page. If the fetch returns null, it
        /// enables the list and shows a message naming the code.
        /// </summary>
        private async void CustomerCardDetail()
        {
            using (wCustomerManager _CustomerManager = new wCustomerManager())
            {
                eCustomerCard customerCard = await _CustomerManager.customerCardDetail(_CustomerCode);
                if (customerCard != null)
                {
                    customerCard.CardDefination.ROOT_ORDERNUMBER = RootOrderNumber;

                    await Navigation.PushAsync(new pageCustomerDetail(customerCard), true);
                }
                else
                {
                    lstCustomerCard.IsEnabled = true;
                    await Task.Delay(50);
                    sData.ShortMessage(_CustomerCode + " kodlu cari kart detay bilgisine ulaşılamadı.");
                }
            }
        }

        /// <summary>
        /// Uses the same fetch as CustomerCardDetail but opens the report page, leaving the route
        /// order number untouched.
        /// </summary>
        private async void CustomerReports()
        {
            using (wCustomerManager _CustomerManager = new wCustomerManager())
            {
                eCustomerCard customerCard = await _CustomerManager.customerCardDetail(_CustomerCode);
                if (customerCard != null)
                {
                    await Navigation.PushAsync(new CustomerReports(customerCard), true);
                }
                else
                {
                    lstCustomerCard.IsEnabled = true;
                    await Task.Delay(50);
                    sData.ShortMessage(_CustomerCode + " kodlu cari kart detay bilgisine ulaşılamadı.");
                }
            }
        }

        /// <summary>
        /// Styles each list cell as it appears. The icon depends on the e-invoice flag: 0 gives
        /// customerMenu.png and anything else gives eInvoice.png. A positive balance turns the
        /// label green and a negative one red. A zero balance keeps the color set in the XAML. The
        /// label is hidden for users not allowed to see balances.
        /// </summary>
        private void viewCustomerCardList_Appearing(object sender, EventArgs e)
        {
            var _ViewCell = sender as ViewCell;
            var _Customer = _ViewCell.BindingContext as eCustomerCardDefination;

            if (_Customer != null)
            {
                var img = _ViewCell.FindByName<Image>("imgCustomer");
                if (img != null)
                {
                    img.Source = _Customer.IS_EINVOICE == 0 ? "customerMenu.png" : "eInvoice.png";
                }

                var label = _ViewCell.FindByName<Label>("lblCustomerBalance");
                if (label != null)
                {
                    if (sData.ActiveUser.AuthorizationDetail.ShowCustomerBalance)
                    {
                        if (_Customer.BALANCE > 0)
                            label.TextColor = Color.Green;
                        else if (_Customer.BALANCE < 0)
                            label.TextColor = Color.Red;
                    }
                    else
                    {
                        label.IsVisible = false;
                    }
                }
            }
        }

        private void btnSearch_Clicked(object sender, EventArgs e)
        {
            GetCustomerList(txtSearchBar.Text);
        }

        /// <summary>
        /// In barcode mode a blank code skips the fetch, so customerList keeps its previous value
        /// or stays null, and that value is bound again.
        /// </summary>
        async void GetCustomerList(string Code)
        {
            using (wCustomerManager _CustomerManager = new wCustomerManager())
            {
                lblCustomerCount.IsVisible = false;
                sData.showIndicator(indicator);
                if (sData.ActiveUser.AuthorizationDetail.CustomerSelectionByBarcode)
                {
                    if (!String.IsNullOrWhiteSpace(Code))
                        customerList = await _CustomerManager.customerCardList(Code);
                }
                else
                {
                    customerList = await _CustomerManager.customerCardList(Code);
                }
                lstCustomerCard.BindingContext = customerList;
                lstCustomerCard.IsVisible = true;

                // A non-empty result goes through TxtSearchBar_TextChanged, so any current search
                // text filters it at once. That call also replaces the count text set just above.
                if (customerList != null && customerList.Count > 0)
                {
                    lblCustomerCount.Text = "Toplam " + customerList.Count + " kayıt.";

                    TxtSearchBar_TextChanged(null, null);
                }
                else
                {
                    // An empty or null result is shown directly with a zero count, because the
                    // filter would show nothing else.
                    lstCustomerCard.ItemsSource = customerList;
                    lblCustomerCount.Text = "Toplam 0 kayıt.";
                }
                lblCustomerCount.IsVisible = true;
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// For source 0 with conditions enabled, only the popup is pushed here. The fiche then
        /// starts from the "popFicheCondition" message handled in OnAppearing. Without conditions,
        /// SetTempFiche runs at once. Any other source goes to SetVisitFiche, which is not awaited.
        /// </summary>
        private async Task StartFicheProcess(string CustomerCode, string ConditionCode)
        {
            _CustomerCode = CustomerCode;

            using (wCustomerManager _CustomerMan = new wCustomerManager())
            {
                using (wFicheManager _FicheManager = new wFicheManager())
                {
                    if (_Source == 0)
                    {
                        if (sData.ActiveUser.GeneralSettings.UseCondition)
                        {
                            await Navigation.PushPopupAsync(new popFicheCondition(ConditionCode), true);
                        }
                        else
                        {
                            _FicheManager.SetTempFiche(Navigation, indicator, _Source, _Parameters);
                        }
                    }
                    else
                    {
                        SetVisitFiche();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a visit from the local database using _VisitParameters set on the tap. On success
        /// it pushes VisitPage; on failure it shows the message from the operation result.
        /// </summary>
        private async void SetVisitFiche()
        {
            using (VisitLocalDB localVisit = new VisitLocalDB())
            {
                sData.showIndicator(indicator);
                eOperationResult<eVisit> visitResult = localVisit.PrepareVisit(_VisitParameters);

                if (visitResult.IsSucceeded)
                {
                    eVisit visit = visitResult.ReturnData as eVisit;
                    await Task.Delay(50);
                    await Navigation.PushAsync(new VisitPage(visit), true);
                }
                else
                {
                    await Task.Delay(50);
                    sData.ShortMessage(visitResult.Message);
                    return;
                }
                sData.hideIndicator(indicator);
            }
        }

        async void btnNewCustomerClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new NewCustomer(), true);
        }

        async void TapCamera_Tapped(object sender, EventArgs e)
        {
            // Stops if the camera permission check returns false. A scanned code comes back
            // through the "scannerSerialKey" message, not through a return value.
            var permission = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Camera);
            if (!permission) return;

            await Task.Delay(50);
            await Navigation.PushPopupAsync(new CameraPage(), true);
        }

        /// <summary>
        /// Filters the stored full list by the search text against both CODE and DEFINITION_. It
        /// compares lower-case forms, upper-case forms and the raw text, so "abc" matches code
        /// "XABC1". Blank text shows the whole list, and a null list leaves ItemsSource null.
        /// </summary>
        void TxtSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            string SearchText = txtSearchBar.Text;
            IList<eCustomerCardDefination> fList = customerList;

            if (!String.IsNullOrWhiteSpace(SearchText) && customerList != null && customerList.Count > 0)
            {
                fList = fList.Where(c => c.CODE.ToLower().Contains(SearchText.ToLower()) || c.DEFINITION_.ToLower().Contains(SearchText.ToLower())
                    || c.CODE.ToUpper().Contains(SearchText.ToUpper()) || c.DEFINITION_.ToUpper().Contains(SearchText.ToUpper())
                    || c.CODE.Contains(SearchText) || c.DEFINITION_.Contains(SearchText)

                ).ToList();
            }

            if (fList != null)
            {
                // The result is always copied into a new List, so ItemsSource gets a fresh object
                // each time. The count uses N0 grouping, for example 1,250 records.
                List<eCustomerCardDefination> mList = fList.ToList();

                lstCustomerCard.ItemsSource = mList;

                lblCustomerCount.Text = "Toplam " + mList.Count.ToString("N0") + " kayıt";
            }
            else
            {
                lstCustomerCard.ItemsSource = fList;
            }
        }
    }
}
