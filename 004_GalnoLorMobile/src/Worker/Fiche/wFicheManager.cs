/*
 * Creates, lists, fetches and prices fiches (documents) and their item lines, using either a
 * remote FicheService or a local SQLite store (FicheLocalDB). For most fetch calls the source is
 * chosen from sData.LocalDb.UsageType: DataBase uses only the server, SQLite uses only the local
 * store, and Both uses the server when it is reachable and the local store otherwise. Server
 * replies carry their payload in ReturnData, which is turned into a string and deserialized with
 * Json.NET. A new fiche is stored locally and made the active fiche in sData. The two line methods
 * then read that active fiche back from the local store to build a line and to compute its
 * discounts, VAT and totals. The remaining methods call only the server and wrap the outcome in an
 * eOperationResult with a Turkish user message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Stock;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.SQLiteManager.Currency;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.lorlarixProcess.ItemLine;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services.Fiche;
using Xamarin.Forms;
using Newtonsoft.Json;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.Mobile.Helper.ProcessManager;
using GalnoLor.Mobile.Worker.Stock;
using GalnoLor.Mobile.Helper.TransferManager;
using Syncfusion.SfBusyIndicator.XForms;
using GalnoLor.Mobile.SQLiteManager.Stock;
using GalnoLor.EntityMain.Currency;
using GalnoLor.Mobile.Views.Fiche;

namespace GalnoLor.Mobile.Worker.Fiche
{
    /// <summary>
    /// Worker with no fields of its own. All shared state it relies on (active user, settings,
    /// active fiche, connectivity, messages) is read through the static sData.
    /// </summary>
    public class wFicheManager : WorkerBase
    {
        /// <summary>
        /// Gets a new, empty fiche for Parameters from the server or the local store, as UsageType
        /// decides. It returns null if the server cannot be reached in DataBase mode, if the
        /// service or local call fails, or if the service returns no data. It also returns null for
        /// any UsageType outside the three cases. Failures are shown as a short message.
        /// </summary>
        private async Task<eTempFiche> PrepareTempFiche(eTempFicheParameters Parameters)
        {
            eTempFiche Fiche = null;
            eOperationResult<eTempFiche> Result = null;
            // Each case fills Fiche or leaves it null. No case throws on a failed call; errors
            // only turn into user messages.
            switch (sData.LocalDb.UsageType)
            {
                case LocalDatabaseUsage.UsageTypes.DataBase:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            eOperationResult<eTempFiche> serviceResult = await Service.PrepareTempFiche(Parameters);

                            if (serviceResult.IsSucceeded)
                            {
                                if (serviceResult.ReturnData != null)
                                {
                                    // ReturnData is turned into a string and parsed again, so its
                                    // string form must be the JSON of an eTempFiche.
                                    Fiche = JsonConvert.DeserializeObject<eTempFiche>(serviceResult.ReturnData.ToString());
                                    // Only fiches that come from the server get ROOT_USERCODE set
                                    // here, from the signed-in user's code. The SQLite branches
                                    // take whatever FicheLocalDB fills in.
                                    Fiche.ROOT_USERCODE = sData.ActiveUser.SysUser.Code;
                                }
                            }
                            else
                            {
                                sData.ShortMessage(serviceResult.Message);
                            }
                        }
                    }
                    else
                    {
                        // The same 50 ms wait comes before the not-connected message in every
                        // offline branch of this class.
                        await Task.Delay(50);
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                case LocalDatabaseUsage.UsageTypes.SQLite:
                    using (FicheLocalDB FDM = new FicheLocalDB())
                    {
                        // The local store returns the fiche and reports its status through the out
                        // Result. Result is read right away, so a failed status is shown, but the
                        // returned Fiche is still passed on as it is.
                        Fiche = FDM.PrepareTempFiche(Parameters, out Result);
                        if (!Result.IsSucceeded)
                            sData.ShortMessage(Result.Message);
                    }
                    break;
                // In Both mode the local store is used only when the server is unreachable. If the
                // server is reachable but answers with a failure, the local store is not tried and
                // null is returned.
                case LocalDatabaseUsage.UsageTypes.Both:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            eOperationResult<eTempFiche> serviceResult = await Service.PrepareTempFiche(Parameters);

                            if (serviceResult.IsSucceeded)
                            {
                                if (serviceResult.ReturnData != null)
                                {
                                    Fiche = JsonConvert.DeserializeObject<eTempFiche>(serviceResult.ReturnData.ToString());
                                    Fiche.ROOT_USERCODE = sData.ActiveUser.SysUser.Code;
                                }
                            }
                            else
                            {
                                sData.ShortMessage(serviceResult.Message);
                            }
                        }
                    }
                    else
                    {
                        // This is the offline fallback for Both mode. It matches the SQLite case
                        // but is reached only after the connection check fails.
                        using (FicheLocalDB FDM = new FicheLocalDB())
                        {
                            Fiche = FDM.PrepareTempFiche(Parameters, out Result);
                            if (!Result.IsSucceeded)
                                sData.ShortMessage(Result.Message);
                        }
                    }
                    break;
            }
            return Fiche;
        }

        /// <summary>
        /// Starts a new fiche and opens its page. It prepares the fiche, inserts it into the local
        /// store, makes it the active fiche, pushes pageFiche, and then drops the customer card
        /// list page from the navigation stack. Because the method is async void, callers cannot
        /// await it or see its exceptions. The busy indicator is hidden here only on the
        /// insert-failure path.
        /// </summary>
        public async void SetTempFiche(INavigation Navigation, SfBusyIndicator indicator, int _PageSource, eTempFicheParameters _Parameters)
        {
            using (FicheLocalDB FDM = new FicheLocalDB())
            {
                using (wStockManager StockManager = new wStockManager())
                {
                    // The fiche may come from the server, but it is always inserted locally next.
                    // The line methods reload the active fiche from FicheLocalDB by Source and
                    // FicheID, so this insert must happen first.
                    eTempFiche Fiche = await PrepareTempFiche(_Parameters);

                    if (Fiche != null)
                    {
                        eOperationResult<eTempFiche> LocalResult = null;
                        // InsertFiche reports through the out LocalResult, and the rest of the
                        // flow branches only on its IsSucceeded.
                        FDM.InsertFiche(Fiche, out LocalResult);
                        if (LocalResult.IsSucceeded)
                        {
                            // The active fiche must be set before the page is pushed.
                            // PrepareTempLine, PrepareTempLineForSave and GetConditionPrice all
                            // read sData.ActiveFiche.
                            sData.SetActiveFiche(Fiche, _Parameters);
                            await Navigation.PushAsync(new pageFiche(Fiche), true);
                            await Task.Delay(50);
                            // The page to remove is named by a full type-name string, so renaming
                            // or moving that view means changing this string too. The 50 ms wait
                            // lets the push finish before the stack is edited.
                            sData.RemoveNavigationPage(Navigation, new List<string>() { "GalnoLor.Mobile.Views.Customers.CustomerCardList"});
                        }
                        else
                        {
                            sData.hideIndicator(indicator);
                            sData.LongMessage(LocalResult.Message);
                        }
                    }
                    else
                    {
                        // If no fiche could be prepared, the current page is popped, so the user
                        // goes back instead of staying on a page with no fiche.
                        await Navigation.PopAsync(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the fiches that match Parameters from the server or the local store, following
        /// UsageType. It returns null, not an empty list, when the server is offline in DataBase
        /// mode or the service call fails. A failed service call shows no message. In Both mode an
        /// offline fallback also tells the user they are working offline.
        /// </summary>
        public async Task<List<eTempFiche>> FicheList(eTempFicheParameters Parameters)
        {
            List<eTempFiche> ficheList = null;
            eOperationResult<List<eTempFiche>> Result = null;
            switch (sData.LocalDb.UsageType)
            {
                case LocalDatabaseUsage.UsageTypes.DataBase:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            Result = await Service.FicheList(Parameters);

                            if (Result.IsSucceeded)
                            {
                                // The service payload is parsed from its string form into a list,
                                // so it must be a JSON array of fiches.
                                ficheList = JsonConvert.DeserializeObject<List<eTempFiche>>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                case LocalDatabaseUsage.UsageTypes.SQLite:
                    using (FicheLocalDB FDM = new FicheLocalDB())
                    {
                        // SQLite mode reads only the local store and shows no offline message,
                        // unlike the Both fallback below.
                        ficheList = FDM.GetFicheList(Parameters);
                    }
                    break;
                case LocalDatabaseUsage.UsageTypes.Both:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            Result = await Service.FicheList(Parameters);

                            if (Result.IsSucceeded)
                            {
                                ficheList = JsonConvert.DeserializeObject<List<eTempFiche>>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        using (FicheLocalDB FDM = new FicheLocalDB())
                        {
                            ficheList = FDM.GetFicheList(Parameters);
                            // This message is shown only when Both mode falls back to local data,
                            // so the user knows the list may not match the server.
                            sData.ShortMessage("Offline çalışıyorsunuz.");
                        }
                    }
                    break;
            }
            return ficheList;
        }

        /// <summary>
        /// Returns one full FICHE. Despite its name, in SQLite mode and in the offline fallback of
        /// Both mode it reads the local store by FicheSource and RefNo, not the service. Those two
        /// branches also show an offline message, while DataBase mode offline shows the
        /// not-connected message instead. It returns null if nothing is found or the call fails.
        /// </summary>
        public async Task<FICHE> GetFicheFromService(eTempFicheParameters Parameters)
        {
            FICHE fiche = null;
            eOperationResult<FICHE> Result = null;
            switch (sData.LocalDb.UsageType)
            {
                case LocalDatabaseUsage.UsageTypes.DataBase:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            // The server is given the whole Parameters object, while the local
                            // lookup below uses only its FicheSource and RefNo.
                            Result = await Service.GetFICHE(Parameters);

                            if (Result.IsSucceeded)
                            {
                                fiche = JsonConvert.DeserializeObject<FICHE>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                case LocalDatabaseUsage.UsageTypes.SQLite:
                    using (FicheLocalDB FDM = new FicheLocalDB())
                    {
                        // SQLite mode always shows the offline message after a lookup, whether or
                        // not a fiche was found.
                        fiche = FDM.GetFICHE(Parameters.FicheSource, Parameters.RefNo);
                    }
                    await Task.Delay(50);
                    sData.ShortMessage("Offline çalışıyorsunuz.");
                    break;
                case LocalDatabaseUsage.UsageTypes.Both:
                    if (await sData.isServerConnected())
                    {
                        using (FicheService Service = new FicheService())
                        {
                            Result = await Service.GetFICHE(Parameters);

                            if (Result.IsSucceeded)
                            {
                                fiche = JsonConvert.DeserializeObject<FICHE>(Result.ReturnData.ToString());
                            }
                        }
                    }
                    else
                    {
                        using (FicheLocalDB FDM = new FicheLocalDB())
                        {
                            fiche = FDM.GetFICHE(Parameters.FicheSource, Parameters.RefNo);
                        }
                        await Task.Delay(50);
                        sData.ShortMessage("Offline çalışıyorsunuz.");
                    }
                    break;
            }
            return fiche;
        }

        /// <summary>
        /// Asks the server whether the fiche described by Parameters is cancelled. It returns true
        /// only when the server is reachable and the service reports success. A reply that is not a
        /// success shows a message and returns false. No server also returns false, after the
        /// not-connected message, so false does not tell those two cases apart.
        /// </summary>
        public async Task<bool> isFicheCancelled(eTempFicheParameters Parameters)
        {
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    // Only IsSucceeded of the service reply is read; its ReturnData is ignored.
                    if ((await Service.isFicheCancelled(Parameters)).IsSucceeded)
                        return true;
                    else
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Dorlevel kayıtlarındaki fiş silinmemiş.");
                        return false;
                    }
                }
            }
            else
            {
                await Task.Delay(50);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }
            return false;
        }

        /// <summary>
        /// Sends a status change for DocNumbers with the FTIRSIP value to the server, passing both
        /// strings on unchanged. The service's own result is replaced by a new result that carries
        /// only a generic success or failure message, so any message from the service is lost.
        /// Every branch assigns Result before it returns.
        /// </summary>
        public async Task<eOperationResult<bool>> ChangeFicheStatus(string DocNumbers, string FTIRSIP)
        {
            eOperationResult<bool> Result = null;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.ChangeFicheStatus(DocNumbers, FTIRSIP);
                    if (Result.IsSucceeded)
                    {
                        // Only the status and a fixed message are kept; this new result carries no
                        // ReturnData.
                        Result = new eOperationResult<bool>(eOperationResultType.Succeeded, "İşlem başarıyla tamamlandı.");
                    }
                    else
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Failed, "İşlem başarısız.");
                    }
                }
            }
            else
            {
                Result = new eOperationResult<bool>(eOperationResultType.Failed, "Sunucu bağlantısı sağlanamadı.");
            }
            return Result;
        }

        /// <summary>
        /// Asks the server to delete an order or offer with this document number, TRCODE and
        /// customer code. On success the reply is replaced by a fixed success message. On failure,
        /// unlike ChangeFicheStatus, the service's own result and message are returned unchanged.
        /// No connection gives a failed result with the not-connected message.
        /// </summary>
        public async Task<eOperationResult<bool>> DeleteOrderOffer(string DocNumber, int TRCODE, string CustomerCode)
        {
            eOperationResult<bool> Result = null;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.DeleteOrderOffer(DocNumber, TRCODE, CustomerCode);
                    if (Result.IsSucceeded)
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Succeeded, "İşlem başarıyla tamamlandı.");
                    }
                }
            }
            else
            {
                Result = new eOperationResult<bool>(eOperationResultType.Failed, "Sunucu bağlantısı sağlanamadı.");
            }
            return Result;
        }

        /// <summary>
        /// Builds a new unsaved item line for Card in the active fiche. It sets the amount, unit
        /// names and amounts, VAT rate, list price and optional currency, applies any condition
        /// price and discounts, and copies barcode, warehouse and salesman data. It returns null
        /// with a failed Result when the general settings, authorization, active fiche or stored
        /// fiche are missing, or when a needed currency rate is zero. Result is set on every path.
        /// </summary>
        public eTempItemLine PrepareTempLine(eStockCard Card, double? QuickAmount, out eOperationResult<eTempItemLine> Result)
        {
            eTempItemLine Line = new eTempItemLine();
            using (CurrencyLocalDB CM = new CurrencyLocalDB())
            {
                using (wStockManager StockManager = new wStockManager())
                {
                    using (FicheLocalDB FDM = new FicheLocalDB())
                    {
                        // The first four checks return early in this order, and each one has its
                        // own error title so the user can see which prerequisite is missing.
                        eGeneralSettings Setting = sData.ActiveUser.GeneralSettings;
                        if (Setting == null)
                        {
                            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Genel Ayarlar", "Genel ayarlara ulaşılamadı.");
                            return null;
                        }
                        eAuthorization Authorization = sData.ActiveUser.AuthorizationDetail;
                        if (Authorization == null)
                        {
                            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Yetkiler", "Yetki  ayarlarına ulaşılamadı.");
                            return null;
                        }
                        eActiveFiche ActiveFiche = sData.ActiveFiche;
                        if (ActiveFiche == null)
                        {
                            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak aktif fiş bilgisi bulunamadı.");
                            return null;
                        }
                        // The fiche is reloaded from the local store because list price number,
                        // delivery date and condition lookups need its stored fields. A fiche that
                        // only exists on the server fails here.
                        eTempFiche Fiche = FDM.GetFicheLocalDB(sData.ActiveFiche.Source, sData.ActiveFiche.FicheID);
                        if (Fiche == null)
                        {
                            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak aktif fiş bilgisi bulunamadı.");
                            return null;
                        }

                        // The amount is 1 unless QuickAmount is given. For example, a QuickAmount
                        // of 2.5 starts the line at 2.5.
                        Line.AMOUNT = 1;
                        if (QuickAmount != null)
                            Line.AMOUNT = (double)QuickAmount;

                        // The new line always starts in unit 1.
                        Line.ACTIVEUNITNR = 1;
                        // A card with a null or empty Units list gets empty unit names here.
                        Line.UNIT1_NAME = Card.Units != null && Card.Units.Count > 0 ? Card.Units[0].NAME : "";
                        Line.UNIT2_NAME = Card.Units != null && Card.Units.Count > 1 ? Card.Units[1].NAME : "";
                        Line.UNIT3_NAME = Card.Units != null && Card.Units.Count > 2 ? Card.Units[2].NAME : "";

                        double _AMOUNT = Line.AMOUNT;
                        // Units are then looked up by BRMNO rather than by position. Only a unit
                        // that exists replaces the name set just above, and the name is cut at the
                        // first "(", so "Adet(1)" becomes "Adet".
                        eStockUnit Unit = Card.Units == null ? null : Card.Units.FirstOrDefault(f => f.BRMNO == 1);
                        if (Unit != null)
                        {
                            // Unit 1 is the base unit, so its amount is the line amount itself.
                            Line.UNIT1_AMOUNT = _AMOUNT;
                            Line.UNIT1_NAME = Unit.NAME.Split('(')[0];
                        }

                        Unit = Card.Units == null ? null : Card.Units.FirstOrDefault(f => f.BRMNO == 2);
                        if (Unit != null)
                        {
                            // The multiple is BRMPAY / BRMPAYDA and the unit amount is the line
                            // amount times that multiple. For example, BRMPAY 12, BRMPAYDA 1 and
                            // amount 2 give a multiple of 12 and UNIT2_AMOUNT 24.
                            Line.UNIT2_MULTIPLE = (Unit.BRMPAY / Unit.BRMPAYDA);
                            Line.UNIT2_AMOUNT = (_AMOUNT * (Unit.BRMPAY / Unit.BRMPAYDA));
                            Line.UNIT2_NAME = Unit.NAME.Split('(')[0];
                        }

                        Unit = Card.Units == null ? null : Card.Units.FirstOrDefault(f => f.BRMNO == 3);
                        if (Unit != null)
                        {
                            // Unit 3 uses the same formula as unit 2, with its own BRMPAY and
                            // BRMPAYDA.
                            Line.UNIT3_MULTIPLE = (Unit.BRMPAY / Unit.BRMPAYDA);
                            Line.UNIT3_AMOUNT = (_AMOUNT * (Unit.BRMPAY / Unit.BRMPAYDA));
                            Line.UNIT3_NAME = Unit.NAME.Split('(')[0];
                        }

                        // A "G" fiche takes the card's pVAT; any other InputOutput value takes
                        // sVAT. For example, pVAT 8 and sVAT 18 give 8 on a "G" fiche and 18 on a
                        // "C" fiche.
                        Line.VATRATE = (ActiveFiche.InputOutput == "G" ? Card.pVAT : Card.sVAT);
                        // Zero VAT applies only when the user's authorization allows it and the
                        // fiche is "C". A "G" fiche keeps its card VAT.
                        if (Authorization.UseZeroVat && ActiveFiche.InputOutput == "C")
                        {
                            Line.VATRATE = 0;
                        }
                        eStockPrice Price = null;
                        // The price is chosen in this order: first a price whose name starts with
                        // "ÖF" of the matching type, where 1 is purchase and 2 is sales. Next
                        // comes price number 5 when CurrencyPricePriority is set, and last the
                        // user's pPriceNo for purchase and sPriceNo for sales.
                        if (Card?.Price?.Count > 0)
                        {
                            // Only "G" selects purchase prices (TYPE 1). Every other InputOutput
                            // value selects sales prices (TYPE 2).
                            if (ActiveFiche.InputOutput == "G")
                            {
                                Price = Card.Price.FirstOrDefault(x => x.TYPE == 1 && x.NAME.StartsWith("ÖF"));// purchase
                                if (Price == null)
                                {
                                    if (Setting.CurrencyPricePriority)
                                    {
                                        Price = Card.Price.FirstOrDefault(x => x.TYPE == 1 && x.PRICE_NO == 5); // foreign currency price
                                        if (Price == null)
                                            Price = Card.Price.FirstOrDefault(x => x.TYPE == 1 && x.PRICE_NO == Setting.pPriceNo);//principle price
                                    }
                                    else
                                    {
                                        Price = Card.Price.FirstOrDefault(x => x.TYPE == 1 && x.PRICE_NO == Setting.pPriceNo);
                                    }
                                }
                            }
                            else
                            {
                                Price = Card.Price.FirstOrDefault(x => x.TYPE == 2 && x.NAME.StartsWith("ÖF"));//sales
                                if (Price == null)
                                {
                                    if (Setting.CurrencyPricePriority)
                                    {
                                        Price = Card.Price.FirstOrDefault(x => x.TYPE == 2 && x.PRICE_NO == 5); // foreign currency price
                                        if (Price == null)
                                            Price = Card.Price.FirstOrDefault(x => x.TYPE == 2 && x.PRICE_NO == Setting.sPriceNo);// principle price
                                    }
                                    else
                                    {
                                        Price = Card.Price.FirstOrDefault(x => x.TYPE == 2 && x.PRICE_NO == Setting.sPriceNo);
                                    }
                                }
                            }
                            // If no price matched, PRICE stays at the new line's default, and the
                            // condition price below may still fill it.
                            if (Price != null)
                            {
                                // A nonzero CURRENCY marks a foreign-currency price. The currency
                                // is found by CURRENCY_NAME, today's rate is read, and PRICE
                                // becomes currency price times rate. For example, 10 at a rate of
                                // 30 gives 300. If the currency is not found, nothing is set and
                                // PRICE stays at its default.
                                if (Price.CURRENCY != 0)
                                {
                                    using (CurrencyLocalDB CLM = new CurrencyLocalDB())
                                    {
                                        eCurrencyCode currency = CLM.GetCurrency(Price.CURRENCY_NAME);
                                        if (currency != null)
                                        {
                                            Line.CURRENCY_CODE = currency.CURCODE;

                                            Line.CURRENCY_CURR = CLM.GetCurrencyRate(System.DateTime.Now.Date, currency.CURCODE);
                                            // A rate of 0 is treated as missing. The whole line
                                            // fails rather than getting a price of zero.
                                            if (Line.CURRENCY_CURR == 0)
                                            {
                                                Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Döviz Kuru", Line.CURRENCY_CODE + " Döviz kuru bulunamadı");
                                                return null;
                                            }
                                            Line.CURRENCY_ORDERNO = currency.ORDERNUMBER;
                                            Line.CURRENCY_PRICE = Price.PRICE;
                                            Line.PRICE = Line.CURRENCY_PRICE * Line.CURRENCY_CURR;
                                        }
                                    }
                                }
                                else
                                {
                                    Line.PRICE = Price.PRICE;
                                }
                            }
                        }

                        // The condition price is looked up after the list price, so a match
                        // overrides it. The lookup uses the stored fiche's LISTPRICE_NO and the
                        // line amount.
                        eStockSpecialPrice sPrice = GetConditionPrice(Card, Fiche.LISTPRICE_NO, Line.AMOUNT);
                        if (sPrice != null)
                        {
                            // A PRICE1 of 0 keeps the list price, but all six discount rates are
                            // still copied from the condition, including zeros.
                            if (sPrice.PRICE1 != 0)
                            {
                                Line.PRICE = sPrice.PRICE1;
                            }
                            Line.DISC1_RATE = sPrice.DISCOUNT1;
                            Line.DISC2_RATE = sPrice.DISCOUNT2;
                            Line.DISC3_RATE = sPrice.DISCOUNT3;
                            Line.DISC4_RATE = sPrice.DISCOUNT4;
                            Line.DISC5_RATE = sPrice.DISCOUNT5;
                            Line.DISC6_RATE = sPrice.DISCOUNT6;
                            // Here the currency is found by its code number, not by name.
                            // CURRENCY_PRICE is derived as PRICE1 divided by the rate, the reverse
                            // of the list-price path. For example, PRICE1 300 at rate 30 gives 10.
                            // With PRICE1 0 this gives a currency price of 0 even though the list
                            // price was kept.
                            if (sPrice.CURRENCY != 0)
                            {
                                using (CurrencyLocalDB CLM = new CurrencyLocalDB())
                                {
                                    eCurrencyCode currency = CLM.GetCurrency(sPrice.CURRENCY);
                                    if (currency != null)
                                    {
                                        Line.CURRENCY_CODE = currency.CURCODE;
                                        Line.CURRENCY_CURR = CLM.GetCurrencyRate(System.DateTime.Now.Date, currency.CURCODE);
                                        if (Line.CURRENCY_CURR == 0)
                                        {
                                            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Döviz Kuru", Line.CURRENCY_CODE + " Döviz kuru bulunamadı");
                                            return null;
                                        }
                                        Line.CURRENCY_ORDERNO = currency.ORDERNUMBER;
                                        Line.CURRENCY_PRICE = (sPrice.PRICE1 / Line.CURRENCY_CURR);
                                    }
                                }
                            }
                        }

                        // The first barcode that is not blank wins, in the order BARCODE1,
                        // BARCODE2, BARCODE3; if all are blank the barcode is empty.
                        Line.BARCODE = (!string.IsNullOrWhiteSpace(Card.BARCODE1) ? Card.BARCODE1 :
                                        !string.IsNullOrWhiteSpace(Card.BARCODE2) ? Card.BARCODE2 :
                                        !string.IsNullOrWhiteSpace(Card.BARCODE3) ? Card.BARCODE3 : "");
                        Line.STOCK_CODE = Card.CODE;
                        Line.STOCK_NAME = Card.NAME;
                        // Warehouse and salesman come from the signed-in user's details, not from
                        // the card or the fiche.
                        Line.WAREHOUSE_NR = sData.ActiveUser.UserDetail.Warehouse.NR;
                        Line.WAREHOUSE_NAME = sData.ActiveUser.UserDetail.Warehouse.NAME;
                        Line.SOURCE_ = sData.ActiveFiche.Source;
                        Line.SALESMAN_CODE = sData.ActiveUser.UserDetail.Salesman.CODE;
                        Line.SHELFCODE = Card.SHELFCODE;
                        Line.IO_CODE = ActiveFiche.InputOutput;
                        // The line inherits the delivery date of the stored fiche.
                        Line.DELIVERY_DATE = Fiche.DELIVERYDATE;
                    }
                }
            }
            // Reaching here means every early check passed. A missing price is not an error at
            // this stage; PrepareTempLineForSave checks it.
            Result = new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "", "Hazırlandı.");
            return Line;
        }

        /// <summary>
        /// Looks up a condition price for the card in the local stock store. Price type is 1 for a
        /// "G" fiche and 2 otherwise, the same split used for list prices. The active fiche's
        /// ConditionCode, the given list price number and the amount are passed on. It returns null
        /// when no condition applies.
        /// </summary>
        private eStockSpecialPrice GetConditionPrice(eStockCard _StockCard, int ListPriceNo, double Amount)
        {
            using (StockLocalDB SMD = new StockLocalDB())
            {
                int pt = (sData.ActiveFiche.InputOutput == "G" ? 1 : 2);
                return SMD.GetConditionPrice(_StockCard, pt, sData.ActiveFiche.ConditionCode, ListPriceNo, Amount);
            }
        }

        /// <summary>
        /// Checks an edited line e and computes its rounded amount, price, cascading discounts,
        /// fiche-level general discounts, VAT base, VAT and totals. The result is a new
        /// eTempItemLine in ReturnData, and of e itself only ITEM_SIZE and ITEM_WEIGHT are written.
        /// Hard failures return Failed with ReturnData null. Soft problems (missing price, short
        /// stock) still succeed but set IsWarning and WarningMessage. StockCard supplies balances
        /// and dimensions.
        /// </summary>
        public eOperationResult<eTempItemLine> PrepareTempLineForSave(eTempItemLine e, bool _isUpdate, eStockCard StockCard)
        {
            eOperationResult<eTempItemLine> Result = new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "", "");
            // All amounts are worked out in decimal and converted back to double only when the
            // result line is filled.
            decimal amount = default(decimal);
            decimal price = default(decimal);
            decimal total = default(decimal);
            decimal vatrate = default(decimal);
            decimal disc1rate = default(decimal);
            decimal disc2rate = default(decimal);
            decimal disc3rate = default(decimal);
            decimal disc4rate = default(decimal);
            decimal disc5rate = default(decimal);
            decimal disc6rate = default(decimal);
            decimal disc1total = default(decimal);
            decimal disc2total = default(decimal);
            decimal disc3total = default(decimal);
            decimal disc4total = default(decimal);
            decimal disc5total = default(decimal);
            decimal disc6total = default(decimal);
            decimal allDiscTotal = default(decimal);
            decimal vatMatrah = default(decimal);
            decimal vatAmnt = default(decimal);
            decimal netPrice = default(decimal);
            decimal genDiscTotal = default(decimal);
            decimal currencyNetTotal = default(decimal);

            // Warnings build up across the price check and the stock check and are returned
            // together on the success result.
            bool hasWarning = false;
            string warningMessage = "";
            eGeneralSettings Setting = sData.ActiveUser.GeneralSettings;
            if (Setting == null)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Genel Ayarlar", "Genel parametrelere ulaşılamadı.") { ReturnData = null };
            }

            if (sData.ActiveUser.AuthorizationDetail == null)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Kullanıcı yetkileri", "Kullanıcı yetkilerine ulaşılamadı.") { ReturnData = null };
            }

            eActiveFiche afiche = sData.ActiveFiche;
            if (afiche == null)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak fiş bilgisine ulaşılamadı.") { ReturnData = null };
            }

            eTempFiche Fiche = null;
            using (FicheLocalDB FDM = new FicheLocalDB())
            {
                Fiche = FDM.GetFicheLocalDB(afiche.Source, afiche.FicheID);
            }
            if (Fiche == null)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Aktif Fiş", "İşlem yapılacak fiş bilgisine ulaşılamadı.") { ReturnData = null };
            }

            // A fiche bound to a currency (CURRENCY_ORDERNO greater than 0) accepts only lines
            // with the same CURRENCY_ORDERNO. A value of 0 or less puts no limit on the line
            // currency.
            if (Fiche.CURRENCY_ORDERNO > 0 && Fiche.CURRENCY_ORDERNO != e.CURRENCY_ORDERNO)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Aktif Fiş", "Cari dövizi ile ürüne ait döviz uyumsuzdur.") { ReturnData = null };
            }

            // The amount is rounded to UnitDecimal before it is checked. For example, with
            // UnitDecimal 2, an amount of 0.004 rounds to 0.00 and is rejected.
            amount = Math.Round(Convert.ToDecimal(e.AMOUNT), Setting.UnitDecimal);
            if (amount <= 0)
            {
                return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Miktarı", "Ürün miktarı girilmemiş.") { ReturnData = null };
            }

            // The price is rounded to PriceDecimal. A price of zero or less is handled by
            // EmptyPriceControl: blockingError rejects the line, warning lets it through with a
            // message, and any other setting lets it through silently.
            price = Math.Round((decimal)e.PRICE, Setting.PriceDecimal);
            if (price <= 0)
            {
                switch (Setting.EmptyPriceControl)
                {
                    case GalnoLor.EntityMain.WorkingCondition.eWorkingCondition.BlockingState.blockingError:
                        return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Fiyatı", "Ürün fiyatı girilmemiş.") { ReturnData = null };
                    case GalnoLor.EntityMain.WorkingCondition.eWorkingCondition.BlockingState.warning:
                        hasWarning = true;
                        // This assignment starts the warning text, and any balance warnings below
                        // are appended after its trailing newline.
                        warningMessage = "Ürün fiyatı girilmemiş.\n";
                        break;
                }
            }

            string ioCode = afiche.InputOutput;
            decimal _amount = amount;
            // Stock balance is checked only for "C" fiches.
            if (ioCode == "C")
            {
                bool checkit = false;
                // A stock code longer than 3 characters that starts with "HIZ" skips the balance
                // check. A code of exactly "HIZ" is still checked.
                if (e.STOCK_CODE.Length > 3 && e.STOCK_CODE.Substring(0, 3) == "HIZ") checkit = true;
                if (checkit == false)
                {
                    // Only fiche sources 1, 2, 3 and 5 are checked; other sources skip the balance
                    // check.
                    if (afiche.Source == 1 || afiche.Source == 2 || afiche.Source == 3 || afiche.Source == 5)
                    {
                        double TotalAmount = 0;
                        using (FicheLocalDB FDM = new FicheLocalDB())
                        {
                            using (wStockManager StockManager = new wStockManager())
                            {
                                // For a new line, the quantity already in the list for this stock
                                // code is added. For example, 4 already listed plus 3 now gives 7.
                                // For an update only this line's amount is used, so other lines of
                                // the same stock are not counted.
                                if (!_isUpdate)
                                {
                                    TotalAmount = FDM.totalAmountInList(e.STOCK_CODE) + (double)_amount;
                                }
                                else
                                {
                                    TotalAmount = (double)_amount;
                                }
                                // Three settings pick the check. NegativeBalCont chooses blocking
                                // (CLOSEOPERATE) or warning (WARNING). The control type chooses
                                // BALANCE (GENERAL) or AVAILABLE_BALANCE (COMPANY). The control
                                // area chooses the warehouse-0 row (PHYSICALLY) or the line's
                                // warehouse row (WAREHOUSE). Values outside these cases skip the
                                // check.
                                switch (Setting.NegativeBalCont)
                                {
                                    case Parameter.NEGATIVEBALCONTROL.CLOSEOPERATE:
                                        switch (Setting.NegativeBalanceControlType)
                                        {
                                            case Parameter.NEGATIVETYPECONTROL.GENERAL:
                                                switch (Setting.NegativeBalanceControlArea)
                                                {
                                                    case Parameter.NEGATIVEAREACONTROL.PHYSICALLY:
                                                        // With no balance rows at all, the balance counts as
                                                        // 0 and the line is blocked for the full amount.
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            // A row matches on warehouse 0, the user's
                                                            // department, and either the user's branch or branch
                                                            // -1. If rows exist but none match, no check is made
                                                            // and the line passes.
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0 && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                // For example, a balance of 5 against a total of 7
                                                                // blocks the line with Bakiye 5 and Fazla Miktar 2.
                                                                if (sBal.BALANCE < TotalAmount)
                                                                    return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                            + "\n(Bakiye : " + sBal.BALANCE
                                                                                                            + ") \n(Fazla Miktar : " + (TotalAmount - sBal.BALANCE + ")")) { ReturnData = null };
                                                            }
                                                        }
                                                        else
                                                        {
                                                            return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                    + "\n(Bakiye : 0) \n(Fazla Miktar : " + TotalAmount + ")") { ReturnData = null };
                                                        }
                                                        break;
                                                    case Parameter.NEGATIVEAREACONTROL.WAREHOUSE:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            // This is the same match as the physical case, but
                                                            // against the warehouse number on the line instead
                                                            // of warehouse 0.
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == e.WAREHOUSE_NR && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.BALANCE < TotalAmount)
                                                                    return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                            + "\n(Bakiye : " + sBal.BALANCE
                                                                                                            + ") \n(Fazla Miktar : " + (TotalAmount - sBal.BALANCE + ")")) { ReturnData = null };
                                                            }
                                                        }
                                                        else
                                                        {
                                                            return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                    + "\n(Bakiye : 0) \n(Fazla Miktar : " + TotalAmount + ")") { ReturnData = null };
                                                        }
                                                        break;
                                                }
                                                break;
                                            // COMPANY repeats the GENERAL checks but compares
                                            // AVAILABLE_BALANCE instead of BALANCE.
                                            case Parameter.NEGATIVETYPECONTROL.COMPANY:
                                                switch (Setting.NegativeBalanceControlArea)
                                                {
                                                    case Parameter.NEGATIVEAREACONTROL.PHYSICALLY:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0 && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                // For example, an available balance of 3 against a
                                                                // total of 7 blocks with Fazla Miktar 4.
                                                                if (sBal.AVAILABLE_BALANCE < TotalAmount)
                                                                    return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                            + "\n(Bakiye : " + sBal.AVAILABLE_BALANCE
                                                                                                            + ") \n(Fazla Miktar : " + (TotalAmount - sBal.AVAILABLE_BALANCE + ")")) { ReturnData = null };
                                                            }
                                                        }
                                                        else
                                                        {
                                                            return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                        + "\n(Bakiye : 0) \n(Fazla Miktar : " + TotalAmount + ")") { ReturnData = null };
                                                        }
                                                        break;
                                                    case Parameter.NEGATIVEAREACONTROL.WAREHOUSE:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == e.WAREHOUSE_NR && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.AVAILABLE_BALANCE < TotalAmount)
                                                                    return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                            + "\n(Bakiye : " + sBal.AVAILABLE_BALANCE
                                                                                                            + ") \n(Fazla Miktar : " + (TotalAmount - sBal.AVAILABLE_BALANCE + ")")) { ReturnData = null };
                                                            }
                                                        }
                                                        else
                                                        {
                                                            return new eOperationResult<eTempItemLine>(eOperationResultType.Failed, "Ürün Bakiyesi", "Ürün bakiyesi yetersiz."
                                                                                                        + "\n(Bakiye : 0) \n(Fazla Miktar : " + TotalAmount + ")") { ReturnData = null };
                                                        }
                                                        break;
                                                }
                                                break;
                                        }
                                        break;
                                    // The WARNING branch uses the same row matching as
                                    // CLOSEOPERATE, but a shortage only appends to warningMessage
                                    // and sets hasWarning; the line is still prepared.
                                    case Parameter.NEGATIVEBALCONTROL.WARNING:
                                        switch (Setting.NegativeBalanceControlType)
                                        {
                                            case Parameter.NEGATIVETYPECONTROL.GENERAL:
                                                switch (Setting.NegativeBalanceControlArea)
                                                {
                                                    case Parameter.NEGATIVEAREACONTROL.PHYSICALLY:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0 && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.BALANCE < TotalAmount)
                                                                {
                                                                    hasWarning = true;
                                                                    // Each shortage text is added to what is already
                                                                    // there. After a price warning it starts on a new
                                                                    // line, because that message ends with a newline.
                                                                    warningMessage += "Ürün bakiyesi yetersiz."
                                                                                        + "\n(Bakiye : " + sBal.BALANCE + ") \n(Fazla Miktar : " + (TotalAmount - sBal.BALANCE + ")");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no balance rows, the warning reports a
                                                            // balance of 0 and the full total as the excess.
                                                            hasWarning = true;
                                                            warningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : 0 ) \n(Fazla Miktar : " + TotalAmount + ")";
                                                        }
                                                        break;
                                                    case Parameter.NEGATIVEAREACONTROL.WAREHOUSE:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == e.WAREHOUSE_NR && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.BALANCE < TotalAmount)
                                                                {
                                                                    hasWarning = true;
                                                                    warningMessage += "Ürün bakiyesi yetersiz."
                                                                                        + "\n(Bakiye : " + sBal.BALANCE + ") \n(Fazla Miktar : " + (TotalAmount - sBal.BALANCE + ")");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            hasWarning = true;
                                                            warningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : 0 ) \n(Fazla Miktar : " + TotalAmount + ")";
                                                        }
                                                        break;
                                                }
                                                break;
                                            case Parameter.NEGATIVETYPECONTROL.COMPANY:
                                                switch (Setting.NegativeBalanceControlArea)
                                                {
                                                    case Parameter.NEGATIVEAREACONTROL.PHYSICALLY:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == 0 && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.AVAILABLE_BALANCE < TotalAmount)
                                                                {
                                                                    // This is the warning form of the COMPANY check,
                                                                    // measured against AVAILABLE_BALANCE.
                                                                    hasWarning = true;
                                                                    warningMessage += "Ürün bakiyesi yetersiz."
                                                                                        + "\n(Bakiye : " + sBal.AVAILABLE_BALANCE + ") \n(Fazla Miktar : " + (TotalAmount - sBal.AVAILABLE_BALANCE + ")");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            hasWarning = true;
                                                            warningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : 0 ) \n(Fazla Miktar : " + TotalAmount + ")";
                                                        }
                                                        break;
                                                    case Parameter.NEGATIVEAREACONTROL.WAREHOUSE:
                                                        if (StockCard.WarehouseBalance != null && StockCard.WarehouseBalance.Count > 0)
                                                        {
                                                            eStockBalance sBal = StockCard.WarehouseBalance.FirstOrDefault(x => x.WAREHOUESE_NR == e.WAREHOUSE_NR && x.DEPARTMENT_NR == sData.ActiveUser.UserDetail.Department.NR && (x.BRANCH_NR == sData.ActiveUser.UserDetail.Branch.NR || x.BRANCH_NR == -1));
                                                            if (sBal != null)
                                                            {
                                                                if (sBal.AVAILABLE_BALANCE < TotalAmount)
                                                                {
                                                                    hasWarning = true;
                                                                    warningMessage += "Ürün bakiyesi yetersiz."
                                                                                        + "\n(Bakiye : " + sBal.AVAILABLE_BALANCE + ") \n(Fazla Miktar : " + (TotalAmount - sBal.AVAILABLE_BALANCE + ")");
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            hasWarning = true;
                                                            warningMessage += "Ürün bakiyesi yetersiz.\n(Bakiye : 0 ) \n(Fazla Miktar : " + TotalAmount + ")";
                                                        }
                                                        break;
                                                }
                                                break;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }

            // Rates are taken from the line as they are, with no rounding, unlike amount and
            // price.
            vatrate = (decimal)e.VATRATE;
            disc1rate = (decimal)e.DISC1_RATE;
            disc2rate = (decimal)e.DISC2_RATE;
            disc3rate = (decimal)e.DISC3_RATE;
            disc4rate = (decimal)e.DISC4_RATE;
            disc5rate = (decimal)e.DISC5_RATE;
            disc6rate = (decimal)e.DISC6_RATE;

            // The gross total is the rounded price times the rounded amount, before any discount
            // or VAT. For example, 100 × 2 = 200.
            total = Math.Round(price * amount, Setting.TotalDecimal);

            // cprice is the per-unit local working price and cCurrencyPrice the per-unit currency
            // working price. Both are cut down step by step below.
            decimal cprice = price, cCurrencyPrice = Math.Round(((decimal)e.CURRENCY_PRICE), Setting.PriceDecimal);
            // On a VAT-included fiche ("E") with VatBeforeDiscount, VAT is taken out first so
            // discounts apply to the net price. For example, 118 at 18% becomes 100.
            if (Fiche.VAT_STATUS == "E" && Setting.VatBeforeDiscount) cprice = cprice / (1 + vatrate / 100);

            // Discounts cascade, each applied to what is left after the one before. For example,
            // from 100, 10% takes 10 (leaving 90) and then 5% takes 4.5 (leaving 85.5). The discN
            // totals are per-unit amounts here.
            disc1total = (cprice * disc1rate) / 100; cprice = cprice - disc1total;
            disc2total = (cprice * disc2rate) / 100; cprice = cprice - disc2total;
            disc3total = (cprice * disc3rate) / 100; cprice = cprice - disc3total;
            disc4total = (cprice * disc4rate) / 100; cprice = cprice - disc4total;
            disc5total = (cprice * disc5rate) / 100; cprice = cprice - disc5total;
            disc6total = (cprice * disc6rate) / 100; cprice = cprice - disc6total;

            // The currency price gets the same six-step cascade, but no discount totals are kept
            // for it.
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc1rate) / 100;
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc2rate) / 100;
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc3rate) / 100;
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc4rate) / 100;
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc5rate) / 100;
            cCurrencyPrice = cCurrencyPrice - (cCurrencyPrice * disc6rate) / 100;

            // The fiche's three general discounts come after the line discounts and also cascade.
            // Each one adds its per-unit amount to genDiscTotal and is applied to the currency
            // price too.
            if (Fiche.GENDISC1RATE > 0)
            {
                genDiscTotal += cprice * (decimal)Fiche.GENDISC1RATE / 100;
                cprice -= cprice * (decimal)Fiche.GENDISC1RATE / 100;
                cCurrencyPrice -= (cCurrencyPrice * (decimal)Fiche.GENDISC1RATE / 100);
            }
            if (Fiche.GENDISC2RATE > 0)
            {
                genDiscTotal += cprice * (decimal)Fiche.GENDISC2RATE / 100;
                cprice -= cprice * (decimal)Fiche.GENDISC2RATE / 100;
                cCurrencyPrice -= (cCurrencyPrice * (decimal)Fiche.GENDISC2RATE / 100);
            }
            if (Fiche.GENDISC3RATE > 0)
            {
                genDiscTotal += cprice * (decimal)Fiche.GENDISC3RATE / 100;
                cprice -= cprice * (decimal)Fiche.GENDISC3RATE / 100;
                cCurrencyPrice -= (cCurrencyPrice * (decimal)Fiche.GENDISC3RATE / 100);
            }

            // For an "E" fiche without VatBeforeDiscount, VAT is taken out only now, after
            // discounts. For any other VAT status, VAT is added to the currency price, so the
            // currency net total then includes VAT while netPrice does not.
            if (Fiche.VAT_STATUS == "E")
            {
                if (!Setting.VatBeforeDiscount)
                {
                    cprice = cprice / (1 + vatrate / 100);
                }
            }
            else
            {
                cCurrencyPrice = cCurrencyPrice * (1 + vatrate / 100);
            }
            // netPrice is the per-unit price after all discounts and without VAT.
            netPrice = cprice;

            // The currency total is the final per-unit currency price times the amount, rounded to
            // TotalDecimal.
            currencyNetTotal = Math.Round(cCurrencyPrice * amount, Setting.TotalDecimal);

            // Each per-unit discount is scaled by the amount and rounded on its own, so
            // allDiscTotal is the sum of rounded parts. It can differ by a rounding step from
            // rounding the overall discount once.
            disc1total = Math.Round(disc1total * amount, Setting.TotalDecimal);
            disc2total = Math.Round(disc2total * amount, Setting.TotalDecimal);
            disc3total = Math.Round(disc3total * amount, Setting.TotalDecimal);
            disc4total = Math.Round(disc4total * amount, Setting.TotalDecimal);
            disc5total = Math.Round(disc5total * amount, Setting.TotalDecimal);
            disc6total = Math.Round(disc6total * amount, Setting.TotalDecimal);
            allDiscTotal = disc1total + disc2total + disc3total + disc4total + disc5total + disc6total;
            genDiscTotal = Math.Round(genDiscTotal * amount, Setting.TotalDecimal);
            // The VAT base is netPrice times amount, and the VAT is the base times the rate. For
            // example, 85.5 × 2 = 171, and at 18% that gives 30.78.
            vatMatrah = Math.Round(netPrice * amount, Setting.TotalDecimal);

            vatAmnt = Math.Round((vatMatrah * vatrate) / 100, Setting.TotalDecimal);

            // Size is amount × EN × BOY × GENISLIK divided by ItemSizeMultiple, and weight is
            // amount × AGIRLIK. Both use the unrounded e.AMOUNT and are written back onto e as
            // well as copied below.
            e.ITEM_SIZE = (e.AMOUNT * StockCard.EN * StockCard.BOY * StockCard.GENISLIK) / Setting.ItemSizeMultiple;
            e.ITEM_WEIGHT = (e.AMOUNT * StockCard.AGIRLIK);

            // A new line object is filled so the caller's e keeps its entered values. Computed
            // fields come from the decimals above, and the rest are copied from e.
            eTempItemLine TItem = new eTempItemLine();
            TItem.ID = e.ID;
            // Fiche identity comes from the active fiche, not from e, so the line always belongs
            // to the fiche that is active now.
            TItem.FICHE_ID = afiche.FicheID;
            TItem.SOURCE_ = afiche.Source;
            TItem.STOCK_CODE = e.STOCK_CODE;
            TItem.STOCK_NAME = e.STOCK_NAME;
            TItem.IO_CODE = ioCode;
            TItem.ACTIVEUNITNR = e.ACTIVEUNITNR;
            TItem.CEVRIM = e.CEVRIM;
            TItem.LINE_NUMBER = e.LINE_NUMBER;
            TItem.UNIT1_AMOUNT = e.UNIT1_AMOUNT;
            TItem.UNIT1_NAME = e.UNIT1_NAME;
            TItem.UNIT2_AMOUNT = e.UNIT2_AMOUNT;
            TItem.UNIT2_NAME = e.UNIT2_NAME;
            TItem.UNIT2_MULTIPLE = e.UNIT2_MULTIPLE;
            TItem.UNIT3_AMOUNT = e.UNIT3_AMOUNT;
            TItem.UNIT3_NAME = e.UNIT3_NAME;
            TItem.UNIT3_MULTIPLE = e.UNIT3_MULTIPLE;
            TItem.BARCODE = e.BARCODE;
            // The stored amount and price are the rounded values, which can differ from what was
            // entered in e.
            TItem.AMOUNT = (double)amount;
            TItem.PRICE = (double)price;
            TItem.TOTAL = (double)total;
            TItem.LINEEXP = e.LINEEXP;
            TItem.LINEEXP2 = e.LINEEXP2;
            TItem.LINEEXP3 = e.LINEEXP3;
            TItem.VATRATE = (double)vatrate;
            TItem.DISC1_RATE = (double)disc1rate;
            TItem.DISC2_RATE = (double)disc2rate;
            TItem.DISC3_RATE = (double)disc3rate;
            TItem.DISC4_RATE = (double)disc4rate;
            TItem.DISC5_RATE = (double)disc5rate;
            TItem.DISC6_RATE = (double)disc6rate;
            TItem.DISC1_TOTAL = (double)disc1total;
            TItem.DISC2_TOTAL = (double)disc2total;
            TItem.DISC3_TOTAL = (double)disc3total;
            TItem.DISC4_TOTAL = (double)disc4total;
            TItem.DISC5_TOTAL = (double)disc5total;
            TItem.DISC6_TOTAL = (double)disc6total;
            TItem.GEN_DISC_TOTAL = (double)genDiscTotal;
            TItem.ITEM_DISC_TOTAL = (double)allDiscTotal;
            // Total discount is the line discounts plus the general discounts, both already scaled
            // by amount and rounded.
            TItem.DISC_TOTAL = TItem.ITEM_DISC_TOTAL + TItem.GEN_DISC_TOTAL;
            TItem.VATMATRAH = (double)vatMatrah;
            TItem.VATAMNT = (double)vatAmnt;
            // The general total is the VAT base plus VAT. For example, 171 + 30.78 = 201.78.
            TItem.GENERAL_TOTAL = TItem.VATMATRAH + TItem.VATAMNT;
            TItem.NET_PRICE = (double)netPrice;
            TItem.WAREHOUSE_NR = e.WAREHOUSE_NR;
            TItem.WAREHOUSE_NAME = e.WAREHOUSE_NAME;
            TItem.TRACKTYPE = e.TRACKTYPE;
            TItem.DELIVERY_DATE = e.DELIVERY_DATE;
            TItem.SERIAL_NUMBERS = e.SERIAL_NUMBERS;
            TItem.ITEM_SIZE = e.ITEM_SIZE;
            TItem.ITEM_WEIGHT = e.ITEM_WEIGHT;
            TItem.CURRENCY_ORDERNO = e.CURRENCY_ORDERNO;
            // Currency rate, price and code are copied from e unchanged, so CURRENCY_PRICE stays
            // the undiscounted price. Only CURRENCY_NETTOTAL reflects the discounts and VAT step.
            TItem.CURRENCY_CURR = e.CURRENCY_CURR;
            TItem.CURRENCY_PRICE = e.CURRENCY_PRICE;
            TItem.CURRENCY_CODE = e.CURRENCY_CODE;
            TItem.SHELFCODE = e.SHELFCODE;
            TItem.SALESMAN_CODE = e.SALESMAN_CODE;
            TItem.CURRENCY_NETTOTAL = (double)currencyNetTotal;
            // This success result can still carry warnings, so callers must check IsWarning as
            // well as the status.
            return new eOperationResult<eTempItemLine>(eOperationResultType.Succeeded, "TempLine", "Satır başarıyla hazırlandı") { ReturnData = TItem, IsWarning = hasWarning, WarningMessage = warningMessage };
        }

        /// <summary>
        /// Requests a data transfer for the named modules, with the current company and user,
        /// through TransferFile.TransferDatabase, passing the number 200d as its second argument.
        /// The outcome is reported to the user only when showMessage is true; otherwise the result
        /// is discarded and failures go unseen.
        /// </summary>
        public async Task FileTransfer(List<string> Modules, bool showMessage)
        {
            using (TransferFile TFI = new TransferFile())
            {
                eDataTransfer Transfer = new eDataTransfer();
                Transfer.Company = sData.Company;
                Transfer.ModuleName = Modules;
                Transfer.User = sData.ActiveUser;

                eOperationResult<eDataTransfer> Result = await TFI.TransferDatabase(Transfer, 200d);

                if (showMessage)
                {
                    if (Result.IsSucceeded == false)
                    {
                        sData.ShortMessage("Sunucu iletişim hatası..Bilgiler güncellenemedi.");
                    }
                    else
                    {
                        sData.ShortMessage("Veriler güncellendi..");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list of common fiches for Parameters from the server only; there is no local
        /// fallback. It returns null when offline, after a message, or when the call fails, without
        /// a message.
        /// </summary>
        public async Task<List<eTempFiche>> CommonFicheList(eTempFicheParameters Parameters)
        {
            List<eTempFiche> ficheList = null;
            eOperationResult<List<eTempFiche>> Result = null;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.CommonFicheList(Parameters);

                    if (Result.IsSucceeded)
                    {
                        ficheList = JsonConvert.DeserializeObject<List<eTempFiche>>(Result.ReturnData.ToString());
                    }
                }
            }
            else
            {
                await Task.Delay(50);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }
            return ficheList;
        }

        /// <summary>
        /// Fetches one common fiche by ID from the server only. It returns null when offline or
        /// when the call fails, and shows a message only for the offline case.
        /// </summary>
        public async Task<FICHE> GetCommonFiche(int ID)
        {
            FICHE fiche = null;
            eOperationResult<FICHE> Result;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.GetCommonFiche(ID);

                    if (Result.IsSucceeded)
                    {
                        fiche = JsonConvert.DeserializeObject<FICHE>(Result.ReturnData.ToString());
                    }
                }
            }
            else
            {
                await Task.Delay(50);
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }
            return fiche;
        }

        /// <summary>
        /// Saves a common fiche through the server. Like ChangeFicheStatus, it replaces the service
        /// reply with a generic success or failure message, and it gives a failed result when
        /// offline.
        /// </summary>
        public async Task<eOperationResult<bool>> SaveCommonFiche(FICHE Fiche)
        {
            eOperationResult<bool> Result = null;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.SaveCommonFiche(Fiche);
                    if (Result.IsSucceeded)
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Succeeded, "Kayıt başarıyla tamamlandı.");
                    }
                    else
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Failed, "İşlem başarısız.");
                    }
                }
            }
            else
            {
                Result = new eOperationResult<bool>(eOperationResultType.Failed, "Sunucu bağlantısı sağlanamadı.");
            }
            return Result;
        }

        /// <summary>
        /// Deletes a common fiche by ID through the server. It returns fixed success or failure
        /// messages in place of the service reply, and a failed result when offline.
        /// </summary>
        public async Task<eOperationResult<bool>> DeleteCommonFiche(int ID)
        {
            eOperationResult<bool> Result = null;
            if (await sData.isServerConnected())
            {
                using (FicheService Service = new FicheService())
                {
                    Result = await Service.DeleteCommonFiche(ID);
                    if (Result.IsSucceeded)
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Succeeded, "Silme işlemi başarıyla tamamlandı.");
                    }
                    else
                    {
                        Result = new eOperationResult<bool>(eOperationResultType.Failed, "İşlem başarısız.");
                    }
                }
            }
            else
            {
                Result = new eOperationResult<bool>(eOperationResultType.Failed, "Sunucu bağlantısı sağlanamadı.");
            }
            return Result;
        }
    }
}
