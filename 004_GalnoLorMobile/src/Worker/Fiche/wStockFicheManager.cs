/*
 * Creates, fetches and fills stock fiches for the mobile client, drawing on shared state in sData:
 * the active user and their settings, the active fiche and the local database usage type.
 * SetTempStockFiche builds a temporary fiche, stores it in local SQLite, records it through
 * sData.SetStockActiveFiche and then opens its page. FicheList and GetStockFiche read from the
 * server, from local SQLite, or from whichever is reachable, depending on sData.LocalDb.UsageType.
 * PrepareTempLine and PrepareTempLineForSave both return a failure unless sData.ActiveFiche is
 * set. PrepareTempLine builds a default line from a stock card, and PrepareTempLineForSave
 * validates a line, may check it against the stock balance, and returns a new line with computed
 * totals. FileTransfer asks the transfer service to refresh the listed modules.
 */
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.Mobile.Views.Stock.StockFiche;
using GalnoLor.Mobile.Worker.Stock;
using Newtonsoft.Json;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
namespace GalnoLor.Mobile.Worker.Fiche
{
    /// <summary>
    /// Holds no fields of its own; every method reads or writes the shared sData state and opens
    /// short-lived local database, service or transfer objects inside using blocks.
    /// </summary>
    public class wStockFicheManager : WorkerBase
    {

        #region Prepare Fiche
        /// <summary>
        /// Asks the local fiche database to build a temporary fiche from the parameters. When the
        /// out result reports failure, its message is shown as a short toast. The fiche the
        /// database returned is passed back either way, so callers decide by checking it for null.
        /// </summary>
        private eTempStockFiche PrepareTempStockFiche(eTempFicheParameters Parameters)
        {
            eTempStockFiche TempFiche = null;
            eOperationResult<eTempStockFiche> result;

            using (StockFicheLocalDB db = new StockFicheLocalDB())
            {
                TempFiche = db.PrepareStockFiche(Parameters, out result);

                if (!result.IsSucceeded)
                {
                    sData.ShortMessage(result.Message);
                }
            }
            return TempFiche;
        }
        #endregion

        #region TempFiche
        /// <summary>
        /// Declared async void, so callers cannot await it or see when navigation ends. On success
        /// the page is pushed and the indicator is left untouched. On either failure path the
        /// indicator passed in is hidden here.
        /// </summary>
        public async void SetTempStockFiche(INavigation Navigation,
                                       SfBusyIndicator indicator,
                                       int _PageSource,
                                       eTempFicheParameters _Parameters)
        {
            // This connection is used only for the insert; PrepareTempStockFiche opens and
            // disposes its own separate StockFicheLocalDB while this one is still open.
            using (StockFicheLocalDB fm = new StockFicheLocalDB())
            {
                var TempFiche = PrepareTempStockFiche(_Parameters);

                // A null fiche ends the flow with only the indicator hidden; any message for it
                // was already shown by PrepareTempStockFiche.
                if (TempFiche != null)
                {
                    eOperationResult<eTempStockFiche> Result;
                    fm.InsertFiche(TempFiche, out Result);

                    if (Result.IsSucceeded)
                    {
                        // The active fiche is recorded before the page is pushed, so the page and
                        // the line-preparation methods below can find it through sData.
                        sData.SetStockActiveFiche(TempFiche, _Parameters);
                        await Navigation.PushAsync(new pageStockFiche(TempFiche));
                    }
                    else
                    {
                        // A failed insert leaves the fiche unsaved and unregistered; the long
                        // toast shows the database message.
                        sData.hideIndicator(indicator);
                        sData.LongMessage(Result.Message);
                        return;
                    }


                }
                else
                {
                    sData.hideIndicator(indicator);
                    return;
                }
            }
        }
        #endregion

