/*
 * Builds a page that sends one fiche out in one of four ways: to a local printer through a print
 * service, to a paired Bluetooth printer on Android, by email through the server, or as a shared
 * PDF download. The constructor loads the branch's printers and designs into pickers, filtered by
 * the fiche's SOURCE. OnAppearing then restores the saved printer type and fills the address and
 * copy-count fields. The segmented control only switches which panel is visible. Each button
 * checks its connection, builds a payload from _Fiche and the picker selections, and hides the
 * busy indicator when done or when a step fails.
 */
using SegmentedControl.FormsPlugin.Abstractions;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.SQLiteManager.lorlarix;
using GalnoLor.Mobile.SQLiteManager.Login;
using GalnoLor.Mobile.Worker.Reports;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Bluetooth;
using GalnoLor.EntityMain.Printer.Objects.Local;
using GalnoLor.EntityMain.Printer.Objects.Bluetooth;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.LocalDB;
using GalnoLor.EntityMain.Report.Order.TempFichePrint;
using GalnoLor.Mobile.Helper.BluetoothManager;
using GalnoLor.EntityMain.Report.FichePrint;
using GalnoLor.Mobile.Helper.ShareDialog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.Mobile.CustomControls;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintFiche : mCntPage
    {
        /// <summary>
        /// The fiche being output; every handler and both payload builders read it.
        /// getBluetoothPrintData can replace its FicheHeader in place.
        /// </summary>
        FICHE _Fiche = null;
        /// <summary>
        /// The three lists below are loaded once per branch in GetPrintersAndDesigns. The two
        /// design lists are then overwritten with their filtered subsets, so later reads see only
        /// designs for this fiche's SOURCE.
        /// </summary>
        List<ePrinter> LocalPrinterList = null;
        List<eDesign> LocalPrinterDesigns = null;
        List<eBluetoothDesign> BluetoothPrinterDesigns = null;

        public PrintFiche(FICHE Fiche)
        {
            _Fiche = Fiche;
            // The copy-count field stays read-only until OnAppearing has written the user's
            // default count into it.
            InitializeComponent();
            txtPrinterCount.IsEditable = false;
            // The handler is attached before any SelectedSegment assignment, so the value set in
            // OnAppearing also switches the visible panel.
            SegPrinterType.ValueChanged += SegPrinterType_ValueChanged;
            Title = "Yazdırma İşlemleri";
            GetPrintersAndDesigns();
            // On iOS the Bluetooth segment at index 1 is removed, so the email segment moves from
            // index 2 to index 1. SegPrinterType_ValueChanged accounts for this by showing the
            // email panel for index 1 on iOS.
            if (Device.RuntimePlatform == "iOS")
            {
                SegPrinterType.Children.RemoveAt(1);
            }
        }

        /// <summary>
        /// Nothing is loaded when no user is active, and all the pickers stay empty. Each list is
        /// fetched for the active user's branch name.
        /// </summary>
        private void GetPrintersAndDesigns()
        {
            using (lorlarixLocalDB db = new lorlarixLocalDB())
            {
                if (sData.ActiveUser != null)
                {
                    eUser User = sData.ActiveUser;
                    LocalPrinterList = db.geti2bPrinters(User.UserDetail.Branch.NAME);
                    LocalPrinterDesigns = db.geti2bDesigns(User.UserDetail.Branch.NAME);
                    BluetoothPrinterDesigns = db.geti2bBluetoothDesigns(User.UserDetail.Branch.NAME);
                    if (LocalPrinterList != null && LocalPrinterList.Count > 0)
                    {
                        foreach (var v in LocalPrinterList)
                        {
                            PickerLocalPrinterList.Items.Add(v.PrinterName);
                        }
                        // The first local printer is preselected so that a print can start without
                        // the user choosing one.
                        PickerLocalPrinterList.SelectedIndex = 0;
                    }
                    if (LocalPrinterDesigns != null && LocalPrinterDesigns.Count > 0)
                    {
                        //ModuleName: "Fatura" veya "Stok", "Siparis"
                        //_Fiche.FicheHeader.SOURCE; 1 - Cari Fatura, 2- Stok Fiş, 3 – Stok Sipariş ,  5 - Cari Sipariş, 6 - Stok Sayım(Envanter)
                        var ModuleName = _Fiche.FicheHeader.SOURCE == 1 ? "Fatura" : _Fiche.FicheHeader.SOURCE == 2 ? "Stok" :_Fiche.FicheHeader.SOURCE == 3 ? "Siparis" : _Fiche.FicheHeader.SOURCE == 5 ? "Siparis" : "Stok";
                        // The ModuleName comparison is exact, so a design stored with a different
                        // spelling or case is dropped. For example, a fiche with SOURCE 6 maps to
                        // "Stok" and keeps only the "Stok" designs.
                        LocalPrinterDesigns = LocalPrinterDesigns.Where(f => f.ModuleName == ModuleName).ToList();
                        if (LocalPrinterDesigns != null)
                        {
                            foreach (var v in LocalPrinterDesigns)
                            {
                                PickerLocalDesignList.Items.Add(v.DesignName);
                                // The email picker reuses the local print designs, because both
                                // outputs are built by getLocalPrintData from the same design
                                // list.
                                PickerEmailDesignList.Items.Add(v.DesignName);
                            }
                            PickerLocalDesignList.SelectedIndex = 0;
                            PickerEmailDesignList.SelectedIndex = 0;
                        }
                    }
                    // Bluetooth designs and devices are loaded only on Android, which matches the
                    // iOS branch that removes the Bluetooth segment.
                    if (Device.RuntimePlatform == "Android")
                    {
                        if (BluetoothPrinterDesigns != null && BluetoothPrinterDesigns.Count > 0)
                        {
                            // Unlike the local designs, Bluetooth designs are matched directly on
                            // DesignType equal to the numeric SOURCE, with no module-name mapping.
                            BluetoothPrinterDesigns = BluetoothPrinterDesigns.Where(f => f.DesignType == _Fiche.FicheHeader.SOURCE).ToList();
                            if (BluetoothPrinterDesigns != null)
                            {
                                foreach (var v in BluetoothPrinterDesigns)
                                {
                                    PickerBluetoothDesignList.Items.Add(v.DesignName);
                                }
                                PickerBluetoothDesignList.SelectedIndex = 0;
                            }
                        }
                        using (BluetoothManager BtManager = new BluetoothManager())
                        {
                            // Any failure while listing devices is swallowed. The device picker is
                            // then left empty, and btnBluetoothPrint_Clicked lists the devices
                            // again on each print.
                            try
                            {
                                eOperationResult<IBluetoothManager> opReult;
                                var blutoothDevices = BtManager.DeviceList(out opReult);
                                if (opReult.IsSucceeded && blutoothDevices != null && blutoothDevices.Count > 0)
                                {
                                    PickerBluetoothPrinterList.Items.Clear();
                                    foreach (var v in blutoothDevices)
                                    {
                                        PickerBluetoothPrinterList.Items.Add(v.Name);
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
        /// The saved printer type decides the starting panel. "Local" selects segment 0, and any
        /// other value selects segment 1, which is the email panel on iOS. With no saved settings,
        /// the local panel is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            lblSelectPrinterType.Text = "Yazdırma Tipi";
            using (PrinterManager db = new PrinterManager())
            {
                PrinterSettings localPrinterConfig = db.Get();
                if (localPrinterConfig != null)
                {
                    SegPrinterType.SelectedSegment = localPrinterConfig.PrinterType == "Local" ? 0 : 1;
                    // The saved Bluetooth printer name is assigned as the picker selection. It
                    // refers to a listed device only if that name was among the devices loaded in
                    // GetPrintersAndDesigns.
                    PickerBluetoothPrinterList.SelectedItem = localPrinterConfig.BtPrinterName;
                }
                else
                {
                    SegPrinterType.SelectedSegment = 0;
                }
                txtEmailAddress.Text = _Fiche.FicheHeader.EMAIL;
                txtInfoEmailAddress.Text = sData.ActiveUser.UserDetail.DeclarationMailAddress;
                txtPrinterCount.Text = sData.ActiveUser.GeneralSettings.PrinterCount.ToString();
                // The field becomes editable only now that it holds the default copy count from
                // the user's general settings.
                txtPrinterCount.IsEditable = true;
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// This handler is async void, so the page is already leaving when these awaits run.
        /// base.OnDisappearing is called only after the optional stock transfer has finished.
        /// </summary>
        protected override async void OnDisappearing()
        {
            // A "Stock" file transfer runs only when the user's authorization asks for an update
            // after save and the server can be reached.
            if (sData.ActiveUser.AuthorizationDetail.UpdateAfterSave)
            {
                using (wFicheManager wFiche = new wFicheManager())
                {
                    if (await sData.isServerConnected())
                    {
                        await wFiche.FileTransfer(new List<string>() { "Stock" }, false);
                    }

                }
            }
            base.OnDisappearing();
        }

        void SegPrinterType_ValueChanged(object sender, EventArgs e)
        {
            // Only one of the three panels is visible at a time. Indexes outside 0–2 change
            // nothing.
            switch (SegPrinterType.SelectedSegment)
            {
                case 0://Lokal Yazıcı İşlemleri
                    {
                        stackLocalPrinter.IsVisible = true;
                        stackBluetoothPrinter.IsVisible = false;
                        stackEmail.IsVisible = false;
                        break;
                    }
                case 1://Bluetooth Yazıcı İşlemleri
                    {
                        if (Device.RuntimePlatform == "iOS")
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
                    }
                case 2://E-Posta İle Gönderim
                    {
                        stackLocalPrinter.IsVisible = false;
                        stackBluetoothPrinter.IsVisible = false;
                        stackEmail.IsVisible = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// The field is read back as text on each tap. Blank or unparsable text counts as 0, so the
        /// result becomes 1; "5" becomes 6. A value too large for Int32 also throws and counts as
        /// 0.
        /// </summary>
        private void btnStepperPlus_Clicked(object sender, EventArgs e)
        {
            int i = 0;
            if (!String.IsNullOrWhiteSpace(txtPrinterCount.Text))
            {
                try
                {
                    i = Convert.ToInt32(txtPrinterCount.Text);
                }
                catch (Exception)
                {
                    i = 0;
                }
            }
            i += 1;
            txtPrinterCount.Text = i.ToString();
        }

        /// <summary>
        /// The result is clamped so it never drops below 1. For example, "3" becomes 2, "1" becomes
        /// 0 and is raised to 1, and blank text becomes -1 and is raised to 1. Unparsable text is
        /// treated as 2, so it also ends at 1.
        /// </summary>
        private void btnStepperMinus_Clicked(object sender, EventArgs e)
        {
            int i = 0;
            if (!String.IsNullOrWhiteSpace(txtPrinterCount.Text))
            {
                try
                {
                    i = Convert.ToInt32(txtPrinterCount.Text);
                }
                catch (Exception)
                {
                    i = 2;
                }
            }
            i -= 1;
            if (i < 1)
            {
                i = 1;
            }
            txtPrinterCount.Text = i.ToString();
        }

        /// <summary>
        /// The print service is checked before the indicator is shown, so a failed connection
        /// returns with only a short message. After that, the payload comes from getLocalPrintData
        /// and is sent to the report worker's PrintFiche.
        /// </summary>
        private async void btnLocalPrint_Clicked(object sender, EventArgs e)
        {
            var ServerUrl = await sData.isPrinterServerConnected();
            if (!ServerUrl)
            {
                sData.ShortMessage("Printer servis bağlantısı sağlanamadı.");
                return;
            }
            using (wReports reports = new wReports())
            {
                sData.showIndicator(indicator);
                var Result = await getLocalPrintData(_Fiche,true);
                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }
                eFichePrint _Params = Result.ReturnData as eFichePrint;
                // Result is reused for the print call's outcome. Its message is shown whether the
                // print succeeded or failed.
                Result  = await reports.PrintFiche(_Params);
                if ( Result != null)
                {
                    sData.ShortMessage(Result.Message);
                }
                sData.hideIndicator(indicator);
            }
        }
        
      

        /// <summary>
        /// The indicator is shown first and hidden again on each exit below. The one exit that
        /// skips the hide is the "device list empty" alert, which does not stop the flow.
        /// </summary>
        private async void btnBluetoothPrint_Clicked(object sender, EventArgs e)
        {
            using (BluetoothManager bm = new BluetoothManager())
            {
                sData.showIndicator(indicator);
                // If Bluetooth is off, the user is offered the chance to enable it, and the method
                // then returns either way. The print must be started again with another tap.
                var Result = await bm.isBluetoothEnabled();
                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    if (await DisplayAlert("UYARI", "Bluetooth aktif değil.", "Aktif Et", "Vazgeç"))
                    {
                        bm.EnableBuletooth(out Result);
                        if (!Result.IsSucceeded)
                        {
                            sData.hideIndicator(indicator);
                            await DisplayAlert("UYARI", "Bluetooth aktif edilemedi.Cihazınızın ayarlar sekmesinden aktif etmeyi deneyin.", "Tamam");
                        }
                    }
                    return;
                }
                eOperationResult<IBluetoothManager> opReult;
                var blutoothDevices = bm.DeviceList(out opReult);
                if (opReult.IsSucceeded && blutoothDevices != null && blutoothDevices.Count > 0)
                {
                    // The device list is rebuilt on each print to catch newly paired devices. The
                    // current selection is saved first and restored afterwards, because clearing
                    // the items loses it.
                    var SelectedPrinter = PickerBluetoothPrinterList.SelectedItem;
                    PickerBluetoothPrinterList.Items.Clear();
                    foreach (var v in blutoothDevices)
                    {
                        PickerBluetoothPrinterList.Items.Add(v.Name);
                    }
                    PickerBluetoothPrinterList.SelectedItem = SelectedPrinter;
                }
                else
                {
                    // The flow continues after this alert. With no printer selected,
                    // getBluetoothPrintData then fails with its "select a printer" message.
                    await DisplayAlert("BİLGİ..", "Cihazınıza bağlı bir bluetooth aygıtı bulunamadı..Cihazınızın ayarlar sekmesinden bluetooth aygıtını ekleyebilirsiniz.", "Tamam");
                }
                var getTempFiche = await getBluetoothPrintData(_Fiche);
                if (!getTempFiche.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", getTempFiche.Message, "Tamam");
                    return;
                }
                eTempFichePrintReport fiche = getTempFiche.ReturnData as eTempFichePrintReport;
                string BluetoothPrinterName = PickerBluetoothPrinterList.SelectedItem == null ? "" : PickerBluetoothPrinterList.SelectedItem.ToString();
                if (!string.IsNullOrWhiteSpace(BluetoothPrinterName))
                {
                    // PrintFiche reports failure through Result. On success nothing is shown to
                    // the user, and only the indicator is hidden.
                    bm.PrintFiche(BluetoothPrinterName, fiche, out Result);
                    if (!Result.IsSucceeded)
                    {
                        sData.hideIndicator(indicator);
                        await DisplayAlert("UYARI", Result.Message, "Tamam");
                        return;
                    }
                }
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// The email flow needs a server connection. The payload is built with getLocalPrintData's
        /// default flags, and the address check comes only after the payload has been built.
        /// </summary>
        private async void btnSendEmail_Clicked(object sender, EventArgs e)
        {
            var ServerUrl = await sData.isServerConnected();
            if (!ServerUrl)
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }
            using (wReports reports = new wReports())
            {
                string EmailAddres = txtEmailAddress.Text;
                // The info address is used only when its toggle is on; otherwise it is sent as an
                // empty string.
                string InfoEmailAddress = rbInfoEmail.IsToggled ? txtInfoEmailAddress.Text : "";
                sData.showIndicator(indicator);
                eOperationResult<eFichePrint> Result = null;
                Result = await getLocalPrintData(_Fiche);
                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }
                eFichePrint Params = Result.ReturnData as eFichePrint;
                // At least one of the two addresses must be non-blank. For example, an empty
                // recipient with the info toggle on and an info address filled in still goes
                // ahead.
                if (string.IsNullOrWhiteSpace(EmailAddres) && string.IsNullOrWhiteSpace(InfoEmailAddress))
                {
                    sData.hideIndicator(indicator);
                    sData.ShortMessage("Mail adresi boş bırakılamaz.");
                    return;
                }
                Params.Parameters.EmailAddress = EmailAddres;
                Params.Parameters.InfoEmailAddress = InfoEmailAddress;
                Params.Parameters.SendEmail = true;
                Result = await reports.EmailFiche(Params);
                if (Result != null)
                {
                    sData.ShortMessage(Result.Message);
                }
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// Storage permission is checked first, because the report is downloaded to device storage
        /// before it is shared. A denied permission returns silently.
        /// </summary>
        private async void btnShareDocument_Clicked(object sender, EventArgs e)
        {
            var Permission = await Helper.Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Storage);
            if (!Permission)
            {
                return;
            }
            var ServerUrl = await sData.isServerConnected();
            if (!ServerUrl)
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }
            using (wReports reports = new wReports())
            {
                sData.showIndicator(indicator);
                eOperationResult<eFichePrint> Result = null;
                Result = await getLocalPrintData(_Fiche,false,true);
                if (!Result.IsSucceeded)
                {
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", Result.Message, "Tamam");
                    return;
                }
                eFichePrint Params = Result.ReturnData as eFichePrint;
                Params.Parameters.SendEmail = false;
                // FileType is forced to "PDF", so the extension chosen below is always ".pdf".
                Params.Parameters.FileType = "PDF";

                using (DownloadFile dFile = new DownloadFile())
                {
                    var filePath = dFile.GetSharePath();

                    var FileExtensions = Params.Parameters.FileType == "PDF" ? ".pdf" : Params.Parameters.FileType == "EXCEL" ? ".xlsx" : "";

                    // The share call gets this path, built from ReportName and the extension, and
                    // not a path returned by the download. The download saves into the same
                    // folder, filePath.
                    var Path = System.IO.Path.Combine(filePath, Params.Parameters.ReportName + FileExtensions);
                    var downloadFile = await dFile.DownloadFileForFiche(indicator, Params: Params, SavePath: filePath);
                    if (downloadFile)
                    {
                        IShare Share = DependencyService.Get<IShare>();
                        await Task.Delay(100);
                        await Share.Show(Params.Parameters.ReportName + FileExtensions, "Dosya", Path);
                    }
                }
                sData.hideIndicator(indicator);
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and each failure returns a Failed result with a
        /// user-facing message and null data: missing fiche, missing lines, no design selected, no
        /// printer selected, then a design name with no stored Bluetooth detail for the branch.
        /// </summary>
        private async Task<eOperationResult<eTempFichePrintReport>> getBluetoothPrintData(FICHE Fiche)
        {
            using (FicheLocalDB FicheDb = new FicheLocalDB())
            {
                using (lorlarixLocalDB lorlarix = new lorlarixLocalDB())
                {
                    if (Fiche == null)
                    {
                        return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Failed, "", "Fiş bilgisine ulaşılamadı.") { ReturnData = null };
                    }
                    string DesignName = PickerBluetoothDesignList.SelectedItem == null ? "" : PickerBluetoothDesignList.SelectedItem.ToString();
                    string PrinterName = PickerBluetoothPrinterList.SelectedItem == null ? "" : PickerBluetoothPrinterList.SelectedItem.ToString();
                    // The lines are captured before the header may be replaced below, so they
                    // always come from the fiche as passed in.
                    List<eTempItemLine> lines = Fiche.FicheLines;
                    if (lines == null)
                    {
                        return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Failed, "", "Ürün kalemlerine ulaşılamadı.") { ReturnData = null };
                    }
                    if (string.IsNullOrWhiteSpace(DesignName))
                    {
                        return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Failed, "", "Dizayn seçimi yapınız.") { ReturnData = null };
                    }
                    if (string.IsNullOrWhiteSpace(PrinterName))
                    {
                        return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Failed, "", "Yazıcı seçimi yapınız.") { ReturnData = null };
                    }
                    eTempFichePrintReport Report = new eTempFichePrintReport();
                    Report.Design = lorlarix.GetBluetoothDesingDetail(DesignName, sData.ActiveUser.UserDetail.Branch.NAME);
                    if (Report.Design == null)
                    {
                        return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Failed, "", "Bluetooth dizayn bilgisine ulaşılamadı.") { ReturnData = null };
                    }
                    // A fiche with no document number but a non-zero ID is treated as saved
                    // locally. When its SHIPPED_TYPE is 0, its header is reloaded from the local
                    // fiche database by SOURCE and ID.
                    if (string.IsNullOrWhiteSpace(Fiche.FicheHeader.DOCUMENT_NUMBER) && Fiche.FicheHeader.ID != 0)
                    {
                        eTempFiche LocalHeader = null;
                        if (Fiche.FicheHeader.SHIPPED_TYPE == 0)
                        {
                            LocalHeader = FicheDb.GetFicheLocalDB(Fiche.FicheHeader.SOURCE, Fiche.FicheHeader.ID);
                        }
                        if (LocalHeader != null)
                        {
                            // Fiche is the page's _Fiche object, so this replaces the header that
                            // every later handler on this page will see.
                            Fiche.FicheHeader = LocalHeader;
                        }
                    }
                    // The report is built from three parts: the header (fetched asynchronously),
                    // the lines together with the header's salesman code, and the VAT totals
                    // computed from the same lines.
                    Report.FisBaslik = await HeaderInfo(Fiche.FicheHeader);
                    Report.Hareketler = Lines(lines, Fiche.FicheHeader.SALESMAN_CODE);
                    Report.KdvToplam = VatTotals(lines);
                    return new eOperationResult<eTempFichePrintReport>(eOperationResultType.Succeeded, "", "Yazdırma verileri hazırlandı..") { ReturnData = Report };
                }
            }
        }
    }
}
