/*
 * Shows and edits the header of a temporary stock fiche (date, time, document number, two
 * explanation texts, main and target branch and warehouse, project) and saves, deletes or
 * transfers it. The constructor fills the branch and project pickers from the local general
 * database. OnAppearing calls showTotals, which turns the fiche's NR and CODE values into picker
 * names and loads the warehouse lists for the fiche's branches. tempRecordForTotal does the
 * reverse: it maps the picker names back to records and writes them into the fiche in the local
 * database. Saving reloads the fiche, writes the screen into it, validates it, stores it, closes
 * the page and then sends pending fiches to the server through FicheTransfer.
 */
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.GPS;
using GalnoLor.EntityMain.Common.Branch;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Common.Warehouse;
using Newtonsoft.Json;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using sData = GalnoLor.Mobile.Helper.sData;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sfFicheTotal : mCntPage
    {
        /// <summary>
        /// Kept in the same order as the items of both branch pickers, so a picker's SelectedIndex
        /// can index straight into this list.
        /// </summary>
        List<eBranch> _BranchList;
        /// <summary>
        /// Replaced each time a main branch is loaded; picker names are matched back against this
        /// list.
        /// </summary>
        List<eWareHouse> _MainWarehouseList;
        /// <summary>
        /// Replaced each time a target branch is loaded; it is the lookup source for the target
        /// warehouse picker.
        /// </summary>
        List<eWareHouse> _TargetWarehouseList;
        /// <summary>
        /// The fiche being edited. At save time it is replaced by a fresh copy read from the local
        /// database by ID.
        /// </summary>
        eTempStockFiche _Fiche;
        /// <summary>
        /// May be null when the database returns none; every lookup on it checks for null first.
        /// </summary>
        private List<eProject> _ProjectList;

        public sfFicheTotal(eTempStockFiche Fiche)
        {
            _Fiche = Fiche;
            InitializeComponent();
            Icon = "totalFiche.png";
            Title = "Toplam";
            // Only the branch and project pickers are filled here. The warehouse pickers are
            // filled later, for whichever branch gets selected.
            GetBranchList();
            GetProjectList();
            sData.hideIndicator(indicator);
            // The four branch and warehouse pickers are disabled here, so their selections are set
            // by showTotals from the fiche's stored numbers.
            PickerMainBranch.IsEnabled = false;
            PickerMainWarehouse.IsEnabled = false;
            PickerTargetBranch.IsEnabled = false;
            PickerTargetWarehouse.IsEnabled = false;
        }

        private void GetProjectList()
        {
            // Each loader opens its own GeneralLocalDB and disposes it when it finishes.
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _ProjectList = db.GetProjectList();
                // A null or empty result leaves the project picker empty.
                if (_ProjectList != null && _ProjectList.Count > 0)
                {
                    foreach (eProject data in _ProjectList)
                    {
                        PickerProject.Items.Add(data.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Only null is checked; an empty list simply adds no items.
        /// </summary>
        private void GetBranchList()

        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _BranchList = db.GetBranchList();
                if (_BranchList != null)
                {
                    foreach (eBranch data in _BranchList)
                    {
                        //MainBranch ile Target Branch aynı olduğu için,nereden koymuysak  oranın listesiyle dolduruluyor solda ya da sağda
                        PickerMainBranch.Items.Add(data.NAME);
                        // Both pickers get the same names in the same order, which lets one
                        // _BranchList index serve either picker.
                        PickerTargetBranch.Items.Add(data.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Items are cleared before refilling so that warehouses of a previously loaded branch do
        /// not remain. A null result leaves the picker empty.
        /// </summary>
        private void GetMainWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _MainWarehouseList = db.GetWareHouseList(BranchNumber);
                PickerMainWarehouse.Items.Clear();
                if (_MainWarehouseList != null)
                {
                    foreach (eWareHouse data in _MainWarehouseList)
                    {
                        //metnisel olarak dolduruyoruz
                        PickerMainWarehouse.Items.Add(data.NAME);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the main list, this one preselects the first warehouse when the list is not
        /// empty. For a branch with warehouses A and B, A is shown until showTotals or the user
        /// picks another.
        /// </summary>
        private void GetTargetWarehouseList(int BranchNumber)
        {
            using (GeneralLocalDB db = new GeneralLocalDB())
            {
                _TargetWarehouseList = db.GetWareHouseList(BranchNumber);
                PickerTargetWarehouse.Items.Clear();
                if (_TargetWarehouseList != null && _TargetWarehouseList.Count > 0)
                {
                    foreach (eWareHouse data in _TargetWarehouseList)
                    {
                        //metnisel olarak dolduruyoruz
                        PickerTargetWarehouse.Items.Add(data.NAME);
                    }

                    PickerTargetWarehouse.SelectedItem = _TargetWarehouseList[0].NAME;
                }
            }
        }

        /// <summary>
        /// Texts and project are read from the Fiche parameter, while branch and warehouse lookups
        /// read the _Fiche field; OnAppearing passes _Fiche, so both are the same object. Each
        /// branch must be found and its warehouse list loaded before its warehouse lookup, because
        /// that lookup searches the list just loaded.
        /// </summary>
        private void showTotals(eTempStockFiche Fiche)
        {
            using (StockFicheLocalDB db = new StockFicheLocalDB())
            {
                if (Fiche != null)
                {
                    lblFicheDate.Text = sData.DateStringFromDatabase(Fiche.DATE);
                    lblFicheTime.Text = Fiche.TIME;
                    txtDocumentNumber.Text = Fiche.DOCUMENT_NUMBER;
                    txtExp1.Text = Fiche.EXPL1;
                    txtExp2.Text = Fiche.EXPL2;
                    // Branches are matched by NR. If none matches, the picker is left as is and no
                    // warehouse list is reloaded, so the next lookup searches whatever list was
                    // loaded earlier, or null.
                    eBranch FicheMainBranch = _BranchList == null ? null : _BranchList.FirstOrDefault(z => z.NR == _Fiche.MAIN_BRANCH_NR);
                    if (FicheMainBranch != null)
                    {
                        PickerMainBranch.SelectedItem = FicheMainBranch.NAME;
                        GetMainWarehouseList(FicheMainBranch.NR);
                    }

                    eWareHouse FicheMainWarehouse = _MainWarehouseList == null ? null : _MainWarehouseList.FirstOrDefault(z => z.NR == _Fiche.MAIN_WAREHOUSE_NR);
                    if (FicheMainWarehouse != null)
                    {
                        PickerMainWarehouse.SelectedItem = FicheMainWarehouse.NAME;
                    }

                    eBranch Fichetarget = _BranchList == null ? null : _BranchList.FirstOrDefault(z => z.NR == _Fiche.TARGET_BRANCH_NR);
                    if (Fichetarget != null)
                    {
                        PickerTargetBranch.SelectedItem = Fichetarget.NAME;
                        GetTargetWarehouseList(Fichetarget.NR);
                    }

                    eWareHouse FicheTargetWarehouse = _TargetWarehouseList == null ? null : _TargetWarehouseList.FirstOrDefault(z => z.NR == _Fiche.TARGET_WAREHOUSE_NR);
                    if (FicheTargetWarehouse != null)
                    {
                        PickerTargetWarehouse.SelectedItem = FicheTargetWarehouse.NAME;
                    }

                    // The project is matched by CODE when shown; when saved, it is matched back by
                    // NAME in tempRecordForTotal.
                    eProject FicheProject = _ProjectList == null ? null : _ProjectList.FirstOrDefault(z => z.CODE == Fiche.PROJECT_CODE);
                    if (FicheProject != null)
                    {
                        PickerProject.SelectedItem = FicheProject.NAME;
                    }

                    // For TRCODE 50 the target section is hidden. tempRecordForTotal writes target
                    // numbers only for TRCODE 25.
                    if (_Fiche.TRCODE == 50)
                    {
                        stackTarget.IsVisible = false;
                    }
                }
                else
                {
                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                }
            }
        }

        /// <summary>
        /// showTotals runs on every appearance, so the screen is refilled from _Fiche each time
        /// this page is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            showTotals(_Fiche);
            sData.hideIndicator(indicator);
            base.OnAppearing();
        }

        /// <summary>
        /// Screen values are written back to the local fiche only while its STATUS is 0; fiches
        /// with any other status are left unchanged when the page is left.
        /// </summary>
        protected override void OnDisappearing()
        {
            if (_Fiche.STATUS == 0)
            {
                tempRecordForTotal();
            }

            base.OnDisappearing();
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected. Otherwise it indexes _BranchList because
        /// of the shared order. The warehouse selection is cleared so a warehouse of the old branch
        /// cannot stay selected.
        /// </summary>
        private void PickerMainBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerMainBranch.SelectedIndex != -1)
            {
                eBranch SelectedBranch = _BranchList == null ? null : _BranchList[PickerMainBranch.SelectedIndex];
                if (SelectedBranch != null)
                {
                    GetMainWarehouseList(SelectedBranch.NR);
                    PickerMainWarehouse.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// No clearing is needed here, because GetTargetWarehouseList preselects the first
        /// warehouse of the new branch.
        /// </summary>
        private void PickerTargetBranch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerTargetBranch.SelectedIndex != -1)
            {
                eBranch SelectedBranch = _BranchList == null ? null : _BranchList[PickerTargetBranch.SelectedIndex];
                if (SelectedBranch != null)
                {
                    GetTargetWarehouseList(SelectedBranch.NR);
                }
            }
        }

        /// <summary>
        /// Each tap flips the visibility of the save and delete stacks. Opacity is set to 0
        /// instantly and then faded back to 1 over 50 ms, so a second tap hides them again.
        /// </summary>
        private async void imgGeneralMenu_Tapped(object sender, EventArgs e)
        {
            await stackSave.FadeTo(0, 0);
            await stackDelete.FadeTo(0, 0); 
            stackSave.IsVisible = !stackSave.IsVisible;
            await stackSave.FadeTo(1, 50);
            stackDelete.IsVisible = !stackDelete.IsVisible;
            await stackDelete.FadeTo(1, 50);
        }

        /// <summary>
        /// Reloads the fiche from the database by ID, stamps the current date and time, and then
        /// writes the screen into it. Running UpdateDateAndTime before tempRecordForTotal makes the
        /// stored DATE and TIME the moment of saving. These values reach the local database even if
        /// validation below stops the save.
        /// </summary>
        private async void imgSaveTempFiche_Tapped(object sender, EventArgs e)
        {
            using (StockFicheLocalDB db = new StockFicheLocalDB())
            using (wGpsTracking gps = new wGpsTracking())
            {
                if (_Fiche != null)
                {
                    _Fiche = db.GetStockFiche(_Fiche.ID);
                    UpdateDateAndTime();
                    tempRecordForTotal();
                    // Emptiness is checked on the picker texts, while the sameness check below
                    // compares the NR values that tempRecordForTotal has just written.
                    string MainWarehouseText = PickerMainWarehouse.SelectedItem == null ? "" : PickerMainWarehouse.SelectedItem.ToString();
                    string TargetWarehouseText = PickerTargetWarehouse.SelectedItem == null ? "" : PickerTargetWarehouse.SelectedItem.ToString();
                    // Only TRCODE 25 needs both warehouses, and they must differ. For example,
                    // main NR 3 and target NR 3 raise the alert and nothing is saved.
                    if (_Fiche.TRCODE == 25)
                    {
                        if (string.IsNullOrWhiteSpace(MainWarehouseText) || (string.IsNullOrWhiteSpace(TargetWarehouseText)))
                        {
                            await DisplayAlert("UYARI !.", "Ana depo ve hedef depo kodları boş bırakılamaz.", "Tamam");
                            return;
                        }
                        else
                        {
                            if (_Fiche.MAIN_WAREHOUSE_NR == _Fiche.TARGET_WAREHOUSE_NR)
                            {
                                await DisplayAlert("UYARI !.", "Ana depo ve hedef depo kodları aynı olamaz.", "Tamam");
                                return;
                            }
                        }
                    }
                    // PROJECT_CODE is empty when no project is picked or the picked name matches
                    // no project, so either case blocks the save when UseProject is on.
                    if (sData.ActiveUser.GeneralSettings.UseProject && string.IsNullOrWhiteSpace(_Fiche.PROJECT_CODE))
                    {
                        sData.hideIndicator(indicator);
                        await Task.Delay(50);
                        sData.ShortMessage("Proje kodu boş bırakılamaz!");
                        return;
                    }
                    // Choosing Vazgeç returns false and ends here, but the screen values were
                    // already written by tempRecordForTotal.
                    if (await DisplayAlert("UAYRI !.", "Fiş kayıt edilecektir.\nKayıt sonrası fiş ile ilgili herhangi bir düzenleme yapamayacaksınız.Devam edilsin mi?", "Kaydet", "Vazgeç"))
                    {
                        using (StockFicheLocalDB ficheDB = new StockFicheLocalDB())
                        {
                            sData.showIndicator(indicator);
                            stackSave.IsVisible = false;
                            eOperationResult<eTempStockFiche> OperationResult;
                            // SaveFiche reports success or failure only through the out parameter.
                            ficheDB.SaveFiche(_Fiche, out OperationResult);
                            if (OperationResult.IsSucceeded)
                            {
                                sData.hideIndicator(indicator);
                                sData.ActiveFiche = null;
                                sData.ShortMessage("Fiş başarıyla kaydedildi");
                                sData.hideIndicator(indicator);
                                // The page is popped before the transfer runs. FicheTransfer still
                                // uses this page's indicator and _Fiche afterwards.
                                await Navigation.PopAsync();
                                await FicheTransfer();
                                // A GPS record with RefNo 0 and the fiche's CUSTOMERCODE is stored
                                // only when the user is authorised. Any exception is swallowed, so
                                // a GPS failure does not affect the fiche that is already saved.
                                if (sData.ActiveUser.AuthorizationDetail.TrackGpsLocation)
                                {
                                    try
                                    {

                                        eGpsTrack trackDetail = new eGpsTrack();
                                        trackDetail.CustomerName = _Fiche.CUSTOMERCODE;
                                        trackDetail.ModuleName = "Stok Fişi";
                                        trackDetail.RefNo = 0;
                                        await Task.Delay(50);
                                        await gps.SaveGPSLocation(trackDetail);
                                    }
                                    catch (Exception) { }
                                }
                            }
                            else
                            {
                                // On failure the save stack is shown again so the user can retry,
                                // and the database message is shown.
                                sData.hideIndicator(indicator);
                                stackSave.IsVisible = true;
                                sData.LongMessage(OperationResult.Message);
                            }
                        }
                    }
                }
                else
                {
                    sData.ShortMessage("Fiş bilgisine ulaşılamadı.");
                }

            }
        }

        /// <summary>
        /// After confirmation, the delete stack is hidden while deleting and shown again only on
        /// failure, so the action can be repeated.
        /// </summary>
        private async void imgDeleteTempFiche_Tapped(object sender, EventArgs e)
        {
            if (await DisplayAlert("UYARI", " Fiş silinecektir.Emin misiniz.?", "Sil", "Vazgeç"))
            {

                sData.showIndicator(indicator);
                stackDelete.IsVisible = false;
                using (StockFicheLocalDB ficheDB = new StockFicheLocalDB())
                {
                    eOperationResult<eTempStockFiche> OperationResult;
                    ficheDB.DeleteFiche(_Fiche, out OperationResult);
                    if (OperationResult.IsSucceeded)
                    {
                        sData.hideIndicator(indicator);
                        sData.ActiveFiche = null;
                        sData.ShortMessage("Fiş başarıyla silindi.");
                        await Navigation.PopAsync(true);
                    }
                    else
                    {
                        sData.hideIndicator(indicator);
                        stackDelete.IsVisible = true;
                        sData.LongMessage(OperationResult.Message);
                    }
                }


            }
        }

        /// <summary>
        /// Hour and minute are padded to two digits. For example, 9:05 gives "09:05" and 14:07
        /// gives "14:07". The date uses the screen format, and tempRecordForTotal converts it back
        /// with DateStringForDatabase.
        /// </summary>
        private void UpdateDateAndTime()
        {
            string FicheHour;
            string FicheMinutes;
            lblFicheDate.Text = DateTime.Now.Date.ToString(sData.DateStringFormatForScreen());
            FicheHour = DateTime.Now.Hour.ToString().Length <= 1 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
            FicheMinutes = DateTime.Now.Minute.ToString().Length <= 1 ? "0" + DateTime.Now.Minute : DateTime.Now.Minute.ToString();
            lblFicheTime.Text = FicheHour + ":" + FicheMinutes;
        }

        /// <summary>
        /// Copies the screen into _Fiche and calls UpdateFiche, whose result is not checked. EXPL1
        /// and EXPL2 are cut to 50 characters and DOCUMENT_NUMBER to 17, so a 20-character document
        /// number keeps its first 17. Picker texts are matched by NAME with FirstOrDefault, so
        /// duplicate names resolve to the first record, and an empty selection stores 0.
        /// </summary>
        private void tempRecordForTotal()
        {
            using (StockFicheLocalDB ficheDB = new StockFicheLocalDB())
            {

                _Fiche.DATE = sData.DateStringForDatabase(lblFicheDate.Text);
                _Fiche.EXPL1 = txtExp1.Text.Length > 50 ? txtExp1.Text.Substring(0, 50) : txtExp1.Text;
                _Fiche.EXPL2 = txtExp2.Text.Length > 50 ? txtExp2.Text.Substring(0, 50) : txtExp2.Text;
                _Fiche.DOCUMENT_NUMBER = txtDocumentNumber.Text.Length > 17 ? txtDocumentNumber.Text.Substring(0, 17) : txtDocumentNumber.Text;
                _Fiche.TIME = lblFicheTime.Text;
                eBranch SelectedMainBranch = null;
                eWareHouse SelectedMainWarehouse = null;
                eBranch SelectedTargetBranch = null;
                eWareHouse SelectedTargetWarehouse = null;
                string MainBranchText = PickerMainBranch.SelectedItem == null ? "" : PickerMainBranch.SelectedItem.ToString();
                string MainWarehouseText = PickerMainWarehouse.SelectedItem == null ? "" : PickerMainWarehouse.SelectedItem.ToString();
                string TargetBranchText = PickerTargetBranch.SelectedItem == null ? "" : PickerTargetBranch.SelectedItem.ToString();
                string TargetWarehouseText = PickerTargetWarehouse.SelectedItem == null ? "" : PickerTargetWarehouse.SelectedItem.ToString();
                SelectedMainBranch = !string.IsNullOrWhiteSpace(MainBranchText) ? _BranchList.FirstOrDefault(f => f.NAME == MainBranchText) : null;
                SelectedMainWarehouse = !string.IsNullOrWhiteSpace(MainWarehouseText) ? _MainWarehouseList.FirstOrDefault(f => f.NAME == MainWarehouseText) : null;
                // For any TRCODE other than 25, the target branch and warehouse numbers are not
                // touched and keep whatever the fiche already had.
                if (_Fiche.TRCODE == 25)
                {
                    SelectedTargetBranch = !string.IsNullOrWhiteSpace(TargetBranchText) ? _BranchList.FirstOrDefault(f => f.NAME == TargetBranchText) : null;
                    SelectedTargetWarehouse = !string.IsNullOrWhiteSpace(TargetWarehouseText) ? _TargetWarehouseList.FirstOrDefault(f => f.NAME == TargetWarehouseText) : null;
                    _Fiche.MAIN_BRANCH_NR = SelectedMainBranch == null ? 0 : SelectedMainBranch.NR;
                    _Fiche.MAIN_WAREHOUSE_NR = SelectedMainWarehouse == null ? 0 : SelectedMainWarehouse.NR;
                    _Fiche.TARGET_BRANCH_NR = SelectedTargetBranch == null ? 0 : SelectedTargetBranch.NR;
                    _Fiche.TARGET_WAREHOUSE_NR = SelectedTargetWarehouse == null ? 0 : SelectedTargetWarehouse.NR;

                }
                else
                {
                    _Fiche.MAIN_BRANCH_NR = SelectedMainBranch == null ? 0 : SelectedMainBranch.NR;
                    _Fiche.MAIN_WAREHOUSE_NR = SelectedMainWarehouse == null ? 0 : SelectedMainWarehouse.NR;
                }

                //Proje Kodu
                _Fiche.PROJECT_CODE = "";
                // PROJECT_CODE was reset to empty just above. It is set again only when the
                // selected name matches a project.
                string projectText = PickerProject.SelectedItem == null ? "" : PickerProject.SelectedItem.ToString();
                if (!string.IsNullOrWhiteSpace(projectText))
                {
                    eProject ficheProject = _ProjectList == null ? null : _ProjectList.FirstOrDefault(p => p.NAME == projectText);
                    if (ficheProject != null)
                    {
                        _Fiche.PROJECT_CODE = ficheProject.CODE;
                    }
                }

                eOperationResult<eTempStockFiche> OperationResult;
                ficheDB.UpdateFiche(_Fiche, out OperationResult);

            }
        }

        /// <summary>
        /// Returns at once when the local database usage type is Local. Otherwise, if the server is
        /// reachable, it sends every fiche awaiting saving for this TRCODE, not just this one. Each
        /// fiche is updated locally with the outcome, and a final message reflects the count and
        /// any error. An exception stops the remaining fiches and shows a general failure message.
        /// </summary>
        private async Task FicheTransfer()
        {
            if (sData.LocalDb != null && sData.LocalDb.UsageType == (int)UsageType.Local)
            {
                return;
            }

            using (StockFicheLocalDB ficheDB = new StockFicheLocalDB())
            using (FicheService service = new FicheService())
            using (wFicheManager fm = new wFicheManager())
            {
                if (await sData.isServerConnected())
                {
                    sData.showIndicator(indicator);
                    List<STOCKFICHE> returnList = ficheDB.FicheListWilBeSaved(_Fiche.TRCODE);
                    if (returnList != null && returnList.Count > 0)
                    {
                        try
                        {
                            bool hasError = false;
                            foreach (STOCKFICHE StockFiche in returnList)
                            {
                                eOperationResult<STOCKFICHE> OperationResult = await service.SaveStockFiche(StockFiche);
                                if (OperationResult.IsSucceeded)
                                {
                                    eTempStockFiche TransferedFiche = StockFiche.StockFiche;
                                    // A successful fiche gets STATUS 3 and a cleared transfer
                                    // error, so it is stored as transferred.
                                    TransferedFiche.STATUS = 3;
                                    TransferedFiche.TRANSFER_ERROR = "";
                                    //serverdan dönen REC_REFNO ile bilgilerini güncellemek için Fiş Returnnuna bakıyoruz
                                    eTempStockFiche OperationResultFiche = JsonConvert.DeserializeObject<eTempStockFiche>(OperationResult.ReturnData.ToString());
                                    TransferedFiche.DORLEVEL_REC_REFNO = OperationResultFiche.DORLEVEL_REC_REFNO;
                                    TransferedFiche.DOCUMENT_NUMBER = OperationResultFiche.DOCUMENT_NUMBER;
                                    ficheDB.UpdateFiche(TransferedFiche, out eOperationResult<eTempStockFiche> DBOperationResult);
                                }
                                else
                                {
                                    eTempStockFiche nonTransferedFiche = StockFiche.StockFiche;
                                    // A failed fiche keeps its status and stores the server
                                    // message in TRANSFER_ERROR. hasError makes the summary
                                    // message report the partial failure.
                                    nonTransferedFiche.TRANSFER_ERROR = OperationResult.Message;
                                    ficheDB.UpdateFiche(nonTransferedFiche, out eOperationResult<eTempStockFiche> DBOperationResult);
                                    hasError = true;
                                    sData.LongMessage("HATA !.CARİ : " + StockFiche.StockFiche.MAIN_WAREHOUSE_NR + "\n" + OperationResult.Message);
                                }
                            }

                            // With several fiches, one failure gives the "completed except some"
                            // message. With a single fiche, any failure gives the plain failure
                            // message.
                            if (returnList.Count > 1)
                            {
                                if (hasError)
                                {
                                    sData.ShortMessage("Fiş transfer işlemi bazı fişlerin dışında tamamlandı.");
                                }
                                else
                                {
                                    sData.ShortMessage("Tüm fişlerin transfer işlemi başarıyla tamamlandı.");
                                }
                            }
                            else
                            {
                                if (hasError)
                                {
                                    sData.ShortMessage("Fiş transferi başarısız.");
                                }
                                else
                                {
                                    sData.ShortMessage("Fiş transfer işlemi başarıyla tamamlandı.");
                                }
                            }
                        }
                        catch (Exception)
                        {
                            sData.hideIndicator(indicator);
                            sData.ShortMessage("Fiş(ler) transfer edilemedi.");
                        }
                    }

                    // Runs even when the list was empty or the loop threw, as long as the server
                    // was reachable. It is skipped for TRCODE 50 or when UpdateAfterSave is off.
                    if (sData.ActiveUser.AuthorizationDetail.UpdateAfterSave && _Fiche.TRCODE != 50)
                    {
                        await fm.FileTransfer(new List<string> { "Stock" }, false);
                    }

                    sData.hideIndicator(indicator);
                }
            }
        }
    }
}
