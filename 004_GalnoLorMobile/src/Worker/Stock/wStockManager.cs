/*
 * Fetches stock card lists, single stock cards, stock groups and sub-groups, computes discounted
 * net prices and saves barcodes, choosing between the remote StockService and the local SQLite
 * stores. The list, card and barcode methods switch on sData.LocalDb.UsageType. Online mode uses
 * only the server, Local mode uses only the local database, and Hybrid mode tries the server first
 * and falls back to local data when no connection is available. Failures do not throw. They show a
 * short message through sData.ShortMessage and leave the result null, so callers must expect null
 * returns. Group lookups, sub-group lookups and price calculation always read local data.
 */
using GalnoLor.EntityMain.Common.Specodes;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services.Stock;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.Stock;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Stock
{
    public class wStockManager : WorkerBase
    {
        public async Task<IList<eStockCardForList>> stockCardList(string Code, string GroupCode, string GroupArea)
        {
            // The local store stays open for the whole method, not just the Local branch, because
            // the picture step at the end uses it whatever source produced the list.
            using (StockLocalDB stock = new StockLocalDB())
            {
                IList<GalnoLor.EntityMain.Stock.eStockCardForList> list = null;

                // If UsageType matches none of the three modes, no case sets the list, so the
                // method returns null without showing any message.
                switch (sData.LocalDb.UsageType)
                {
                    case (int)UsageType.Online:

                        if (await sData.isServerConnected())
                        {
                            using (StockService p = new StockService())
                            {
                                eOperationResult<eStockCardForList> result = await p.stockCardList(Code, GroupCode, GroupArea);

                                if (result.IsSucceeded)
                                {
                                    // The server returns its payload in ReturnData, and its string
                                    // form is parsed as a JSON array of list items.
                                    list = JsonConvert.DeserializeObject<IList<eStockCardForList>>(result.ReturnData.ToString());
                                }
                                else
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage(result.Message);
                                }
                            }
                        }
                        else
                        {
                            await Task.Delay(50);
                            sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                        }
                        break;
                    case (int)UsageType.Local:

                        using (GeneralLocalDB g = new GeneralLocalDB())
                        {
                            list = await stock.stockCardList(Code, GroupCode, GroupArea);

                            // A null list and an empty list are treated alike. The message names
                            // the searched code only when one was given.
                            if (list == null || list.Count <= 0)
                            {
                                if (string.IsNullOrWhiteSpace(Code) == false)
                                {
                                    sData.ShortMessage(Code + "  kodunu içeren ürün bulunamadı.");
                                }
                                else
                                {
                                    sData.ShortMessage("Ürün bulunamadı.");
                                }
                            }
                        }
                        break;
                    // Hybrid falls back to the local database only when there is no connection. A
                    // server that answers with a failure just shows its message and leaves the
                    // list null.
                    case (int)UsageType.Hybrid:

                        if (await sData.isServerConnected())
                        {
                            using (StockService p = new StockService())
                            {
                                eOperationResult<eStockCardForList> result = await p.stockCardList(Code, GroupCode, GroupArea);

                                if (result.IsSucceeded)
                                {
                                    list = JsonConvert.DeserializeObject<IList<GalnoLor.EntityMain.Stock.eStockCardForList>>(result.ReturnData.ToString());
                                }
                                else
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage(result.Message);
                                }
                            }
                        }
                        else
                        {
                            using (GeneralLocalDB g = new GeneralLocalDB())
                            {
                                list = await stock.stockCardList(Code, GroupCode, GroupArea);

                                // When the fallback finds items, the user is told they are working
                                // offline. Otherwise the same not-found messages as in Local mode
                                // are shown.
                                if (list != null && list.Count > 0)
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage("Offline çalışıyorsunuz.");
                                }
                                else if (string.IsNullOrWhiteSpace(Code) == false)
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage(Code + "  kodunu içeren ürün bulunamadı.");
                                }
                                else
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage("Ürün bulunamadı.");
                                }
                            }
                        }

                        break;
                    default:
                        break;
                }

                // Pictures are attached only to a non-empty list and only when the active user's
                // GetStockPictures setting is on. The list is replaced by what
                // AddPictureStockCardList returns.
                if (list != null && list.Count > 0 && GalnoLor.Mobile.Helper.sData.ActiveUser.GeneralSettings.GetStockPictures)
                {
                    list = stock.AddPictureStockCardList(list);
                }

                return list;
            }
        }
        /// <summary>
        /// Returns one stock card by item code or barcode using the same mode rules as
        /// stockCardList. CustomerCode is passed only to the local lookup, because the server call
        /// takes item code, barcode and the detail flag only.
        /// </summary>
        public async Task<eStockCard> GetCard(string ItemCode, string BarcodeCode, string CustomerCode, bool isDetailPage = false)
        {
            eStockCard Card = null;

            switch (sData.LocalDb.UsageType)
            {
                case (int)UsageType.Online:

                    if (await sData.isServerConnected())
                    {
                        using (StockService p = new StockService())
                        {
                            eOperationResult<eStockCard> result = await p.GetStockCard(ItemCode, BarcodeCode, isDetailPage);

                            if (result.IsSucceeded)
                            {
                                Card = JsonConvert.DeserializeObject<GalnoLor.EntityMain.Stock.eStockCard>(result.ReturnData.ToString());
                            }
                            else
                            {
                                await Task.Delay(80);
                                sData.ShortMessage(result.Message);
                            }
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                case (int)UsageType.Local:

                    using (StockLocalDB stock = new StockLocalDB())
                    {
                        using (GeneralLocalDB g = new GeneralLocalDB())
                        {
                            Card = await stock.GetStockCard(ItemCode, BarcodeCode, CustomerCode, isDetailPage);

                            // In Local mode a found card shows no message. Only a miss is
                            // reported.
                            if (Card == null)
                            {
                                await Task.Delay(80);
                                GalnoLor.Mobile.Helper.sData.ShortMessage("Ürün bulunamadı.");
                            }
                        }
                    }

                    break;
                case (int)UsageType.Hybrid:

                    // As in the list method, a failed server result does not trigger the local
                    // fallback. Only a missing connection does.
                    if (await sData.isServerConnected())
                    {
                        using (StockService p = new StockService())
                        {
                            eOperationResult<eStockCard> result = await p.GetStockCard(ItemCode, BarcodeCode, isDetailPage);

                            if (result.IsSucceeded)
                            {
                                Card = JsonConvert.DeserializeObject<eStockCard>(result.ReturnData.ToString());
                            }
                            else
                            {
                                await Task.Delay(80);
                                sData.ShortMessage(result.Message);
                            }
                        }
                    }
                    else
                    {
                        using (StockLocalDB stock = new StockLocalDB())
                        {
                            using (GeneralLocalDB g = new GeneralLocalDB())
                            {
                                Card = await stock.GetStockCard(ItemCode, BarcodeCode, CustomerCode, isDetailPage);

                                // A card found locally during a Hybrid fallback still shows the
                                // offline notice, so the user knows the data may not match the
                                // server.
                                if (Card != null)
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage("Offline çalışıyorsunuz.");
                                }
                                else
                                {
                                    await Task.Delay(80);
                                    sData.ShortMessage("Ürün bulunamadı.");
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            return Card;
        }
        /// <summary>
        /// Reads the main stock groups from the local database and sorts them by NAME. A null or
        /// empty result is returned unchanged.
        /// </summary>
        public List<GalnoLor.EntityMain.Stock.eStockGroup> stockCardGroupList()
        {
            using (GeneralLocalDB l = new GeneralLocalDB())
            {
                List<eStockGroup> Groups = l.StockMainGroup();
                if (Groups != null && Groups.Count > 0)
                {
                    Groups = Groups.OrderBy(c => c.NAME).ToList();
                }

                return Groups;
            }
        }
        /// <summary>
        /// Builds the sub-groups for one level of the stock category tree. _CriteriaNumber selects
        /// an entry from the comma-separated StockCategoryCriteria setting, and only KOD_1 to KOD_5
        /// entries are resolved, through special codes of type 2. Each matching special code
        /// becomes a group whose CODE is the special code and whose NAME is its definition.
        /// </summary>
        public List<eStockGroup> StockSubGroupList(int _CriteriaNumber, string GroupCode)
        {
            List<eStockGroup> Groups = null;

            // All spaces are removed before splitting. For example, "KOD_1, KOD_3" becomes
            // ["KOD_1", "KOD_3"], so criteria number 1 selects "KOD_3".
            string[] _CriteriaList = sData.ActiveUser.GeneralSettings.StockCategoryCriteria.Replace(" ", "").Trim().Split(',');

            if (_CriteriaList != null && _CriteriaList.Length > 0)
            {
                // A criteria number past the end of the list yields an empty criteria, and the
                // method returns null. The number must not be negative, because indexing the array
                // with it would throw.
                string Criteria = _CriteriaNumber >= _CriteriaList.Length ? "" : _CriteriaList[_CriteriaNumber];

                if (string.IsNullOrWhiteSpace(Criteria) == false)
                {
                    Criteria = Criteria.Trim();

                    if (Criteria.Contains("KOD_"))
                    {
                        using (CustomerLocalDB l = new CustomerLocalDB())
                        {
                            IList<eSpecodes> Specodes = null;

                            // A criteria that contains "KOD_" but is not KOD_1 to KOD_5 leaves
                            // Specodes null, and the method returns null.
                            switch (Criteria)
                            {
                                case "KOD_1":
                                    Specodes = l.SpecodeList(new eSpecodeSP() { SpecodeType = 2, SpecodeNumber = 1 });
                                    break;
                                case "KOD_2":
                                    Specodes = l.SpecodeList(new eSpecodeSP() { SpecodeType = 2, SpecodeNumber = 2 });
                                    break;
                                case "KOD_3":
                                    Specodes = l.SpecodeList(new eSpecodeSP() { SpecodeType = 2, SpecodeNumber = 3 });
                                    break;
                                case "KOD_4":
                                    Specodes = l.SpecodeList(new eSpecodeSP() { SpecodeType = 2, SpecodeNumber = 4 });
                                    break;
                                case "KOD_5":
                                    Specodes = l.SpecodeList(new eSpecodeSP() { SpecodeType = 2, SpecodeNumber = 5 });
                                    break;
                                default:
                                    break;
                            }

                            if (Specodes != null && Specodes.Count > 0)
                            {
                                // Sub-groups are the special codes whose SPECODE starts with the
                                // parent GroupCode. An empty GroupCode matches every code, and a
                                // null GroupCode makes StartsWith throw.
                                List<eSpecodes> _Specodes = Specodes.Where(x => x.SPECODE.StartsWith(GroupCode)).ToList();

                                if (_Specodes != null && _Specodes.Count > 0)
                                {
                                    Groups = new List<eStockGroup>();

                                    for (int i = 0; i < _Specodes.Count; i++)
                                    {
                                        eSpecodes _Specode = _Specodes[i];

                                        GalnoLor.EntityMain.Stock.eStockGroup Group = new GalnoLor.EntityMain.Stock.eStockGroup();
                                        Group.CODE = _Specode.SPECODE;
                                        Group.NAME = _Specode.DEFINITION_;
                                        Groups.Add(Group);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return Groups;
        }
        /// <summary>
        /// Applies the fiche's three general discount rates and then each line discount, one after
        /// another. Each step reduces the running price, not the original total. For example, a
        /// total of 100 with general rates 10 and 5 and a line discount of 20 gives 100, 90, 85.5
        /// and then 68.4.
        /// </summary>
        public double CalculateNetPrice(int FicheID, double Total, List<double> Discounts)
        {
            using (FicheLocalDB F = new FicheLocalDB())
            {
                double NetPrice = Total;
                // The fiche is looked up by the active fiche's Source together with FicheID. If no
                // fiche is found, only the line discounts are applied.
                GalnoLor.Mobile.Model.lorlarixProcess.Fiche.eTempFiche Fiche = F.GetFicheLocalDB(sData.ActiveFiche.Source, FicheID);

                if (Fiche != null)
                {
                    // Only rates above zero are applied, so zero or negative rates leave the price
                    // unchanged.
                    if (Fiche.GENDISC1RATE > 0)
                        NetPrice -= (NetPrice * Fiche.GENDISC1RATE / 100);

                    if (Fiche.GENDISC2RATE > 0)
                        NetPrice -= (NetPrice * Fiche.GENDISC2RATE / 100);

                    if (Fiche.GENDISC3RATE > 0)
                        NetPrice -= (NetPrice * Fiche.GENDISC3RATE / 100);
                }

                // A null or empty discount list returns the price after the general discounts
                // only.
                if (Discounts != null && Discounts.Count > 0)
                {
                    for (int i = 0; i < Discounts.Count; i++)
                    {
                        double Discount = Discounts[i];

                        if (Discount > 0)
                            NetPrice -= (NetPrice * Discount / 100);
                    }
                }

                return NetPrice;
            }
        }
        /// <summary>
        /// Saves a barcode through the server only, because there is no local write path. Every
        /// branch that cannot reach the server returns a Failed result carrying the connection
        /// message instead of throwing.
        /// </summary>
        public async Task<eOperationResult<string>> SaveBarcode(eStockBarcode BarCode)
        {
            eOperationResult<string> result = null;
            switch (sData.LocalDb.UsageType)
            {
                case (int)UsageType.Online:
                    if (await sData.isServerConnected())
                    {
                        using (StockService p = new StockService())
                        {
                            result = await p.SaveBarcode(BarCode);
                        }
                    }
                    else
                    {
                        // The Failed result carries an empty string as its data and the connection
                        // message as its message text.
                        result = new eOperationResult<string>(eOperationResultType.Failed, "", "Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                case (int)UsageType.Local:
                    // Local mode always fails, even when a connection exists, because barcodes are
                    // saved only through the server.
                    result = new eOperationResult<string>(eOperationResultType.Failed, "", "Sunucu bağlantısı sağlanamadı.");
                    break;
                case (int)UsageType.Hybrid:
                    if (await sData.isServerConnected())
                    {
                        using (StockService p = new StockService())
                        {
                            result = await p.SaveBarcode(BarCode);
                        }
                    }
                    else
                    {
                        result = new eOperationResult<string>(eOperationResultType.Failed, "", "Sunucu bağlantısı sağlanamadı.");
                    }
                    break;
                // An unrecognised UsageType returns null rather than a Failed result, so callers
                // must check for null as well as for failure.
                default:
                    break;
            }

            return result;
        }
    }
}
