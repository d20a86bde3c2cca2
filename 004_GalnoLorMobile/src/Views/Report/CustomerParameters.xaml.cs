/*
 * Collects the inputs for one customer report and opens that report. The constructor takes an
 * eReportParameter, shows or hides sections of the form according to its ReportName, and fills in
 * a starting date range. It also fills the active user's fixed special codes into the form and
 * locks those fields. While the page is visible, MessagingCenter callbacks from the customer,
 * special code and salesman picker popups write the picked values into the fields. Tapping show,
 * email or share copies the fields back into the same parameter object, then either pushes a
 * ReportPage typed by ReportName or hands the object to the email popup or the file download and
 * share flow.
 */
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.ShareDialog;
using GalnoLor.EntityMain.Report.Customer.Balance;
using GalnoLor.Mobile.Model.Report.Customer.Collection.CollectionDetail;
using GalnoLor.Mobile.Model.Report.Customer.Collection.CollectionSummary;
using GalnoLor.Mobile.Model.Report.Customer.DailyTransaction;
using GalnoLor.Mobile.Model.Report.Customer.Extre;
using GalnoLor.Mobile.Model.Report.Customer.FicheCost;
using GalnoLor.Mobile.Model.Report.FicheGeneral;
using GalnoLor.Mobile.Model.Report.Customer.CheckBond;
using GalnoLor.Mobile.Model.Report.Customer.NotSales;
using GalnoLor.Mobile.Model.Report.Customer.TopStock;
using GalnoLor.Mobile.Model.Report.Customer.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Order.Pending;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerParameters : mCntPage
    {
        /// <summary>
        /// The parameter object received from the caller. The page writes every choice into this
        /// same instance, and then passes it to ReportPage, SendReportEmail or DownloadFile.
        /// </summary>
        eReportParameter _Parameters;
        /// <summary>
        /// These say which field the next picker result fills. The customer callback acts only on 1
        /// or 2, and the special code callback only on 1 to 5. Any other value, including the
        /// starting -1, makes a picked result change nothing.
        /// </summary>
        int customerCardOrder = -1, specodeOrder = -1;
        public CustomerParameters(eReportParameter Parameters)
        {
            // This is stored before the calls below run, because setElementScreenShow reads
            // ReportName, CustomerCode and IsEMailVisible from it.
            _Parameters = Parameters;

            // The XAML controls exist only after this call, so it must come before the two setup
            // methods that write to them.
            InitializeComponent();
            Title = "Rapor Parametreleri";
            setElementScreenShow();
            SetSpecodesValue();
            // The handler is attached only after setElementScreenShow has set SelectedSegment
            // through GetBeginnerDate. It therefore does not run for that first selection, and
            // GetBeginnerDate already fills both dates itself.
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// This recomputes both date pickers from the chosen segment. sData supplies the range as
        /// two screen-formatted strings, and they are parsed back into DateTime values.
        /// </summary>
        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string date1 = "", date2 = "";
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out date1, out date2);
            dtDate1.Date = sData.DateTimeFromScreen(date1); dtDate2.Date = sData.DateTimeFromScreen(date2);
        }

        protected override void OnAppearing()
        {
            try
            {
                // Handles a customer picked in popCustomerCard. For field 1 it also copies the
                // customer's e-mail address into _Parameters, so the email flow can use it. A null
                // customer clears the chosen field and, for field 1, clears that address as well.
                MessagingCenter.Subscribe<popCustomerCard, eCustomerCard>(this, "popCustomer",
                (page, customer) =>
                {
                    if (customer != null)
                    {
                        switch (customerCardOrder)
                        {
                            case 1:
                                txtCardCode.Text = customer.CardDefination.CODE;
                                lblCardName.Text = customer.CardDefination.DEFINITION_;
                                _Parameters.EmailAddress = customer.CardDefination.EMAILADDR;
                                break;
                            case 2:
                                txtCardCode2.Text = customer.CardDefination.CODE;
                                lblCardName2.Text = customer.CardDefination.DEFINITION_;
                                break;
                        }
                    }
                    else
                        switch (customerCardOrder)
                        {
                            case 1:
                                txtCardCode.Text = "";
                                lblCardName.Text = "";
                                _Parameters.EmailAddress = "";
                                break;
                            case 2:
                                txtCardCode2.Text = "";
                                lblCardName2.Text = "";
                                break;
                        }
                });

                // Handles a special code picked in popSpecodes. Only the code text is kept. A null
                // result clears whichever of the five fields specodeOrder points at.
                MessagingCenter.Subscribe<popSpecodes, eSpecodes>(this, "popSpecode",
                (page, specodes) =>
                {
                    if (specodes != null)
                    {
                        switch (specodeOrder)
                        {
                            case 1:
                                txtSpecode1.Text = specodes.SPECODE;
                                break;
                            case 2:
                                txtSpecode2.Text = specodes.SPECODE;
                                break;
                            case 3:
                                txtSpecode3.Text = specodes.SPECODE;
                                break;
                            case 4:
                                txtSpecode4.Text = specodes.SPECODE;
                                break;
                            case 5:
                                txtSpecode5.Text = specodes.SPECODE;
                                break;
                        }
                    }
                    else
                        switch (specodeOrder)
                        {
                            case 1:
                                txtSpecode1.Text = "";
                                break;
                            case 2:
                                txtSpecode2.Text = "";
                                break;
                            case 3:
                                txtSpecode3.Text = "";
                                break;
                            case 4:
                                txtSpecode4.Text = "";
                                break;
                            case 5:
                                txtSpecode5.Text = "";
                                break;
                        }
                });

                // A salesman pick has a single target field, so no order value is checked. A null
                // result empties the field.
                MessagingCenter.Subscribe<popSalesmanCard, eSalesman>(this, "popSalesman",
                (page, salesman) =>
                {
                    if (salesman != null)
                    {
                        txtSalesmanCode.Text = salesman.CODE;
                    }
                    else
                        txtSalesmanCode.Text = "";
                });
            }
            catch (Exception) { }
            base.OnAppearing();
        }
        /// <summary>
        /// Removes the three subscriptions made in OnAppearing using the same sender types and
        /// message names. This keeps one subscription for each appearance and stops popup results
        /// from reaching the page while it is hidden.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                MessagingCenter.Unsubscribe<popCustomerCard, eCustomerCard>(this, "popCustomer");
                MessagingCenter.Unsubscribe<popSpecodes, eSpecodes>(this, "popSpecode");
                MessagingCenter.Unsubscribe<popSalesmanCard, eSalesman>(this, "popSalesman");
            }
            catch (Exception) { }
            base.OnDisappearing();
        }
        /// <summary>
        /// Sets both date pickers to the range that sData gives for segment Type, then selects that
        /// segment so the control matches the dates. It is called with 0, 2 or 3, depending on the
        /// report.
        /// </summary>
        void GetBeginnerDate(int Type)
        {
            string date1 = "", date2 = "";
            sData.GetDateStringForReport(Type, out date1, out date2);
            dtDate1.Date = sData.DateTimeFromScreen(date1); dtDate2.Date = sData.DateTimeFromScreen(date2);
            SegDateControl.SelectedSegment = Type;
        }

        /// <summary>
        /// If the user has isActiveCSpecodes, the salesman code and the five special codes come
        /// from the user's details. A field is disabled only when its value is not blank. For
        /// example, CSpecode1 "A1" fills and locks txtSpecode1, while an empty CSpecode2 leaves
        /// txtSpecode2 empty and editable.
        /// </summary>
        void SetSpecodesValue()
        {
            if (sData.ActiveUser != null)
            {
                eUser system = sData.ActiveUser;
                if (system.UserDetail.isActiveCSpecodes)
                {
                    txtSalesmanCode.Text = system.UserDetail.CSPlasiyerCode;
                    txtSalesmanCode.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSPlasiyerCode);
                    txtSpecode1.Text = system.UserDetail.CSpecode1;
                    txtSpecode1.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSpecode1);
                    txtSpecode2.Text = system.UserDetail.CSpecode2;
                    txtSpecode2.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSpecode2);
                    txtSpecode3.Text = system.UserDetail.CSpecode3;
                    txtSpecode3.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSpecode3);
                    txtSpecode4.Text = system.UserDetail.CSpecode4;
                    txtSpecode4.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSpecode4);
                    txtSpecode5.Text = system.UserDetail.CSpecode5;
                    txtSpecode5.IsEnabled = string.IsNullOrWhiteSpace(system.UserDetail.CSpecode5);
                }
            }
        }
        /// <summary>
        /// Shapes the form for each report. The email and share sections both follow
        /// IsEMailVisible. Most cases copy the passed customer into the first card field, and into
        /// the second one when the report takes a range of two codes. Single-customer reports hide
        /// the second card and the special codes.
        /// </summary>
        void setElementScreenShow()
        {
            stackSendEmail.IsVisible = _Parameters.IsEMailVisible;
            stackShare.IsVisible = _Parameters.IsEMailVisible;
            switch (_Parameters.ReportName)
            {
                case "CariBakiyeListe":
                    // The balance list hides every date section and shows the balance type
                    // switches instead.
                    stackMainDate.IsVisible = false;stackBaslangicTarih.IsVisible = false;stackBitisTarih.IsVisible = false;
                    stackBalanceType.IsVisible = true;
                    stackCardCode.Padding = new Thickness(10, 10, 10, 0);
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    // The dates are set here even though their sections are hidden, so Date1 and
                    // Date2 still get a value when the report is requested.
                    GetBeginnerDate(3);
                    break;
                case "CariExtre":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "StokluCariExtre":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "FisMaliyet":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(2);
                    break;
                case "TahsilatDetayListe":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "TahsilatOzetListe":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    GetBeginnerDate(3);
                    break;
                case "CariHareketListe":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    GetBeginnerDate(3);
                    break;
                case "CariStokTercih":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "HareketGormeyenCariler":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    GetBeginnerDate(3);
                    break;
                // Top-selling and top-buying reports take no customer code and are filtered only
                // by special codes. Both card sections are hidden.
                case "EncokSatisYapilanCari":
                    stackCardCode.IsVisible = false;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = true;
                    GetBeginnerDate(3);
                    break;
                case "EncokAlimYapilanCari":
                    stackCardCode.IsVisible = false;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = true;
                    GetBeginnerDate(3);
                    break;
                case "MusteriCekSenetListe":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "SiparisListesi":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    stackSpecode.IsVisible = false;
                    // Order, invoice and waybill lists start at segment 0. Pending lists and most
                    // other reports start at 3.
                    GetBeginnerDate(0);
                    break;
                case "BekleyenSiparisler":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "FaturaListesi":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(0);
                    break;
                case "IrsaliyeListesi":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(0);
                    break;
                case "BekleyenIrsaliyeler":
                    txtCardCode.Text = _Parameters.CustomerCode; lblCardName.Text = _Parameters.CustomerName;
                    txtCardCode2.Text = _Parameters.CustomerCode; lblCardName2.Text = _Parameters.CustomerName;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                // An unknown report name keeps the layout defined in XAML and only gets the
                // segment 3 date range.
                default:
                    GetBeginnerDate(3);
                    break;
            }
        }
        /// <summary>
        /// Checks server reachability first and returns with a message if it fails. Otherwise it
        /// copies every form value into _Parameters and pushes a ReportPage. The second ReportPage
        /// argument is a fresh line object whose type depends on ReportName.
        /// </summary>
        async void imgShowReport_Tapped(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);
            if (!await sData.isServerConnected())
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı..");
                return;
            }
            // Each picker's date is turned into the screen format string and parsed back through
            // sData, so Date1 and Date2 follow the same conversion used elsewhere for screen
            // dates.
            _Parameters.Date1 = sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.Date2 = sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.CustomerCode = txtCardCode.Text;
            _Parameters.CustomerCode2 = txtCardCode2.Text;
            // Branch and department come from the logged-in user, not from the form. This line
            // reads sData.ActiveUser without a null check.
            _Parameters.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
            _Parameters.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
            _Parameters.SalesmanCode = txtSalesmanCode.Text;
            _Parameters.Specode1 = txtSpecode1.Text;
            _Parameters.Specode2 = txtSpecode2.Text;
            _Parameters.Specode3 = txtSpecode3.Text;
            _Parameters.Specode4 = txtSpecode4.Text;
            _Parameters.Specode5 = txtSpecode5.Text;
            // With fixed special codes active, the user's salesman code replaces whatever is in
            // the text box, and the user's CSqlQuery is passed along as well.
            if (sData.ActiveUser.UserDetail.isActiveCSpecodes)
            {
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.CSPlasiyerCode;
                _Parameters.CSqlQuery = sData.ActiveUser.UserDetail.CSqlQuery;
            }
            // Only the first card's name is sent. The second card's name is never copied.
            _Parameters.CustomerName = lblCardName.Text;
            _Parameters.DebitBalance = rbDebitBalance.IsToggled;
            _Parameters.CreditBalance = rbCreditBalance.IsToggled;
            _Parameters.NoBalance = rbNoBalance.IsToggled;

            // CariExtre, StokluCariExtre, TahsilatDetayListe and CariStokTercih need a customer
            // code. When it is blank they hide the indicator, show a message and return before
            // navigating.
            switch (_Parameters.ReportName)
            {
                case "CariBakiyeListe":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCBalanceLines()));
                    break;
                case "CariExtre":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return;
                    }
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCExtreLines()));
                    break;
                case "StokluCariExtre":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return;
                    }
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCExtreLines()));
                    break;
                case "FisMaliyet":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCFicheCostLines()));
                    break;
                case "TahsilatDetayListe":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return;
                    }
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCColDetailLines()));
                    break;
                case "TahsilatOzetListe":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCColSummaryLines()));
                    break;
                case "CariHareketListe":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCDailyTransLines()));
                    break;
                case "CariStokTercih":
                    if (string.IsNullOrWhiteSpace(_Parameters.CustomerCode))
                    {
                        sData.hideIndicator(indicator);
                        sData.ShortMessage("Cari kodu boş bırakılamaz..");
                        return;
                    }
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCTopStockLines()));
                    break;
                case "HareketGormeyenCariler":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCNotSalesLines()));
                    break;
                // Both top-customer reports use the same line type. They differ only by
                // ReportName, which stays in _Parameters.
                case "EncokSatisYapilanCari":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCTopSale_BuyLines()));
                    break;
                case "EncokAlimYapilanCari":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCTopSale_BuyLines()));
                    break;
                case "MusteriCekSenetListe":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eCCheckBondLines()));
                    break;
                // The order, invoice and waybill lists all use eTempFiche as their line type.
                case "SiparisListesi":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eTempFiche()));
                    break;
                case "BekleyenSiparisler":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eOrderPendingLines()));
                    break;
                case "FaturaListesi":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eTempFiche()));
                    break;
                case "IrsaliyeListesi":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eTempFiche()));
                    break;
                // No page is pushed for this report name, so the tap only hides the indicator
                // again.
                case "BekleyenIrsaliyeler":
                    break;
            }
            // This runs after the awaited push has finished, so the indicator stays visible while
            // ReportPage is being created and pushed.
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// The popup opens only when PrepareEmailOrCreateFile returns true. SendEmail is set first,
        /// so SendReportEmail receives the parameters already marked for e-mail. The indicator is
        /// hidden whatever the result.
        /// </summary>
        async void imgSendEmail_Tapped(object sender, EventArgs e)
        {
            if (await PrepareEmailOrCreateFile())
            {
                _Parameters.SendEmail = true;
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new SendReportEmail(_Parameters));
            }
            await Task.Delay(50);
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Needs storage permission and returns at once if the check fails. After a successful
        /// prepare it downloads the report into the share folder and opens the platform share sheet
        /// on that file.
        /// </summary>
        async void imgShare_Tapped(object sender, EventArgs e)
        {
            if (!await Permissions.CheckPermissions(Permission.Storage))
            {
                return;
            }
            if (await PrepareEmailOrCreateFile())
            {
                // DownloadFile is disposable, and the using block disposes it once the download
                // and share have finished.
                using (DownloadFile dFile = new DownloadFile())
                {
                    _Parameters.SendEmail = false;
                    // FileType is forced to "PDF" just before the extension is chosen, so the
                    // extension is always ".pdf". For example, a ReportName of "CariExtre" gives
                    // the path share folder plus "CariExtre.pdf".
                    _Parameters.FileType = "PDF";
                    string path = dFile.GetSharePath();
                    string fileType = _Parameters.FileType == "PDF" ? ".pdf" : _Parameters.FileType == "EXCEL" ? ".xlsx" : "";
                    string filePath = Path.Combine(path, _Parameters.ReportName + fileType);
                    // The file is downloaded into the folder only, not to filePath. The share step
                    // below uses filePath, so it relies on the download naming the file from
                    // ReportName and the extension.
                    bool isSuccess = await dFile.DownloadFilesForReport(indicator, _Parameters, path);
                    if (isSuccess)
                    {
                        // IShare is resolved through the Xamarin.Forms DependencyService, so each
                        // platform supplies its own share sheet, shown with the titles "Paylaş"
                        // and "Dosya".
                        IShare share = Xamarin.Forms.DependencyService.Get<IShare>();
                        await Task.Delay(100);
                        await share.Show("Paylaş", "Dosya", filePath);
                    }
                }
            }
            // The indicator is hidden in every case: after sharing, after a failed download, or
            // when preparation returns false.
            await Task.Delay(50);
            sData.hideIndicator(indicator);
        }
      
    }
}
