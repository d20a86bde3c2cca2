/*
 * Event handlers for the totals page of a document (fiche): final save, putting it on hold,
 * deletion, the general discount popup, the action menu toggle, and saving it to the shared common
 * store. The save handlers follow the same order: confirm with the user, validate warehouse,
 * salesman and other fields, hide the menu and show the indicator, call tempRecordForTotal so
 * _Fiche holds the page's values, then persist. On success sData.ActiveFiche is cleared and the
 * navigation stack is changed; on failure the menu is restored and the result message is shown.
 * HideAllMenuItem and ShowAllmenuItem bracket that work.
 */
using GalnoLor.EntityMain.Common.Warehouse;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.GPS;
using eGpsTrack = GalnoLor.Mobile.Model.GPS.eGpsTrack;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.Model.Rota;
using GalnoLor.Mobile.Services.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.Rota;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.GPS;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Views.Fiche
{
    public partial class FicheTotal : mCntPage
    {
        /// <summary>
        /// Saves the document for good after the user confirms. It runs a credit risk check,
        /// validates the inputs, writes the document to the local database, updates the route
        /// entry, opens the print page, transfers documents and optionally logs a GPS point.
        /// </summary>
        private async void imgSaveTempFiche_Tapped(object sender, EventArgs e)
        {
            if (await DisplayAlert("BİLGİ.", "Fiş kayıt edilecektir.\nKayıt sonrası fiş ile ilgili herhangi bir düzenleme yapamayacaksınız.Devam edilsin mi?", "Kaydet", "Vazgeç"))
            {
                // Both disposables cover the whole save; the GPS tracker is only used at the end,
                // after a successful save.
                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    using (var gps = new wGpsTracking())
                    {
                        // The risk check runs only when the active document's InputOutput is "C"
                        // and the user has RiskControl. It reads sData.ActiveFiche here, not
                        // _Fiche.
                        if (sData.ActiveFiche.InputOutput == "C" && sData.ActiveUser.AuthorizationDetail.RiskControl)
                        {
                            bool isError = false;
                            bool isWarning = false;
                            string Message = "";
                            using (wCustomerManager w = new wCustomerManager())
                            {
                                // The customer card comes from the customer manager, keyed by the
                                // document's customer code. A null card stops the save.
                                eCustomerCard cardDetail = await w.customerCardDetail(_Fiche.CUSTOMERCODE);
                                if (cardDetail != null)
                                {
                                    // If the card has no risk rows, the check is skipped and the
                                    // save goes ahead without any risk message.
                                    if (cardDetail.CustomerRisk != null && cardDetail.CustomerRisk.Count > 0)
                                    {
                                        // The total risk row is found by an exact match on its
                                        // EXPLANATION text. If it is missing, the save stops.
                                        eCustomerAnalyze riskTotal = cardDetail.CustomerRisk.FirstOrDefault(x => x.EXPLANATION == "TOPLAM RİSKİ");
                                        if (riskTotal != null)
                                        {
                                            double riskTotalAmount = riskTotal.TOTAL;
                                            // The limit counts as exceeded when risk plus document
                                            // total is above zero. For example, a risk of -1000
                                            // with a total of 800 gives -200 and passes, but a
                                            // total of 1200 gives 200 and triggers the rule.
                                            if (riskTotalAmount + _Fiche.GENERAL_TOTAL > 0)
                                            {
                                                // OverRisk 1 blocks the save and OverRisk 2 asks for
                                                // confirmation. Any other value lets the save
                                                // continue with no message.
                                                switch (sData.ActiveUser.AuthorizationDetail.OverRisk)
                                                {
                                                    case 1:
                                                        isError = true;
                                                        Message = "Risk limiti aşıldığı için işlem yapamazsınız. (Risk: " + riskTotalAmount.ToString("N2") + " - İşlem Tutarı: " + _Fiche.GENERAL_TOTAL.ToString("N2") + ")";
                                                        break;
                                                    case 2:
                                                        isWarning = true;
                                                        Message = "Risk limiti aşılıyor. İşleme devam edilsin mi? (Risk: " + riskTotalAmount.ToString("N2") + " - İşlem Tutarı: " + _Fiche.GENERAL_TOTAL.ToString("N2") + ")";
                                                        break;
                                                }
                                            }

                                        }
                                        else
                                        {
                                            sData.ShortMessage("Cari risk toplamı bilgisine ulaşılamadı.");
                                            await Task.Delay(50);
                                            sData.hideIndicator(indicator); return;
                                        }
                                    }
                                }
                                else
                                {
                                    await Task.Delay(50);
                                    sData.ShortMessage("Cari detay bilgilerine ulaşılamadı.");
                                    sData.hideIndicator(indicator); return;
                                }
                            }
                            // The flags are only acted on after the customer manager is disposed.
                            // An error always ends the handler, and a declined warning ends it
                            // too.
                            if (isError)
                            {
                                await DisplayAlert("HATA..", Message, "Tamam");
                                await Task.Delay(50);
                                sData.hideIndicator(indicator);
                                return;
                            }
                            else if (isWarning)
                            {
                                if (!await DisplayAlert("UYARI..", Message, "Devam Et", "Vazgeç"))
                                {
                                    await Task.Delay(50);
                                    sData.hideIndicator(indicator);
                                    return;
                                }
                            }
                        }
                        // Documents linked to a common record (COMMON_REFNO > 0) need a live
                        // server connection before saving.
                        if (_Fiche.COMMON_REFNO > 0)
                        {
                            if (!await sData.isServerConnected())
                            {
                                await Task.Delay(50);
                                sData.ShortMessage("Sunucu bağlantısı sağlanamadı");
                                return;
                            }
                        }

                        // The selected warehouse text must match the NAME of an entry in
                        // _WarehouseList. No selection or a null list also rejects the save.
                        string WhText = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();
                        if (_WarehouseList?.FirstOrDefault(z => z.NAME == WhText) == null)
                        {
                            sData.hideIndicator(indicator); await Task.Delay(50);
                            sData.LongMessage("Depo kodu boş bırakılamaz.");
                            return;
                        }
                        // The salesman label holds the code before the first '~'. For example,
                        // "S01~Name" gives "S01", which must match a CODE in _SalesmanList.
                        string SalesmanCode = !string.IsNullOrWhiteSpace(lblPickerSalesman.Text) ? (lblPickerSalesman.Text.Split('~')[0]) : "";
                        if (_SalesmanList?.FirstOrDefault(p => p.CODE == SalesmanCode) == null)
                        {
                            sData.hideIndicator(indicator); await Task.Delay(50);
                            sData.LongMessage("Satıcı kodu boş bırakılamaz.");
                            return;
                        }

                        // Documents with SOURCE 1 need a document number unless the user has the
                        // EmptyInvoiceNumber authorization.
                        if (_Fiche.SOURCE == 1 && !sData.ActiveUser.AuthorizationDetail.EmptyInvoiceNumber && string.IsNullOrWhiteSpace(txtDocumentNumber.Text))
                        {
                            sData.ShortMessage("Fatura numarası boş bırakılamaz.");
                            return;
                        }
                        // SHIPPED_TYPE is reset to 0 before every final save.
                        _Fiche.SHIPPED_TYPE = 0;
                        sData.showIndicator(indicator);
                        HideAllMenuItem();
                        // tempRecordForTotal runs before the project and document number checks,
                        // so those checks see the values just copied into _Fiche.
                        tempRecordForTotal();
                        if (sData.ActiveUser.GeneralSettings.UseProject && string.IsNullOrWhiteSpace(_Fiche.PROJECT_CODE))
                        {
                            sData.hideIndicator(indicator);
                            await Task.Delay(50);
                            sData.ShortMessage("Proje kodu boş bırakılamaz!");
                            return;
                        }
                        // A document number that is present must be exactly 15 characters. For
                        // example, 14 or 16 characters are rejected, while an empty number passes
                        // this check.
                        if (!string.IsNullOrWhiteSpace(txtDocumentNumber.Text) && txtDocumentNumber.Text.Length != 15)
                        {
                            sData.hideIndicator(indicator);
                            await Task.Delay(50);
                            sData.ShortMessage("Evrak numarası 15 hane olmalıdır.");
                            return;
                        }
                        // SaveFiche reports success or failure through the out result, not through
                        // an exception.
                        fLocal.SaveFiche(_Fiche, out eOperationResult<eTempFiche> ficheOperationResult);
                        if (ficheOperationResult.IsSucceeded)
                        {
                            // When the document belongs to a route and has an order number, the
                            // route entry for this user, date, order number and customer is
                            // updated in the local route database.
                            if (_Fiche.ROOT_ENABLE && _Fiche.ROOT_ORDER_NUMBER > 0)
                            {
                                using (var rootService = new RotaLocalDB())
                                {
                                    eRoot root = new eRoot();
                                    root.UserCode = sData.ActiveUser.SysUser.Code;
                                    root.RootDate = _Fiche.DATE;
                                    root.OrderNumber = _Fiche.ROOT_ORDER_NUMBER;
                                    root.CustomerCode = _Fiche.CUSTOMERCODE;
                                    rootService.Update(root);
                                }
                            }
                            sData.hideIndicator(indicator);
                            // ActiveFiche is cleared, but _Fiche keeps its SOURCE and ID, which
                            // are needed to reload the saved record for printing.
                            sData.ActiveFiche = null;
                            await Task.Delay(50);
                            sData.ShortMessage("Fiş başarıyla kaydedildi");
                            // The document is read back from the local database, so the print page
                            // and the GPS entry use the stored record rather than the page's
                            // in-memory object.
                            FICHE printingFiche = fLocal.GetFICHE(_Fiche.SOURCE, _Fiche.ID);
                            sData.hideIndicator(indicator);
                            await Navigation.PushAsync(new PrintFiche(printingFiche), true);
                            await Task.Delay(50);
                            // After the print page is pushed, the document editor and search list
                            // pages are removed by type name. Going back from printing then skips
                            // them.
                            sData.RemoveNavigationPage(Navigation, new List<string>() { "GalnoLor.Mobile.Views.Fiche.pageFiche", "GalnoLor.Mobile.Views.Fiche.Search.SearchFicheList" });
                            // FicheTransfer is awaited only after the navigation changes are done.
                            await FicheTransfer();
                            if (sData.ActiveUser.AuthorizationDetail.TrackGpsLocation)
                            {
                                try
                                {
                                    eGpsTrack t = new eGpsTrack();
                                    t.CustomerName = printingFiche.FicheHeader.CUSTOMERNAME;
                                    // The module name is chosen by SOURCE: 1 is "Fatura", 2 is
                                    // "İrsaliye", 3 is "Sipariş" and 5 is "Teklif". Any other
                                    // value gives an empty string.
                                    t.ModuleName = printingFiche.FicheHeader.SOURCE == 1 ? "Fatura" : printingFiche.FicheHeader.SOURCE == 2 ? "İrsaliye" : printingFiche.FicheHeader.SOURCE == 3 ? "Sipariş" : printingFiche.FicheHeader.SOURCE == 5 ? "Teklif" : "";
                                    t.RefNo = 0;
                                    await Task.Delay(50);
                                    // Any exception from logging the location is caught and
                                    // ignored, so the document stays saved and no message is
                                    // shown.
                                    await gps.SaveGPSLocation(t);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            return;
                        }
                        else
                        {
                            // When the save fails, the menu comes back so the user can retry or
                            // pick another action.
                            sData.hideIndicator(indicator);
                            ShowAllmenuItem();
                            await Task.Delay(50);
                            sData.LongMessage(ficheOperationResult.Message);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Puts the document on hold by setting STATUS 1 and updating the local record. Shared
        /// documents and documents opened for an update (DORLEVEL_REC_REFNO &gt; 0) cannot be held.
        /// </summary>
        private async void imgWaitTempFiche_Tapped(object sender, EventArgs e)
        {
            if (_Fiche.COMMON_REFNO > 0)
            {
                await Task.Delay(50);
                sData.ShortMessage("Ortak fişler beklemeye alınamaz.");
                return;
            }
            if (_Fiche.DORLEVEL_REC_REFNO > 0)
            {
                await Task.Delay(50);
                sData.ShortMessage("Güncelleme için açılan fişler beklemeye alınamaz.");
                return;
            }
            // The status change happens only after the user confirms. Declining leaves the
            // document and menu untouched.
            if (await DisplayAlert("UYARI", " Fiş, bekleyen işlemler listesine eklenecektir.Emin misiniz.?", "Beklemeye Al", "Vazgeç"))
            {
                HideAllMenuItem();
                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    // The page values are copied into _Fiche first, so the held record keeps the
                    // user's current edits.
                    tempRecordForTotal();
                    _Fiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                    // UpdateFiche is used rather than SaveFiche, because a held document stays an
                    // editable local record.
                    fLocal.UpdateFiche(_Fiche, out eOperationResult<eTempFiche> ficheOperationResult);
                    if (ficheOperationResult.IsSucceeded)
                    {
                        sData.ActiveFiche = null;
                        sData.ShortMessage("Fiş bekleyen işlemler listesine alındı.");

                        // On success the page is popped. On failure the menu is restored and the
                        // page stays open.
                        await Navigation.PopAsync(true);
                    }
                    else
                    {
                        ShowAllmenuItem();
                        sData.LongMessage(ficheOperationResult.Message);

                    }
                }

            }
        }

        /// <summary>
        /// Deletes the local document after confirmation. For a common document, the server copy's
        /// status is first set back to Aktif.
        /// </summary>
        private async void imgDeleteTempFiche_Tapped(object sender, EventArgs e)
        {
            if (await DisplayAlert("UYARI", " Fiş silinecektir.Emin misiniz.?", "Sil", "Vazgeç"))
            {

                using (FicheLocalDB fLocal = new FicheLocalDB())
                {
                    using (FicheService service = new FicheService())
                    {
                        await Task.Delay(50);
                        sData.showIndicator(indicator); HideAllMenuItem();
                        // For common documents the order matters: check authorization, then the
                        // server connection, then the server status update. Any failure returns
                        // before the local record is touched.
                        if (_Fiche.COMMON_REFNO > 0)
                        {
                            if (!sData.ActiveUser.AuthorizationDetail.CreateUpdateCommonFiche)
                            {
                                sData.hideIndicator(indicator);
                                await Task.Delay(50);
                                sData.ShortMessage("Ortak fiş değiştirme yetkisine sahip değilsiniz.");
                                ShowAllmenuItem();
                                return;
                            }
                            if (!await sData.isServerConnected())
                            {
                                sData.hideIndicator(indicator);
                                await Task.Delay(50);
                                sData.ShortMessage("Sunucu bağlantısı sağlanamadı");
                                ShowAllmenuItem();
                                return;
                            }
                            // If the server status cannot be reset, the local record is kept, so
                            // the two copies are not left out of step.
                            var commonResult = await service.UpdateCommonStatus(_Fiche.COMMON_REFNO, (int)eFicheStatus.Aktif);
                            if (!commonResult.IsSucceeded)
                            {
                                ShowAllmenuItem();
                                sData.hideIndicator(indicator);
                                await Task.Delay(50);
                                sData.ShortMessage("Ortak fiş statüsü değiştirilemedi.");
                                return;
                            }
                        }
                        await Task.Delay(50);
                        sData.showIndicator(indicator); HideAllMenuItem();
                        // The indicator and menu hiding are repeated here, because the
                        // common-document branch may have awaited server calls in between.
                        fLocal.DeleteFiche(_Fiche, out eOperationResult<eTempFiche> ficheOperationResult);
                        if (ficheOperationResult.IsSucceeded)
                        {
                            sData.hideIndicator(indicator);
                            sData.ActiveFiche = null;
                            sData.ShortMessage("Fiş başarıyla silindi.");
                            // _Fiche is set to null before PopAsync. Nothing on this page may read
                            // it after a successful delete.
                            _Fiche = null;
                            await Navigation.PopAsync(true);
                            return;
                        }
                        else
                        {
                            sData.hideIndicator(indicator);
                            ShowAllmenuItem();
                            sData.LongMessage(ficheOperationResult.Message);
                            return;
                        }
                    }
                }

            }


        }

        private async void imgGeneralDiscount_Tapped(object sender, EventArgs e)
        {
            // Only users with ChangeDiscount can open the popup.
            if (sData.ActiveUser.AuthorizationDetail.ChangeDiscount)
            {
                // Page values are copied into _Fiche first, so the popup receives the current
                // totals.
                tempRecordForTotal();
                await Task.Delay(50);
                await Navigation.PushPopupAsync(new GeneralDiscount(_Fiche), true);

            }
            else
            {
                sData.ShortMessage("Bu işlem için yetkiniz yok.");
            }
        }

        /// <summary>
        /// Toggles the action menu. Each item's opacity is set to 0 at once, its visibility is
        /// flipped, and it fades in over 50 ms.
        /// </summary>
        private async void imgGeneralMenu_Tapped(object sender, EventArgs e)
        {
            await stackSave.FadeTo(0, 0);
            await stackGeneralDiscount.FadeTo(0, 0);
            await stackWait.FadeTo(0, 0);
            await stackDelete.FadeTo(0, 0);
            if(sData.ActiveUser.AuthorizationDetail.CommonFicheModule)
            {
                // The common item is only faded out when the module is enabled, matching the later
                // branch that is the only place it can become visible.
                await stackCommonFiche.FadeTo(0, 0);
            }
            stackSave.IsVisible = !stackSave.IsVisible;
            await stackSave.FadeTo(1, 50);
            stackGeneralDiscount.IsVisible = !stackGeneralDiscount.IsVisible;
            await stackGeneralDiscount.FadeTo(1, 50);
            // Documents with SOURCE 5 never show the common item, even when the module is enabled.
            if (_Fiche.SOURCE == 5)
            {
                stackCommonFiche.IsVisible = false;
            }
            else if (sData.ActiveUser.AuthorizationDetail.CommonFicheModule)
            {
                stackCommonFiche.IsVisible = !stackCommonFiche.IsVisible;
                await stackCommonFiche.FadeTo(1, 50);
            }
            stackWait.IsVisible = !stackWait.IsVisible;
            await stackWait.FadeTo(1, 50);
            stackDelete.IsVisible = !stackDelete.IsVisible;
            await stackDelete.FadeTo(1, 50);

        }

        /// <summary>
        /// Restores every action after a failed operation. The common item's visibility follows the
        /// same rules as in the menu toggle.
        /// </summary>
        private void ShowAllmenuItem()
        {
            stackSave.IsVisible = true;
            stackGeneralDiscount.IsVisible = true;
            stackWait.IsVisible = true;
            stackDelete.IsVisible = true;
            if (_Fiche.SOURCE == 5)
            {
                stackCommonFiche.IsVisible = false;
            }
            else if (sData.ActiveUser.AuthorizationDetail.CommonFicheModule)
            {
                stackCommonFiche.IsVisible = true;
            }
            else
            {
                stackCommonFiche.IsVisible = false;
            }
        }

        /// <summary>
        /// Hides every action, including the common item, while an operation runs. ShowAllmenuItem
        /// puts them back.
        /// </summary>
        private void HideAllMenuItem()
        {
            stackSave.IsVisible = false;
            stackGeneralDiscount.IsVisible = false;
            stackCommonFiche.IsVisible = false;
            stackWait.IsVisible = false;
            stackDelete.IsVisible = false;
        }

        /// <summary>
        /// Sends the document to the server's common store. It then resets the common record's
        /// status if the document came from one, deletes the local copy and trims the navigation
        /// stack.
        /// </summary>
        private async void imgSaveCommonFiche_Tapped(object sender, EventArgs e)
        {
            if (!sData.ActiveUser.AuthorizationDetail.CreateUpdateCommonFiche)
            {
                await Task.Delay(50);
                sData.ShortMessage("Bu işlem için yetkili değilsiniz.");
                return;
            }
            // Documents opened for an update (DORLEVEL_REC_REFNO > 0) cannot become common
            // documents.
            if (_Fiche.DORLEVEL_REC_REFNO > 0)
            {
                await Task.Delay(50);
                sData.ShortMessage("Güncellenen sipariş fişi ortak fiş olarak kaydedilemez.");
                return;
            }
            if (await DisplayAlert("BİLGİ.", "Fiş ortak vertibanına kayıt edilecektir.Devam edilsin mi?", "Kaydet", "Vazgeç"))
            {
                using (FicheService f = new FicheService())
                {
                    using (FicheLocalDB fLocal = new FicheLocalDB())
                    {
                        // The connection is checked first, since every later step depends on the
                        // server.
                        if (!await sData.isServerConnected())
                        {
                            await Task.Delay(50);
                            sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                            return;
                        }

                        string WhText = PickerWarehouse.SelectedItem == null ? "" : PickerWarehouse.SelectedItem.ToString();
                        if (_WarehouseList?.FirstOrDefault(z => z.NAME == WhText) == null)
                        {
                            sData.hideIndicator(indicator);
                            await Task.Delay(50);
                            sData.LongMessage("Depo boş bırakılamaz.");
                            return;
                        }

                        // The salesman check is skipped when TRCODE is 4. The warehouse check
                        // always applies.
                        if (_Fiche.TRCODE != 4)
                        {
                            string SalesmanCode = !string.IsNullOrWhiteSpace(lblPickerSalesman.Text) ? (lblPickerSalesman.Text.Split('~')[0]) : "";
                            if (_SalesmanList?.FirstOrDefault(p => p.CODE == SalesmanCode) == null)
                            {
                                sData.hideIndicator(indicator);
                                await Task.Delay(50);
                                sData.LongMessage("Satıcı kodu boş bırakılamaz.");
                                return;
                            }
                        }
                        _Fiche.SHIPPED_TYPE = 0;
                        // UpdateDateAndTime runs before tempRecordForTotal, so the refreshed date
                        // and time go into the stored record.
                        UpdateDateAndTime();
                        sData.showIndicator(indicator);
                        HideAllMenuItem();
                        tempRecordForTotal();
                        // What is sent to the server is re-read from the local database by SOURCE
                        // and ID. A null result means there is no local record to send.
                        var c = fLocal.GetFICHE(_Fiche.SOURCE, _Fiche.ID);
                        if (c == null)
                        {
                            sData.hideIndicator(indicator);
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak fiş bilgisine ulaşılamadı.");
                            return;
                        }
                        // A document without lines is rejected before any server call is made.
                        if (c.FicheLines == null || c.FicheLines.Count == 0)
                        {
                            sData.hideIndicator(indicator);
                            ShowAllmenuItem();
                            await Task.Delay(50);
                            sData.ShortMessage("Ürün listesi boş. Fiş kaydı yapılamaz.");
                            return;
                        }
                        var ficheOperationResult = await f.SaveCommonFiche(c);
                        if (ficheOperationResult.IsSucceeded)
                        {
                            sData.hideIndicator(indicator);
                            sData.ActiveFiche = null;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak fiş başarıyla kaydedildi");
                            // When the document was opened from an existing common record, that
                            // record's status is set back to Aktif after saving. A failure here
                            // only shows a message and does not undo the save.
                            if (_Fiche.COMMON_REFNO > 0)
                            {
                                var commonResult = await f.UpdateCommonStatus(_Fiche.COMMON_REFNO, (int)eFicheStatus.Aktif);
                                if (!commonResult.IsSucceeded)
                                {
                                    await Task.Delay(50);
                                    sData.ShortMessage("Ortak fiş statüsü değiştirilemedi.");
                                }
                            }
                            // The local copy is deleted because the document now lives in the
                            // common store. A failed delete is reported but the save still counts.
                            fLocal.DeleteFiche(_Fiche, out eOperationResult<eTempFiche> fOperation);
                            if (!fOperation.IsSucceeded)
                            {
                                await Task.Delay(50);
                                sData.ShortMessage("Ortak fiş cihaz veritabanından silinemedi.");

                            }
                            sData.hideIndicator(indicator);
                            await Task.Delay(50);
                            // Unlike the final save, no print page is pushed; the editor and
                            // search pages are only removed from the stack.
                            sData.RemoveNavigationPage(Navigation, new List<string>() { "GalnoLor.Mobile.Views.Fiche.pageFiche", "GalnoLor.Mobile.Views.Fiche.Search.SearchFicheList" });
                            return;
                        }
                        else
                        {
                            sData.hideIndicator(indicator);
                            ShowAllmenuItem();
                            await Task.Delay(50);
                            sData.LongMessage(ficheOperationResult.Message);
                            return;
                        }
                    }


                }
            }
        }
    }
}
