/*
 * Saves a collection entered on the detail page into the local database. When the app is not in
 * local-only use and the server answers, it then pushes pending collections to the server and
 * records the outcome on each local row. The save handler reads the form controls and fills an
 * eCollection whose fields depend on _Source. It validates the per-source and project rules,
 * inserts the record, advances the route entry, opens the print page and finally logs a GPS point
 * if tracking is authorised. The two Unfocused handlers keep txtTotal and txtCurrencyTotal in step
 * through _CurrencyRate, and the list loaders fill the project and contract pickers with names
 * while keeping the lists in fields so a selected name can be mapped back to its code.
 */
using GalnoLor.EntityMain.Common.Contract;
using GalnoLor.EntityMain.Common.Project;
using GalnoLor.EntityMain.Currency;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.Model.Rota;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Collection;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.Rota;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.GPS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;

namespace GalnoLor.Mobile.Views.Collection
{
    public partial class CollectionDetail : mCntPage
    {
        /// <summary>
        /// Builds and validates the record before any write; each failed check hides the indicator,
        /// shows a message and returns without inserting anything. Once the local insert succeeds
        /// the record stays stored even if the later server transfer or GPS step fails, because
        /// those steps only report their errors.
        /// </summary>
        private async void imgSaveCollection_Tapped(object sender, EventArgs e)
        {

            // The four disposable helpers are nested so that each early return below still
            // disposes all of them, innermost first. The local store, customer manager and fiche
            // service are used again later by the transfer step.
            using (CollectionLocalDB cLocalDB = new CollectionLocalDB())
            {
                using (wCustomerManager cCard = new wCustomerManager())
                {
                    using (FicheService service = new FicheService())
                    {
                        using (wGpsTracking gps = new wGpsTracking())
                        {
                            sData.showIndicator(indicator);
                            // GUID is a fresh identifier from sData.GUID and STATUS starts at 1;
                            // the transfer loop sets STATUS to 2 on rows the server accepts.
                            eCollection eColl = new eCollection();
                            eColl.GUID = sData.GUID();
                            eColl.STATUS = 1;
                            eColl.SOURCE = _Source;
                            // Empty or whitespace amounts become 0 instead of being parsed; any
                            // other text goes through sData.convertDoubleFromString.
                            eColl.TOTAL = string.IsNullOrWhiteSpace(txtTotal.Text) ? 0 : sData.convertDoubleFromString(txtTotal.Text);
                            eColl.CURRENCYTOTAL = string.IsNullOrWhiteSpace(txtCurrencyTotal.Text) ? 0 : sData.convertDoubleFromString(txtCurrencyTotal.Text);
                            // The picker shows currency codes. The selected code is matched
                            // against _CurrencyList by CURCODE, first match wins, and only then is
                            // CURRENCYNO set from that entry's ORDERNUMBER. With no selection, a
                            // null list or no match, CURRENCYNO keeps the value the new
                            // eCollection had.
                            string CurrencyText = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();
                            if (!string.IsNullOrWhiteSpace(CurrencyText))
                            {
                                eCurrencyCode currency = _CurrencyList == null ? null : _CurrencyList.FirstOrDefault(x => x.CURCODE == CurrencyText);
                                if (currency != null)
                                {
                                    eColl.CURRENCYNO = currency.ORDERNUMBER;
                                }
                            }
                            // The rate stored is whatever _CurrencyRate holds at save time, the
                            // same value the two conversion handlers below use.
                            eColl.CURRENCYCURR = _CurrencyRate;
                            // Free text is cut to a fixed maximum length by keeping its prefix: a
                            // 65-character explanation keeps its first 50 characters, and a
                            // 20-character document number keeps its first 17.
                            eColl.EXPLAIN1 = txtLineExplanation1.Text.Length > 50 ? txtLineExplanation1.Text.Substring(0, 50) : txtLineExplanation1.Text;
                            eColl.DOCUMENT_NUMBER = txtDocumentNumber.Text.Length > 17 ? txtDocumentNumber.Text.Substring(0, 17) : txtDocumentNumber.Text;
                            // DATE is today's date without time, in the database date format; the
                            // route update below reuses this same string as RootDate.
                            eColl.DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
                            eColl.CUSTOMER_CODE = lblCustomerCode.Text;
                            eColl.CUSTOMER_NAME = lblCustomerName.Text;
                            eColl.CARD_CODE = _CardCode;
                            // Route flags and the customer's route order number are copied onto
                            // the record here and read again after the insert to decide whether
                            // the route entry is updated.
                            eColl.RootEnable = sData.ActiveUser.AuthorizationDetail.RootTracking;
                            eColl.RootOrderEnable = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                            eColl.RootOrderNumber = _Customer.ROOT_ORDERNUMBER;
                            eColl.RootUserCode = sData.ActiveUser.SysUser.Code;
                            eColl.EMAIL = _Customer.EMAILADDR;
                            eColl.BRANCH_NR = sData.ActiveUser.UserDetail.Branch.NR;
                            eColl.DEPARTMENT_NR = sData.ActiveUser.UserDetail.Department.NR;
                            eColl.SALESMAN_CODE = sData.ActiveUser.UserDetail.Salesman.CODE;
                            // Fills the source-specific fields. Sources 38 and 40 set identical
                            // values: card code and name from the form, today as expiry date, and
                            // blank bank, cheque, card and contract fields. Source 39 also takes
                            // the card number and installment count and is the only branch with
                            // its own validation. Source 5 clears the card fields and takes bank,
                            // cheque and payer data instead. Any other _Source leaves all these
                            // fields as the new eCollection had them.
                            switch (_Source)
                            {
                                case 38:
                                    eColl.CARD_CODE = txtCardCode.Text;
                                    eColl.CARD_NAME = lblCardName.Text;
                                    eColl.BANK_ACOUNT_NUMBER = "";
                                    eColl.BANK_BRANCH_CODE = "";
                                    eColl.BANK_CODE = "";
                                    eColl.CHECK_BOND_NUMBER = "";
                                    eColl.EXPIRY_DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
                                    eColl.ORIGINAL_PAYER = "";
                                    eColl.CREDITCARD_NUMBER = "";
                                    eColl.INSTALLMENTCOUNT = 0;
                                    eColl.CONTRACT_CODE = "";
                                    break;
                                case 40:
                                    eColl.CARD_CODE = txtCardCode.Text;
                                    eColl.CARD_NAME = lblCardName.Text;
                                    eColl.BANK_ACOUNT_NUMBER = "";
                                    eColl.BANK_BRANCH_CODE = "";
                                    eColl.BANK_CODE = "";
                                    eColl.CHECK_BOND_NUMBER = "";
                                    eColl.EXPIRY_DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
                                    eColl.ORIGINAL_PAYER = "";
                                    eColl.CREDITCARD_NUMBER = "";
                                    eColl.INSTALLMENTCOUNT = 0;
                                    eColl.CONTRACT_CODE = "";
                                    break;
                                case 39:
                                    eColl.CARD_CODE = txtCardCode.Text;
                                    eColl.CARD_NAME = lblCardName.Text;
                                    eColl.BANK_ACOUNT_NUMBER = "";
                                    eColl.BANK_BRANCH_CODE = "";
                                    eColl.BANK_CODE = "";
                                    eColl.CHECK_BOND_NUMBER = "";
                                    eColl.EXPIRY_DATE = DateTime.Now.Date.ToString(sData.DateStringFormatForDatabase());
                                    eColl.ORIGINAL_PAYER = "";
                                    // Trimming and removing inner spaces lets a number typed in
                                    // groups pass the length check below: "1234 5678 9012 3456"
                                    // becomes 16 digits. Other separators are kept, so
                                    // "1234-5678-9012-3456" stays 19 characters and is rejected.
                                    eColl.CREDITCARD_NUMBER = txtCreditCardNumber.Text.Trim().Replace(" ", "");
                                    eColl.INSTALLMENTCOUNT = string.IsNullOrWhiteSpace(txtInstallment.Text) ? 0 : Convert.ToInt32(txtInstallment.Text);
                                    // Checks for source 39 run in this order: document number
                                    // present, selected contract found, card number present, card
                                    // number exactly 16 characters. The first failure stops the
                                    // save.
                                    if (string.IsNullOrWhiteSpace(eColl.DOCUMENT_NUMBER))
                                    {
                                        sData.hideIndicator(indicator);
                                        // The short pause comes after hiding the indicator and
                                        // before the message is shown; the same pattern repeats at
                                        // each validation exit.
                                        await Task.Delay(50);
                                        sData.ShortMessage("Kredi kartı tahsilatında evrak numarası boş bırakılamaz.");
                                        return;
                                    }
                                    eColl.CONTRACT_CODE = "";
                                    // No contract selected passes with an empty CONTRACT_CODE. A
                                    // selected name with no entry in _ContractList, or a null
                                    // list, fails the save. Names are matched by NAME, first match
                                    // wins.
                                    string ContractText = PickerContract.SelectedItem == null ? "" : PickerContract.SelectedItem.ToString();
                                    if (!string.IsNullOrWhiteSpace(ContractText))
                                    {
                                        eContract contract = _ContractList == null ? null : _ContractList.FirstOrDefault(x => x.NAME == ContractText);
                                        if (contract != null)
                                        {
                                            eColl.CONTRACT_CODE = contract.CODE;
                                        }
                                        else
                                        {
                                            sData.hideIndicator(indicator);
                                            await Task.Delay(50);
                                            sData.ShortMessage("Kredi kartı tahsilatında sözleşme numarası boş bırakılamaz.");
                                            return;
                                        }
                                    }
                                    if (string.IsNullOrWhiteSpace(eColl.CREDITCARD_NUMBER))
                                    {
                                        sData.hideIndicator(indicator);
                                        await Task.Delay(50);
                                        sData.ShortMessage("Kredi kartı tahsilatında kredi kartı numarası boş bırakılamaz.");
                                        return;
                                    }
                                    if (eColl.CREDITCARD_NUMBER.Length != 16)
                                    {
                                        sData.hideIndicator(indicator);
                                        await Task.Delay(50);
                                        sData.ShortMessage("Kredi numarası 16 haneli olmalıdır.");
                                        return;
                                    }
                                    break;
                                case 5:
                                    eColl.CARD_CODE = "";
                                    eColl.CARD_NAME = "";
                                    // Each bank and cheque field is cut to its own maximum length
                                    // (20, 16, 50 and 30 characters) using the same
                                    // keep-the-prefix rule as the explanation.
                                    eColl.BANK_CODE = txtCheckBankCode.Text.Length > 20 ? txtCheckBankCode.Text.Substring(0, 20) : txtCheckBankCode.Text;
                                    eColl.BANK_BRANCH_CODE = txtCheckBankBranchCode.Text.Length > 16 ? txtCheckBankBranchCode.Text.Substring(0, 16) : txtCheckBankBranchCode.Text;
                                    eColl.BANK_ACOUNT_NUMBER = txtCheckBondAcountNumber.Text.Length > 50 ? txtCheckBondAcountNumber.Text.Substring(0, 50) : txtCheckBondAcountNumber.Text;
                                    eColl.CHECK_BOND_NUMBER = txtCheckBondNumber.Text.Length > 30 ? txtCheckBondNumber.Text.Substring(0, 30) : txtCheckBondNumber.Text;
                                    // The picker date is formatted with the screen format and then
                                    // handed to sData.DateStringForDatabase. The stored expiry
                                    // date therefore comes from the chosen date, whereas the other
                                    // sources use today.
                                    eColl.EXPIRY_DATE = sData.DateStringForDatabase(dtExpDate.Date.Date.ToString(sData.DateStringFormatForScreen()));
                                    eColl.ORIGINAL_PAYER = txtOriginalPayer.Text;
                                    eColl.CREDITCARD_NUMBER = "";
                                    eColl.INSTALLMENTCOUNT = 0;
                                    eColl.CONTRACT_CODE = "";
                                    // isCIRO is stored as 1 when the toggle is on and 0 otherwise.
                                    eColl.isCIRO = rbCiroCheck.IsToggled ? 1 : 0;
                                    // DOC_TYPE and TRCODE both copy _Type when it is 1 or 2; any
                                    // other value leaves them as the new eCollection had them.
                                    switch (_Type)
                                    {
                                        case 1:
                                            eColl.DOC_TYPE = 1;
                                            eColl.TRCODE = 1;
                                            break;
                                        case 2:
                                            eColl.DOC_TYPE = 2;
                                            eColl.TRCODE = 2;
                                            break;
                                    }
                                    break;
                            }
                            // PROJECT_CODE starts empty and is set only when the selected picker
                            // name matches an entry in _ProjectList by NAME, first match wins.
                            eColl.PROJECT_CODE = "";
                            string ProjectText = PickerProject.SelectedItem == null ? "" : PickerProject.SelectedItem.ToString();
                            if (!string.IsNullOrWhiteSpace(ProjectText))
                            {
                                eProject project = _ProjectList == null ? null : _ProjectList.FirstOrDefault(x => x.NAME == ProjectText);
                                if (project != null)
                                {
                                    eColl.PROJECT_CODE = project.CODE;
                                }
                            }
                            // When the project setting is on, a missing or unmatched project stops
                            // the save; when it is off, an empty project code is accepted.
                            if (sData.ActiveUser.GeneralSettings.UseProject && string.IsNullOrWhiteSpace(eColl.PROJECT_CODE))
                            {
                                sData.hideIndicator(indicator);
                                await Task.Delay(50);
                                sData.ShortMessage("Proje kodu boş bırakılamaz!");
                                return;
                            }
                            eOperationResult<eCollection> Result;
                            // The insert reports success and a message through Result. On failure
                            // nothing else runs. On success Result.Message is shown later, after
                            // the print page has been pushed.
                            cLocalDB.Insert(eColl, out Result);
                            if (!Result.IsSucceeded)
                            {
                                sData.hideIndicator(indicator);
                                sData.ShortMessage(Result.Message);
                                return;
                            }

                            // The route entry is updated only when route tracking is enabled on
                            // the record and it carries a positive route order number. The entry
                            // is identified by user code, date, order number and customer code.
                            if (eColl.RootEnable && eColl.RootOrderNumber > 0)
                            {
                                using (RotaLocalDB cRoot = new RotaLocalDB())
                                {
                                    eRoot root = new eRoot();
                                    root.UserCode = sData.ActiveUser.SysUser.Code;
                                    root.RootDate = eColl.DATE;
                                    root.OrderNumber = eColl.RootOrderNumber;
                                    root.CustomerCode = eColl.CUSTOMER_CODE;
                                    cRoot.Update(root);
                                }
                            }


                            // The print page receives the record as it was inserted; the server
                            // transfer below starts only after PushAsync completes.
                            await Navigation.PushAsync(new PrintCollection(eColl));
                            sData.hideIndicator(indicator);
                            sData.ShortMessage(Result.Message);
                            // Server transfer is skipped when there is no local database object,
                            // when its usage type is Local, or when sData.isServerConnected
                            // reports no connection. In each of those cases the record simply
                            // stays in the local store.
                            if (sData.LocalDb != null)
                            {
                                if (sData.LocalDb.UsageType != (int)UsageType.Local)
                                {
                                    if (await sData.isServerConnected() == true)
                                    {
                                        sData.showIndicator(indicator);
                                        // Customer cards are transferred first; a failure only
                                        // shows its message, and the collection transfer still
                                        // runs.
                                        eOperationResult<string> customerTransferResult = await cCard.transferCustomerCard();
                                        if (!customerTransferResult.IsSucceeded)
                                        {
                                            sData.ShortMessage(customerTransferResult.Message);
                                        }

                                        // Records in the list returned by CollectionListWilBeSaved
                                        // are sent one at a time, awaiting the server before the
                                        // next.
                                        List<eCollection> returnList = cLocalDB.CollectionListWilBeSaved();
                                        if (returnList != null && returnList.Count > 0)
                                        {
                                            try
                                            {
                                                bool hasError = false;
                                                for (int i = 0; i < returnList.Count; i++)
                                                {
                                                    eCollection Fiche = returnList[i];
                                                    // On success the row is marked STATUS 2, its
                                                    // transfer error is cleared, and its document number
                                                    // is replaced by the one in the server's returned
                                                    // data, which is turned into text and deserialised
                                                    // as an eCollection. On failure the server message
                                                    // is saved in TRANSFER_ERROR and the status is left
                                                    // unchanged. A long message then names the customer,
                                                    // and hasError makes the summary report a partial or
                                                    // failed transfer.
                                                    eOperationResult<eCollection> result = await service.SaveCollection(Fiche);
                                                    if (result.IsSucceeded == true)
                                                    {
                                                        eOperationResult<eCollection> updateResult;
                                                        Fiche.STATUS = 2;
                                                        Fiche.TRANSFER_ERROR = "";
                                                        eCollection insertedFiche = JsonConvert.DeserializeObject<eCollection>(result.ReturnData.ToString());
                                                        Fiche.DOCUMENT_NUMBER = insertedFiche.DOCUMENT_NUMBER;
                                                        cLocalDB.Update(Fiche, out updateResult);
                                                    }
                                                    else
                                                    {
                                                        eOperationResult<eCollection> updateResult;
                                                        Fiche.TRANSFER_ERROR = result.Message;
                                                        cLocalDB.Update(Fiche, out updateResult);
                                                        hasError = true;
                                                        sData.LongMessage("HATA !.CARİ : " + Fiche.CUSTOMER_NAME + "\n" + result.Message);
                                                    }

                                                    // With UpdateAfterSave on, customer and route data
                                                    // are transferred through wFicheManager after each
                                                    // record, so a list of three records triggers three
                                                    // rounds of both transfers.
                                                    if (sData.ActiveUser.AuthorizationDetail.UpdateAfterSave)
                                                    {
                                                        using (wFicheManager fm = new wFicheManager())
                                                        {
                                                            await fm.FileTransfer(new List<string> { "Customer" }, false);
                                                            await fm.FileTransfer(new List<string> { "Rota" }, false);
                                                        }
                                                    }
                                                }
                                                // The summary wording depends on the count and on
                                                // hasError. With several records it reports either
                                                // all done or done except some; with one record it
                                                // reports success or failure.
                                                if (returnList.Count > 1)
                                                {
                                                    if (hasError)
                                                    {
                                                        sData.ShortMessage("Tahsilat transfer işlemi bazı fişlerin dışında tamamlandı.");
                                                    }
                                                    else
                                                    {
                                                        sData.ShortMessage("Tüm tahsilatların transfer işlemi başarıyla tamamlandı.");
                                                    }
                                                }
                                                else
                                                {
                                                    if (hasError)
                                                    {
                                                        sData.ShortMessage("Tahsilat transferi başarısız.");
                                                    }
                                                    else
                                                    {
                                                        sData.ShortMessage("Tahsilat transfer işlemi başarıyla tamamlandı.");
                                                    }
                                                }
                                            }
                                            catch (Exception)
                                            {
                                                // An exception anywhere in the loop ends the
                                                // remaining transfers. Rows already updated keep
                                                // their new state, and a generic failure message is
                                                // shown.
                                                sData.hideIndicator(indicator);
                                                sData.ShortMessage("Tahsilat transfer edilemedi.");
                                            }
                                        }

                                        // Closes the indicator shown for the transfer, whether or
                                        // not any records were pending.
                                        sData.hideIndicator(indicator);

                                    }
                                }
                            }

                            // The GPS point is tagged with the customer name, a fixed module name
                            // and RefNo 0. Any exception from saving it is caught and ignored, so
                            // a GPS problem does not affect the collection already saved.
                            if (sData.ActiveUser.AuthorizationDetail.TrackGpsLocation)
                            {
                                try
                                {
                                    eGpsTrack gpsTrack = new eGpsTrack();
                                    gpsTrack.CustomerName = eColl.CUSTOMER_NAME;
                                    gpsTrack.ModuleName = "Tahsilat";
                                    gpsTrack.RefNo = 0;
                                    await Task.Delay(50);
                                    await gps.SaveGPSLocation(gpsTrack);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            // The final hide also covers the paths where the transfer block was
                            // skipped.
                            sData.hideIndicator(indicator);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each time the card code field gains focus, opens the popCashBankCard popup for the
        /// current _Source after a short pause.
        /// </summary>
        private async void txtCardCode_Focused(object sender, FocusEventArgs e)
        {
            await Task.Delay(50);
            await this.Navigation.PushPopupAsync(new popCashBankCard(_Source));
        }
        /// <summary>
        /// Loads projects from the local store into _ProjectList and adds each NAME to
        /// PickerProject. Items are appended, so calling this twice lists every name twice. The
        /// save handler maps the chosen name back to a code through _ProjectList.
        /// </summary>
        private void GetProjectList()
        {
            using (GeneralLocalDB cLocalDB = new GeneralLocalDB())
            {
                _ProjectList = cLocalDB.GetProjectList();
                if (_ProjectList != null && _ProjectList.Count > 0)
                {
                    foreach (eProject project in _ProjectList)
                    {
                        PickerProject.Items.Add(project.NAME);
                    }
                }
            }
        }
        /// <summary>
        /// Converts the foreign-currency amount into the total when the field loses focus. With
        /// rate 30.5 and 100 entered, txtTotal becomes 3050, written through
        /// sData.convertStringFromDouble with sData.TotalDecimal() decimals. With no positive rate
        /// and code TL, the amount moves into txtTotal and the currency field is reset to 0. With
        /// no positive rate and another code, a message is shown and the total is set to 0. With no
        /// currency selected, the total becomes 0.
        /// </summary>
        private void TxtCurrencyTotal_Unfocused(object sender, FocusEventArgs e)
        {
            string CurrencyText = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(CurrencyText))
            {
                double CurrentCurrencyTotal = string.IsNullOrWhiteSpace(txtCurrencyTotal.Text) ? 0 : sData.convertDoubleFromString(txtCurrencyTotal.Text);
                double CurrentTotal = 0;
                if (_CurrencyRate > 0)
                {
                    CurrentTotal = CurrentCurrencyTotal * _CurrencyRate;

                    this.txtTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), CurrentTotal);
                }
                else if (CurrencyText == "TL")
                {
                    this.txtTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), CurrentCurrencyTotal);
                    this.txtCurrencyTotal.Text = "0";
                }
                else
                {
                    sData.ShortMessage("Döviz kuru 0'dan büyük olmalıdır.");
                    txtTotal.Text = "0";
                }
            }
            else
            {
                txtTotal.Text = "0";
            }
        }
        /// <summary>
        /// Works in the opposite direction to the handler above: the total is divided by
        /// _CurrencyRate, so 3050 at rate 30.5 gives 100 in txtCurrencyTotal. Dividing only inside
        /// the positive-rate branch avoids a zero divisor. For TL without a positive rate, and when
        /// no currency is selected, the currency field is set to 0; for other codes without a
        /// positive rate, a message is shown as well.
        /// </summary>
        private void TxtTotal_Unfocused(object sender, FocusEventArgs e)
        {
            string CurrencyText = PickerCurrencyCode.SelectedItem == null ? "" : PickerCurrencyCode.SelectedItem.ToString();
            if (!string.IsNullOrWhiteSpace(CurrencyText))
            {
                double CurrentTotal = string.IsNullOrWhiteSpace(txtTotal.Text) ? 0 : sData.convertDoubleFromString(txtTotal.Text);
                double CurrentCurrencyTotal = 0;
                if (_CurrencyRate > 0)
                {
                    CurrentCurrencyTotal = CurrentTotal / _CurrencyRate;
                    txtCurrencyTotal.Text = sData.convertStringFromDouble(sData.TotalDecimal(), CurrentCurrencyTotal);
                }
                else if (CurrencyText == "TL")
                {
                    this.txtCurrencyTotal.Text = "0";
                }
                else
                {
                    sData.ShortMessage("Döviz kuru 0'dan büyük olmalıdır.");
                    txtCurrencyTotal.Text = "0";
                }
            }
            else
            {
                txtCurrencyTotal.Text = "0";
            }
        }
        /// <summary>
        /// Reacts only to a real selection, not to index -1. The matched entry's CURNUMBER is
        /// passed to SetCurrencyRate, while the save handler separately stores that entry's
        /// ORDERNUMBER as CURRENCYNO. A code with no match in _CurrencyList changes nothing.
        /// </summary>
        private void PickerCurrencyCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (PickerCurrencyCode.SelectedIndex != -1)
            {
                string CurrencyText = PickerCurrencyCode.SelectedItem.ToString();
                eCurrencyCode currency = _CurrencyList.FirstOrDefault(x => x.CURCODE == CurrencyText);
                if (currency != null)
                {
                    SetCurrencyRate(currency.CURNUMBER);
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as GetProjectList, for contracts: names go into PickerContract,
        /// and the list stays in _ContractList for the source 39 check in the save handler.
        /// Repeated calls append duplicate names.
        /// </summary>
        private void GetContractList()
        {
            using (GeneralLocalDB cLocalDB = new GeneralLocalDB())
            {
                _ContractList = cLocalDB.GetContractList();
                if (_ContractList != null && _ContractList.Count > 0)
                {
                    foreach (eContract contract in _ContractList)
                    {
                        PickerContract.Items.Add(contract.NAME);
                    }
                }
            }
        }
    }
}
