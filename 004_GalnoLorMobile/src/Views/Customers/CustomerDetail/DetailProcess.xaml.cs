/*
 * Shows an action menu for the customer card given to the constructor and turns each tap into a
 * new sales or purchase document, a collection or a visit for that customer. SetAuthorized first
 * shows only the option rows that the active user's authorization allows. Each document handler
 * checks the working date and, when required, location permission. It then fills _Parameters,
 * offers to put an existing active fiche on hold, and calls StartFicheProcess, which reads _Source
 * to choose between wFicheManager.SetTempFiche and SetVisitFiche. Visit_Tapped fills
 * _VisitParameters and sets _Source to 3 before making the same call, so _Source and the matching
 * parameter object must be set before StartFicheProcess runs.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.User;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Visit;
using GalnoLor.Mobile.Worker.Customer;
using GalnoLor.Mobile.Worker.Fiche;
using GalnoLor.Mobile.Worker.Menu;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailProcess : CustomControls.mCntPage
    {
        #region Sınıf içi değişkenler

        /// <summary>
        /// Customer card passed to the constructor. Its CardDefination supplies CODE and
        /// ROOT_ORDERNUMBER to every fiche and visit parameter set, and Collection_Tapped hands the
        /// whole CardDefination to the collection page.
        /// </summary>
        eCustomerCard _CardDetail;
        wMenuManager menu = new wMenuManager();
        /// <summary>
        /// Route selector read by StartFicheProcess. The eight fiche handlers set it to 0, which
        /// leads to SetTempFiche; Visit_Tapped sets it to 3, and any value other than 0 leads to
        /// SetVisitFiche. It starts at -1, which would also take the visit route, so a handler must
        /// set it before calling StartFicheProcess.
        /// </summary>
        private int _Source = -1;
        /// <summary>
        /// Rebuilt as a new object on every fiche tap, so no field from an earlier tap carries
        /// over. StartFicheProcess passes it on to SetTempFiche.
        /// </summary>
        eTempFicheParameters _Parameters;
        /// <summary>
        /// Stays null until Visit_Tapped fills it. SetVisitFiche hands it to PrepareVisit, so the
        /// visit route depends on Visit_Tapped having run first.
        /// </summary>
        eVisitSP _VisitParameters;
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the card before the controls exist. SetAuthorized must come after
        /// InitializeComponent because it sets the visibility of stack controls that
        /// InitializeComponent creates.
        /// </summary>
        public DetailProcess(eCustomerCard CardDetail)
        {
            _CardDetail = CardDetail;
            // The explicit cast turns the file name string into a FileImageSource for the page
            // icon.
            Icon = (FileImageSource)"infoFiche.png";
            InitializeComponent();
            SetAuthorized();
            // Hides the busy indicator when the page is built. OnAppearing repeats this each time
            // the page comes into view.
            sData.hideIndicator(indicator);
        }
        #endregion

        #region Sayfa Yüklendiğinde 
        /// <summary>
        /// Runs on every appearance, including when a pushed fiche, visit or collection page is
        /// popped, so the indicator is hidden again whenever this menu is visible.
        /// </summary>
        protected override void OnAppearing()
        {
            sData.hideIndicator(indicator);
        }
        #endregion
        #region Sayfadan Çıkıldığında
        /// <summary>
        /// Adds nothing beyond the base page behaviour.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();           
        }
        #endregion
        #region Aktif Kullanıcı Yetki Kontrolü
        /// <summary>
        /// Each of the ten option rows is visible only when the matching module flag in the active
        /// user's AuthorizationDetail is true, so a user without a module never sees its row. The
        /// tap handlers below read sData.ActiveUser without a null check, so this is the only place
        /// in the page that handles a missing user.
        /// </summary>
        private void SetAuthorized()
        {
            if (sData.ActiveUser != null)
            {
                // One authorization object drives all ten rows. For example, SalesInvoiceModule
                // false and CollectionModule true hides the sales invoice row and shows the
                // collection row.
                eAuthorization Auth = sData.ActiveUser.AuthorizationDetail;
                stackSalesInvoice.IsVisible = Auth.SalesInvoiceModule;
                stackPurchInvoice.IsVisible = Auth.PurchInvoiceModule;
                stackSalesWaybill.IsVisible = Auth.SalesWaybillModule;
                stackPurchWaybill.IsVisible = Auth.PurchWaybillModule;
                stackSalesOrder.IsVisible = Auth.SalesOrderModule;
                stackPurchOrder.IsVisible = Auth.PurchOrderModule;
                stackSalesOffer.IsVisible = Auth.SalesOfferModule;
                stackPurchOffer.IsVisible = Auth.PurchOfferModule;
                stackCollection.IsVisible = Auth.CollectionModule;
                stackVisit.IsVisible = Auth.VisitModule;
            }
            else
            {
                // With no active user the page shows "Kullanıcı bulunamadı" and pops itself, so
                // none of the options can be reached.
                sData.ShortMessage("Kullanıcı bulunamadı");
                Navigation.PopAsync();
            }
        }
        #endregion
        #region Fiş işlemini başlatma
        /// <summary>
        /// Single entry point shared by all fiche handlers and the visit handler. It opens a
        /// customer manager and a fiche manager for the length of the call, then branches on
        /// _Source. The route is chosen by _Source and the parameter objects stored in fields, not
        /// by the argument.
        /// </summary>
        private void StartFicheProcess(string CustomerCode)
        {
            using (new wCustomerManager())
            using (wFicheManager wQuoteManager = new wFicheManager())
            {
                // Trace: SalesInvoice_Tapped sets _Source to 0 and fills _Parameters, so this
                // branch calls SetTempFiche with Navigation, the indicator, the literal 1 and
                // those parameters. Visit_Tapped sets _Source to 3, so control goes to the else
                // branch.
                if (_Source == 0)
                {
                    // The same fiche manager call serves all eight document types. The type
                    // differences travel only inside _Parameters: FicheSource, TRCODE and
                    // InputOutput.
                    wQuoteManager.SetTempFiche(Navigation, indicator, 1, _Parameters);
                }
                else
                {
                    // SetVisitFiche is async void, so this call returns here at its first await,
                    // and the using blocks above end while the visit page is still being prepared
                    // and pushed.
                    SetVisitFiche();
                }
            }
        }
        #endregion

        #region Sayfa Kontrolleri
        /// <summary>
        /// Starts a sales invoice. The steps run in order: date check, optional GPS permission
        /// check, build _Parameters, look for an active fiche, optionally put it on hold, then
        /// StartFicheProcess. The other seven fiche handlers follow the same steps and differ only
        /// in FicheSource, the TRCODE property and InputOutput.
        /// </summary>
        private async void SalesInvoice_Tapped(object sender, EventArgs e)
        {
            // Both local database objects live for the whole tap and are disposed when the handler
            // returns, including on the early returns below.
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                // Runs first, before any UI change. When the working date check fails, the
                // result's Message is shown and stackMain is never hidden.
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                // The location permission check happens only when the user's GPSInfoRequired flag
                // is set. If permission is refused, the tap ends with a long message and nothing
                // else changes.
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                // From here on every return path sets stackMain visible again: either the two
                // refusal branches below or the last line of the handler.
                stackMain.IsVisible = false;
                // Routes the later StartFicheProcess call to the temp-fiche branch.
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                // Invoices use FicheSource 1. Waybills use 2, orders 3 and offers 5, and each
                // value is shared by the sales and purchase handlers of that type.
                _Parameters.FicheSource = 1;
                // The transaction code comes from the user's authorization. Each handler reads its
                // own property, here SalesInvoiceType.
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesInvoiceType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                // Both route-tracking flags come from the user's authorization, and the customer's
                // own ROOT_ORDERNUMBER is passed beside them.
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                // Sales handlers pass "C" and purchase handlers pass "G". This is the only field
                // that differs between a sales handler and its purchase twin apart from TRCODE.
                _Parameters.InputOutput = "C";
                // isExistActiveFiche receives the full parameter set. A non-null result is an
                // active fiche that must be put on hold before a new one can start.
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    // The message names the customer and the date of the existing fiche. "Fişi
                    // Beklemeye Al" returns true; "Vazgeç" returns false, and then nothing else
                    // happens except stackMain becoming visible at the end.
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        // A fiche opened for update cannot be put on hold. This check comes before
                        // COMMON_REFNO, so a fiche with both numbers set shows the update message.
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            // This branch returns early, so it restores stackMain itself instead
                            // of relying on the handler's last line.
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        // A fiche saved to the common area is also refused, but with a short toast
                        // message instead of an alert.
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        // The old fiche gets the AktifOnBeklemede status and is written back. Only
                        // a successful update lets the new fiche start. If the update fails, the
                        // tap ends with stackMain shown and no message.
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            // Trace: an active fiche exists, the user accepts, both reference
                            // numbers are 0 and the update succeeds, so the new sales invoice
                            // starts through SetTempFiche.
                            StartFicheProcess(_Parameters.CustomerCode);
                        }


                    }
                }
                else
                {
                    // No active fiche was found, so the new fiche starts straight away with no
                    // prompt.
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                // Reached after a start, a cancelled prompt or a failed update. It shows the menu
                // again.
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a purchase invoice. It shares FicheSource 1 with the sales invoice, but TRCODE
        /// comes from PurchInvoiceType and InputOutput is "G".
        /// </summary>
        private async void PurchInvoice_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                // Same temp-fiche route as every other document handler.
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                _Parameters.FicheSource = 1;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchInvoiceType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                // "G" sets this handler apart from SalesInvoice_Tapped, which passes the same
                // FicheSource with "C".
                _Parameters.InputOutput = "G";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        // A fiche opened for update blocks putting the found fiche on hold,
                        // whichever document type the user tapped.
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        // Putting the fiche on hold changes only its STATUS field before it is
                        // written back through UpdateFiche.
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);
                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a sales order with FicheSource 3, the SalesOrderType code and InputOutput "C".
        /// The hold and refusal rules are the same as for invoices.
        /// </summary>
        private async void SalesOrder_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                // Must be set before StartFicheProcess. Without it, a _Source of 3 left from an
                // earlier visit tap would send this order down the visit route.
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                // Orders use FicheSource 3 in both the sales and the purchase order handlers.
                _Parameters.FicheSource = 3;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesOrderType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                _Parameters.InputOutput = "C";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        // Checked first, so a fiche opened for update is never put on hold from
                        // the order menu either.
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        // The update result is read through the out variable. A failed update
                        // skips StartFicheProcess.
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a purchase order with FicheSource 3, the PurchOrderType code and InputOutput "G".
        /// </summary>
        private async void PurchOrder_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                // Same route as the other document handlers, which overwrites any value left by a
                // visit tap.
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                _Parameters.FicheSource = 3;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchOrderType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                // "G" marks the purchase side, as in the other purchase handlers.
                _Parameters.InputOutput = "G";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        // The update-fiche refusal returns before any status change, so the found
                        // fiche stays as it was.
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a sales waybill with FicheSource 2, the SalesWaybillType code and InputOutput
        /// "C".
        /// </summary>
        private async void SalesWaybill_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                // The same working-date gate as every other option, checked before location
                // permission.
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }

                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                // Waybills use FicheSource 2 in both the sales and the purchase waybill handlers.
                _Parameters.FicheSource = 2;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesWaybillType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                _Parameters.InputOutput = "C";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        // Refusal branch. The alert is awaited before returning, so the user must
                        // dismiss it before doing anything else here.
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        // Only reached after both reference-number checks pass with values of 0 or
                        // less.
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a purchase waybill with FicheSource 2, the PurchWaybillType code and InputOutput
        /// "G".
        /// </summary>
        private async void PurchWaybill_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                // Same temp-fiche route as the other document handlers.
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                _Parameters.FicheSource = 2;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchWaybillType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                // Purchase side of the waybill pair.
                _Parameters.InputOutput = "G";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        // A fiche saved to the common area is refused here as in every handler,
                        // using a short toast rather than an alert.
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a sales offer with FicheSource 5, the SalesOfferType code and InputOutput "C".
        /// </summary>
        private async void SalesOffer_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                // Offers use FicheSource 5 in both the sales and the purchase offer handlers.
                _Parameters.FicheSource = 5;
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesOfferType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                _Parameters.InputOutput = "C";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    // The prompt text is the same for every document type. Only the found fiche's
                    // customer name and date change.
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            // With the old fiche on hold, the new sales offer starts through the
                            // fiche manager.
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);

                }
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Starts a purchase offer with FicheSource 5, the PurchOfferType code and InputOutput "G".
        /// </summary>
        private async void PurchOffer_Tapped(object sender, EventArgs e)
        {
            using (FicheLocalDB ficheLocalDB = new FicheLocalDB())
            using (GeneralLocalDB generalLocalDB = new GeneralLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                stackMain.IsVisible = false;
                _Source = 0;
                _Parameters = new eTempFicheParameters();
                _Parameters.FicheSource = 5;
                // Read from PurchOfferType, the last of the eight TRCODE properties used by this
                // page.
                _Parameters.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchOfferType;
                _Parameters.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                _Parameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _Parameters.RootEnabled = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _Parameters.RootOrderEnabled = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _Parameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                _Parameters.InputOutput = "G";
                eTempFiche tempFiche = ficheLocalDB.isExistActiveFiche(_Parameters);
                if (tempFiche != null)
                {
                    bool response = await DisplayAlert("UYARI..", tempFiche.CUSTOMERNAME + "\nfirmasına ait " + sData.DateStringFromDatabase(tempFiche.DATE) + " tarihli aktif bir fiş mevcut. Bu fişi beklemeye alabilirsiniz.", "Fişi Beklemeye Al", "Vazgeç");
                    if (response)
                    {
                        if (tempFiche.DORLEVEL_REC_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            await DisplayAlert("UYARI", "Güncelleme için açılmış başka bir fiş bulundu.\nÖnce bu fişin işlemini tamamlayın.", "Tamam");
                            return;
                        }
                        if (tempFiche.COMMON_REFNO > 0)
                        {
                            stackMain.IsVisible = true;
                            await Task.Delay(50);
                            sData.ShortMessage("Ortak alana kaydedilmiş başka bir fiş bulundu.Önce bu fişin işlemini tamamlayın.");
                            return;
                        }
                        // The status change is persisted before the new fiche starts, so the held
                        // fiche is already written when the fiche manager runs.
                        tempFiche.STATUS = (int)eFicheStatus.AktifOnBeklemede;
                        ficheLocalDB.UpdateFiche(tempFiche, out eOperationResult<eTempFiche> updateOperationResult);
                        if (updateOperationResult.IsSucceeded)
                        {
                            StartFicheProcess(_Parameters.CustomerCode);
                        }
                    }
                }
                else
                {
                    StartFicheProcess(_Parameters.CustomerCode);
                }
                // Shows the menu again on the normal, cancelled and failed-update paths.
                stackMain.IsVisible = true;
            }
        }
        /// <summary>
        /// Opens collections for this customer. It runs the same date and location checks but uses
        /// no local database, no _Source and no active-fiche lookup.
        /// </summary>
        private async void Collection_Tapped(object sender, EventArgs e)
        {
            eOperationResult<bool> tarihkontrol;
            if (!sData.isWorkingDateCorrect(out tarihkontrol))
            {
                await Task.Delay(50);
                sData.ShortMessage(tarihkontrol.Message);
                return;
            }
            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!konumOk)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }
            stackMain.IsVisible = false;
            // The card's CardDefination goes to the collection page. stackMain is shown again once
            // the push task completes.
            await Navigation.PushAsync(new CollectionMain(_CardDetail.CardDefination), true);
            stackMain.IsVisible = true;
        }
        /// <summary>
        /// Starts or resumes a visit. Unlike the fiche handlers it does not hide stackMain, and it
        /// goes through StartFicheProcess with _Source set to 3.
        /// </summary>
        private async void Visit_Tapped(object sender, EventArgs e)
        {
            // The visit database is used here only for the unfinished-visit lookup. SetVisitFiche
            // opens its own instance to prepare a new visit.
            using (VisitLocalDB v = new VisitLocalDB())
            {
                eOperationResult<bool> tarihkontrol;
                if (!sData.isWorkingDateCorrect(out tarihkontrol))
                {
                    await Task.Delay(50);
                    sData.ShortMessage(tarihkontrol.Message);
                    return;
                }
                if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                {
                    bool konumOk = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                    if (!konumOk)
                    {
                        await Task.Delay(50);
                        sData.LongMessage("GPS (Konum) izni zorunludur.");
                        return;
                    }
                }
                eVisit visit = null;
                // Called with no customer argument. When it returns a visit, that visit is
                // reopened in VisitPage after a warning, and no new visit is prepared for this
                // card.
                eVisit tmpVisit = v.isExistActiveVisit();
                if (tmpVisit != null)
                {
                    visit = tmpVisit;
                    await DisplayAlert("UYARI !", "Tamamlanmamış bir ziyaret kaydı bulundu", "Tamam");
                    await Navigation.PushAsync(new VisitPage(visit), true);
                    // Returning here leaves _Source and _VisitParameters unchanged.
                    return;
                }
                // Any non-zero value would take the visit branch in StartFicheProcess. 3 is the
                // value this page uses.
                _Source = 3;
                // Built fresh from the card and the user's route-tracking flags, then read by
                // SetVisitFiche through the field rather than passed as an argument.
                _VisitParameters = new eVisitSP();
                _VisitParameters.CustomerCode = _CardDetail.CardDefination.CODE;
                _VisitParameters.Status = 0;
                _VisitParameters.RootEnable = sData.ActiveUser.AuthorizationDetail.RootTracking;
                _VisitParameters.RootOrderEnable = sData.ActiveUser.AuthorizationDetail.OrderRootTracking;
                _VisitParameters.RootOrderNumber = _CardDetail.CardDefination.ROOT_ORDERNUMBER;
                // Trace: _Source is 3, so StartFicheProcess skips SetTempFiche and calls
                // SetVisitFiche, which prepares the visit from _VisitParameters.
                StartFicheProcess(_CardDetail.CardDefination.CODE);
            };
        }
        /// <summary>
        /// Prepares a visit from _VisitParameters. On success it pushes VisitPage with the new
        /// visit; on failure it shows the result's Message. The indicator is hidden in both
        /// branches.
        /// </summary>
        private async void SetVisitFiche()
        {
            VisitLocalDB v = new VisitLocalDB();
            // Depends on Visit_Tapped having filled _VisitParameters just before, because this
            // method takes no arguments.
            eOperationResult<eVisit> visitResult = v.PrepareVisit(_VisitParameters);
            if (visitResult.IsSucceeded)
            {
                eVisit visit = visitResult.ReturnData as eVisit;
                await Task.Delay(50);
                await Navigation.PushAsync(new VisitPage(visit), true);
                // On success the indicator is hidden only after the push completes. On failure it
                // is hidden before the message appears.
                sData.hideIndicator(indicator);
            }
            else
            {
                sData.hideIndicator(indicator);
                await Task.Delay(50);
                sData.ShortMessage(visitResult.Message);
            }
            // This instance is not in a using block, so it is disposed here, after both branches
            // have finished.
            v.Dispose();

        }
        #endregion
    }
}
