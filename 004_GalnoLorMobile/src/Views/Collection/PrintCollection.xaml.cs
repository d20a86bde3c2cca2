/*
 * Lets the user output one collection record in three ways: to a printer reached through a print
 * server, to a paired Bluetooth printer, or by email through the server. The constructor fills the
 * printer and design pickers from the local database for the user's branch, and on Android also
 * from the paired Bluetooth devices. OnAppearing restores the saved printer type and fills in the
 * email addresses and copy count. The segmented control decides which of the three panels is
 * visible, and each panel's button builds its payload with getLocalPrintData or
 * getBluetoothPrintData, which report bad picker selections as a failed result with a message
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.BluetoothManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.lorlarix;
using GalnoLor.Mobile.SQLiteManager.Login;
using GalnoLor.Mobile.Worker.Bluetooth;
using GalnoLor.Mobile.Worker.Reports;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Collection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintCollection : Mobile.CustomControls.mCntPage
    {
        /// <summary>
        /// The collection being output, set once by the constructor. OnAppearing reads its EMAIL,
        /// and getLocalPrintData reads its SOURCE and DOC_TYPE to choose the report header.
        /// </summary>
        private eCollection _Collection = null;
        /// <summary>
        /// The branch's printers, kept after the picker is filled so getLocalPrintData can turn the
        /// picker's displayed PrinterName back into the PrinterPath sent to the server.
        /// </summary>
        private List<GalnoLor.EntityMain.Printer.Objects.Local.ePrinter> LocalPrinterList = null;
        /// <summary>
        /// After GetPrintersAndDesigns this holds only designs whose ModuleName is "Tahsilat". The
        /// local picker and the mail picker are both filled from it.
        /// </summary>
        private List<GalnoLor.EntityMain.Printer.Objects.Local.eDesign> LocalPrinterDesigns = null;
        /// <summary>
        /// On Android this is narrowed to designs with DesignType 50 before the Bluetooth design
        /// picker is filled. On other platforms it keeps whatever the database returned.
        /// </summary>
        private List<GalnoLor.EntityMain.Printer.Objects.Bluetooth.eBluetoothDesign> BluetoothPrinterDesigns = null;
        /// <summary>
        /// The order matters: ValueChanged is hooked before OnAppearing sets SelectedSegment, so
        /// the first selection already switches the panels. The pickers are filled here once, while
        /// OnAppearing runs on every appearance.
        /// </summary>
        public PrintCollection(eCollection Collection)
        {
            _Collection = Collection;
            InitializeComponent();

            // Locked until OnAppearing has written the default copy count, and unlocked again at
            // the end of OnAppearing.
            txtPrinterCount.IsEditable = false;

            this.SegPrinterType.ValueChanged += SegPrinterType_ValueChanged;

            Title = "Yazdırma İşlemleri";


            GetPrintersAndDesigns();

            // On iOS the segment at index 1 is removed, so the segment that was index 2 moves to
            // index 1. SegPrinterType_ValueChanged shows the email panel for index 1 on iOS for
            // this reason.
            if (Device.RuntimePlatform == Device.iOS)
                SegPrinterType.Children.RemoveAt(1);
        }

        /// <summary>
        /// Fills the pickers from the local lorlarix database for the active user's branch. If no user
        /// is signed in, every picker stays empty.
        /// </summary>
        private void GetPrintersAndDesigns()
        {
            using (lorlarixLocalDB db = new lorlarixLocalDB())
            {
                if (sData.ActiveUser != null)
                {
                    var user = sData.ActiveUser;

                    // All three lookups are keyed by the name of the active user's branch, so the
                    // user only sees that branch's printers and designs.
                    LocalPrinterList = db.geti2bPrinters(user.UserDetail.Branch.NAME);
                    LocalPrinterDesigns = db.geti2bDesigns(user.UserDetail.Branch.NAME);
                    BluetoothPrinterDesigns = db.geti2bBluetoothDesigns(user.UserDetail.Branch.NAME);

                    if (LocalPrinterList != null && LocalPrinterList.Count > 0)
                    {
                        foreach (var item in LocalPrinterList)
                        {
                            PickerLocalPrinterList.Items.Add(item.PrinterName);
                        }

                        // The first printer is preselected because getLocalPrintData treats an
                        // empty selection as a missing printer.
                        PickerLocalPrinterList.SelectedIndex = 0;
                    }

                    if (LocalPrinterDesigns != null && LocalPrinterDesigns.Count > 0)
                    {
                        #region Module Dizayn
                        string ModuleName = "Tahsilat";
                        // Only designs for the "Tahsilat" module are kept. Where never returns
                        // null, so the check below always passes, and an empty result simply adds
                        // no items.
                        LocalPrinterDesigns = LocalPrinterDesigns.Where(f => f.ModuleName == ModuleName).ToList();
                        #endregion
                        if (LocalPrinterDesigns != null)
                        {
                            foreach (var item in LocalPrinterDesigns)
                            {
                                PickerLocalDesignList.Items.Add(item.DesignName);
                                // The mail picker gets the same design names as the local picker,
                                // but each picker keeps its own selection. Email sending reads
                                // only the mail picker.
                                PickerMailDesignList.Items.Add(item.DesignName);

                            }

                            PickerLocalDesignList.SelectedIndex = 0;
                            PickerMailDesignList.SelectedIndex = 0;
                        }

                    }

                    // Bluetooth designs and devices are loaded only on Android, which matches the
                    // Bluetooth segment being removed on iOS.
                    if (Device.RuntimePlatform == Device.Android)
                    {

                        if (BluetoothPrinterDesigns != null && BluetoothPrinterDesigns.Count > 0)
                        {
                            #region Module Dizayn

                            BluetoothPrinterDesigns = BluetoothPrinterDesigns.Where(f => f.DesignType == 50).ToList();
                            #endregion
                            if (BluetoothPrinterDesigns != null)
                            {
                                foreach (var item in BluetoothPrinterDesigns)
                                {
                                    PickerBluetoothDesignList.Items.Add(item.DesignName);
                                }

                                PickerBluetoothDesignList.SelectedIndex = 0;
                            }
                        }

                        // Any exception while listing devices is swallowed, so the page still
                        // opens with an empty Bluetooth printer picker. The picker is cleared only
                        // when the list is non-empty and the call succeeded.
                        using (Worker.Bluetooth.BluetoothManager bm = new Worker.Bluetooth.BluetoothManager())
                        {
                            try
                            {
                                eOperationResult<IBluetoothManager> Result;
                                var bluetoothlist = bm.DeviceList(out Result);
                                if (Result.IsSucceeded)
                                {
                                    if (bluetoothlist != null && bluetoothlist.Count > 0)
                                    {
                                        PickerBluetoothPrinterList.Items.Clear();

                                        foreach (var item in bluetoothlist)
                                        {
                                            // Items are device names. btnBluetoothPrint sends the
                                            // selected name to PrintCollection, and OnAppearing
                                            // selects the saved BtPrinterName among them.
                                            PickerBluetoothPrinterList.Items.Add(item.Name);
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs on every appearance. It reads the saved printer choice from PrinterManager and uses
        /// it to pick the starting panel.
        /// </summary>
        protected override void OnAppearing()
        {
            lblSelectPrinterType.Text = "Yazdırma Tipi";
            using (PrinterManager manager = new PrinterManager())
            {
                var SelectedPrinter = manager.Get();

                if (SelectedPrinter != null)
                {
                    // A saved type of "Local" selects segment 0. Any other saved type selects
                    // segment 1, which is the Bluetooth panel on Android and the email panel on
                    // iOS.
                    SegPrinterType.SelectedSegment = SelectedPrinter.PrinterType == "Local" ? 0 : 1;
                    PickerBluetoothPrinterList.SelectedItem = SelectedPrinter.BtPrinterName;
                }
                else
                    SegPrinterType.SelectedSegment = 0;


                // The recipient address comes from the collection. The information copy address
                // comes from the active user's declaration mail setting.
                txtEmailAddress.Text = _Collection.EMAIL;
                txtInfoEmailAddress.Text = Helper.sData.ActiveUser.UserDetail.DeclarationMailAddress;

                // The default copy count comes from the user's general settings, for example 2,
                // and replaces whatever the user typed on a previous appearance.
                txtPrinterCount.Text = Helper.sData.ActiveUser.GeneralSettings.PrinterCount.ToString();

                Task.Delay(50);

                // Passes the full type name of CollectionDetail to the navigation helper, together
                // with this page's Navigation.
                sData.RemoveNavigationPage(Navigation, new List<string> { typeof(CollectionDetail).FullName });
                // Hides the shared busy indicator when the page appears.
                sData.hideIndicator(indicator);

                // The count becomes editable only after its default has been written above.
                txtPrinterCount.IsEditable = true;
            }
        }



        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }

        /// <summary>
        /// Keeps exactly one of the three panels visible for indices 0 to 2. Any other index leaves
        /// the visibility unchanged.
        /// </summary>
        private void SegPrinterType_ValueChanged(object sender, EventArgs e)
        {
            switch (SegPrinterType.SelectedSegment)
            {
                case 0:
                    stackLocalPrinter.IsVisible = true;
                    stackBluetoothPrinter.IsVisible = false;
                    stackEmail.IsVisible = false;
                    break;
                // Index 1 means email on iOS, because the constructor removed the Bluetooth
                // segment there, and Bluetooth on Android.
                case 1:
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        stackLocalPrinter.IsVisible = false;
                        stackBluetoothPrinter.IsVisible = false;
                        stackEmail.IsVisible = true;
                    }
                    else
                    {
                        stackLocalPrinter.IsVisible = false;
                        stackBluetoothPrinter.IsVisible = true;
                        stackEmail.IsVisible = false;
                    }
                    break;
                // Index 2 is reached only where the Bluetooth segment was not removed, so there it
                // is the email panel.
                case 2:
                    stackLocalPrinter.IsVisible = false;
                    stackBluetoothPrinter.IsVisible = false;
                    stackEmail.IsVisible = true;
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Text that is empty or cannot be parsed counts as 0, so "abc" becomes 1 and "3" becomes
        /// 4.
        /// </summary>
        private void btnStepperPlus_Clicked(object sender, EventArgs e)
        {
            int printerCount = 0;

            if (!string.IsNullOrWhiteSpace(txtPrinterCount.Text))
            {
                try
                {
                    printerCount = Convert.ToInt32(txtPrinterCount.Text);
                }
                catch (Exception)
                {
                    printerCount = 0;
                }
            }

            printerCount = printerCount + 1;
            txtPrinterCount.Text = printerCount.ToString();
        }

        /// <summary>
        /// Text that cannot be parsed counts as 2, so it becomes 1 after the decrement. Empty text
        /// counts as 0 and becomes -1, which is raised to 1. The result never goes below 1, for
        /// example "1" gives 0, which is raised back to 1.
        /// </summary>
        private void btnStepperMinus_Clicked(object sender, EventArgs e)
        {
            int printerCount = 0;

            if (!string.IsNullOrWhiteSpace(txtPrinterCount.Text))
            {
                try
                {
                    printerCount = Convert.ToInt32(txtPrinterCount.Text);
                }
                catch (Exception)
                {
                    printerCount = 2;
                }
            }

            printerCount = printerCount - 1;

            if (printerCount < 1)
                printerCount = 1;

            txtPrinterCount.Text = printerCount.ToString();

        }

        /// <summary>
        /// Checks the print server before showing the indicator, so a missing connection returns
        /// with only a short message.
        /// </summary>
        private async void btnLocalPrint_Clicked(object sender, EventArgs e)
        {
            if (!await sData.isPrinterServerConnected())
            {
                sData.ShortMessage("Printer servis bağlantısı sağlanamadı.");
                return;
            }

            using (wReports wReports = new wReports())
            {
                sData.showIndicator(indicator);

                eOperationResult<eCollectionPrint> Result = null;

                // Printing=true makes getLocalPrintData require both a design and a printer, and
                // read the copy count from the text box.
                eCollectionPrint Data = getLocalPrintData(_Collection, true, false, out Result);

                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }

                // Result now holds the server's reply. Its Message is shown only when a reply
                // object came back, and the indicator is hidden either way.
                Result = await wReports.PrintCollection(Data);

                if (Result != null)
                    sData.ShortMessage(Result.Message);

                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Steps in order: check that Bluetooth is on, list the paired devices, build the payload,
        /// then print to the selected device name. Every failure hides the indicator and stops.
        /// </summary>
        private async void btnBluetoothPrint_Clicked(object sender, EventArgs e)
        {
            using (Worker.Bluetooth.BluetoothManager bm = new Worker.Bluetooth.BluetoothManager())
            {
                sData.showIndicator(indicator);

                var BluetoothResult = await bm.isBluetoothEnabled();

                await Task.Delay(50);

                if (!BluetoothResult.IsSucceeded)
                {
                    sData.hideIndicator(indicator);

                    // If the user accepts, Bluetooth is enabled, but the method returns in both
                    // cases. The user has to tap print again once Bluetooth is on.
                    var input = await this.DisplayAlert("UYARI", "Bluetooth aktif değil.", "Aktif Et", "Vazgeç");

                    if (input)
                    {
                        bm.EnableBuletooth(out BluetoothResult);
                        if (!BluetoothResult.IsSucceeded)
                        {
                            sData.hideIndicator(indicator);
                            await DisplayAlert("UYARI", "Bluetooth aktif edilemedi.Cihazınızın ayarlar sekmesinden aktif etmeyi deneyin.", "Tamam");
                        }
                    }

                    return;
                }

                // The paired devices are listed again on each tap rather than read from the picker
                // filled in the constructor.
                var BluetoothDeviceList = bm.DeviceList(out BluetoothResult);

                // A failed listing and an empty device list both produce the same "no paired
                // device" message.
                if (BluetoothResult.IsSucceeded)
                {
                    if (BluetoothDeviceList == null || BluetoothDeviceList.Count == 0)
                    {
                        sData.hideIndicator(indicator);
                        await DisplayAlert("BİLGİ.", "Cihazınıza bağlı bir bluetooth aygıtı bulunamadı.Cihazınızın ayarlar sekmesinden bluetooth aygıtını ekleyebilirsiniz."
                                           , "Tamam");
                        return;
                    }
                }
                else
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("BİLGİ.", "Cihazınıza bağlı bir bluetooth aygıtı bulunamadı.Cihazınızın ayarlar sekmesinden bluetooth aygıtını ekleyebilirsiniz."
                                       , "Tamam");
                    return;
                }

                eOperationResult<eCollectionPrintReport> Result = null;

                eCollectionPrintReport Data = getBluetoothPrintData(_Collection, out Result);

                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }

                // getBluetoothPrintData has already rejected an empty printer selection, so this
                // name is non-empty when it is reached.
                string PrinterName = PickerBluetoothPrinterList.SelectedItem == null ? "" : PickerBluetoothPrinterList.SelectedItem.ToString();

                // The print call is synchronous and reports through the out parameter. Only a
                // failure shows an alert; success just hides the indicator.
                bm.PrintCollection(PrinterName, Data, out BluetoothResult);

                if (!BluetoothResult.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", BluetoothResult.Message, "Tamam");
                    return;
                }

                sData.hideIndicator(indicator);
            }

        }

        /// <summary>
        /// Checks the server connection first, before any indicator or payload work.
        /// </summary>
        private async void btnSendEmail_Clicked(object sender, EventArgs e)
        {
            if (!await sData.isServerConnected())
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }

            using (wReports wReports = new wReports())
            {

                string Email = txtEmailAddress.Text;
                // The information copy address is used only while its toggle is on. Otherwise it
                // is an empty string.
                string infoEmail = rbInfoEmail.IsToggled ? txtInfoEmailAddress.Text : "";

                sData.showIndicator(indicator);

                eOperationResult<eCollectionPrint> Result = null;

                // With both flags false, getLocalPrintData requires only the mail design and sets
                // ReportName and ReportHeader, not a printer.
                eCollectionPrint Data = getLocalPrintData(_Collection, false, false, out Result);

                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }

                // At least one of the two addresses must be non-blank. The payload is built first,
                // so a missing design is reported before a missing address.
                if (string.IsNullOrWhiteSpace(Email) && string.IsNullOrWhiteSpace(infoEmail))
                {
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Mail adresi boş bırakılamaz.");
                    return;
                }

                // The addresses and the SendEmail flag are added to the Parameters object that
                // getLocalPrintData created for the mail branch.
                Data.Parameters.EmailAddress = Email;
                Data.Parameters.InfoEmailAddress = infoEmail;
                Data.Parameters.SendEmail = true;

                Result = await wReports.EmailCollection(Data);

                if (Result != null)
                    sData.ShortMessage(Result.Message);

                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Checks in order: a null collection, then the design selection, then the printer
        /// selection, then the design detail looked up by design name and branch. The first failure
        /// sets Result to Failed with a message and returns null.
        /// </summary>
        private eCollectionPrintReport getBluetoothPrintData(eCollection Fiche, out eOperationResult<eCollectionPrintReport> Result)
        {
            eCollectionPrintReport Data = null;

            using (CollectionLocalDB db = new CollectionLocalDB())
            {
                using (Mobile.SQLiteManager.lorlarix.lorlarixLocalDB lorlarixDB = new lorlarixLocalDB())
                {
                    if (Fiche == null)
                    {
                        Result = new eOperationResult<eCollectionPrintReport>(eOperationResultType.Failed, "", "Tahsilat kalemlerine ulaşılamadı...");

                        return null;
                    }

                    string DesignSelectedText = PickerBluetoothDesignList.SelectedItem == null ? "" : PickerBluetoothDesignList.SelectedItem.ToString();
                    string PrinterSelectedText = PickerBluetoothPrinterList.SelectedItem == null ? "" : PickerBluetoothPrinterList.SelectedItem.ToString();

                    if (string.IsNullOrWhiteSpace(DesignSelectedText))
                    {
                        Result = new eOperationResult<eCollectionPrintReport>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.");

                        return null;
                    }

                    if (string.IsNullOrWhiteSpace(PrinterSelectedText))
                    {
                        Result = new eOperationResult<eCollectionPrintReport>(eOperationResultType.Failed, "", "Yazıcı seçimi yapınız.");

                        return null;
                    }

                    Data = new eCollectionPrintReport();

                    Data.Design = lorlarixDB.GetBluetoothDesingDetail(DesignSelectedText, sData.ActiveUser.UserDetail.Branch.NAME);

                    if (Data.Design == null)
                    {
                        Result = new eOperationResult<eCollectionPrintReport>(eOperationResultType.Failed, "", "Bluetooth dizayn bilgisine ulaşılamadı.");

                        return null;
                    }

                    // On success the payload carries the design detail, the collection's header,
                    // and its lines.
                    Data.FisBaslik = Header(Fiche);
                    Data.Hareketler = Lines(Fiche);
                }
            }

            // Reached only after every check has passed. Unlike getLocalPrintData, ReturnData is
            // not set here, so callers use the returned object.
            Result = new eOperationResult<eCollectionPrintReport>(eOperationResultType.Succeeded, "", "Yazdırma verileri hazırlandı..");


            return Data;
        }

        /// <summary>
        /// The flags choose one of three modes. If Printing is true, a design and a printer are
        /// required; Printing wins if both flags are true. Otherwise, if FileShare is true, only
        /// the local design is required. Otherwise the mail design is required. A failed check
        /// returns null with a Failed result.
        /// </summary>
        private eCollectionPrint getLocalPrintData(eCollection Fiche, bool Printing, bool FileShare, out eOperationResult<eCollectionPrint> Result)
        {
            eCollectionPrint Data = null;

            if (Fiche == null)
                Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Yazdırılacak tahsilat bilgisine ulaşılamadı.");

            using (CollectionLocalDB db = new CollectionLocalDB())
            {
                using (Mobile.SQLiteManager.lorlarix.lorlarixLocalDB lorlarixDB = new lorlarixLocalDB())
                {
                    if (Fiche == null)
                    {
                        Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Tahsilat kalemlerine ulaşılamadı...");

                        return null;
                    }

                    string DesignSelectedText = PickerLocalDesignList.SelectedItem == null ? "" : PickerLocalDesignList.SelectedItem.ToString();
                    string PrinterSelectedText = PickerLocalPrinterList.SelectedItem == null ? "" : PickerLocalPrinterList.SelectedItem.ToString();
                    string MailDesignSelectedText = PickerMailDesignList.SelectedItem == null ? "" : PickerMailDesignList.SelectedItem.ToString();

                    if (Printing)
                    {
                        if (string.IsNullOrWhiteSpace(DesignSelectedText))
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.");

                            return null;
                        }

                        if (string.IsNullOrWhiteSpace(PrinterSelectedText))
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Yazıcı seçimi yapınız.");

                            return null;
                        }
                    }
                    else if (FileShare)
                    {
                        if (string.IsNullOrWhiteSpace(DesignSelectedText))
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.");

                            return null;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(MailDesignSelectedText))
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.");

                            return null;
                        }
                    }


                    //Yazdırma için gerekli bilgilerin set edilmesi yapılıyor.
                    Data = new eCollectionPrint();

                    // The collection becomes one report model, with the header and lines built
                    // from Fiche, wrapped in a single-item list.
                    var model = new eCollectionPrintReport();

                    model.FisBaslik = Header(Fiche);
                    model.Hareketler = Lines(Fiche);

                    List<eCollectionPrintReport> PrintList = new List<eCollectionPrintReport>();

                    PrintList.Add(model);

                    eReportParameter Parameters = new eReportParameter();


                    if (Printing)
                    {
                        Parameters.DesignName = DesignSelectedText;

                        // The picker shows PrinterName, but the server is given PrinterPath. A
                        // name with no match in LocalPrinterList ends with the "printer not found"
                        // failure.
                        var PrinterPath = LocalPrinterList.FirstOrDefault(p => p.PrinterName == PrinterSelectedText);

                        if (PrinterPath == null)
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Printer bulunamadı.");

                            return null;
                        }

                        Parameters.PrinterName = PrinterPath.PrinterPath;

                        try
                        {
                            // An empty count becomes 1. Text that cannot be parsed also becomes 1,
                            // and the box is reset to "1" so the user sees the value that was
                            // used. A parsable value, for example "3", is passed as 3.
                            Parameters.PrinterCount = string.IsNullOrWhiteSpace(txtPrinterCount.Text) ? 1
                                                                                                    : Convert.ToInt32(txtPrinterCount.Text);
                        }
                        catch (Exception)
                        {
                            Parameters.PrinterCount = 1;
                            txtPrinterCount.Text = "1";
                        }
                    }
                    else if (FileShare)
                    {
                        try
                        {
                            // The report name is the design name up to its first dot, for example
                            // "Design1.rpt" becomes "Design1", and a name without a dot is used
                            // whole.
                            Parameters.ReportName = DesignSelectedText.Split('.')[0];
                            // The header is chosen from the page's collection: SOURCE 38 gives
                            // NAKIT_TAHSILAT, 39 gives KREDI_TAHSILAT, 5 with DOC_TYPE 1 gives
                            // CEK_TAHSILAT, and 5 with DOC_TYPE 2 gives SENET_TAHSILAT. Anything
                            // else, such as 5 with DOC_TYPE 3, gives TAHSILAT.
                            Parameters.ReportHeader = _Collection.SOURCE == 38 ? "NAKIT_TAHSILAT"
                                                        : _Collection.SOURCE == 39 ? "KREDI_TAHSILAT"
                                                        : _Collection.SOURCE == 5 && _Collection.DOC_TYPE == 1 ? "CEK_TAHSILAT"
                                                        : _Collection.SOURCE == 5 && _Collection.DOC_TYPE == 2 ? "SENET_TAHSILAT"
                                                        : "TAHSILAT";

                        }
                        catch (Exception)
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Dizayn dosyası doğru formatta değil.");

                            return null;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same mapping as the file-share branch, but the report name comes
                            // from the mail design picker.
                            Parameters.ReportName = MailDesignSelectedText.Split('.')[0];
                            Parameters.ReportHeader = _Collection.SOURCE == 38 ? "NAKIT_TAHSILAT"
                                                        : _Collection.SOURCE == 39 ? "KREDI_TAHSILAT"
                                                        : _Collection.SOURCE == 5 && _Collection.DOC_TYPE == 1 ? "CEK_TAHSILAT"
                                                        : _Collection.SOURCE == 5 && _Collection.DOC_TYPE == 2 ? "SENET_TAHSILAT"
                                                        : "TAHSILAT";
                        }
                        catch (Exception)
                        {
                            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Failed, "", "Dizayn dosyası doğru formatta değil.");

                            return null;
                        }

                    }

                    Data.Collection = PrintList;
                    Data.Parameters = Parameters;
                }
            }

            // The payload is returned both directly and in ReturnData, so a caller can use either
            // one.
            Result = new eOperationResult<eCollectionPrint>(eOperationResultType.Succeeded, "", "Yazdırma verileri hazırlandı..");

            Result.ReturnData = Data;
            return Data;
        }
    }
}
