/*
 * Collects filter values for one of several stock reports, picked by the ReportName in the
 * eReportParameter it receives, and then opens ReportPage, an email popup or a shared PDF. The
 * constructor loads branches and the user's branch warehouses from the local database into
 * pickers, shows or hides input sections for the chosen report, sets default dates and applies the
 * user's preset special codes. While the page is visible it listens on MessagingCenter for the
 * stock card and special code popups, and stockCardOrder and specodeOrder decide which field takes
 * each result. The show action copies the control values back into _Parameters before navigating.
 * The email and share actions pass _Parameters on only after PrepareEmailOrCreateFile returns
 * true.
 */
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.ShareDialog;
using GalnoLor.Mobile.Model.Report.Stock.Balance;
using GalnoLor.Mobile.Model.Report.Stock.Cost;
using GalnoLor.Mobile.Model.Report.Stock.Extre;
using GalnoLor.Mobile.Model.Report.Stock.StockInWarehouse;
using GalnoLor.Mobile.Model.Report.Stock.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Stock.WareHouseBalance;
using GalnoLor.Mobile.SQLiteManager.General;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using SegmentedControl.FormsPlugin.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StockParameters : CustomControls.mCntPage
    {
        /// <summary>
        /// The report request that this page reads its defaults from and writes the user's choices
        /// into before handing it on.
        /// </summary>
        eReportParameter _Parameters;
        List<StockCost> _stockCost;
        List<eWareHouse> _WarehouseList;
        List<eBranch> _BranchList;
        /// <summary>
        /// Slot selectors for the popup callbacks: 1 or 2 targets the first or second card field, 1
        /// to 5 targets a special code box, and any other value, including the initial -1, makes
        /// the callback do nothing.
        /// </summary>
        int stockCardOrder = -1;
        int specodeOrder = -1;

        /// <summary>
        /// Controls exist only after InitializeComponent, so every step that touches a picker or
        /// text box comes after it.
        /// </summary>
        public StockParameters(eReportParameter Parameters)
        {
            _Parameters = Parameters;
            InitializeComponent();
            // The cost list must be built before setElementScreenShow, because the StokEnvanter
            // branch fills PickerCostList from it.
            _stockCost = StockCost();
            Title = "Rapor Parametreleri";
            GetBranchList();
            eBranch branch = Helper.sData.ActiveUser.UserDetail.Branch;
            // The branch picker is selected by display name, so selection depends on the user's
            // branch NAME matching an entry added by GetBranchList.
            if (_BranchList != null && _BranchList.Count > 0) {
                PickerBranchList.SelectedItem = branch.NAME;
            }
            // Warehouses are loaded for the active user's branch, not for whatever the branch
            // picker shows.
            GetWarehouseList(branch.NR);
            if (_WarehouseList != null && _WarehouseList.Count > 0) {
                eWareHouse warehouse = Helper.sData.ActiveUser.UserDetail.Warehouse;
                PickerWarehouseList.SelectedItem = warehouse.NAME;
            }
            // setElementScreenShow runs before SetSpecodesValue, so user preset codes are applied
            // after the per-report layout is set.
            setElementScreenShow();
            SetSpecodesValue();
            // The handler is attached only after setElementScreenShow has set SelectedSegment
            // through GetBeginnerDate, so that initial selection does not fire it; the dates were
            // already filled directly.
            SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            Helper.sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Recomputes both date pickers from the selected segment index, using the same helpers as
        /// GetBeginnerDate.
        /// </summary>
        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string strBegin = "";
            string strEnd = "";
            Helper.sData.GetDateStringForReport(SegDateControl.SelectedSegment, out strBegin, out strEnd);
            dtDate1.Date = Helper.sData.DateTimeFromScreen(strBegin);
            dtDate2.Date = Helper.sData.DateTimeFromScreen(strEnd);
        }

        /// <summary>
        /// Appends each branch name to the picker without clearing it first; _BranchList keeps the
        /// objects so names can be mapped back later.
        /// </summary>
        private void GetBranchList()
        {
            using (GeneralLocalDB DB = new GeneralLocalDB()) {
                _BranchList = DB.GetBranchList();
                if (_BranchList != null) {
                    foreach (eBranch branch in _BranchList) {
                        PickerBranchList.Items.Add(branch.NAME);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the warehouse picker for one branch; the names shown here are later matched
        /// back to _WarehouseList in imgShowReport_Tapped.
        /// </summary>
        private void GetWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB DB = new GeneralLocalDB()) {
                _WarehouseList = DB.GetWareHouseList(BranchNumber);
                // Only the inventory report gets an extra first entry with NR -1, and only when
                // the branch has warehouses. For example, warehouses [A, B] become [Tüm Depolar,
                // A, B], and choosing the first sends WarehouseNR -1.
                if (_Parameters.ReportName == "StokEnvanter" && _WarehouseList != null && _WarehouseList.Count > 0) {
                    _WarehouseList.Insert(0, new eWareHouse { NR = -1, BRANCHNR = BranchNumber, NAME = "Tüm Depolar" });
                }
                // Clearing first lets this method be called again without duplicating names.
                PickerWarehouseList.Items.Clear();
                if (_WarehouseList != null) {
                    foreach (eWareHouse warehouse in _WarehouseList) {
                        PickerWarehouseList.Items.Add(warehouse.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Subscriptions are made on each appearance and removed in OnDisappearing, so repeated
        /// visits do not stack duplicate handlers.
        /// </summary>
        protected override void OnAppearing()
        {
            try {
                // A null stock from the card popup clears the chosen slot instead of filling it.
                MessagingCenter.Subscribe<popStockCard, eStockCardForList>(this, "popStock", (page, stock) => {
                    if (stock != null) {
                        switch (stockCardOrder) {
                            case 1:
                                txtCardCode.Text = stock.CODE;
                                lblCardName.Text = stock.NAME;
                                break;
                            case 2:
                                txtCardCode2.Text = stock.CODE;
                                lblCardName2.Text = stock.NAME;
                                break;
                            default:
                                break;
                        }
                    } else {
                        switch (stockCardOrder) {
                            case 1:
                                txtCardCode.Text = "";
                                lblCardName.Text = "";
                                _Parameters.EmailAddress = "";
                                break;
                            case 2:
                                txtCardCode2.Text = "";
                                lblCardName2.Text = "";
                                break;
                            default:
                                break;
                        }
                    }
                });
                // Same pattern for the five special code boxes: a value fills the slot chosen by
                // specodeOrder, and null empties it.
                MessagingCenter.Subscribe<popSpecodes, eSpecodes>(this, "popSpecode", (page, specodes) => {
                    if (specodes != null) {
                        switch (specodeOrder) {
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
                            default:
                                break;
                        }
                    } else {
                        switch (specodeOrder) {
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
                            default:
                                break;
                        }
                    }
                });
            } catch (Exception) {
            }
            Helper.sData.hideIndicator(indicator);
            base.OnAppearing();
        }

        /// <summary>
        /// Unsubscribing here pairs with the subscriptions in OnAppearing.
        /// </summary>
        protected override void OnDisappearing()
        {
            try {
                MessagingCenter.Unsubscribe<popStockCard, eStockCardForList>(this, "popStock");
                MessagingCenter.Unsubscribe<popSpecodes, eSpecodes>(this, "popSpecode");
            } catch (Exception) {
            }
            base.OnDisappearing();
        }

        /// <summary>
        /// Fills both date pickers for a period index and selects that segment so the control and
        /// the dates agree.
        /// </summary>
        private void GetBeginnerDate(int Type)
        {
            string strBegin = "";
            string strEnd = "";
            Helper.sData.GetDateStringForReport(Type, out strBegin, out strEnd);
            dtDate1.Date = Helper.sData.DateTimeFromScreen(strBegin);
            dtDate2.Date = Helper.sData.DateTimeFromScreen(strEnd);
            SegDateControl.SelectedSegment = Type;
        }

        /// <summary>
        /// Applies the user's stored special codes when they are switched on. A box with a preset
        /// value is locked, and a blank one stays editable. When they are off, the boxes keep
        /// whatever they already hold.
        /// </summary>
        private void SetSpecodesValue()
        {
            if (Helper.sData.ActiveUser != null) {
                eUser UserInf = Helper.sData.ActiveUser;
                if (UserInf.UserDetail.isActiveSSpecodes) {
                    txtSpecode1.Text = UserInf.UserDetail.SSpecode1;
                    txtSpecode1.IsEnabled = string.IsNullOrWhiteSpace(UserInf.UserDetail.SSpecode1);
                    txtSpecode2.Text = UserInf.UserDetail.SSpecode2;
                    txtSpecode2.IsEnabled = string.IsNullOrWhiteSpace(UserInf.UserDetail.SSpecode2);
                    txtSpecode3.Text = UserInf.UserDetail.SSpecode3;
                    txtSpecode3.IsEnabled = string.IsNullOrWhiteSpace(UserInf.UserDetail.SSpecode3);
                    txtSpecode4.Text = UserInf.UserDetail.SSpecode4;
                    txtSpecode4.IsEnabled = string.IsNullOrWhiteSpace(UserInf.UserDetail.SSpecode4);
                    txtSpecode5.Text = UserInf.UserDetail.SSpecode5;
                    txtSpecode5.IsEnabled = string.IsNullOrWhiteSpace(UserInf.UserDetail.SSpecode5);
                }
            }
        }

        /// <summary>
        /// The email and share sections share one visibility flag. Each report name then hides the
        /// dates, card fields or code filters it does not use and shows the extra selectors it
        /// needs. An unknown name keeps the default layout and uses period index 3.
        /// </summary>
        private void setElementScreenShow()
        {
            stackSendEmail.IsVisible = _Parameters.IsEMailVisible;
            stackShare.IsVisible = _Parameters.IsEMailVisible;

            string ReportType = _Parameters.ReportName;
            switch (ReportType) {
                case "StokBakiye":
                    stackMainDate.IsVisible = false;
                    stackBaslangicTarih.IsVisible = false;
                    stackBitisTarih.IsVisible = false;
                    stackBalanceType.IsVisible = true;
                    stackCardCode.Padding = new Thickness(10, 10, 10, 0);
                    txtCardCode.Text = _Parameters.StockCode;
                    lblCardName.Text = _Parameters.StockName;
                    txtCardCode2.Text = _Parameters.StockCode;
                    lblCardName2.Text = _Parameters.StockName;
                    // Date pickers are still filled even when their section is hidden, so Date1
                    // and Date2 always get values when the report is sent.
                    GetBeginnerDate(3);
                    break;
                case "StokExtre":
                    txtCardCode.Text = _Parameters.StockCode;
                    lblCardName.Text = _Parameters.StockName;
                    stackCardCode2.IsVisible = false;
                    stackSpecode.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "UrunHangiDepolarda":
                    stackMainDate.IsVisible = false;
                    stackBaslangicTarih.IsVisible = false;
                    stackBitisTarih.IsVisible = false;
                    stackCardCode.Padding = new Thickness(10, 10, 10, 0);
                    txtCardCode.Text = _Parameters.StockCode;
                    lblCardName.Text = _Parameters.StockName;
                    txtCardCode2.Text = _Parameters.StockCode;
                    lblCardName2.Text = _Parameters.StockName;
                    GetBeginnerDate(3);
                    break;
                case "DepodakiUrunler":
                    stackMainDate.IsVisible = false;
                    stackBaslangicTarih.IsVisible = false;
                    stackBitisTarih.IsVisible = false;
                    stackBranchList.Padding = new Thickness(10, 10, 10, 0);
                    stackBranchList.IsVisible = true;
                    stackWareHouseList.IsVisible = true;
                    txtCardCode.Text = _Parameters.StockCode;
                    lblCardName.Text = _Parameters.StockName;
                    txtCardCode2.Text = _Parameters.StockCode;
                    lblCardName2.Text = _Parameters.StockName;
                    GetBeginnerDate(3);
                    break;
                case "HareketGormeyenStoklar":
                    stackCardCode.IsVisible = false;
                    stackCardCode2.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "EncokSatilanStok":
                    stackCardCode.IsVisible = false;
                    stackCardCode2.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                case "EncokAlinanStok":
                    stackCardCode.IsVisible = false;
                    stackCardCode2.IsVisible = false;
                    GetBeginnerDate(3);
                    break;
                // The inventory report shows the cost method, branch and warehouse selectors and
                // is the only case that starts from period index 0.
                case "StokEnvanter":
                    stackMainDate.IsVisible = false;
                    stackBaslangicTarih.IsVisible = false;
                    stackBitisTarih.IsVisible = false;
                    stackEnvanterTip.Padding = new Thickness(10, 10, 10, 0);
                    stackEnvanterTip.IsVisible = true;
                    stackBranchList.IsVisible = true;
                    stackWareHouseList.IsVisible = true;
                    // The first cost entry is preselected, so CostPrice gets a value even if the
                    // user never opens the picker.
                    foreach (StockCost cost in _stockCost) {
                        PickerCostList.Items.Add(cost.Name);
                    }
                    if (_stockCost != null && _stockCost.Count > 0) {
                        PickerCostList.SelectedItem = _stockCost[0].Name;
                    }
                    txtCardCode.Text = _Parameters.StockCode;
                    lblCardName.Text = _Parameters.StockName;
                    txtCardCode2.Text = _Parameters.StockCode;
                    lblCardName2.Text = _Parameters.StockName;
                    GetBeginnerDate(0);
                    break;
                default:
                    GetBeginnerDate(3);
                    break;
            }

        }
        private void dtDateBaz_DateSelected(object sender, DateChangedEventArgs e)
        {

        }

        private void frameDateBaz_Tapped(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The fixed cost methods offered for the inventory report; the Name is displayed, and the
        /// Code is sent as CostPrice.
        /// </summary>
        List<StockCost> StockCost()
        {
            List<StockCost> Cost = new List<StockCost>();
            StockCost s1 = new StockCost();
            s1.Code = "YOA";
            s1.Name = "YILLIK ORTALAMA ALIŞ";
            Cost.Add(s1);
            s1 = new StockCost();
            s1.Code = "SA-NET";
            s1.Name = "SON ALIŞ FİYATI (NET FİYAT)";
            Cost.Add(s1);
            s1 = new StockCost();
            s1.Code = "SA-BRUT";
            s1.Name = "SON ALIŞ FİYATI (BRÜT FİYAT)";
            Cost.Add(s1);
            s1 = new StockCost();
            s1.Code = "TA";
            s1.Name = "TANIMLI ALIŞ FİYATI";
            Cost.Add(s1);
            return Cost;
        }

        /// <summary>
        /// Tapping the branch frame opens the picker by focusing it on the UI thread.
        /// </summary>
        private void frameBranch_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                PickerBranchList.Focus();
            });
        }

        /// <summary>
        /// Checks the server first, copies every input into _Parameters, and then opens ReportPage
        /// with the line model that matches ReportName. The indicator is hidden on each exit path.
        /// </summary>
        private async void imgShowReport_Tapped(object sender, EventArgs e)
        {
            Helper.sData.showIndicator(indicator);
            if (!await Helper.sData.isServerConnected()) {
                Helper.sData.hideIndicator(indicator);
                Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı..");
                return;
            }

            // Formats the picker's date part with the screen format and parses it back, so Date1
            // and Date2 hold whatever DateTimeFromScreen yields for that text.
            _Parameters.Date1 = Helper.sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(Helper.sData.DateStringFormatForScreen()));
            _Parameters.Date2 = Helper.sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(Helper.sData.DateStringFormatForScreen()));
            _Parameters.StockCode = txtCardCode.Text;
            _Parameters.StockCode2 = txtCardCode2.Text;
            _Parameters.BranchNR = Helper.sData.ActiveUser.UserDetail.Branch.NR;
            _Parameters.SSpecode1 = txtSpecode1.Text;
            _Parameters.SSpecode2 = txtSpecode2.Text;
            _Parameters.SSpecode3 = txtSpecode3.Text;
            _Parameters.SSpecode4 = txtSpecode4.Text;
            _Parameters.SSpecode5 = txtSpecode5.Text;
            // The user's special code query is passed only when presets are active; otherwise any
            // SSqlQuery already in _Parameters is kept.
            if (Helper.sData.ActiveUser.UserDetail.isActiveSSpecodes) {
                _Parameters.SSqlQuery = Helper.sData.ActiveUser.UserDetail.SSqlQuery;
            }
            // The cost name is mapped back to its code. For example, "SON ALIŞ FİYATI (NET FİYAT)"
            // gives CostPrice "SA-NET". With no selection, CostPrice keeps its previous value.
            String CostText = PickerCostList.SelectedItem == null ? "" : PickerCostList.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(CostText)) {
                StockCost cost = _stockCost == null ? null : _stockCost.FirstOrDefault(x => x.Name == CostText);
                if (cost != null) {
                    _Parameters.CostPrice = cost.Code;
                }
            }
            // The warehouse is found by display name, and the first match wins if names repeat.
            // Its NAME is stored as WarehouseCode.
            String WarehouseText = PickerWarehouseList.SelectedItem == null ? "" : PickerWarehouseList.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(WarehouseText)) {
                eWareHouse ware = _WarehouseList == null ? null : _WarehouseList.FirstOrDefault(f => f.NAME == WarehouseText);
                if (ware != null) {
                    _Parameters.WarehouseNR = ware.NR;
                    _Parameters.WarehouseCode = ware.NAME;
                }
            }
            // The three balance toggles are copied independently, so any combination can be sent.
            _Parameters.DebitBalance = rbDebitBalance.IsToggled;
            _Parameters.CreditBalance = rbCreditBalance.IsToggled;
            _Parameters.NoBalance = rbNoBalance.IsToggled;

            // A report name not listed here navigates nowhere and just hides the indicator.
            string ReportType = _Parameters.ReportName;
            switch (ReportType) {
                case "StokBakiye":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockBalanceLines()));
                    break;
                case "StokExtre":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockExtreLines()));
                    break;
                case "DepodakiUrunler":
                    // The warehouse stock report needs a warehouse; WarehouseCode is filled from
                    // the picker a few lines above.
                    if (string.IsNullOrWhiteSpace(_Parameters.WarehouseCode)) {
                        Helper.sData.hideIndicator(indicator);
                        Helper.sData.ShortMessage("Depo kodu boş bırakılamaz..");
                        return;
                    }
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockWarehouseBalanceLines()));
                    break;
                case "UrunHangiDepolarda":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockInWarehouseLines()));
                    break;
                case "HareketGormeyenStoklar":
                    // This report uses the same line model as StokBakiye, and the ReportName
                    // carried in _Parameters is what differs.
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockBalanceLines()));
                    break;
                case "EncokSatilanStok":
                    // The top sold and top bought reports share one line model and are told apart
                    // only by ReportName.
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockTopSale_BuyLines()));
                    break;
                case "EncokAlinanStok":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockTopSale_BuyLines()));
                    break;
                case "StokEnvanter":
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eStockCostLines()));
                    break;
            }
            Helper.sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Opens the email popup with SendEmail set once preparation succeeds; the indicator is
        /// hidden afterwards either way.
        /// </summary>
        private async void imgSendEmail_Tapped(object sender, EventArgs e)
        {
            if (await PrepareEmailOrCreateFile()) {
                _Parameters.SendEmail = true;
                // The short delays are placed between the indicator changes and the popup
                // navigation.
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new SendReportEmail(_Parameters), true);
            }
            await Task.Delay(50);
            Helper.sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Builds a PDF of the report into the share folder and opens the platform share dialog on
        /// it. Nothing happens without storage permission.
        /// </summary>
        private async void imgShare_Tapped(object sender, EventArgs e)
        {
            if (!await Permissions.CheckPermissions(Permission.Storage)) {
                return;
            }
            if (await PrepareEmailOrCreateFile()) {
                _Parameters.SendEmail = false;
                // The file type is fixed to PDF here, so the extension below always resolves to
                // ".pdf".
                _Parameters.FileType = "PDF";
                using (DownloadFile dFile = new DownloadFile()) {
                    string DirectiryPath = dFile.GetSharePath();
                    // Maps the type to an extension: PDF gives ".pdf", EXCEL gives ".xlsx",
                    // anything else gives none. For example, StokEnvanter becomes
                    // "StokEnvanter.pdf" in the share folder.
                    string extension = _Parameters.FileType == "PDF" ? ".pdf" : _Parameters.FileType == "EXCEL" ? ".xlsx" : "";
                    string filePath = Path.Combine(DirectiryPath, _Parameters.ReportName + extension);

                    // The share dialog opens only when the download reports that the file was
                    // created, and it uses the path built above.
                    bool fileCreated = await dFile.DownloadFilesForReport(indicator, _Parameters, DirectiryPath);
                    if (fileCreated) {
                        IShare share = DependencyService.Get<IShare>();
                        await Task.Delay(100);
                        await share.Show("Paylaş", "Dosya", filePath);
                    }
                }

            } else {
                // On the failed preparation path, the indicator is hidden here after a short
                // delay.
                await Task.Delay(50);
                Helper.sData.hideIndicator(indicator);
            }
        }
    }
}
