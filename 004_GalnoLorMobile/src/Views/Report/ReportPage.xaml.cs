/*
 * Shows one server report in a DevExpress grid whose columns are built at run time from
 * ReportAttribute markings on a model type, and opens fiche or visit detail popups when the user
 * taps a row. The constructor fills the width picker, subscribes row taps for some report names,
 * and sets the title and theme. It then starts BindData, which builds the columns from _classInfo,
 * snapshots that layout into OriginalSettings, and only then fetches rows through ShowReport, a
 * switch on ReportName. Grid layouts can be saved through a ReportSettings page, listed from a
 * per-company Reports/<ReportName> folder each time the page appears, reloaded from a chosen .mrd
 * file, or reset to the snapshot. Column header menus let the user pin columns or set widths
 * through a hidden picker, with ActiveColumn carrying the chosen column from the menu to the
 * picker.
 */
using DevExpress.Data;
using DevExpress.Mobile.Core;
using DevExpress.Mobile.DataGrid;
using DevExpress.Mobile.DataGrid.Localization;
using DevExpress.Mobile.DataGrid.Theme;
using Newtonsoft.Json;
using GalnoLor.EntityMain.Report;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.Report;
using GalnoLor.EntityMain.Report.Bank;
using GalnoLor.EntityMain.Report.Cash;
using GalnoLor.EntityMain.Report.Customer.Balance;
using GalnoLor.Mobile.Model.Report.Customer.CheckBond;
using GalnoLor.Mobile.Model.Report.Customer.DailyTransaction;
using GalnoLor.Mobile.Model.Report.Customer.Extre;
using GalnoLor.Mobile.Model.Report.Customer.ExtreWithStock;
using GalnoLor.Mobile.Model.Report.Customer.FicheCost;
using GalnoLor.Mobile.Model.Report.Customer.NotSales;
using GalnoLor.Mobile.Model.Report.Customer.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Customer.TopStock;
using GalnoLor.Mobile.Model.Report.Order.Pending;
using GalnoLor.Mobile.Model.Report.Stock.Balance;
using GalnoLor.Mobile.Model.Report.Stock.Cost;
using GalnoLor.Mobile.Model.Report.Stock.StockInWarehouse;
using GalnoLor.Mobile.Model.Report.Stock.TOPSALE_BUY;
using GalnoLor.Mobile.Model.Report.Stock.WareHouseBalance;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.Services.Visit;
using GalnoLor.Mobile.Views.Fiche.Search;
using GalnoLor.Mobile.Views.Visit;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Reports;
using PCLStorage;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using SegmentedControl.FormsPlugin.Abstractions;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using System.Net.Http;
using Plugin.DeviceInfo;
namespace GalnoLor.Mobile.Views.Report
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPage : mCntPage
    {
        /// <summary>
        /// Report request passed to the constructor. ReportName selects the title, the data call in
        /// ShowReport, the row tap behaviour and the folder where saved layouts are kept; the other
        /// members are copied into the service filters.
        /// </summary>
        private eReportParameter _Parameters;
        /// <summary>
        /// Files found in the design folder by GetDesignFiles. It is replaced on every OnAppearing,
        /// and PickerFileList is rebuilt from it each time with a placeholder at index 0, so picker
        /// index n maps to FileList[n - 1].
        /// </summary>
        private IList<IFile> FileList;
        /// <summary>
        /// Column whose header menu was opened last. The pin handlers clear it after use, while
        /// SetColumnWidth leaves it set so that PickerColumnWidth_Changed can still resize the same
        /// column once a width is picked.
        /// </summary>
        private GridColumn ActiveColumn { get; set; }
        /// <summary>
        /// Width choices offered by PickerColumnWidth: 50 values from 10 to 500 in steps of 10,
        /// filled once in the constructor and never changed afterwards.
        /// </summary>
        private List<double> ColumnsWidthList;
        /// <summary>
        /// Object whose runtime type decides which columns exist. FieldNames reads that type's
        /// ReportAttribute properties (isHeader true), so the columns are fixed by this object and
        /// not by the rows ShowReport returns; FieldName matching is what ties the two together.
        /// </summary>
        private object _classInfo;
        /// <summary>
        /// Grid layout XML captured right after prepareReportDesign adds the columns and before any
        /// data is bound; ResetReportSettings restores it. It stays empty when FieldNames returns
        /// null or no fields, because the snapshot is taken only inside that branch.
        /// </summary>
        private string OriginalSettings = "";
        /// <summary>
        /// InitializeComponent must run before the named controls (indicator, PickerColumnWidth,
        /// reportGrid) are used below. BindData is async void and is not awaited, so the
        /// constructor returns while columns and rows are still loading, with the indicator on
        /// screen.
        /// </summary>
        public ReportPage(eReportParameter Parameters, object classInfo)
        {
            _classInfo = classInfo;
            _Parameters = Parameters;
            InitializeComponent();
            // Tells the DevExpress grid localizer to take its built-in texts from the named
            // embedded resource, which is looked up in this page's own assembly.
            GridLocalizer.SetResource("GalnoLor.Mobile.Localization.GridLocalizationRes", typeof(ReportPage).GetTypeInfo().Assembly);
            // The indicator shown here stays visible until BindData ends, and BindData hides it on
            // both the success path and the failure path.
            sData.showIndicator(indicator);
            ColumnsWidthList = new List<double>();
            // i runs from 1 to 50, giving 10, 20, … 500. SetColumnWidth later preselects one of
            // these values by equality, so only multiples of 10 in that range can match an entry.
            for (int i = 1; i <= 50; i++)
            {
                ColumnsWidthList.Add(Convert.ToDouble(i * 10));
            }
            PickerColumnWidth.ItemsSource = ColumnsWidthList;
            // Row taps are handled only for these report names; for any other report, tapping a
            // row does nothing. ReportGrid_RowTap switches on the same ReportName values to decide
            // what to open.
            if (_Parameters.ReportName == "CariExtre" || _Parameters.ReportName == "StokluCariExtre" || _Parameters.ReportName == "CariHareketListe" || 
                _Parameters.ReportName == "SiparisListesi" || _Parameters.ReportName == "FaturaListesi" || _Parameters.ReportName == "IrsaliyeListesi"  
                || _Parameters.ReportName == "BekleyenIrsaliyeler" || _Parameters.ReportName == "ZiyaretListesi" )
            {
                reportGrid.RowTap += ReportGrid_RowTap;
            }
            // Title and theme are set synchronously here. BindData runs last because it needs the
            // grid already themed. As an async void method, any exception it raises is not seen by
            // this constructor.
            SetTitle();
            SetTheme();
            BindData();
        }
        /// <summary>
        /// Runs each time the page becomes visible, including on return from the ReportSettings
        /// page pushed by SaveReportSettings, so the design list also shows layouts saved there.
        /// GetDesignFiles is awaited before the base call.
        /// </summary>
        protected async override void OnAppearing()
        {
            await GetDesignFiles();
            base.OnAppearing();
        }
        /// <summary>
        /// async void override: the base handling runs 100 ms later, after the page has already
        /// begun to disappear.
        /// </summary>
        protected async override void OnDisappearing()
        {
            await Task.Delay(100);
            base.OnDisappearing();
        }

        /// <summary>
        /// Opens a detail popup for the tapped row. The row's DataObject is cast to the element
        /// type ShowReport produced for the current ReportName; a failed cast gives null and the
        /// tap is ignored. The fiche cases build eTempFicheParameters from the row and ask
        /// wFicheManager.GetFicheFromService for the full fiche. A null result shows a short
        /// message, and a fiche with no lines opens nothing. Report names without a case fall
        /// through the switch with no effect.
        /// </summary>
        private async void ReportGrid_RowTap(object sender, RowTapEventArgs e)
        {
            IRowData row = reportGrid.GetRow(e.RowHandle);
            string reportName = _Parameters.ReportName;
            switch (reportName)
            {
                // Only rows whose IslemTipi is "F" fetch a fiche; rows of every other transaction
                // type are ignored, and the indicator is shown only after that test passes.
                case "CariExtre":
                    eCExtreLines customerExtre = row.DataObject as eCExtreLines;
                    if (customerExtre != null)
                    {
                        if (customerExtre.IslemTipi == "F")
                        {
                            using (var wrp = new wReports())
                            {
                                using (var wf = new wFicheManager())
                                {
                                    sData.showIndicator(indicator);
                                    eTempFicheParameters p = new eTempFicheParameters();
                                    // FicheSource 1 is the same value the FaturaListesi case
                                    // sends. The row's RefNo and EvrakNo identify the fiche to
                                    // load.
                                    p.FicheSource = 1;
                                    p.DorlevelRecRefNo = customerExtre.RefNo;
                                    p.DorlevelDocumentNumber = customerExtre.EvrakNo;
                                    // TRCODE is taken from the debit column: a row with Borc 250
                                    // sends 1, while a row with Borc 0 or a negative Borc sends 2.
                                    p.TRCODE = customerExtre.Borc > 0 ? 1 : 2;
                                    // Awaited on the UI context, so the indicator stays visible
                                    // and the page stays interactive while the request is running.
                                    FICHE tFiche = await wf.GetFicheFromService(p);
                                    if (tFiche == null)
                                    {
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        // A fiche that comes back with null or zero FicheLines is
                                        // dropped without notice: the indicator is already hidden
                                        // and no popup or message appears.
                                        if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                        {
                                            await Task.Delay(50);
                                            // popFicheDetail gets the fiche and false. It is
                                            // pushed through the Rg.Plugins.Popup navigation
                                            // extension, so it sits above this page instead of
                                            // joining the page stack.
                                            await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Same steps as CariExtre: the row is cast to eCExtreLines, only IslemTipi "F"
                // loads a fiche, and Borc decides whether TRCODE is 1 or 2.
                case "StokluCariExtre":
                    eCExtreLines customerExtreWithStock = row.DataObject as eCExtreLines;
                    if (customerExtreWithStock != null)
                    {
                        if (customerExtreWithStock.IslemTipi == "F")
                        {
                            using (var wrp = new wReports())
                            {
                                using (var wf = new wFicheManager())
                                {
                                    sData.showIndicator(indicator);
                                    eTempFicheParameters p = new eTempFicheParameters();
                                    p.FicheSource = 1;
                                    p.DorlevelRecRefNo = customerExtreWithStock.RefNo;
                                    p.DorlevelDocumentNumber = customerExtreWithStock.EvrakNo;
                                    p.TRCODE = customerExtreWithStock.Borc > 0 ? 1 : 2;
                                    FICHE tFiche = await wf.GetFicheFromService(p);
                                    if (tFiche == null)
                                    {
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                        {
                                            await Task.Delay(50);
                                            await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Same steps as CariExtre with eCDailyTransLines rows: only IslemTipi "F" opens a
                // fiche, and Borc greater than zero selects TRCODE 1, otherwise 2.
                case "CariHareketListe":
                    eCDailyTransLines customerDailyTransaction = row.DataObject as eCDailyTransLines;
                    if (customerDailyTransaction != null)
                    {
                        if (customerDailyTransaction.IslemTipi == "F")
                        {
                            using (var wrp = new wReports())
                            {
                                using (var wf = new wFicheManager())
                                {
                                    sData.showIndicator(indicator);
                                    eTempFicheParameters p = new eTempFicheParameters();
                                    p.FicheSource = 1;
                                    p.DorlevelRecRefNo = customerDailyTransaction.RefNo;
                                    p.DorlevelDocumentNumber = customerDailyTransaction.EvrakNo;
                                    p.TRCODE = customerDailyTransaction.Borc > 0 ? 1 : 2;
                                    FICHE tFiche = await wf.GetFicheFromService(p);
                                    if (tFiche == null)
                                    {
                                        await Task.Delay(50);
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                    }
                                    else
                                    {
                                        sData.hideIndicator(indicator);
                                        if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                        {
                                            await Task.Delay(50);
                                            await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // List cases show the indicator before the cast and always hide it at the end of
                // the case. When a fiche is found, the indicator therefore stays up until the
                // popup has been pushed. The row's own TRCODE is passed through unchanged, and
                // FicheSource 3 matches the value ShowReport used to load this list.
                case "SiparisListesi":
                    sData.showIndicator(indicator);
                    eTempFiche tSiparis = row.DataObject as eTempFiche;
                    if (tSiparis != null)
                    {
                        using (var wrp = new wReports())
                        {
                            using (var wf = new wFicheManager())
                            {
                                eTempFicheParameters p = new eTempFicheParameters();
                                p.FicheSource = 3;
                                p.DorlevelRecRefNo = tSiparis.DORLEVEL_REC_REFNO;
                                p.DorlevelDocumentNumber = tSiparis.DOCUMENT_NUMBER;
                                p.TRCODE = tSiparis.TRCODE;
                                FICHE tFiche = await wf.GetFicheFromService(p);
                                if (tFiche == null)
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                }
                                else
                                {
                                    if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                    {
                                        await Task.Delay(50);
                                        await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                    }
                                }
                            }
                        }
                    }
                    sData.hideIndicator(indicator);
                    break;
                // Same steps as SiparisListesi but with FicheSource 1, the value ShowReport used
                // when it loaded this invoice list.
                case "FaturaListesi":
                    sData.showIndicator(indicator);
                    eTempFiche tFatura = row.DataObject as eTempFiche;
                    if (tFatura != null)
                    {
                        using (var wrp = new wReports())
                        {
                            using (var wf = new wFicheManager())
                            {
                                eTempFicheParameters p = new eTempFicheParameters();
                                p.FicheSource = 1;
                                p.DorlevelRecRefNo = tFatura.DORLEVEL_REC_REFNO;
                                p.DorlevelDocumentNumber = tFatura.DOCUMENT_NUMBER;
                                p.TRCODE = tFatura.TRCODE;
                                FICHE tFiche = await wf.GetFicheFromService(p);
                                if (tFiche == null)
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                }
                                else
                                {
                                    if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                    {
                                        await Task.Delay(50);
                                        await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                    }
                                }
                            }
                        }
                    }
                    sData.hideIndicator(indicator);
                    break;
                // Same steps as SiparisListesi but with FicheSource 2, the value ShowReport used
                // when it loaded this list.
                case "IrsaliyeListesi":
                    sData.showIndicator(indicator);
                    eTempFiche tIrsaliye = row.DataObject as eTempFiche;
                    if (tIrsaliye != null)
                    {
                        using (var wrp = new wReports())
                        {
                            using (var wf = new wFicheManager())
                            {
                                eTempFicheParameters p = new eTempFicheParameters();
                                p.FicheSource = 2;
                                p.DorlevelRecRefNo = tIrsaliye.DORLEVEL_REC_REFNO;
                                p.DorlevelDocumentNumber = tIrsaliye.DOCUMENT_NUMBER;
                                p.TRCODE = tIrsaliye.TRCODE;
                                FICHE tFiche = await wf.GetFicheFromService(p);
                                if (tFiche == null)
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                                }
                                else
                                {
                                    if (tFiche.FicheLines != null && tFiche.FicheLines.Count > 0)
                                    {
                                        await Task.Delay(50);
                                        await Navigation.PushPopupAsync(new popFicheDetail(tFiche, false));
                                    }
                                }
                            }
                        }
                    }
                    sData.hideIndicator(indicator);
                    break;
                // Shows and hides the indicator with nothing in between; no popup is opened for
                // this report.
                case "FaturaKesilmeyenIrsaliyeler":
                    sData.showIndicator(indicator);
                    sData.hideIndicator(indicator);
                    break;
                // Visit rows need no service call. The eVisit taken from the grid, whose StartDate
                // ShowReport has already converted, goes straight to popVisitDetail.
                case "ZiyaretListesi":
                    sData.showIndicator(indicator);
                    eVisit visit = row.DataObject as eVisit;
                    if (visit != null)
                    {
                        await Task.Delay(50);
                        await Navigation.PushPopupAsync(new popVisitDetail(visit));
                    }

                    sData.hideIndicator(indicator);
                    break;
            }
        }

        /// <summary>
        /// Maps ReportName to the page title. A name with no case here leaves Title unchanged.
        /// Report names must match these labels exactly, including case.
        /// </summary>
        private void SetTitle()
        {
            switch (_Parameters.ReportName)
            {
                case "CariBakiyeListe":
                    Title = "Cari Bakiye Listesi";
                    break;
                case "CariExtre":
                    Title = "Cari Hesap Extresi";
                    break;
                case "StokluCariExtre":
                    Title = "Stoklu Cari Hesap Extresi";
                    break;
                case "TahsilatDetayListe":
                    Title = "Tahsilat Detay Listesi";
                    break;
                case "TahsilatOzetListe":
                    Title = "Tahsilat Özet Listesi";
                    break;
                case "CariHareketListe":
                    Title = "Cari Hareket Listesi";
                    break;
                case "CariStokTercih":
                    Title = "En Çok Tercih Edilen Ürünler";
                    break;
                case "HareketGormeyenCariler":
                    Title = "Satış Yapılmayan Cariler";
                    break;
                case "EncokSatisYapilanCari":
                    Title = "En Çok Satış Yapılan Cariler";
                    break;
                case "EncokAlimYapilanCari":
                    Title = "En Çok Alım Yapılan Cariler";
                    break;
                case "FisMaliyet":
                    Title = "Fiş Kar/Zarar Analizi";
                    break;
                case "SiparisListesi":
                    Title = "Sipariş Listesi";
                    break;
                case "BekleyenSiparisler":
                    Title = "Teslim Edilmeyen Satış Sipariş Kalemleri";
                    break;
                case "FaturaListesi":
                    Title = "Fatura Listesi";
                    break;
                case "IrsaliyeListesi":
                    Title = "İrsaliye Listesi";
                    break;
                case "FaturaKesilmeyenIrsaliyeler":
                    Title = "Faturası Kesilmeyenler";
                    break;
                case "MusteriCekSenetListe":
                    // GeneralCode "1" gives the Çek title; any other value, including null or an
                    // empty string, gives the Senet title.
                    if (_Parameters.GeneralCode == "1")
                        Title = "Çek Listesi";
                    else
                        Title = "Senet Listesi";
                    break;
                case "StokBakiye":
                    Title = "Stok Bakiye Listesi";
                    break;
                case "StokExtre":
                    Title = "Stok Kart Ekstresi";
                    break;
                case "DepodakiUrunler":
                    Title = "Depo Bazlı Stok Bakiye";
                    break;
                case "UrunHangiDepolarda":
                    Title = "Kart Bazlı Depo Bakiye";
                    break;
                case "HareketGormeyenStoklar":
                    Title = "Satış Yapılmayan Ürünler";
                    break;
                case "EncokSatilanStok":
                    Title = "En Çok Satılan Ürünler";
                    break;
                case "EncokAlinanStok":
                    Title = "En Çok Alınan Ürünler";
                    break;
                case "StokEnvanter":
                    Title = "Stok Envanter Raporu";
                    break;
                case "CashLineDetail":
                    Title = "Kasa Hareketleri";
                    break;
                case "BankLineDetail":
                    Title = "Banka Hareketleri";
                    break;
                // CheckDetail and BondDetail load their rows through the same checkBondDetail call
                // in ShowReport, so the title is the only thing this page sets differently for
                // them.
                case "CheckDetail":
                    Title = "Çek Listesi";
                    break;
                case "BondDetail":
                    Title = "Senet Listesi";
                    break;
                case "ZiyaretListesi":
                    Title = "Ziyaret Listesi";
                    break;


            }
        }
        /// <summary>
        /// Fetches rows for the current ReportName on a thread-pool thread and wraps them in an
        /// eOperationResult&lt;object&gt;, whose ReturnData becomes the grid's ItemsSource. Most
        /// cases follow one pattern: call a wReports method, parse ReturnData.ToString() as a JSON
        /// list of report envelopes, take the first envelope's Hareketler, and succeed only if that
        /// list has at least one line. Each case first overwrites Temp with its own failure text,
        /// so a successful but empty response returns that text, while a failed call returns the
        /// service's message instead.
        /// </summary>
        private Task<eOperationResult<object>> ShowReport()
        {
            return Task.Run(async () =>
            {
                // Default result for report names with no case below; BindData treats it as a
                // failure, closes the page and shows this message.
                eOperationResult<object> Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Veri bulunamadı.");

                switch (_Parameters.ReportName)
                {
                    case "CariBakiyeListe":
                        using (wReports wrp = new wReports())
                        {
                            // Case-specific failure text, returned when the call succeeds but
                            // yields no lines or when the parsed list is null.
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eCBalanceReport>> _report = await wrp.customerBalance(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                // ReturnData is turned back into text and parsed, so the result is
                                // read in its JSON form. The data is expected as an array of
                                // envelopes whose lines sit under Hareketler of the first element.
                                IList<eCBalanceReport> tempBalance = JsonConvert.DeserializeObject<IList<eCBalanceReport>>(_report.ReturnData.ToString());
                                if (tempBalance != null)
                                {
                                    // Only element 0 is read; any further envelopes in the array
                                    // are ignored.
                                    List<eCBalanceLines> balanceLines = tempBalance[0].Hareketler;
                                    if (balanceLines != null && balanceLines.Count > 0)
                                    {
                                        // Success leaves the lambda here. Every other path falls
                                        // to the break and returns Temp as the case left it.
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = balanceLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                // Service failure: its message replaces the case default, so the
                                // user sees the service's own reason, and ReturnData is cleared.
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "CariExtre":
                        using (wReports wrp = new wReports())
                        {

                            // The failure text starts with the requested customer code, so an
                            // empty result names the card that was asked for.
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", _Parameters.CustomerCode + " koduna sahip cari karta ait hareket bulunamadı.");
                            eOperationResult<IList<eCExtreReport>> _report = await wrp.customerExtre(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCExtreReport> tempExtre = JsonConvert.DeserializeObject<IList<eCExtreReport>>(_report.ReturnData.ToString());
                                if (tempExtre != null)
                                {
                                    var customerExtreLines = tempExtre[0].Hareketler;
                                    if (customerExtreLines != null && customerExtreLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = customerExtreLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "StokluCariExtre":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", _Parameters.CustomerCode + " koduna sahip cari karta ait hareket bulunamadı.");
                            // The call is declared as returning eCExtreReport envelopes, but the
                            // JSON text is read again as eCStockExtreReport. The string round trip
                            // is what allows the lines to take the stock-extre shape whatever the
                            // declared type is.
                            eOperationResult<IList<eCExtreReport>> _report = await wrp.customerExtreWithStock(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCStockExtreReport> tempExtre = JsonConvert.DeserializeObject<IList<eCStockExtreReport>>(_report.ReturnData.ToString());
                                if (tempExtre != null)
                                {
                                    var customerExtreLines = tempExtre[0].Hareketler;
                                    if (customerExtreLines != null && customerExtreLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = customerExtreLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "CariHareketListe":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eCDailyTransReport; only the wReports
                            // method and the envelope type change.
                            eOperationResult<IList<eCDailyTransReport>> _report = await wrp.customerDailyTransaction(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCDailyTransReport> tempDaily = JsonConvert.DeserializeObject<IList<eCDailyTransReport>>(_report.ReturnData.ToString());
                                if (tempDaily != null)
                                {
                                    var dailyTransLines = tempDaily[0].Hareketler;
                                    if (dailyTransLines != null && dailyTransLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = dailyTransLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "CariStokTercih":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eCTopStockReport; the lines under
                            // Hareketler become the grid rows.
                            eOperationResult<IList<eCTopStockReport>> _report = await wrp.customerTopStocks(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCTopStockReport> tempTopStock = JsonConvert.DeserializeObject<IList<eCTopStockReport>>(_report.ReturnData.ToString());
                                if (tempTopStock != null)
                                {
                                    var topStockLines = tempTopStock[0].Hareketler;
                                    if (topStockLines != null && topStockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = topStockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "HareketGormeyenCariler":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eCNotSalesReport.
                            eOperationResult<IList<eCNotSalesReport>> _report = await wrp.customerNotSales(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCNotSalesReport> tempNotSales = JsonConvert.DeserializeObject<IList<eCNotSalesReport>>(_report.ReturnData.ToString());
                                if (tempNotSales != null)
                                {
                                    var notSalesLines = tempNotSales[0].Hareketler;
                                    if (notSalesLines != null && notSalesLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = notSalesLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "EncokSatisYapilanCari":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // EncokSatisYapilanCari and EncokAlimYapilanCari share the
                            // eCTopSale_BuyReport shape and differ only in which wReports method
                            // is called.
                            eOperationResult<IList<eCTopSale_BuyReport>> _report = await wrp.customerTopSales(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCTopSale_BuyReport> tempTopSales = JsonConvert.DeserializeObject<IList<eCTopSale_BuyReport>>(_report.ReturnData.ToString());
                                if (tempTopSales != null)
                                {
                                    var topSaleLines = tempTopSales[0].Hareketler;
                                    if (topSaleLines != null && topSaleLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = topSaleLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "EncokAlimYapilanCari":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eCTopSale_BuyReport>> _report = await wrp.customerTopBuy(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCTopSale_BuyReport> tempTopBuy = JsonConvert.DeserializeObject<IList<eCTopSale_BuyReport>>(_report.ReturnData.ToString());
                                if (tempTopBuy != null)
                                {
                                    var topBuyLines = tempTopBuy[0].Hareketler;
                                    if (topBuyLines != null && topBuyLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = topBuyLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "FisMaliyet":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eCFicheCostReport.
                            eOperationResult<IList<eCFicheCostReport>> _report = await wrp.ficheCostReport(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCFicheCostReport> tempFicheCost = JsonConvert.DeserializeObject<IList<eCFicheCostReport>>(_report.ReturnData.ToString());
                                if (tempFicheCost != null)
                                {
                                    var ficheCostLines = tempFicheCost[0].Hareketler;
                                    if (ficheCostLines != null && ficheCostLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = ficheCostLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "MusteriCekSenetListe":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // GeneralCode, which also chooses the title, is passed to
                            // customerCheckBond as part of _Parameters.
                            eOperationResult<IList<eCCheckBondReport>> _report = await wrp.customerCheckBond(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCCheckBondReport> tempCheckBond = JsonConvert.DeserializeObject<IList<eCCheckBondReport>>(_report.ReturnData.ToString());
                                if (tempCheckBond != null)
                                {
                                    var checkBondLines = tempCheckBond[0].Hareketler;
                                    if (checkBondLines != null && checkBondLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = checkBondLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "SiparisListesi":
                        // The order, invoice and delivery lists use wFicheManager.FicheList
                        // instead of wReports. It returns a List<eTempFiche> directly, so there is
                        // no JSON round trip and no envelope to unwrap.
                        using (var wf = new wFicheManager())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Sipariş fişi bulunamadı.");
                            eTempFicheParameters p = new eTempFicheParameters();
                            p.FicheSource = 3;
                            // Dates are sent as "yyyy-MM-dd" strings, so only the day part of
                            // Date1 and Date2 is sent and the time of day is dropped.
                            p.BeginDate = _Parameters.Date1.ToString("yyyy-MM-dd");
                            p.EndDate = _Parameters.Date2.ToString("yyyy-MM-dd");
                            p.CustomerCode = _Parameters.CustomerCode;
                            p.CustomerCode2 = _Parameters.CustomerCode2;
                            p.InputOutput = _Parameters.GCFlaq;
                            // GCFlaq "C" selects TRCODE 6, and any other value, including null,
                            // selects 7. The flag itself is also sent unchanged as InputOutput.
                            p.TRCODE = _Parameters.GCFlaq == "C" ? 6 : 7;
                            // Salesman code, branch and department numbers come from the signed-in
                            // user in sData.ActiveUser and are sent as filter values together with
                            // that user's OnlyOwnFiches flag.
                            p.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                            p.OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                            p.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
                            p.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
                            // ForReport is set for all three list reports; ReportGrid_RowTap later
                            // fetches single fiches without setting it.
                            p.ForReport = true;
                            List<eTempFiche> orders = await wf.FicheList(p);
                            // A null list sets the explicit failure message. An empty list fails
                            // the inner test and returns the case default, which is the same text,
                            // so both cases read alike to the user.
                            if (orders != null)
                            {
                                if (orders != null && orders.Count > 0)
                                {
                                    Temp.IsSucceeded = true;
                                    Temp.ReturnData = orders;
                                    return Temp;
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = "Sipariş fişi bulunamadı.";
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "BekleyenSiparisler":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Sipariş hareketi bulunamadı.");
                            // Same envelope pattern with eOrderPendingReport; only the wReports
                            // method and the envelope type differ from the customer reports.
                            eOperationResult<IList<eOrderPendingReport>> _report = await wrp.PendingOrders(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eOrderPendingReport> tempOrders = JsonConvert.DeserializeObject<IList<eOrderPendingReport>>(_report.ReturnData.ToString());
                                if (tempOrders != null)
                                {
                                    var orderLines = tempOrders[0].Hareketler;
                                    if (orderLines != null && orderLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = orderLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "FaturaListesi":
                        using (var wf = new wFicheManager())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Fatura fişi bulunamadı.");
                            eTempFicheParameters p = new eTempFicheParameters();
                            p.FicheSource = 1;
                            p.BeginDate = _Parameters.Date1.ToString("yyyy-MM-dd");
                            p.EndDate = _Parameters.Date2.ToString("yyyy-MM-dd");
                            p.InputOutput = _Parameters.GCFlaq;
                            // Invoice TRCODE: "C" gives 1 and any other flag gives 2, the same
                            // pair RowTap derives from Borc for the extre rows.
                            p.TRCODE = _Parameters.GCFlaq == "C" ? 1 : 2;
                            p.CustomerCode = _Parameters.CustomerCode;
                            p.CustomerCode2 = _Parameters.CustomerCode2;
                            p.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                            p.OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                            p.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
                            p.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
                            p.ForReport = true;
                            // Same filter set as the order list except FicheSource and TRCODE.
                            List<eTempFiche> invoices = await wf.FicheList(p);
                            if (invoices != null)
                            {
                                if (invoices != null && invoices.Count > 0)
                                {
                                    Temp.IsSucceeded = true;
                                    Temp.ReturnData = invoices;
                                    return Temp;
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = "Fatura fişi bulunamadı.";
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "IrsaliyeListesi":
                        using (var wf = new wFicheManager())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "İrsaliye fişi bulunamadı.");
                            eTempFicheParameters p = new eTempFicheParameters();
                            p.FicheSource = 2;
                            p.BeginDate = _Parameters.Date1.ToString("yyyy-MM-dd");
                            p.EndDate = _Parameters.Date2.ToString("yyyy-MM-dd");
                            p.InputOutput = _Parameters.GCFlaq;
                            // Delivery TRCODE: "C" gives 3 and any other flag gives 4.
                            p.TRCODE = _Parameters.GCFlaq == "C" ? 3 : 4;
                            p.CustomerCode = _Parameters.CustomerCode;
                            p.CustomerCode2 = _Parameters.CustomerCode2;
                            p.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                            p.OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                            p.BranchNR = sData.ActiveUser.UserDetail.Branch.NR;
                            p.DepartmentNR = sData.ActiveUser.UserDetail.Department.NR;
                            p.ForReport = true;
                            List<eTempFiche> deliveries = await wf.FicheList(p);
                            if (deliveries != null)
                            {
                                if (deliveries != null && deliveries.Count > 0)
                                {
                                    Temp.IsSucceeded = true;
                                    Temp.ReturnData = deliveries;
                                    return Temp;
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = "İrsaliye fişi bulunamadı.";
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "StokBakiye":
                        // Stock reports follow the same envelope pattern; HareketGormeyenStoklar
                        // below reuses the eStockBalanceReport shape with a different call.
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eStockBalanceReport>> _report = await wrp.stockBalance(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockBalanceReport> tempStock = JsonConvert.DeserializeObject<IList<eStockBalanceReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "DepodakiUrunler":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eStockWarehouseBalanceReport.
                            eOperationResult<IList<eStockWarehouseBalanceReport>> _report = await wrp.stockWarehouseBalance(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockWarehouseBalanceReport> tempStock = JsonConvert.DeserializeObject<IList<eStockWarehouseBalanceReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "UrunHangiDepolarda":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eStockInWarehouseReport.
                            eOperationResult<IList<eStockInWarehouseReport>> _report = await wrp.stockInWarehouse(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockInWarehouseReport> tempStock = JsonConvert.DeserializeObject<IList<eStockInWarehouseReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "HareketGormeyenStoklar":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope type as StokBakiye; only the wReports method differs.
                            eOperationResult<IList<eStockBalanceReport>> _report = await wrp.stockNotSales(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockBalanceReport> tempStock = JsonConvert.DeserializeObject<IList<eStockBalanceReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "EncokSatilanStok":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // EncokSatilanStok and EncokAlinanStok share eStockTopSale_BuyReport
                            // and differ only in the wReports method.
                            eOperationResult<IList<eStockTopSale_BuyReport>> _report = await wrp.stockTopSales(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockTopSale_BuyReport> tempStock = JsonConvert.DeserializeObject<IList<eStockTopSale_BuyReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "EncokAlinanStok":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eStockTopSale_BuyReport>> _report = await wrp.stockTopBuy(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockTopSale_BuyReport> tempStock = JsonConvert.DeserializeObject<IList<eStockTopSale_BuyReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "StokEnvanter":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            // Same envelope pattern with eStockCostReport.
                            eOperationResult<IList<eStockCostReport>> _report = await wrp.stockCost(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eStockCostReport> tempStock = JsonConvert.DeserializeObject<IList<eStockCostReport>>(_report.ReturnData.ToString());
                                if (tempStock != null)
                                {
                                    var stockLines = tempStock[0].Hareketler;
                                    if (stockLines != null && stockLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = stockLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "CashLineDetail":
                        // Cash and bank lines come as a flat JSON array of line objects with no
                        // envelope or Hareketler level, so the parsed list itself is the result
                        // and the count check is made on it directly.
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eCashLine>> _report = await wrp.cashLineDetail(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCashLine> cashLineDetail = JsonConvert.DeserializeObject<IList<eCashLine>>(_report.ReturnData.ToString());
                                if (cashLineDetail != null && cashLineDetail.Count > 0)
                                {
                                    Temp.IsSucceeded = true;
                                    Temp.ReturnData = cashLineDetail;
                                    return Temp;
                                }

                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "BankLineDetail":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eBankLine>> _report = await wrp.bankLineDetail(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eBankLine> bankLineDetail = JsonConvert.DeserializeObject<IList<eBankLine>>(_report.ReturnData.ToString());
                                if (bankLineDetail != null && bankLineDetail.Count > 0)
                                {
                                    Temp.IsSucceeded = true;
                                    Temp.ReturnData = bankLineDetail;
                                    return Temp;
                                }

                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "CheckDetail":
                        // CheckDetail and BondDetail send the same checkBondDetail request with
                        // the same _Parameters; only the local variable names and the page title
                        // differ.
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eCCheckBondReport>> _report = await wrp.checkBondDetail(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCCheckBondReport> tempCheck = JsonConvert.DeserializeObject<IList<eCCheckBondReport>>(_report.ReturnData.ToString());
                                if (tempCheck != null)
                                {
                                    var checkLines = tempCheck[0].Hareketler;
                                    if (checkLines != null && checkLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = checkLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "BondDetail":
                        using (wReports wrp = new wReports())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Hareket bulunamadı.");
                            eOperationResult<IList<eCCheckBondReport>> _report = await wrp.checkBondDetail(_Parameters);
                            if (_report.IsSucceeded)
                            {
                                IList<eCCheckBondReport> tempBond = JsonConvert.DeserializeObject<IList<eCCheckBondReport>>(_report.ReturnData.ToString());
                                if (tempBond != null)
                                {
                                    var bondLines = tempBond[0].Hareketler;
                                    if (bondLines != null && bondLines.Count > 0)
                                    {
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = bondLines;
                                        return Temp;
                                    }
                                }
                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = _report.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                    case "ZiyaretListesi":
                        // Visits come from VisitService instead of wReports, filtered by the two
                        // dates, the user's OnlyOwnFiches flag and the active company ID.
                        using (VisitService visitWork = new VisitService())
                        {
                            Temp = new eOperationResult<object>(eOperationResultType.Failed, "", "Ziyaret fişi bulunamadı.");
                            eVisitSP p = new eVisitSP();
                            // Date1 and Date2 are passed as they are, without the "yyyy-MM-dd"
                            // string formatting the fiche lists use.
                            p.Date1 = _Parameters.Date1;
                            p.Date2 = _Parameters.Date2;
                            p.OnlyOwnFiches = sData.ActiveUser.AuthorizationDetail.OnlyOwnFiches;
                            p.CompanyID = sData.Company.ID;
                            eOperationResult<List<eVisit>> visits = await visitWork.VisitList(p);
                            if (visits.IsSucceeded)
                            {
                                IList<eVisit> tempVisit = JsonConvert.DeserializeObject<IList<eVisit>>(visits.ReturnData.ToString());
                                if (tempVisit != null)
                                {
                                    if (tempVisit != null && tempVisit.Count > 0)
                                    {
                                        // Each StartDate is replaced in place with the value
                                        // sData.DateStringFromDatabase returns, before binding, so
                                        // both the grid and popVisitDetail get the converted form.
                                        for (int i = 0;i < tempVisit.Count; i++)
                                        {
                                            tempVisit[i].StartDate = sData.DateStringFromDatabase(tempVisit[i].StartDate);
                                        }
                                        Temp.IsSucceeded = true;
                                        Temp.ReturnData = tempVisit;
                                        return Temp;
                                    }
                                }

                            }
                            else
                            {
                                Temp.IsSucceeded = false;
                                Temp.Message = visits.Message;
                                Temp.ReturnData = null;
                            }
                        }
                        break;
                }
                // Reached by names with no case and by every case that did not return early. Temp
                // then holds the default text, a case default, or a service message copied on
                // failure.
                return Temp;
            });
        }

        /// <summary>
        /// Runs once from the constructor. Columns are created and their layout is saved before any
        /// data arrives, so OriginalSettings does not depend on the rows. On success the list is
        /// bound as ItemsSource. On failure the page pops itself and then shows the message, so the
        /// user is back on the previous page and sees why the report did not open.
        /// </summary>
        private async void BindData()
        {
            await prepareReportDesign();
            eOperationResult<object> Result = await ShowReport();
            if (Result.IsSucceeded)
            {
                // ReturnData is the typed list from ShowReport. The columns added earlier bind to
                // its elements by property name through FieldName.
                reportGrid.ItemsSource = Result.ReturnData;
                sData.hideIndicator(indicator);
            }
            else
            {
                sData.hideIndicator(indicator);
                await Navigation.PopAsync();
                sData.ShortMessage(Result.Message);
            }
        }
        /// <summary>
        /// Collects column metadata for a type by reflection. With isHeader true the type of e
        /// itself is used; with false, ConvertString cuts the first generic argument's
        /// assembly-qualified name out of e's type name. A new instance of the resolved type is
        /// created, so the type needs a public parameterless constructor. Returns null when no type
        /// name could be resolved, and an empty list when none of the properties is marked.
        /// </summary>
        private Task<List<ReportAttribute>> FieldNames(object e, bool isHeader)
        {
            return Task.Run(() =>
            {
                string typeStr = "";
                Type dinamicType = e.GetType();
                PropertyInfo[] properties = null;
                if (dinamicType != null)
                {
                    if (isHeader)
                    {
                        typeStr = dinamicType.AssemblyQualifiedName;
                    }
                    else
                    {
                        // Example: for List<X>, the qualified name has the form
                        // "System.Collections.Generic.List`1[[X, Asm, …]], mscorlib, …" and
                        // ConvertString returns "X, Asm, …", which Type.GetType can resolve.
                        typeStr = ConvertString(dinamicType.AssemblyQualifiedName);
                    }
                    if (!string.IsNullOrWhiteSpace(typeStr))
                    {
                        // The type is resolved from its name and created only to read its
                        // properties. GetProperties with no flags lists the public instance and
                        // static properties.
                        var instance = Activator.CreateInstance(Type.GetType(typeStr));
                        properties = instance.GetType().GetProperties();
                    }
                }
                List<ReportAttribute> fields = null;
                if (properties != null)
                {
                    fields = new List<ReportAttribute>();
                    foreach (var pro in properties)
                    {
                        // A property with several ReportAttribute entries yields one field per
                        // entry; properties with none add nothing.
                        foreach (var att in pro.GetCustomAttributes(typeof(ReportAttribute), true))
                        {
                            ReportAttribute att2 = att as ReportAttribute;
                            if (att2 != null)
                            {
                                // A new attribute object is built so that the per-property
                                // FieldName and FieldType can be set without changing the
                                // attribute instance reflection returned.
                                ReportAttribute att3 = new ReportAttribute();
                                att3.Caption = att2.Caption;
                                att3.FieldName = pro.Name;
                                att3.DisplayFormat = att2.DisplayFormat;
                                att3.FixedStyle = att2.FixedStyle;
                                att3.IsTotalSummary = att2.IsTotalSummary;
                                att3.SummaryType = att2.SummaryType;
                                att3.IsVisible = att2.IsVisible;
                                att3.Width = att2.Width;
                                // PropertyType.Name is the short CLR name, e.g. "String", "Int32",
                                // "Decimal", "DateTime" or "Boolean". A nullable property reports
                                // "Nullable`1", which matches none of the column branches in
                                // prepareReportDesign.
                                att3.FieldType = pro.PropertyType.Name;
                                fields.Add(att3);
                            }
                        }
                    }
                }
                return fields;
            });
        }

        /// <summary>
        /// Turns the ReportAttribute list for _classInfo's type into grid columns, in the order
        /// FieldNames returned them, and skips fields whose IsVisible is false. FieldType picks the
        /// column class: String gives TextColumn; Int32, Decimal and Double give NumberColumn;
        /// DateTime gives DateColumn; Boolean gives SwitchColumn. Any other type gets no column.
        /// Total summaries are added only for number and date columns with IsTotalSummary set.
        /// </summary>
        private async Task prepareReportDesign()
        {
            List<ReportAttribute> fields = await FieldNames(_classInfo, true);
            if (fields != null && fields.Count > 0)
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    ReportAttribute item = fields[i];
                    if (item.IsVisible)
                    {
                        if (item.FieldType == "String")
                        {
                            TextColumn colInv = new TextColumn();
                            colInv.FieldName = item.FieldName;
                            colInv.Caption = item.Caption;
                            colInv.AutoFilterCondition = AutoFilterCondition.Equals;
                            colInv.FixedStyle = item.FixedStyle;
                            colInv.DisplayFormat = item.DisplayFormat;
                            // A Width of 0 keeps the grid's default width. On a tablet the
                            // attribute width is scaled: 100 becomes 160, or 260 when the page is
                            // wider than it is tall at the time this runs.
                            if (item.Width != 0)
                            {
                                colInv.Width = item.Width;
                                if (Device.Idiom == TargetIdiom.Tablet)
                                {
                                    colInv.Width = item.Width * 1.6;
                                    if (Width > Height)
                                        colInv.Width = item.Width * 2.6;
                                }
                            }
                            reportGrid.Columns.Add(colInv);
                        }
                        else if (item.FieldType == "Int32" || item.FieldType == "Decimal" || item.FieldType == "Double")
                        {
                            // Int32, Decimal and Double share NumberColumn; other numeric types
                            // such as Int64 or Single match no branch and get no column.
                            NumberColumn colSQty = new NumberColumn();
                            colSQty.FieldName = item.FieldName;
                            colSQty.Caption = item.Caption;
                            colSQty.FixedStyle = item.FixedStyle;
                            colSQty.DisplayFormat = item.DisplayFormat;
                            colSQty.AutoFilterCondition = AutoFilterCondition.Equals;
                            if (item.Width != 0)
                            {
                                colSQty.Width = item.Width;
                                if (Device.Idiom == TargetIdiom.Tablet)
                                {
                                    colSQty.Width = item.Width * 1.6;
                                    if (Width > Height)
                                        colSQty.Width = item.Width * 2.6;
                                }
                            }
                            reportGrid.Columns.Add(colSQty);
                            if (item.IsTotalSummary)
                            {
                                // Footer summary for this column: Type comes from the attribute's
                                // SummaryType, the cell DisplayFormat is reused, and null cell
                                // values are left out of the calculation.
                                var p = new GridColumnSummary();
                                p.FieldName = item.FieldName;
                                p.DisplayFormat = item.DisplayFormat;
                                p.IgnoreNullValues = true;
                                p.Type = item.SummaryType;
                                reportGrid.TotalSummaries.Add(p);
                            }
                        }
                        else if (item.FieldType == "DateTime")
                        {
                            // Date columns get the same tablet scaling as text and number columns
                            // and may also carry a footer summary.
                            DateColumn colSDate = new DateColumn();
                            colSDate.FieldName = item.FieldName;
                            colSDate.Caption = item.Caption;
                            colSDate.FixedStyle = item.FixedStyle;
                            colSDate.DisplayFormat = item.DisplayFormat;
                            colSDate.AutoFilterCondition = AutoFilterCondition.Equals;
                            if (item.Width != 0)
                            {
                                colSDate.Width = item.Width;
                                if (Device.Idiom == TargetIdiom.Tablet)
                                {
                                    colSDate.Width = item.Width * 1.6;
                                    if (Width > Height)
                                        colSDate.Width = item.Width * 2.6;
                                }
                            }
                            reportGrid.Columns.Add(colSDate);
                            if (item.IsTotalSummary)
                            {
                                var p = new GridColumnSummary();
                                p.FieldName = item.FieldName;
                                p.DisplayFormat = item.DisplayFormat;
                                p.IgnoreNullValues = true;
                                p.Type = item.SummaryType;
                                reportGrid.TotalSummaries.Add(p);
                            }
                        }
                        else if (item.FieldType == "Boolean")
                        {
                            // Boolean columns keep the attribute width as it is, with no tablet
                            // scaling and no summary.
                            SwitchColumn colSwitch = new SwitchColumn();
                            colSwitch.FieldName = item.FieldName;
                            colSwitch.Caption = item.Caption;
                            colSwitch.FixedStyle = item.FixedStyle;
                            colSwitch.DisplayFormat = item.DisplayFormat;
                            colSwitch.AutoFilterCondition = AutoFilterCondition.Equals;
                            if (item.Width != 0)
                            {
                                colSwitch.Width = item.Width;
                            }
                            reportGrid.Columns.Add(colSwitch);
                        }
                    }
                }
                // Taken after all columns are in place and before data is bound;
                // ResetReportSettings restores exactly this layout, whatever pins, widths or
                // designs were applied later.
                OriginalSettings = reportGrid.SaveLayoutToXml();
            }
        }

        /// <summary>
        /// Returns the text between the first "[[" and the first "]]", or an empty string when
        /// either marker is missing. For "A`1[[B, C]], D", Location1 is 5 and Location2 is 9,
        /// giving "B, C". With a nested generic argument, the first "]]" belongs to the inner
        /// argument, so the text returned ends there.
        /// </summary>
        private string ConvertString(string s)
        {
            if (s.Contains("[[") && s.Contains("]]"))
            {
                int Location1 = s.IndexOf("[[") + 2;
                int Location2 = s.IndexOf("]]");
                int lenght = Location2 - Location1;
                return s.Substring(Location1, lenght);
            }
            return "";
        }

        /// <summary>
        /// Adds items to the grid's popup menu for column headers only, and only while
        /// ColumnsAutoWidth is off. The pin items offered depend on the column's current
        /// FixedStyle: None offers left and right, Left offers right and unpin, Right offers left
        /// and unpin. The width item is always added. The tapped column is stored in ActiveColumn
        /// for whichever item handler runs next.
        /// </summary>
        void OnPopupMenuCustomization(object sender, DevExpress.Mobile.DataGrid.PopupMenuEventArgs e)
        {
            if (e.MenuType != GridPopupMenuType.ColumnHeader)
                return;
            if (reportGrid.ColumnsAutoWidth)
                return;
            ActiveColumn = e.Column;
            if (e.Column.FixedStyle == FixedStyle.Right || e.Column.FixedStyle == FixedStyle.None)
                CreatePopupMenuItem(e, "Sol Tarafa Sabitle", OnLeftFixedColumnItemClick);
            if (e.Column.FixedStyle == FixedStyle.Left || e.Column.FixedStyle == FixedStyle.None)
                CreatePopupMenuItem(e, "Sağ Tarafa Sabitle", OnRightFixedColumnItemClick);
            if (e.Column.FixedStyle == FixedStyle.Left || e.Column.FixedStyle == FixedStyle.Right)
                CreatePopupMenuItem(e, "Sabitlemeyi Kaldır", OnNoneFixedColumnItemClick);

            CreatePopupMenuItem(e, "Kolon Genişliğini Düzenle", SetColumnWidth);
        }
        /// <summary>
        /// Each time the menu opens, new PopupMenuItem objects are created and the given handler is
        /// subscribed to the item's Click.
        /// </summary>
        void CreatePopupMenuItem(DevExpress.Mobile.DataGrid.PopupMenuEventArgs e, string caption, EventHandler eventHandler)
        {
            var item = new PopupMenuItem();
            item.Caption = caption;
            item.Click += eventHandler;
            e.Menu.Items.Add(item);
        }
        /// <summary>
        /// Each pin handler passes its own delegate so OnFixedItemClickCore can detach it from the
        /// clicked item.
        /// </summary>
        void OnLeftFixedColumnItemClick(object sender, EventArgs e)
        {
            OnFixedItemClickCore(FixedStyle.Left, sender as PopupMenuItem, OnLeftFixedColumnItemClick);
        }
        void OnRightFixedColumnItemClick(object sender, EventArgs e)
        {
            OnFixedItemClickCore(FixedStyle.Right, sender as PopupMenuItem, OnRightFixedColumnItemClick);
        }
        void OnNoneFixedColumnItemClick(object sender, EventArgs e)
        {
            OnFixedItemClickCore(FixedStyle.None, sender as PopupMenuItem, OnNoneFixedColumnItemClick);
        }
        /// <summary>
        /// Detaches the handler from the clicked item first, then applies the style to ActiveColumn
        /// and clears it, so a second pin click with no new menu opening changes nothing.
        /// </summary>
        void OnFixedItemClickCore(FixedStyle style, PopupMenuItem item, EventHandler eventHandler)
        {
            item.Click -= eventHandler;
            if (ActiveColumn == null)
                return;
            ActiveColumn.FixedStyle = style;
            ActiveColumn = null;
        }

        /// <summary>
        /// Opens the width picker for ActiveColumn. A column with no explicit width reports NaN,
        /// which is shown and preselected as 100; otherwise its current width is preselected.
        /// </summary>
        private void SetColumnWidth(object sender, EventArgs e)
        {
            double curWidth = 0;
            if (Double.IsNaN(ActiveColumn.Width)) { curWidth = 100; }
            else
            {
                curWidth = ActiveColumn.Width;
            }
            // The title shows the width about to be replaced, e.g. "Mevcut Genişlik = 100" for a
            // column with no width set.
            PickerColumnWidth.Title = "Mevcut Genişlik = " + curWidth;
            PickerColumnWidth.SelectedItem = curWidth;
            // Focus opens the picker's selection dialog. A hidden picker takes no focus, so it is
            // shown after SelectedItem (whose change hides it again) and hidden once a width is picked.
            PickerColumnWidth.IsVisible = true;
            PickerColumnWidth.Focus();
        }

        /// <summary>
        /// The action sheet returns the text of the chosen button, and only the two option texts
        /// lead to an action. "Kapat", a dismissed sheet or any other result does nothing, so the
        /// case labels must match the button texts exactly.
        /// </summary>
        private async void onSettingsTapped(object sender, EventArgs e)
        {
            string action = await DisplayActionSheet("Seçim", "Kapat", null, "Ayarları Kaydet/Sil", "Ayarları Sıfırla");
            switch (action)
            {
                case "Ayarları Kaydet/Sil":
                    SaveReportSettings();
                    break;
                case "Ayarları Sıfırla":
                    ResetReportSettings();
                    break;
            }
        }

        private async void SaveReportSettings()
        {
            // Captures the grid's current layout as XML, including any pins, widths or loaded
            // design, and passes it with the report name to the ReportSettings page. When that
            // page pops, OnAppearing refreshes the design list.
            string Settings = reportGrid.SaveLayoutToXml();
            string ReportName = _Parameters.ReportName;
            await Navigation.PushAsync(new ReportSettings(ReportName, Settings));
        }

        private async void ResetReportSettings()
        {
            // Asks for confirmation first. "Tamam" restores the layout kept in OriginalSettings
            // and drops all later pin, width or design changes; "Vazgeç" leaves the grid as it is.
            bool answer = await DisplayAlert("UYARI.", "Rapor ayarları ilk haline döndürülecektir.Emin misiniz.? ", "Tamam", "Vazgeç");

            if (answer)
            {
                sData.showIndicator(indicator);
                // LoadReportSettings also shows and hides the indicator itself; the outer pair
                // here covers the whole reset, including the message.
                await LoadReportSettings(true, "");
                sData.hideIndicator(indicator);
                sData.ShortMessage("Ayarlar orjinal haline getirildi.");
            }
        }

        /// <summary>
        /// Restores a grid layout either from OriginalSettings (originalReport true, DesignName
        /// ignored) or from the file named DesignName in CompanyInfo()/Reports/&lt;ReportName&gt;
        /// under local storage. Missing folders are created along the way, so a report with no
        /// saved designs just gets an empty folder.
        /// </summary>
        private async Task LoadReportSettings(bool originalReport, string DesignName)
        {
            sData.showIndicator(indicator);
            if (originalReport)
            {
                reportGrid.RestoreLayoutFromXml(OriginalSettings);
            }
            else
            {
                // Same folder chain as GetDesignFiles; both must build the path the same way for
                // listed designs to be found here.
                IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(sData.CompanyInfo(), CreationCollisionOption.OpenIfExists);
                IFolder settingFolder = await folder.CreateFolderAsync("Reports", CreationCollisionOption.OpenIfExists);
                IFolder designFolder = await settingFolder.CreateFolderAsync(_Parameters.ReportName, CreationCollisionOption.OpenIfExists);
                IFile file;
                try
                {
                    // Any exception from GetFileAsync, such as a missing file, is caught and
                    // turned into null, so the layout stays as it was and no message is shown.
                    file = await designFolder.GetFileAsync(DesignName);
                }
                catch (Exception)
                {
                    file = null;
                }
                if (file != null)
                {
                    string fileTxt = await file.ReadAllTextAsync();
                    // The file's whole text is handed to RestoreLayoutFromXml as layout XML.
                    reportGrid.RestoreLayoutFromXml(fileTxt);
                }
            }
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Returning false leaves the back press to the default handling, which takes the user back
        /// from this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Task.Delay(100);
            return false;
        }

        /// <summary>
        /// Sets the DevExpress grid theme through the static ThemeManager, not on reportGrid, then
        /// calls RefreshTheme so the changes take effect. It uses the Light base, an RGB 41, 70,
        /// 138 background with white Tahoma text for the header and total-summary rows, black
        /// Tahoma cells, and maroon selected cells with white text. The total-summary font object
        /// is also reused for the new-item row.
        /// </summary>
        private void SetTheme()
        {
            ThemeManager.ThemeName = "Light";
            ThemeManager.Theme.HeaderCustomizer.BackgroundColor = Color.FromRgb(41, 70, 138);
            var FontAttHeader = new ThemeFontAttributes("Tahoma", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Default),
            FontAttributes.None, Color.White);
            ThemeManager.Theme.HeaderCustomizer.Font = FontAttHeader;
            ThemeManager.Theme.CellCustomizer.SelectionColor = Color.Maroon;
            var FontAttCell = new ThemeFontAttributes("Tahoma", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Default), FontAttributes.None, Color.Black);
            ThemeManager.Theme.CellCustomizer.Font = FontAttCell;
            ThemeManager.Theme.CellCustomizer.SelectionFontColor = Color.White;
            ThemeManager.Theme.TotalSummaryCustomizer.BackgroundColor = Color.FromRgb(41, 70, 138);
            var FontAttTotalSummary = new ThemeFontAttributes("Tahoma", ThemeFontAttributes.FontSizeFromNamedSize(NamedSize.Default),
                FontAttributes.None, Color.White);
            ThemeManager.Theme.TotalSummaryCustomizer.Font = FontAttTotalSummary;
            ThemeManager.Theme.NewItemRowCustomizer.Font = FontAttTotalSummary;
            ThemeManager.RefreshTheme();
        }

        /// <summary>
        /// Lists saved designs for the current report. It makes sure
        /// CompanyInfo()/Reports/&lt;ReportName&gt; exists, stores its files in FileList, and
        /// refills PickerFileList with a placeholder at index 0 followed by each file name cut at
        /// its first dot. For example, "Depo.mrd" becomes "Depo" and "a.b.mrd" becomes "a".
        /// </summary>
        private async Task GetDesignFiles()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(sData.CompanyInfo(), CreationCollisionOption.OpenIfExists);
            IFolder settingFolder = await folder.CreateFolderAsync("Reports", CreationCollisionOption.OpenIfExists);
            IFolder designFolder = await settingFolder.CreateFolderAsync(_Parameters.ReportName, CreationCollisionOption.OpenIfExists);
            IList<IFile> list = await designFolder.GetFilesAsync();
            FileList = list;
            // Cleared first because this runs on every OnAppearing; without it the names would be
            // added again each time.
            PickerFileList.Items.Clear();
            PickerFileList.Items.Insert(0, "Dizayn Seçiniz.");
            foreach (var item in FileList)
            {
                PickerFileList.Items.Add(item.Name.Split('.')[0]);
            }
            // Selecting the placeholder resets the picker; OnReportChanged ignores index 0, so no
            // design is loaded by this step.
            PickerFileList.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the design chosen in PickerFileList and skips index 0, the placeholder. ".mrd" is
        /// added to the shown name, so a file is found again only if it has that extension and no
        /// other dot in its base name.
        /// </summary>
        private async void OnReportChanged(object sender, EventArgs e)
        {
            if (PickerFileList.SelectedIndex > 0)
            {
                await LoadReportSettings(false, PickerFileList.SelectedItem.ToString() + ".mrd");
            }
        }

        /// <summary>
        /// Applies the picked width to ActiveColumn and always hides the picker afterwards. When
        /// SetColumnWidth's preselection changes the selection, this also runs at that moment and
        /// sets that same width; a NaN-width column preselected at 100 gets width 100 then.
        /// SelectedIndex -1 means no entry matched, and the width is left unchanged.
        /// </summary>
        private void PickerColumnWidth_Changed(object sender, EventArgs e)
        {
            if (PickerColumnWidth.SelectedIndex != -1)
            {
                // SelectedItem is a double from ColumnsWidthList; it is turned into text and back,
                // e.g. 120 → "120" → 120.0.
                ActiveColumn.Width = Convert.ToDouble(PickerColumnWidth.SelectedItem.ToString());
            }
            PickerColumnWidth.IsVisible = false;
        }
    }
}
