/*
 * A Xamarin.Forms page that builds a collection or payment entry form for one customer. The
 * `Source` code, and for `Source` 5 the `Type`, decide the title, labels and visible input
 * sections. The constructor fills the currency picker from the local database and calls
 * `GetProjectList` and `GetContractList`. It then starts `SetCashBankCode`, which shows the first
 * cash card and, when that card carries a currency, selects it and stores today's rate. While the
 * page is shown for sources 38, 39 and 40, a "popCash" message from `popCashBankCard` can replace
 * that card using the same currency steps; `OnDisappearing` removes the subscription.
 */
using GalnoLor.EntityMain.Cash.CashCard;
using GalnoLor.EntityMain.Collection;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.Worker;
using GalnoLor.Mobile.Worker.Cash;
using GalnoLor.Mobile.Worker.Customer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.Mobile.Worker.Bank;
using GalnoLor.EntityMain.Common.Contract;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Bank.BankCard;

namespace GalnoLor.Mobile.Views.Collection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CollectionDetail : CustomControls.mCntPage
    {
        /// <summary>
        /// Set by the constructor; decides which sections appear, whether a cash card is loaded,
        /// and which message is subscribed and unsubscribed.
        /// </summary>
        int _Source = -1;
        int _Type = -1;
        /// <summary>
        /// Code of the current cash card: set from the first listed card or a "popCash" message,
        /// and reset to "" when the message carries null.
        /// </summary>
        string _CardCode = "";
        eCustomerCardDefination _Customer;
        List<eCurrencyCode> _CurrencyList;
        List<eProject> _ProjectList;
        List<eContract> _ContractList;
        /// <summary>
        /// Today's rate for the cash card's currency from the local database; set to 0 for `Source`
        /// 5 and left unchanged when the card has no currency.
        /// </summary>
        double _CurrencyRate;
        public CollectionDetail(eCustomerCardDefination Customer, int Source, int Type)
        {
            _Customer = Customer;
            _Source = Source;
            _Type = Type;
            InitializeComponent();
            // Both totals stay read-only until `OnAppearing` finishes and re-enables them.
            txtTotal.IsEditable = false;
            txtCurrencyTotal.IsEditable = false;
            using (CurrencyLocalDB cW = new CurrencyLocalDB())
            {
                _CurrencyList = cW.GetCurrencyCodes();
                // Picker items follow the list order; a null or empty list leaves the picker
                // empty, and later currency matching then shows a message instead.
                if (_CurrencyList != null && _CurrencyList.Count > 0)
                {
                    for (int i = 0; i < _CurrencyList.Count; i++)
                        PickerCurrencyCode.Items.Add(_CurrencyList[i].CURCODE);
                }

            }

            if (_Source == 5)
            {
                PickerCurrencyCode.SelectedItem = "TL";
                _CurrencyRate = 0;
            }
            // These run before the `ProjectCode` lookup below, which reads `_ProjectList`.
            GetProjectList();
            GetContractList();
           

            // A `Source` outside these four cases leaves every section in its XAML state and the
            // title unset.
            switch (_Source)
            {
                case 38:
                    {
                        Title = "Nakit Tahsilat";
                        stackCardCode.IsVisible = true;
                        stackCheckBond.IsVisible = false;
                        stackContract.IsVisible = false;
                        stackInstallment.IsVisible = false;
                        stackCreditCard.IsVisible = false;
                        lblCardCode.Text = "KASA KODU";
                        break;
                    }
                case 39:
                    {
                        stackCardCode.IsVisible = true;
                        stackCheckBond.IsVisible = false;
                        stackContract.IsVisible = true;
                        stackInstallment.IsVisible = true;
                        stackCreditCard.IsVisible = true;
                        Title = "Kredi Kart Tahsilatı";
                        lblCardCode.Text = "KASA KODU";
                        break;
                    }
                case 40:
                    {
                        stackCardCode.IsVisible = true;
                        stackCheckBond.IsVisible = false;
                        stackContract.IsVisible = false;
                        stackInstallment.IsVisible = false;
                        stackCreditCard.IsVisible = false;
                        Title = "Nakit Ödeme";
                        lblCardCode.Text = "KASA KODU";
                        break;
                    }
                case 5:
                    {
                        stackCardCode.IsVisible = false;
                        stackCheckBond.IsVisible = true;
                        stackContract.IsVisible = false;
                        stackInstallment.IsVisible = false;
                        stackCreditCard.IsVisible = false;
                        // Only this case hides the document number section.
                        stackDocumentNumber.IsVisible = false;
                        // Type 1 gets the first title and header; every other value falls to the
                        // else branch.
                        if (Type == 1)
                        {
                            Title = "Çek Tahsilatı";
                            lblCheckBondHeader.Text = "ÇEK NO";

                        }
                        else
                        {
                            Title = "Senet Tahsilatı";
                            lblCheckBondHeader.Text = "SENET NO";
                        }
                        break;
                    }
            }

            lblCustomerCode.Text = _Customer.CODE;
            lblCustomerName.Text = _Customer.DEFINITION_;
            // Today's date is formatted as yyyy-MM-dd and read back through
            // `sData.DateTimeFromDatabase` before it is shown.
            dtExpDate.Date = sData.DateTimeFromDatabase(DateTime.Now.Date.ToString("yyyy-MM-dd"));
            // Async void and not awaited: the constructor goes on, and the card fields are filled
            // when the awaited card list returns.
            SetCashBankCode();
            PickerCurrencyCode.IsEnabled = _Source == 5;
            // Selects the project whose `CODE` equals the user's `ProjectCode` by its `NAME`; with
            // no match, or a null list, the picker is left as it is.
            if (!string.IsNullOrWhiteSpace(sData.ActiveUser.UserDetail.ProjectCode))
            {
                var Project = _ProjectList == null ? null : _ProjectList.FirstOrDefault(x => x.CODE == sData.ActiveUser.UserDetail.ProjectCode);
                if (Project != null)
                    PickerProject.SelectedItem = Project.NAME;
            }
            sData.hideIndicator(indicator);

        }
        private async void SetCashBankCode()
        {
            using (wCashManager cW = new wCashManager())
            {
                using (wBankManager bW = new wBankManager())
                {
                    // Other sources skip the cash card lookup entirely.
                    if (_Source == 38 || _Source == 40 || _Source == 39)
                    {

                        var CashCards = await cW.cashCardList();
                        if (CashCards != null && CashCards.Count > 0)
                        {
                            // Only the first card is used; a null or empty list leaves the card
                            // fields blank.
                            var CashCard = CashCards[0];
                            _CardCode = CashCard.CODE;
                            txtCardCode.Text = CashCard.CODE;
                            lblCardName.Text = CashCard.NAME;
                            stackCurrency.IsVisible = false;
                            if (CashCard.CURRENCY > 0)//NAKİT KARTI DÖVİZLİ İŞLEM YAPILACAK ŞEKİLDE TANIMLANMIŞ İSE....
                            {
                                stackCurrency.IsVisible = true;
                                if (_CurrencyList != null && _CurrencyList.Count > 0)
                                {
                                    // The card's `CURRENCY` is matched against `ORDERNUMBER`. For
                                    // example, `CURRENCY` 2 selects the entry with `ORDERNUMBER`
                                    // 2, shows its `CURCODE`, and looks up the rate by its
                                    // `CURNUMBER`.
                                    var CurrencyCode = _CurrencyList.FirstOrDefault(x => x.ORDERNUMBER == (CashCard.CURRENCY));
                                    if (CurrencyCode != null)
                                    {
                                        PickerCurrencyCode.SelectedItem = CurrencyCode.CURCODE;
                                        SetCurrencyRate(CurrencyCode.CURNUMBER);
                                    }
                                    else
                                        sData.ShortMessage(CashCard.CURRENCY + " sıra numaralı dövizin bilgisine ulaşılamadı.");
                                }
                                else
                                    sData.ShortMessage("Döviz listesine ulaşılamadı.");
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Overwrites `_CurrencyRate` with the rate stored for today's date and the given currency
        /// number.
        /// </summary>
        private void SetCurrencyRate(int CurrencyNumber)
        {
            using (CurrencyLocalDB cW = new CurrencyLocalDB())
            {
                _CurrencyRate = cW.GetCurrencyRate(DateTime.Now.Date, CurrencyNumber);
            }
        }
        protected async override void OnAppearing()
        {
            try
            {
                // The handler repeats the `SetCashBankCode` steps for the card picked in
                // `popCashBankCard`, so a picked card replaces the default one.
                if (_Source == 38 || _Source == 40 || _Source == 39)
                    MessagingCenter.Subscribe<popCashBankCard, eCashCard>(this, "popCash", (page, cashCard) =>
           {
               // A null card clears only the code, text and name; the currency section and rate
               // keep their previous values.
               if (cashCard != null)
               {
                   _CardCode = cashCard.CODE;
                   txtCardCode.Text = cashCard.CODE;
                   lblCardName.Text = cashCard.NAME;
                   stackCurrency.IsVisible = false;
                   if (cashCard.CURRENCY > 0)//NAKİT KARTI DÖVİZLİ İŞLEM YAPILACAK ŞEKİLDE TANIMLANMIŞ İSE....
                   {
                       stackCurrency.IsVisible = true;
                       if (_CurrencyList != null && _CurrencyList.Count > 0)
                       {
                           var CurrencyCode = _CurrencyList.FirstOrDefault(x => x.ORDERNUMBER == (cashCard.CURRENCY));
                           if (CurrencyCode != null)
                           {
                               PickerCurrencyCode.SelectedItem = CurrencyCode.CURCODE;
                               SetCurrencyRate(CurrencyCode.CURNUMBER);
                           }
                           else
                               sData.ShortMessage(cashCard.CURRENCY + " sıra numaralı dövizin bilgisine ulaşılamadı.");
                       }
                       else
                           sData.ShortMessage("Döviz listesine ulaşılamadı.");
                   }
               }
               else
               {
                   // Clearing `_CardCode` keeps it in step with the emptied text box.
                   _CardCode = "";
                   txtCardCode.Text = "";
                   lblCardName.Text = "";
               }
           });
            }
            catch (Exception)
            {

            }
            // After a short delay, the customer list page is removed from the navigation stack by
            // its full type name, then the indicator is hidden and totals unlocked.
            await Task.Delay(50);
            sData.RemoveNavigationPage(Navigation, new List<string>() { "GalnoLor.Mobile.Views.Customers.CustomerCardList" });
            sData.hideIndicator(indicator);
            txtTotal.IsEditable = true;
            txtCurrencyTotal.IsEditable = true;
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Mirrors the subscription rule in `OnAppearing`; other sources unsubscribe "popBank"
            // with an `eBankCard` payload, and exceptions from either call are swallowed.
            if (_Source == 38 || _Source == 40 || _Source == 39)
                try
                {
                    MessagingCenter.Unsubscribe<popCashBankCard, eCashCard>(this, "popCash");
                }
                catch (Exception)
                {

                }
            else
                try
                {
                    MessagingCenter.Unsubscribe<popCashBankCard, eBankCard>(this, "popBank");
                }
                catch (Exception)
                {

                }
            base.OnDisappearing();
        }
    }
}
