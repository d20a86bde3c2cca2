/*
 * Collects the parameters for one of several reports and either opens the report, emails it or
 * shares it as a file. On construction, branch and warehouse pickers are filled from the local
 * database and preset to the active user's branch and warehouse. The report name in the shared
 * eReportParameter decides which inputs are shown and the default date segment. The tap handlers
 * copy the on-screen values back into that same parameter object before passing it on. A salesman
 * chosen in a popup comes back through MessagingCenter while the page is visible.
 */
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Worker.Reports;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using GalnoLor.EntityMain;
using Plugin.Permissions.Abstractions;
using Newtonsoft.Json;
using System.Collections.Generic;
using GalnoLor.EntityMain.Common;
using GalnoLor.Mobile.Helper.ShareDialog;
using Plugin.Messaging;
using GalnoLor.Mobile.CustomControls;
using Syncfusion.SfBusyIndicator.XForms;
using System.IO;
using SegmentedControl.FormsPlugin.Abstractions;
using GalnoLor.Mobile.Views.Report.Reports.OtherReport;

namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OtherReportParameters : CustomControls.mCntPage
    {

        /// <summary>
        /// Supplied by the caller and reused for the page's life; the tap handlers overwrite its
        /// dates, codes and flags, then hand it to the next page or to the download.
        /// </summary>
        private eReportParameter _Parameters;
        
        /// <summary>
        /// Kept in the same order as the items added to PickerBranch, so a picker index also
        /// indexes this list.
        /// </summary>
        private List<eBranch> _BranchList;
        /// <summary>
        /// Replaced each time the warehouse picker is refilled for a branch; may be null if the
        /// local query returns nothing.
        /// </summary>
        private List<eWareHouse> _WarehouseList;

        #region Constructor
        public OtherReportParameters(eReportParameter Parameters)
        {
            // Must be set before setElementScreenShow runs, because that method reads ReportName
            // and IsEMailVisible from it.
            _Parameters = Parameters;
            // Creates the pickers and other controls, so it has to run before any method that
            // fills or reads them.
            InitializeComponent();
            Title = "Parametreler";
            GetBranchList();
            sData.hideIndicator(indicator);

            if (_BranchList != null && _BranchList.Count > 0)
            {
                // Selects by display name, so this only matches if the user's branch name is one
                // of the loaded names.
                PickerBranch.SelectedItem = sData.ActiveUser.UserDetail.Branch.NAME;
            }

            // Loads warehouses for the user's own branch number directly, not through the branch
            // picker.
            GetWarehouseList(sData.ActiveUser.UserDetail.Branch.NR);

            if (_WarehouseList != null && _WarehouseList.Count > 0)
            {
                PickerWarehouse.SelectedItem = sData.ActiveUser.UserDetail.Warehouse.NAME;
            }

            // Runs before ValueChanged is attached, so the dates set by GetBeginnerDate here are
            // not set again by the segment handler.
            setElementScreenShow();
            #region DateControl
            this.SegDateControl.ValueChanged += SegDateControl_ValueChanged;
            #endregion

            // Both pickers are locked or unlocked by the same AuthWarehouse flag.
            PickerBranch.IsEnabled = sData.ActiveUser.AuthorizationDetail.AuthWarehouse;
            PickerWarehouse.IsEnabled = sData.ActiveUser.AuthorizationDetail.AuthWarehouse;
        }

        #endregion

        #region Events

        protected override void OnAppearing()
        {
            try
            {
                // Receives the salesman chosen in popSalesmanCard under the "popSalesman" key. A
                // null salesman clears both the code and the name.
                MessagingCenter.Subscribe<popSalesmanCard, eSalesman>(this, "popSalesman", (page, salesman) =>
                {
                    if (salesman != null)
                    {
                        txtSalesmanCode.Text        = salesman.CODE;
                        lblSalesmanName.Text        = salesman.DEFINITION_;
                    }
                    else
                    {
                        txtSalesmanCode.Text = "";
                        lblSalesmanName.Text = "";
                    }
                });
            }
            catch (Exception ex)
            {
            }
            // The subscription is made on every appearance and removed in OnDisappearing, so the
            // page never holds it while hidden.
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            try
            {
                // Pairs with the Subscribe in OnAppearing, using the same sender type, argument
                // type and key.
                MessagingCenter.Unsubscribe<popSalesmanCard, eSalesman>(this, "popSalesman");
            }
            catch (Exception ex)
            {
            }
            base.OnDisappearing();
        }

        private void SegDateControl_ValueChanged(object sender, EventArgs e)
        {
            string startDateStr = "";
            string EndDateStr = "";

            // Turns the chosen segment index into start and end date strings, which are then
            // parsed back with the screen date format.
            sData.GetDateStringForReport(SegDateControl.SelectedSegment, out startDateStr, out EndDateStr);

            dtDate1.Date = sData.DateTimeFromScreen(startDateStr);
            dtDate2.Date = sData.DateTimeFromScreen(EndDateStr);
        }

        private void GetBranchList()
        {
            using (var LocalDB = new GeneralLocalDB())
            {
                // Each branch NAME is added as a picker item. A null list leaves the picker empty,
                // and the constructor then skips preselection.
                _BranchList = LocalDB.GetBranchList();

                if (_BranchList != null)
                {
                    foreach (var Item in _BranchList)
                    {
                        PickerBranch.Items.Add(Item.NAME);
                    }
                }
            }
        }

        private void GetWarehouseList(int BranchNumber)
        {
            using (var LocalDB = new GeneralLocalDB())
            {
                _WarehouseList = LocalDB.GetWareHouseList(BranchNumber);

                // Cleared first so that switching branches does not leave the previous branch's
                // warehouses in the list.
                PickerWarehouse.Items.Clear();

                if (_WarehouseList != null)
                {
                    foreach (var Item in _WarehouseList)
                    {
                        PickerWarehouse.Items.Add(Item.NAME);
                    }
                }
            }
        }

        private void PickerBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, and _BranchList cannot be indexed with it.
            if (PickerBranch.SelectedIndex != -1)
            {
                // Relies on the picker items and _BranchList sharing order. For example, item 2 in
                // the picker is _BranchList[2].
                eBranch _Branch = _BranchList == null ? null : _BranchList[PickerBranch.SelectedIndex];

                if (_Branch != null)
                {
                    GetWarehouseList(_Branch.NR);
                    // The old warehouse name may not exist in the new branch, so the selection is
                    // dropped. Until one is picked, the tap handlers leave WarehouseCode
                    // unchanged.
                    PickerWarehouse.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Sets both date pickers for a segment index and then selects that segment, so the control
        /// and the dates agree.
        /// </summary>
        private void GetBeginnerDate(int Type)
        {
            string startDateStr = "";
            string EndDateStr = "";

            sData.GetDateStringForReport(Type, out startDateStr, out EndDateStr);

            dtDate1.Date = sData.DateTimeFromScreen(startDateStr);
            dtDate2.Date = sData.DateTimeFromScreen(EndDateStr);

            SegDateControl.SelectedSegment = Type;
        }

        private void setElementScreenShow()
        {
            // Email and share are shown or hidden together, both driven by IsEMailVisible.
            stackSendEmail.IsVisible = _Parameters.IsEMailVisible;
            stackShare.IsVisible = _Parameters.IsEMailVisible;

            switch (_Parameters.ReportName)
            {
                case "SaticiGPSRapor":
                    // satici rapore gidis

                    // tarih kısmını görünmez yapıyoruz
                    stackMainDate.IsVisible         = false;
                    // Only a single start date is offered for this report; the end date stays
                    // hidden.
                    stackBaslangicTarih.IsVisible   = true;
                    stackBitisTarih.IsVisible       = false;
                    // plasiyer kodu padding degistiriliyor
                    stackSalesmanCode.Padding = new Thickness(10, 10, 10, 0);
                    // varsa plasiyer atanmış yalnızca o plasiyer gözükecek ve pasif edilecek
                    txtSalesmanCode.IsEnabled = !sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                    // The field is prefilled with the user's own salesman code. When OnlyOwnFiches
                    // is set, the field is also disabled, so that code cannot be changed.
                    txtSalesmanCode.Text = sData.ActiveUser.UserDetail.Salesman.CODE;

                    // şube ve depo bilgileri görünmez yapılıyor
                    stackBranch.IsVisible       = false;
                    stackWarehouse.IsVisible    = false;

                    // This report starts on segment 0.
                    GetBeginnerDate(0);
                    break;
                case "ZiyaretListesi":
                    // ziyaret listesine gidis
                    stackDateGroup.IsVisible        = true;           //ust grup datetime gorunuyor
                    stackBaslangicTarih.IsVisible   = true;           // baslangic tarihi gorunuyor
                    stackBitisTarih.IsVisible       = true;           // bitis tarihi gorunuyor
                    // A bottom margin is added only here, because this is the branch where the
                    // end-date stack is the last visible input.
                    stackBitisTarih.Margin          = new Thickness(0, 0, 0, 10);
                    // A visit list needs only a date range, so salesman, branch and warehouse are
                    // all hidden.
                    stackSalesmanCode.IsVisible = false;
                    stackBranch.IsVisible       = false;
                    stackWarehouse.IsVisible    = false;

                    GetBeginnerDate(0);
                    break;
                
                default:
                    // Any other report name keeps the XAML's default visibility and starts on
                    // segment 3.
                    GetBeginnerDate(3);
                    break;
            }
        }
        #endregion

        #region PopUpSalesman Görünüm Realisation

        private async void txtSalesmanCode_Focused(object sender, FocusEventArgs e)
        {
            // Waits 50 ms and then opens the salesman popup. The choice returns through the
            // subscription made in OnAppearing.
            await Task.Delay(50);
            await Navigation.PushPopupAsync(new popSalesmanCard());
        }
        #endregion

        #region Rapor Getirme Fonksiyonları
        private async void imgShowReport_Tapped(object sender, EventArgs e)
        {
            sData.showIndicator(indicator);

            // Stops before any parameter is touched when the server cannot be reached.
            if (!await sData.isServerConnected())
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı..");
                return;
            }

            // Formats the picked date with the screen format and parses it back, so Date1 and
            // Date2 pass through the same conversion used elsewhere on the page.
            _Parameters.Date1           = sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.Date2           = sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.SalesmanCode    = txtSalesmanCode.Text;
            // BranchCode comes from PickerBranch, or from the user's own branch when nothing is picked.
            _Parameters.BranchCode      = PickerBranch.SelectedItem == null ? sData.ActiveUser.UserDetail.Branch.NAME : PickerBranch.SelectedItem.ToString();

            // An empty string means no warehouse is selected. In that case, the existing
            // WarehouseCode in _Parameters is kept rather than cleared.
            var WarehouseCode           = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(WarehouseCode))
            {
                _Parameters.WarehouseCode = WarehouseCode;
            }

            switch (_Parameters.ReportName)
            {
                case "SaticiGPSRapor":
                    // satici rapore gidis

                    // plasiyer kodu bos ise uyari veriliyor
                    if (string.IsNullOrWhiteSpace(_Parameters.SalesmanCode))
                    {
                        sData.ShortMessage("Plasiyer kodu boş bırakılamaz..");
                        sData.hideIndicator(indicator);
                        return;
                    }

                    // Called without await, so the lines after the switch run while the GPS
                    // request is still in progress.
                    GetSalesmanGPSReport();
                    break;
                case "ZiyaretListesi":
                    // ziyaret listesine gidis
                    await Navigation.PushAsync(new ReportPage(_Parameters, new eVisit()));
                    break;
                default:
                    break;
            }

            sData.hideIndicator(indicator);
        }

        private async void imgSendEmail_Tapped(object sender, EventArgs e)
        {
            // A false result means the server was unreachable; PrepareEmailOrCreateFile has
            // already shown the message in that case.
            var PrepareEmail = await PrepareEmailOrCreateFile();

            if (PrepareEmail)
            {
                // Marks the parameters for email delivery before they go to the SendReportEmail
                // popup.
                _Parameters.SendEmail = true;
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new SendReportEmail(_Parameters));
            }

            await Task.Delay(50);
            sData.hideIndicator(indicator);
        }

        private async void imgShare_Tapped(object sender, EventArgs e)
        {
            // Without storage permission, the handler returns before showing the indicator or
            // preparing parameters.
            if (!await Helper.Permissions.CheckPermissions(Permission.Storage))
                return;

            var PrepareEmail = await PrepareEmailOrCreateFile();

            if (PrepareEmail)
            {

                // Sharing always produces a PDF, so SendEmail is cleared and FileType is forced to
                // "PDF".
                _Parameters.SendEmail       = false;
                _Parameters.FileType        = "PDF";
                using (var LocalDownloadFile = new DownloadFile())
                {
                    string filePath = LocalDownloadFile.GetSharePath();
                    // With FileType "PDF" this yields ".pdf". "EXCEL" would give ".xlsx", and any
                    // other value gives no extension.
                    var _FileExtension = _Parameters.FileType == "PDF" ? ".pdf" : _Parameters.FileType == "EXCEL" ? ".xlsx" : "";

                    // The expected file is the report name plus the extension inside the share
                    // folder. For example, a report named ZiyaretListesi becomes
                    // ZiyaretListesi.pdf in that folder.
                    var _FilePath = System.IO.Path.Combine(filePath, _Parameters.ReportName + _FileExtension);

                    // The download receives only the folder and the parameters. The share dialog
                    // opens only if the download reports success.
                    if (await LocalDownloadFile.DownloadFilesForReport(indicator, _Parameters, filePath))
                    {
                        var _share = DependencyService.Get<IShare>();
                        await Task.Delay(100);
                        await _share.Show("Paylaş", "Dosya", _FilePath);
                    }
                }
            }
            else
            {
                await Task.Delay(50);
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Applies the same copy of dates, salesman, branch and warehouse as imgShowReport_Tapped,
        /// and also sets the reply address from the user's DeclarationMailAddress. On success it
        /// returns true and leaves the indicator showing.
        /// </summary>
        private async Task<bool> PrepareEmailOrCreateFile()
        {
            sData.showIndicator(indicator);

            if (!await sData.isServerConnected())
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return false;
            }

            _Parameters.Date1 = sData.DateTimeFromScreen(dtDate1.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.Date2 = sData.DateTimeFromScreen(dtDate2.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Parameters.SalesmanCode = txtSalesmanCode.Text;
            _Parameters.BranchCode = PickerBranch.SelectedItem == null ? sData.ActiveUser.UserDetail.Branch.NAME : PickerBranch.SelectedItem.ToString();

            var WarehouseCode = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();

            if (!string.IsNullOrWhiteSpace(WarehouseCode))
            {
                _Parameters.WarehouseCode = WarehouseCode;
            }

            _Parameters.InfoEmailAddress = sData.ActiveUser.UserDetail.DeclarationMailAddress;

            return true;
        }

        private async void GetSalesmanGPSReport()
        {
            using (var LocalWorker = new wReports())
            {
                // Without location permission, the method returns without calling the server.
                if (!await Helper.Permissions.CheckPermissions(Permission.Location))
                    return;

                var Result = await LocalWorker.SalesmanGPSReport(_Parameters);

                if (Result.IsSucceeded)
                {
                    // ReturnData is read as JSON text and turned into a list of GPS track points
                    // for the map page.
                    var all_List        = Newtonsoft.Json.JsonConvert.DeserializeObject<IList<GalnoLor.EntityMain.User.eGpsTrack>>(Result.ReturnData.ToString());

                    // A null list is handled the same way as a failed call: the page shows the
                    // "Veri bulunamadı." message.
                    if (all_List != null)
                    {
                        await Navigation.PushAsync(new SalesmanGPSReport(all_List));
                    }
                    else
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Veri bulunamadı.");
                    }
                }
                else
                {
                    await Task.Delay(50);
                    sData.ShortMessage("Veri bulunamadı.");
                }
            }
        }
        #endregion

        protected override void OnSizeAllocated(double width, double height)
        {
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (width > 500)
                {
                    // On tablets wider than 500, the date group is centred at 500 wide. For
                    // example, a width of 800 gives (800-500)/2 = 150 on each side.
                    var PaddingCalc         = (width - 500) / 2;
                    stackDateGroup.Padding = new Thickness(PaddingCalc, 10, PaddingCalc, 15);
                }
                else
                {
                    // Narrow tablets use 5% of the width on each side. For example, a width of 400
                    // gives 20.
                    var PaddingCalc         = (width * 5) / 100;
                    stackDateGroup.Padding  = new Thickness(PaddingCalc, 10, PaddingCalc, 15);
                }
            }
            else if (Device.Idiom == TargetIdiom.Phone)
            {
                if (width < height)
                {
                    // In phone portrait mode, each side gets 5% of the width. For example, a width
                    // of 360 gives 18.
                    var PaddingCalc         = (width * 5) / 100;
                    stackDateGroup.Padding  = new Thickness(PaddingCalc, 10, PaddingCalc, 15);
                }
                else
                {
                    // In phone landscape mode, each side gets 10%. For example, a width of 640
                    // gives 64.
                    var PaddingCalc         = (width * 10) / 100;
                    stackDateGroup.Padding  = new Thickness(PaddingCalc, 10, PaddingCalc, 15);
                }
            }

            // Other idioms, such as desktop, leave the padding as it is.
            base.OnSizeAllocated(width, height);
        }
    }
}
