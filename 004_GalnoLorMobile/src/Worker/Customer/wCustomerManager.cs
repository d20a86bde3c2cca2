/*
 * Fetches, saves and uploads customer cards, choosing the data source from the stored UsageType.
 * Online goes only to the server and Local only to the device database. Hybrid goes to the server
 * when isServerConnected reports it reachable and to the device otherwise. Server replies carry
 * JSON in ReturnData, which is deserialized into entity types. Problems are shown to the user with
 * ShortMessage and the result is left null. Cards saved on the device through CustomerCard are
 * later read back by transferCustomerCard, which uploads them and re-points local fiches and
 * collections to the code the server returns.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.Services.Customer;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GalnoLor.Mobile.Worker.Customer
{
    public class wCustomerManager : Helper.WorkerBase
    {
        #region Methods

        /// <summary>
        /// Code filters the cards, and the default empty string is passed as-is to both the server
        /// and the local query. Returns null when no source yields data, including an unknown
        /// UsageType, which falls to default.
        /// </summary>
        public async Task<IList<eCustomerCardDefination>> customerCardList(string Code = "")
        {
            IList<eCustomerCardDefination> list = null;

            // UsageType is stored as an int, so each case casts the enum member to compare.
            switch (GalnoLor.Mobile.Helper.sData.LocalDb.UsageType)
            {
                case (int)Helper.UsageType.Online:
                    #region Data Source : Server
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            var returnData = await fServer.customerCardList(Code);
                            if (returnData.IsSucceeded)
                            {
                                // ReturnData is turned back into a string and parsed as a JSON
                                // list; a failed reply leaves list null and only shows the
                                // server's message.
                                list = JsonConvert.DeserializeObject<IList<eCustomerCardDefination>>(returnData.ReturnData.ToString());
                            }
                            else
                            {
                                Helper.sData.ShortMessage(returnData.Message);
                            }
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Local:
                    #region Data Source : Local
                    using (CustomerLocalDB fLocalDB = new CustomerLocalDB())
                    {
                        list = await fLocalDB.customerCardList(Code, false);
                        // An empty list is reported the same way as null, but the empty list
                        // itself is still returned.
                        if(list==null || list.Count<=0)
                        {
                            Helper.sData.ShortMessage(Code + "  kodunu içeren kayıt bulunamadı.");
                        }
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Hybrid:
                    #region Data Source : Fleksible
                    // Hybrid falls back to the device only when the server is unreachable. A
                    // reachable server that answers with a failure still leaves list null, and the
                    // local database is not tried.
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            var returnData = await fServer.customerCardList(Code);
                            if (returnData.IsSucceeded)
                            {
                                list = JsonConvert.DeserializeObject<IList<eCustomerCardDefination>>(returnData.ReturnData.ToString());
                            }
                            else
                            {
                                Helper.sData.ShortMessage(returnData.Message);
                            }
                        }
                    }
                    else
                    {
                        using (CustomerLocalDB fLocalDB = new CustomerLocalDB())
                        {
                            list = await fLocalDB.customerCardList(Code, false);
                            // A local hit is announced with an offline notice, so the user knows
                            // the list came from the device.
                            if (list != null && list.Count > 0)
                            {
                                Helper.sData.ShortMessage("Offline çalışıyorsunuz.");
                            }
                            else
                            {
                                // With no filter the message leaves out the code. For example,
                                // Code "A1" gives a message naming A1, while "" or only spaces
                                // gives the generic not-found text.
                                if (!String.IsNullOrWhiteSpace(Code))
                                {
                                    Helper.sData.ShortMessage(Code + "  kodunu içeren kayıt bulunamadı.");
                                }
                                else
                                {
                                    Helper.sData.ShortMessage("Kayıt bulunamadı.");
                                }
                            }
                        }
                    }
                    #endregion
                    break;
                default:
                    break;
            }

            return list;
        }

        /// <summary>
        /// Uses the same source selection as customerCardList, but for a single card by code.
        /// Unlike the list, the local paths show no message when nothing is found, so null can come
        /// back silently.
        /// </summary>
        public async Task<eCustomerCard> customerCardDetail(string CustomerCode)
        {
            eCustomerCard detail = null;

            switch (GalnoLor.Mobile.Helper.sData.LocalDb.UsageType)
            {
                case (int)Helper.UsageType.Online:
                    #region Data Source : Server
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            var returnData = await fServer.customerCardDetail(CustomerCode);
                            if (returnData.IsSucceeded)
                            {
                                detail = JsonConvert.DeserializeObject<eCustomerCard>(returnData.ReturnData.ToString());
                            }
                            else
                            {
                                Helper.sData.ShortMessage(returnData.Message);
                            }
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Local:
                    #region Data Source : Local
                    using (CustomerLocalDB fLocalDB = new CustomerLocalDB())
                    {
                        // The local detail read is synchronous and is not awaited.
                        detail = fLocalDB.customerCardDetail(CustomerCode);
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Hybrid:
                    #region Data Source : Fleksible
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            var returnData = await fServer.customerCardDetail(CustomerCode);
                            if (returnData.IsSucceeded)
                            {
                                // A failed server reply leaves detail null; the local copy is not
                                // consulted while the server is reachable.
                                detail = JsonConvert.DeserializeObject<eCustomerCard>(returnData.ReturnData.ToString());
                            }
                            else
                            {
                                Helper.sData.ShortMessage(returnData.Message);
                            }
                        }
                    }
                    else
                    {
                        using (CustomerLocalDB fLocalDB = new CustomerLocalDB())
                        {
                            detail = fLocalDB.customerCardDetail(CustomerCode);
                        }
                    }
                    #endregion
                    break;
                default:
                    break;
            }
            return detail;
        }

        /// <summary>
        /// Coordinates can only be sent to the server. In Local mode, and when the server is
        /// unreachable in either other mode, the method just shows the connection message and
        /// returns null. Callers must therefore handle a null result as well as a failed one.
        /// </summary>
        public async Task<eOperationResult<eGPS>> updateCustomerGPSCoordinates(eGPS Parameters)
        {
            eOperationResult<eGPS> returnData = null;

            switch (GalnoLor.Mobile.Helper.sData.LocalDb.UsageType)
            {
                case (int)Helper.UsageType.Online:
                    #region Data Source : Server
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            returnData = await fServer.updateCustomerGPSCoordinates(Parameters);
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Local:
                    #region Data Source : Local
                    // Local mode never contacts the server, yet it shows the same connection
                    // message as an offline Online call.
                    await Task.Delay(50);
                    Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    #endregion
                    break;
                case (int)Helper.UsageType.Hybrid:
                    #region Data Source : Fleksible
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            returnData = await fServer.updateCustomerGPSCoordinates(Parameters);
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    #endregion
                    break;
                default:
                    break;
            }

            return returnData;
        }

        /// <summary>
        /// Saves a new card either on the server or through CustomerCard on the device, which is
        /// used in Local mode and when Hybrid has no connection. Those device cards are what
        /// transferCustomerCard later uploads. Online without a connection returns null.
        /// </summary>
        public async Task<eOperationResult<string>> saveCustomerCard(eCustomerCard Customer)
        {
            eOperationResult<string> opResult = null;

            switch (GalnoLor.Mobile.Helper.sData.LocalDb.UsageType)
            {
                case (int)Helper.UsageType.Online:
                    #region Data Source : Server
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            opResult = await fServer.saveCustomerCard(Customer);
                        }
                    }
                    else
                    {
                        await Task.Delay(50);
                        Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Local:
                    #region Data Source : Local
                    using (CustomerCard fLocalDB = new CustomerCard())
                    {
                        // Insert reports its outcome through the out parameter, which becomes this
                        // method's result.
                        fLocalDB.Insert(Customer, out opResult);
                    }
                    #endregion
                    break;
                case (int)Helper.UsageType.Hybrid:
                    #region Data Source : Fleksible
                    // When the server is reachable in Hybrid mode it always takes the save, so
                    // nothing is stored locally in that case.
                    if (await Helper.sData.isServerConnected())
                    {
                        using (CustomerService fServer = new CustomerService())
                        {
                            opResult = await fServer.saveCustomerCard(Customer);
                        }
                    }
                    else
                    {
                        using (CustomerCard fLocalDB = new CustomerCard())
                        {
                            fLocalDB.Insert(Customer, out opResult);
                        }
                    }
                    #endregion
                    break;
                default:
                    break;
            }

            return opResult;
        }

        /// <summary>
        /// Uploads every card held in the local CustomerCard store, one at a time in list order,
        /// and removes each card from the device once the server accepts it. Before a card is
        /// removed, local fiches and collections that point to its device code are switched to the
        /// code the server returned. The first rejected card stops the loop, leaving that card and
        /// all later cards on the device, while earlier cards are already gone.
        /// </summary>
        public async Task<eOperationResult<string>> transferCustomerCard()
        {
            // Every path below replaces this value. When cards are present, the result is the out
            // value of the last Delete or the failure result.
            eOperationResult<string> opResult = new eOperationResult<string>(eOperationResultType.Succeeded, "", "");

            if (await Helper.sData.isServerConnected())
            {
                // All four stores stay open for the whole loop, so each card's upload, record
                // updates and deletion share them.
                using (CustomerCard fCustomerCard = new CustomerCard())
                {                  
                    using (CustomerService fServer = new CustomerService())
                    {   
                        using(FicheLocalDB fLocalDB=new FicheLocalDB())
                        {
                            using (CollectionLocalDB colLocalDB=new CollectionLocalDB())
                            {
                                var offlineCustomers = fCustomerCard.GetAllCustomer();
                                if (offlineCustomers != null && offlineCustomers.Count > 0)
                                {
                                    for (int i = 0; i < offlineCustomers.Count; i++)
                                    {
                                        var customerCard = offlineCustomers[i];
                                        // The card is stamped with the signed-in user's code
                                        // before upload, overwriting any value stored when it was
                                        // created offline.
                                        customerCard.CardDefination.ROOT_USERCODE = GalnoLor.Mobile.Helper.sData.ActiveUser.SysUser.Code;
                                        // The card is uploaded to the server whatever the UsageType.
                                        var operationResult = await fServer.saveCustomerCard(customerCard);

                                        if (operationResult.IsSucceeded)
                                        {
                                            // The server's reply is read as the card's new code in
                                            // string form. If it is missing or whitespace, LU_CODE
                                            // stays empty and the records below are updated with
                                            // the empty value.
                                            var returneduserCode= operationResult.ReturnData as string;
                                            var LU_CODE = "";
                                            if (!String.IsNullOrWhiteSpace(returneduserCode))
                                            {
                                                LU_CODE = returneduserCode;
                                            }

                                            // Records are looked up by the device-side CODE, which
                                            // still identifies them locally at this point.
                                            eTempFicheParameters feTempFicheParameters = new eTempFicheParameters() {
                                                CustomerCode = customerCard.CardDefination.CODE
                                            };

                                            // Each matching fiche gets the new code and is written
                                            // back one at a time. ficheResult is not checked, so a
                                            // failed update does not stop the transfer.
                                            var TempFicheList= fLocalDB.GetAllFicheForCustCodeUpdate(feTempFicheParameters);
                                            if (TempFicheList!=null&& TempFicheList.Count>0)
                                            {
                                                for (int j = 0; j < TempFicheList.Count; j++)
                                                {
                                                    var TempFiche = TempFicheList[j];
                                                    TempFiche.CUSTOMERCODE = LU_CODE;
                                                    eOperationResult<eTempFiche> ficheResult;
                                                    fLocalDB.UpdateFiche(TempFiche, out ficheResult);
                                                }
                                            }

                                            eCollectionSP feCollectionSP = new eCollectionSP() {
                                                CustomerCode = customerCard.CardDefination.CODE
                                            };



                                            // Collections are re-pointed the same way, also
                                            // without checking each update's result.
                                            var CollectionList = colLocalDB.GetAllColForCustCodeUpdate(feCollectionSP);
                                            if (CollectionList!=null&& CollectionList.Count>0)
                                            {
                                                for (int j = 0; j < CollectionList.Count; j++)
                                                {
                                                    var Collection = CollectionList[j];
                                                    Collection.CUSTOMER_CODE = LU_CODE;
                                                    eOperationResult<eCollection> collectionResult;
                                                    colLocalDB.Update(Collection, out collectionResult);
                                                }
                                            }



                                            // Deletion happens only after the server accepted the
                                            // card and the local records were re-pointed, so a
                                            // failed upload leaves the card and its records
                                            // untouched. Delete's out value replaces opResult, so
                                            // after a full run the method returns the last
                                            // deletion's result.
                                            fCustomerCard.Delete(customerCard.CardDefination.CODE, out opResult);
                                        }
                                        else
                                        {
                                            // The break ends the upload at the first failure;
                                            // cards before it were already uploaded and deleted.
                                            opResult = new eOperationResult<string>(eOperationResultType.Failed, "Save CustomerCard", "Offline cari kartların sisteme kaydı sırasında hata oluştu.");
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Having no offline cards counts as a success, with a notice
                                    // instead of an error.
                                    opResult = new eOperationResult<string>(eOperationResultType.Succeeded, "", "Offline açılmış kart bulunamadı.");
                                }
                                }
                        }                        
                    }
                }
            }
            else
            {
                // Without a server nothing is read or changed locally; the failure is both
                // returned and shown to the user.
                opResult = new eOperationResult<string>(eOperationResultType.Failed, "", "Sunucu bağlantısı sağlanamadı.");
                Helper.sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
            }

            return opResult;
        }
        #endregion Methods
    }
}
