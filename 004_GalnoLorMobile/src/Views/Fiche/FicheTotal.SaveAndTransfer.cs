/*
 * Copies what is on the fiche total screen into the shared _Fiche record, stores it in the local
 * database, and sends pending fiches to the server. tempRecordForTotal first refreshes the
 * on-screen date and time. It then cuts long texts to size, turns picker selections into codes
 * through the cached lists, and saves the record locally. FicheTransfer sends local customer cards
 * first, then each pending fiche for the current SOURCE, one at a time. For each fiche it writes
 * back either the server-assigned values or the error text. GetDifference supplies the expiry day
 * count used in the record.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using GalnoLor.EntityMain.Common.PayPlan;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.Fiche;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;




namespace GalnoLor.Mobile.Views.Fiche
{
    public partial class FicheTotal : mCntPage
    {

        #region Methods
        /// <summary>
        /// Builds the whole _Fiche header from the controls and saves it locally. UpdateDateAndTime
        /// runs first, so DATE and TIME always hold the moment of saving, not any date shown
        /// earlier.
        /// </summary>
        void tempRecordForTotal()
        {
            UpdateDateAndTime();
            _Fiche.DATE = sData.DateStringForDatabase(lblFicheDate.Text);
            _Fiche.SPECODE1 = "M";
            // Explanation texts are kept to at most 99 characters, so a 120-character text keeps
            // its first 99.
            _Fiche.GEN_EXPL1 = txtExp1.Text.Length > 99 ? txtExp1.Text.Substring(0, 99) : txtExp1.Text;
            _Fiche.GEN_EXPL2 = txtExp2.Text.Length > 99 ? txtExp2.Text.Substring(0, 99) : txtExp2.Text;
            _Fiche.GEN_EXPL3 = txtExp3.Text.Length > 99 ? txtExp3.Text.Substring(0, 99) : txtExp3.Text;
            _Fiche.GEN_EXPL4 = txtExp4.Text.Length > 99 ? txtExp4.Text.Substring(0, 99) : txtExp4.Text;
            _Fiche.GEN_EXPL5 = txtExp5.Text.Length > 99 ? txtExp5.Text.Substring(0, 99) : txtExp5.Text;
            // The document number is cut to 15 characters in the same way.
            _Fiche.DOCUMENT_NUMBER = txtDocumentNumber.Text.Length > 15 ? txtDocumentNumber.Text.Substring(0, 15) : txtDocumentNumber.Text;
            _Fiche.TIME = lblFicheTime.Text;
            // An empty or blank VAT rate is stored as 0; any other text is parsed by
            // sData.convertDoubleFromString.
            _Fiche.VAT_RATE = string.IsNullOrWhiteSpace(txtVatRate.Text) ? 0 : sData.convertDoubleFromString(txtVatRate.Text);
            // Picker dates are formatted for the screen and then converted for the database, the
            // same path lblFicheDate takes. DATE and EXP_DATE therefore share one format for
            // GetDifference.
            _Fiche.DELIVERYDATE = sData.DateStringForDatabase(dtDeliveryDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
            _Fiche.EXP_DATE = sData.DateStringForDatabase(dtExpiryDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
            // Whole days from fiche date to expiry date. A fiche dated the 10th with expiry on the
            // 25th of the same month gives 15; an earlier expiry gives a negative number.
            _Fiche.EXP_DAY = GetDifference(_Fiche.DATE, _Fiche.EXP_DATE);

            // Reset first, so the code stays empty when nothing is selected, the list is not
            // loaded, or no DEFINITION_ matches the picker text. If several plans match, the first
            // one wins.
            _Fiche.PAYMENT_CODE = "";
            string PlanText = PickerPaymentPlan.SelectedItem == null ? "" : PickerPaymentPlan.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(PlanText))
            {
                var payPlan = _PayPlanList == null ? null : _PayPlanList.FirstOrDefault(p => p.DEFINITION_ == PlanText);
                if (payPlan != null)
                {
                    _Fiche.PAYMENT_CODE = payPlan.CODE;
                }
            }

            // Same rule as the payment plan: it stays empty unless a project NAME matches the
            // selected text.
            _Fiche.PROJECT_CODE = "";
            string ProjectText = PickerProject.SelectedItem == null ? "" : PickerProject.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(ProjectText))
            {
                var project = _ProjectList == null ? null : _ProjectList.FirstOrDefault(p => p.NAME == ProjectText);
                if (project != null)
                {
                    _Fiche.PROJECT_CODE = project.CODE;
                }
            }

            // Warehouse falls back to 0 when there is no selection or no NAME matches.
            _Fiche.WAREHOUSE_NR = 0;
            string WhText = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(WhText))
            {
                var whouse = _WarehouseList == null ? null : _WarehouseList.FirstOrDefault(z => z.NAME == WhText);
                if (whouse != null)
                {
                    _Fiche.WAREHOUSE_NR = whouse.NR;
                }
            }

            _Fiche.SALESMAN_CODE = "";
            // The salesman label holds the code before the first '~', so "S01~Name" gives "S01".
            // The code is kept only if it exists in _SalesmanList.
            string SalesmanCode = !string.IsNullOrWhiteSpace(lblPickerSalesman.Text) ? lblPickerSalesman.Text.Split('~')[0] : "";
            var salesman = _SalesmanList == null ? null : _SalesmanList.FirstOrDefault(p => p.CODE == SalesmanCode);
            if (salesman != null)
            {
                _Fiche.SALESMAN_CODE = salesman.CODE;
            }


            //Fiche Tipi
            string DocType = PickerDocumentType.SelectedItem == null ? "" : PickerDocumentType.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(DocType))
            {
                // The document type is the first character of the picker text, read as an integer.
                // Unlike the lookups above, this field is not reset, so an empty picker leaves its
                // earlier value.
                _Fiche.DOCUMENT_TYPE = Convert.ToInt32(DocType.Substring(0, 1));
            }

            // Sevk Tip
            string OrderDocType = PickerOrderDocumentType.SelectedItem == null ? "" : PickerOrderDocumentType.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(OrderDocType))
            {
                // The shipment type keeps only the first character of the selection, stored as a
                // string.
                _Fiche.ORDER_DOCUMENT_TYPE = OrderDocType.Substring(0, 1);

            }

            //  KDV Tip
            string VatStatusType = PickerVatStatus.SelectedItem == null ? "" : PickerVatStatus.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(VatStatusType))
            {
                // The VAT status also keeps only the first character, as a string.
                _Fiche.VAT_STATUS = VatStatusType.Substring(0, 1);
            }

            // Evrak Tipi
            string EDocumentType = PickerEDocumentType.SelectedItem == null ? "" : PickerEDocumentType.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(EDocumentType))
            {
                // The e-document type is read as an integer from the first character, like
                // DOCUMENT_TYPE.
                _Fiche.E_DOCUMENT_TYPE = string.IsNullOrWhiteSpace(EDocumentType) ? 0 : Convert.ToInt32(EDocumentType.Substring(0, 1));
            }

            // The returned localDBResult is not checked, so a failed local update goes unreported
            // here.
            using (FicheLocalDB localDB = new FicheLocalDB())
            {
                eOperationResult<eTempFiche> localDBResult = new eOperationResult<eTempFiche>();
                localDB.UpdateFiche(_Fiche, out localDBResult);
            }
            
        }

        /// <summary>
        /// Puts today's date in screen format and the time as HH:mm on the labels, padding
        /// one-digit parts with a zero, so 9:05 becomes "09:05".
        /// </summary>
        void UpdateDateAndTime()
        {
            lblFicheDate.Text = DateTime.Now.Date.ToString(sData.DateStringFormatForScreen());
            string Hour = DateTime.Now.Hour.ToString().Length <= 1 ? "0" + DateTime.Now.Hour.ToString() : DateTime.Now.Hour.ToString();
            string Minute = DateTime.Now.Minute.ToString().Length <= 1 ? "0" + DateTime.Now.Minute.ToString() : DateTime.Now.Minute.ToString();
            lblFicheTime.Text = Hour + ":" + Minute;
        }
        /// <summary>
        /// Sends every pending fiche for the current source to the server and records each outcome
        /// in the local database.
        /// </summary>
        private async Task FicheTransfer()
        {
            // In local usage mode nothing is transferred.
            if (sData.LocalDb != null && sData.LocalDb.UsageType == (int)UsageType.Local)
            {
                return;
            }
            using (FicheLocalDB localDB = new FicheLocalDB())
            {
                using (wCustomerManager cCard = new wCustomerManager())
                {
                    using (FicheService service = new FicheService())
                    {
                        using (wFicheManager fm = new wFicheManager())
                        {
                            // Without a server connection the method ends quietly, with no
                            // message.
                            if (await sData.isServerConnected())
                            {
                                sData.showIndicator(indicator);
                                //Cari kartlarını bir kontrol edelim, eğer local de olan varsa kaydedelim.
                                var cCResult = await cCard.transferCustomerCard();
                                // A failed customer transfer only shows a message; the fiche
                                // transfer still goes ahead.
                                if (!cCResult.IsSucceeded)
                                {
                                    sData.ShortMessage(cCResult.Message);
                                }

                                // Pending fiches are picked by the current fiche's SOURCE and sent
                                // one after another; each save is awaited before the next starts.
                                var returnList = localDB.FicheListWilBeSaved(_Fiche.SOURCE);
                                if (returnList != null && returnList.Count > 0)
                                {
                                    try
                                    {
                                        bool hasError = false;
                                        for (int i = 0; i < returnList.Count; i++)
                                        {
                                            var Fiche = returnList[i];
                                            var result = await service.SaveFiche(Fiche);
                                            if (result.IsSucceeded)
                                            {
                                                // On success the local header is marked Tamamlandı
                                                // and its error text is cleared. The header the
                                                // server returns as JSON then overwrites the local
                                                // reference number, document number and time.
                                                eTempFiche LocalSavedFiche = Fiche.FicheHeader;
                                                LocalSavedFiche.STATUS = (int)eFicheStatus.Tamamlandı;
                                                LocalSavedFiche.TRANSFER_ERROR = "";
                                                eTempFiche SavedFiche = JsonConvert.DeserializeObject<eTempFiche>(result.ReturnData.ToString());
                                                LocalSavedFiche.DORLEVEL_REC_REFNO = SavedFiche.DORLEVEL_REC_REFNO;
                                                LocalSavedFiche.DOCUMENT_NUMBER = SavedFiche.DOCUMENT_NUMBER;
                                                LocalSavedFiche.TIME = SavedFiche.TIME;

                                                eOperationResult<eTempFiche> localDBResult = new eOperationResult<eTempFiche>();
                                                localDB.UpdateFiche(LocalSavedFiche, out localDBResult);

                                            }
                                            else
                                            {
                                                // On failure STATUS is left unchanged and the server
                                                // message is stored in TRANSFER_ERROR. The loop goes
                                                // on with the next fiche.
                                                eOperationResult<eTempFiche> localDBResult = new eOperationResult<eTempFiche>();
                                                eTempFiche LocalSavedFiche = Fiche.FicheHeader;
                                                LocalSavedFiche.TRANSFER_ERROR = result.Message;
                                                localDB.UpdateFiche(LocalSavedFiche, out localDBResult);
                                                hasError = true;
                                                sData.LongMessage("HATA !.CARİ : " + Fiche.FicheHeader.CUSTOMERNAME + "\n" + result.Message);


                                            }
                                        }

                                        // The summary depends on the count and hasError. With
                                        // several fiches and one failure it reports partial
                                        // completion; with a single failed fiche it reports
                                        // failure.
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

                                        // An exception stops the remaining fiches and shows a
                                        // general message. Execution then continues to the refresh
                                        // step below.
                                        sData.hideIndicator(indicator);
                                        sData.ShortMessage("Fiş(ler) transfer edilemedi.");
                                    }

                                }

                                // If the user's authorization sets UpdateAfterSave, customer data
                                // and then route data are downloaded. This happens whatever the
                                // transfer outcome, even when no fiches were pending.
                                if (sData.ActiveUser.AuthorizationDetail.UpdateAfterSave)
                                {
                                    await fm.FileTransfer(new List<string>() { "Customer" }, false);
                                    await fm.FileTransfer(new List<string>() { "Rota" }, false);
                                }
                                sData.hideIndicator(indicator);


                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses both database date strings and returns TimeSpan.Days, the whole days between
        /// them, with any part day dropped.
        /// </summary>
        int GetDifference(string FicheDate, string ExpiryDate)
        {
            var exp = sData.DateTimeFromDatabase(ExpiryDate);
            var fc = sData.DateTimeFromDatabase(FicheDate);
            TimeSpan cSpan = exp - fc;
            int spanDate = cSpan.Days;
            return spanDate;
        }

        #endregion

    }
}