        #region Fiche List
        /// <summary>
        /// Chooses the data source from the configured usage type. Online reads only from the
        /// server. Local reads only from SQLite. Hybrid uses the server when reachable and falls
        /// back to SQLite otherwise. The result is null when the server call does not succeed (no
        /// message is shown for that), when Online mode has no connection, or when the usage type
        /// matches none of the three cases.
        /// </summary>
        public async Task<List<eTempStockFiche>> FicheList(eTempFicheParameters Parameters)
        {
            List<eTempStockFiche> ficheList = null;
            eOperationResult<List<eTempStockFiche>> Result = null;
            switch (sData.LocalDb.UsageType)
            {
                case (int)UsageType.Online: //Positive
                    if (await sData.isServerConnected())
                    {
                        using (FicheService fs = new FicheService())
                        {
                            Result = await fs.StockFicheList(Parameters);
                            if (Result.IsSucceeded)
                            {
                                // ReturnData is turned into its string form and parsed as JSON, so
                                // its ToString must produce a JSON array of fiches for this to
                                // succeed.
                                ficheList = JsonConvert.DeserializeObject<List<eTempStockFiche>>(Result.ReturnData.ToString());
                            }
                        }
                        // Breaking inside the connected branch skips the connection-failure
                        // message below.
                        break;
                    }
                    // Reached only in Online mode without a server connection; after a short pause
                    // the user is told, and the method returns a null list.
                    await Task.Delay(50);
                    sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    break;
                case (int)UsageType.Local: //Passive
                    using (StockFicheLocalDB db = new StockFicheLocalDB())
                    {
                        ficheList = db.GetStockFicheList(Parameters);
                    }
                    break;
                case (int)UsageType.Hybrid: //Random
                    if (await sData.isServerConnected())
                    {
                        using (FicheService fs = new FicheService())
                        {
                            Result = await fs.StockFicheList(Parameters);
                            if (Result.IsSucceeded)
                            {
                                ficheList = JsonConvert.DeserializeObject<List<eTempStockFiche>>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        using (StockFicheLocalDB db = new StockFicheLocalDB())
                        {
                            ficheList = db.GetStockFicheList(Parameters);
                            // The offline notice is shown whenever the local fallback runs, even
                            // when the local list comes back empty.
                            sData.ShortMessage("Offline çalışıyorsunuz.");
                        }
                    }
                    break;
            }
            return ficheList;
        }
        #endregion

        #region Fiche
        /// <summary>
        /// Uses the same three-way usage-type choice as FicheList, but for a single fiche. The
        /// server receives the full parameter object, while the local database is queried by
        /// Parameters.RefNo alone. Null comes back on a failed server call, on Online mode without
        /// a connection, or for an unknown usage type.
        /// </summary>
        public async Task<STOCKFICHE> GetStockFiche(eTempFicheParameters Parameters)
        {
            STOCKFICHE fiche = null;
            eOperationResult<STOCKFICHE> Result = null;
            switch (sData.LocalDb.UsageType)
            {
                case (int)UsageType.Online: //Positive
                    if (await sData.isServerConnected())
                    {
                        using (FicheService fs = new FicheService())
                        {
                            Result = await fs.GetStockFICHE(Parameters);
                            if (Result.IsSucceeded)
                            {
                                // As in FicheList, the string form of ReturnData must be a JSON
                                // object that maps onto STOCKFICHE.
                                fiche = JsonConvert.DeserializeObject<STOCKFICHE>(Result.ReturnData.ToString());
                            }
                        }
                        break;
                    }
                    await Task.Delay(50);
                    sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    break;
                case (int)UsageType.Local: //Passive
                    using (StockFicheLocalDB db = new StockFicheLocalDB())
                    {
                        fiche = db.GetStockFICHE(Parameters.RefNo);
                    }
                    break;
                case (int)UsageType.Hybrid: //Random
                    if (await sData.isServerConnected())
                    {
                        using (FicheService fs = new FicheService())
                        {
                            Result = await fs.GetStockFICHE(Parameters);
                            if (Result.IsSucceeded)
                            {
                                fiche = JsonConvert.DeserializeObject<STOCKFICHE>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        using (StockFicheLocalDB db = new StockFicheLocalDB())
                        {
                            fiche = db.GetStockFICHE(Parameters.RefNo);
                            // The offline notice follows the local read whether or not a fiche was
                            // found.
                            sData.ShortMessage("Offline çalışıyorsunuz.");
                        }
                    }
                    break;
            }
            return fiche;
        }
        #endregion

        #region Line

        /// <summary>
        /// Builds an unsaved default line for the card: amount 1 in unit 1, price 0, with source
        /// and main warehouse taken from the active fiche. It fails with a null line and a Failed
        /// result when general settings or the active fiche are missing. Nothing is written to any
        /// database here.
        /// </summary>
        public eTempStockLine PrepareTempLine(eStockCard Card, bool addQuickItem, out eOperationResult<eTempStockLine> Result)
        {
            eTempStockLine newItem = new eTempStockLine();
            if (sData.ActiveUser.GeneralSettings == null)
            {
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Genel Ayarlar", "Genel ayarlara ulaşılamadı.");
                return null;
            }

            if (sData.ActiveFiche == null)
            {
                Result = new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak aktif fiş bilgisi bulunamadı.");
                return null;
            }

            // Every new line starts as one of unit 1, and the unit amounts below are derived from
            // this single value.
            newItem.AMOUNT = 1;
            newItem.ACTIVEUNITNR = 1;
            // A card with a null or empty Units list gets empty unit names here. The later
            // lookups by BRMNO overwrite these names whenever a matching unit exists.
            newItem.UNIT1_NAME = Card.Units != null && Card.Units.Count > 0 ? Card.Units[0].NAME : "";
            newItem.UNIT2_NAME = Card.Units != null && Card.Units.Count > 1 ? Card.Units[1].NAME : "";
            newItem.UNIT3_NAME = Card.Units != null && Card.Units.Count > 2 ? Card.Units[2].NAME : "";

            double Amount = newItem.AMOUNT;
            //UNIT 1
            eStockUnit TempUnit = Card.Units == null ? null : Card.Units.FirstOrDefault(x => x.BRMNO == 1);
            if (TempUnit != null)
            {
                newItem.UNIT1_AMOUNT = Amount;
                // Keeps only the text before the first '(' of the unit name; for example "KG
                // (Kilogram)" becomes "KG " with the trailing space kept. A name without '(' is
                // kept whole.
                newItem.UNIT1_NAME = TempUnit.NAME.Split('(')[0];
            }

            //UNIT 2
            TempUnit = Card.Units == null ? null : Card.Units.FirstOrDefault(x => x.BRMNO == 2);
            if (TempUnit != null)
            {
                // The multiple is BRMPAY divided by BRMPAYDA. For example BRMPAY 12 and BRMPAYDA 1
                // give a multiple of 12, so the default amount of 1 yields UNIT2_AMOUNT 12.
                newItem.UNIT2_MULTIPLE = TempUnit.BRMPAY / TempUnit.BRMPAYDA;
                newItem.UNIT2_AMOUNT = Amount * newItem.UNIT2_MULTIPLE;
                newItem.UNIT2_NAME = TempUnit.NAME.Split('(')[0];
            }

            //UNIT 3
            TempUnit = Card.Units == null ? null : Card.Units.FirstOrDefault(x => x.BRMNO == 3);
            if (TempUnit != null)
            {
                // Unit 3 follows the same ratio rule as unit 2; if the card has no unit with BRMNO
                // 3, the multiple and amount keep their defaults.
                newItem.UNIT3_MULTIPLE = TempUnit.BRMPAY / TempUnit.BRMPAYDA;
                newItem.UNIT3_AMOUNT = Amount * newItem.UNIT3_MULTIPLE;
                newItem.UNIT3_NAME = TempUnit.NAME.Split('(')[0];
            }

            newItem.TRACKTYPE = Card.TRACKTYPE;
            newItem.PRICE = 0;
            newItem.STOCK_CODE = Card.CODE;
            newItem.STOCK_NAME = Card.NAME;
            newItem.LINEEXP = "";
            // Source and main warehouse are copied from the active fiche, so a line prepared under
            // one fiche carries that fiche's values even if the active fiche changes later.
            newItem.SOURCE_ = sData.ActiveFiche.Source;
            newItem.MAIN_WAREHOUSE_NR = sData.ActiveFiche.WarehouseNR;
            Result = new eOperationResult<eTempStockLine>(eOperationResultType.Succeeded, "", "Hazırlandı.");
            return newItem;
        }

        /// <summary>
        /// Validates a line before it is stored and returns a new line object in ReturnData. The
        /// checks run in order: general settings, authorization, active fiche, then a positive
        /// amount, and each returns a Failed result with null data. For fiche TRCODE 25 a
        /// stock-balance rule may either block the line or attach a warning. The incoming Line is
        /// also changed, because its ITEM_SIZE and ITEM_WEIGHT are overwritten.
        /// </summary>
        public eOperationResult<eTempStockLine> PrepareTempLineForSave(eTempStockLine Line, bool _isUpdate, eStockCard StockCard)
        {
            bool IsWarning = false;
            string WarningMessage = "";
            eGeneralSettings g_params = sData.ActiveUser.GeneralSettings;
            eAuthorization auth = sData.ActiveUser.AuthorizationDetail;
            if (g_params == null)
                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Genel Ayarlar", "Genel parametrelere ulaşılamadı.") { ReturnData = null };
            // Authorization details only need to be present here; their contents are not consulted
            // further in this method.
            if (auth == null)
                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Kullanıcı yetkileri", "Kullanıcı yetkilerine ulaşılamadı.") { ReturnData = null };

            eActiveFiche _fiche = sData.ActiveFiche;
            if (_fiche == null)
                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak fiş bilgisine ulaşılamadı.") { ReturnData = null };
            double UnitAmount = Line.AMOUNT;
            // Zero and negative amounts are rejected before any balance or total work.
            if (UnitAmount <= 0)
                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Ürün Miktarı", "Ürün miktarı girilmemiş.") { ReturnData = null };

            double Price = Line.PRICE;
            string IOCode = _fiche.InputOutput;

            double AmountSub = UnitAmount;

            #region NEGATIVE BALANCE
            // The balance check runs only for fiche type code 25; every other fiche type skips
            // straight to the size and total calculation.
            if (_fiche.TRCODE == 25)
            {
                double LineTotalAmount = 0;

                using (StockFicheLocalDB flDb = new StockFicheLocalDB())
                using (wStockManager sm = new wStockManager())
                {
                    if (!_isUpdate)
                        LineTotalAmount = flDb.GetLineList(_fiche.FicheID).Where(s => s.STOCK_CODE == Line.STOCK_CODE).Sum(s => s.AMOUNT) + AmountSub;
                    else
                        LineTotalAmount = 0 + AmountSub;
                    // NegativeBalCont 1 blocks a line over the balance by returning Failed, and 2
                    // lets it through with a warning. Any other value skips the balance check
                    // entirely.
                    switch (g_params.NegativeBalCont)
                    {
                        case 1: //Kontrol Edilsin
                            // ControlType 0 compares against BALANCE and 1 against
                            // AVAILABLE_BALANCE. ControlArea 0 uses the balance row with warehouse
                            // number 0, while area 1 uses the line's main warehouse.
                            switch (g_params.NegativeBalanceControlType)
                            {
                                case 0: //Fiziksel Envetere Göre
                                    switch (g_params.NegativeBalanceControlArea)
                                    {
                                        case 0: //Geneli İçin Kontrol
                                            // The row must match the user's department, and either
                                            // the user's branch or branch -1. If no row matches,
                                            // FirstOrDefault yields null and the line passes
                                            // unchecked.
                                            eStockBalance TotalBalance = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0
                                                                                                                    && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                    && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalance != null && TotalBalance.BALANCE < LineTotalAmount)
                                            {
                                                // With a balance of 5 and a line total of 9, the
                                                // failure message reports a balance of 5 and an
                                                // excess of 4.
                                                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalance.BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalance.BALANCE).ToString() + ")") { ReturnData = null };
                                            }
                                            break;
                                        case 1: //Seçili Ambar
                                            // Same lookup as the general case, but keyed on the
                                            // warehouse the line is stored against instead of
                                            // warehouse 0.
                                            eStockBalance TotalBalanceM = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == Line.MAIN_WAREHOUSE_NR
                                                                                                                     && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                     && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalanceM != null && TotalBalanceM.BALANCE < LineTotalAmount)
                                            {
                                                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalanceM.BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalanceM.BALANCE).ToString() + ")") { ReturnData = null };
                                            }
                                            break;
                                    }
                                    break;
                                case 1: //Mali Envtere Göre
                                    switch (g_params.NegativeBalanceControlArea)
                                    {
                                        case 0: //Geneli İçin Kontrol
                                            // Same row selection as the physical-balance case, but
                                            // the comparison uses AVAILABLE_BALANCE.
                                            eStockBalance TotalBalanceMaliGen = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0
                                                                                                                          && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                          && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalanceMaliGen != null && TotalBalanceMaliGen.AVAILABLE_BALANCE < LineTotalAmount)
                                            {
                                                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalanceMaliGen.AVAILABLE_BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalanceMaliGen.AVAILABLE_BALANCE).ToString() + ")") { ReturnData = null };
                                            }
                                            break;
                                        case 1: //Seçili Ambar
                                            eStockBalance MaliTotalBalanceM = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == Line.MAIN_WAREHOUSE_NR
                                                                                                                        && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                        && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (MaliTotalBalanceM != null && MaliTotalBalanceM.AVAILABLE_BALANCE < LineTotalAmount)
                                            {
                                                return new eOperationResult<eTempStockLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz.\n(Bakiye : " + MaliTotalBalanceM.AVAILABLE_BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - MaliTotalBalanceM.AVAILABLE_BALANCE).ToString() + ")") { ReturnData = null };
                                            }
                                            break;
                                    }
                                    break;
                            }
                            break;
                        case 2: //Uyarı
                            // The warning branch repeats the same four lookups as the blocking
                            // branch. It only sets IsWarning and appends the message, then
                            // continues to build the line, so the result still reports success.
                            switch (g_params.NegativeBalanceControlType)
                            {

                                case 0: //Fiziksel Envetere Göre
                                    switch (g_params.NegativeBalanceControlArea)
                                    {
                                        case 0: //Geneli İçin Kontrol
                                            eStockBalance TotalBalance = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0
                                                                                                                     && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                     && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalance != null && TotalBalance.BALANCE < LineTotalAmount)
                                            {
                                                IsWarning = true;
                                                // Only one switch path runs per call, so
                                                // WarningMessage holds at most one balance message.
                                                WarningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalance.BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalance.BALANCE).ToString() + ")";
                                            }
                                            break;
                                        case 1: //Seçili Ambar
                                            eStockBalance TotalBalanceM = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == Line.MAIN_WAREHOUSE_NR
                                                                                                                     && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                     && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalanceM != null && TotalBalanceM.BALANCE < LineTotalAmount)
                                            {
                                                IsWarning = true;
                                                WarningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalanceM.BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalanceM.BALANCE).ToString() + ")";
                                            }
                                            break;
                                    }
                                    break;
                                case 1: //Mali Envtere Göre
                                    switch (g_params.NegativeBalanceControlArea)
                                    {
                                        case 0: //Geneli İçin Kontrol
                                            eStockBalance TotalBalanceMaliGen = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0
                                                                                                                         && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                         && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (TotalBalanceMaliGen != null && TotalBalanceMaliGen.AVAILABLE_BALANCE < LineTotalAmount)
                                            {
                                                IsWarning = true;
                                                WarningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : " + TotalBalanceMaliGen.AVAILABLE_BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - TotalBalanceMaliGen.AVAILABLE_BALANCE).ToString() + ")";
                                            }
                                            break;
                                        case 1: //Seçili Ambar
                                            eStockBalance MaliTotalBalanceM = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == Line.MAIN_WAREHOUSE_NR
                                                                                                                        && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR
                                                                                                                        && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                            if (MaliTotalBalanceM != null && MaliTotalBalanceM.AVAILABLE_BALANCE < LineTotalAmount)
                                            {
                                                IsWarning = true;
                                                WarningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : " + MaliTotalBalanceM.AVAILABLE_BALANCE.ToString() + ") \n(Fazla Miktar : " + (LineTotalAmount - MaliTotalBalanceM.AVAILABLE_BALANCE).ToString() + ")";
                                            }
                                            break;
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
            #endregion

            // Size is AMOUNT times EN, BOY and GENISLIK, divided by the settings'
            // ItemSizeMultiple. For example amount 2 with 10, 20 and 30, divided by 1000, gives
            // 12.
            Line.ITEM_SIZE = Line.AMOUNT * StockCard.EN * StockCard.BOY * StockCard.GENISLIK / g_params.ItemSizeMultiple;
            // Weight scales linearly with the amount: 3 items of AGIRLIK 1.5 give 4.5.
            Line.ITEM_WEIGHT = Line.AMOUNT * StockCard.AGIRLIK;

            // The total is price times amount, for example 2.5 × 4 = 10, and the same value is
            // used below for VATMATRAH.
            double Total = Price * UnitAmount;
            // A fresh line is returned instead of the input. FICHE_ID, SOURCE_ and IO_CODE come
            // from the active fiche, overriding whatever the input line held. ID and LINE_NUMBER
            // are carried over unchanged.
            eTempStockLine tLine = new eTempStockLine()
            {
                ID = Line.ID,
                FICHE_ID = _fiche.FicheID,
                SOURCE_ = _fiche.Source,
                STOCK_CODE = Line.STOCK_CODE,
                STOCK_NAME = Line.STOCK_NAME,
                IO_CODE = IOCode,
                ACTIVEUNITNR = Line.ACTIVEUNITNR,
                CEVRIM = Line.CEVRIM,
                LINE_NUMBER = Line.LINE_NUMBER,
                UNIT1_AMOUNT = Line.UNIT1_AMOUNT,
                UNIT1_NAME = Line.UNIT1_NAME,
                UNIT2_AMOUNT = Line.UNIT2_AMOUNT,
                UNIT2_NAME = Line.UNIT2_NAME,
                UNIT2_MULTIPLE = Line.UNIT2_MULTIPLE,
                UNIT3_AMOUNT = Line.UNIT3_AMOUNT,
                UNIT3_NAME = Line.UNIT3_NAME,
                UNIT3_MULTIPLE = Line.UNIT3_MULTIPLE,
                BARCODE = Line.BARCODE,
                AMOUNT = UnitAmount,
                PRICE = Price,
                TOTAL = Total,
                LINEEXP = Line.LINEEXP,
                VATMATRAH = Total,
                MAIN_WAREHOUSE_NR = Line.MAIN_WAREHOUSE_NR,
                TARGET_WAREHOUSE_NR = Line.TARGET_WAREHOUSE_NR,
                TRACKTYPE = Line.TRACKTYPE,
                SERIAL_NUMBERS = Line.SERIAL_NUMBERS,
                ITEM_SIZE = Line.ITEM_SIZE,
                ITEM_WEIGHT = Line.ITEM_WEIGHT
            };
            // A success result can still carry IsWarning with a message from the warning branch,
            // so callers should check it even when IsSucceeded is true.
            return new eOperationResult<eTempStockLine>(eOperationResultType.Succeeded, "TempLine", "Satır başarıyla hazırlandı") { ReturnData = tLine, IsWarning = IsWarning, WarningMessage = WarningMessage };
        }

        /// <summary>
        /// Builds a new eStockPrice holding the eight listed fields of the given price. Any other
        /// fields of the source are left at their defaults in the copy.
        /// </summary>
        private eStockPrice StockPrice(eStockPrice tPrice)
        {
            return new eStockPrice()
            {
                BEGDATE = tPrice.BEGDATE,
                CURRENCY = tPrice.CURRENCY,
                CURRENCY_NAME = tPrice.CURRENCY_NAME,
                CUSTOMERCODE = tPrice.CUSTOMERCODE,
                ENDDATE = tPrice.ENDDATE,
                NAME = tPrice.NAME,
                PRICE = tPrice.PRICE,
                TYPE = tPrice.TYPE
            };
        }
        #endregion

        #region Transfer
        /// <summary>
        /// Packs the company, module names and active user into a transfer request and awaits the
        /// transfer service, passing the number 150 along with it. When showMessage is false the
        /// outcome is not reported and failures go unnoticed by the user.
        /// </summary>
        public async Task FileTransfer(List<string> Modules, bool showMessage)
        {
            using (TransferFile tf = new TransferFile())
            {
                eDataTransfer TransferParameter = new eDataTransfer();
                TransferParameter.Company = sData.Company;
                TransferParameter.ModuleName = Modules;
                TransferParameter.User = sData.ActiveUser;
                eOperationResult<eDataTransfer> transferResult = await tf.TransferDatabase(TransferParameter, 150);
                if (showMessage)
                {
                    // A failed transfer shows the error toast and returns before the success
                    // toast.
                    if (!transferResult.IsSucceeded)
                    {
                        sData.ShortMessage("Sunucu iletişim hatası..Bilgiler güncellenemedi.");
                        return;
                    }

                    sData.ShortMessage("Veriler güncellendi..");
                }
            }
        }
        #endregion
    }
}
