using Acr.UserDialogs;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Stock;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using GalnoLor.Mobile.Model.Visit;
using GalnoLor.Mobile.SQLiteManager.Fiche;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.SQLiteManager.Visit;
using GalnoLor.Mobile.Views;
using GalnoLor.Mobile.Views.Collection;
using GalnoLor.Mobile.Views.Currency;
using GalnoLor.Mobile.Views.Customers;
using GalnoLor.Mobile.Views.Fiche;
using GalnoLor.Mobile.Views.Fiche.Search;
using GalnoLor.Mobile.Views.Main;
using GalnoLor.Mobile.Views.OrderConfirm;
using GalnoLor.Mobile.Views.Report;
using GalnoLor.Mobile.Views.Report.Reports;
using GalnoLor.Mobile.Views.Stock;
using GalnoLor.Mobile.Views.Stock.Barcode;
using GalnoLor.Mobile.Views.Stock.StockFiche;
using GalnoLor.Mobile.Views.Stock.StockFiche.Search;
using GalnoLor.Mobile.Views.Transfer;
using GalnoLor.Mobile.Views.Visit;
using Plugin.Messaging;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Worker.Menu
{
    /// <summary>
    /// Declares no fields of its own, so every handler works only from its arguments and from sData
    /// and can be called on any instance. Handlers returning Task let the caller await the
    /// navigation. Those in the customer, stock and other-report regions are async void, so a
    /// caller cannot await them or observe when their push has finished.
    /// </summary>
    public class wMenuManager : WorkerBase
    {
        #region FİŞ / SATIŞ MENU ACTIONS

        /// <summary>
        /// Starts or resumes a sales invoice. The gates run in a fixed order: first the working
        /// date, then GPS permission, and the first failure ends the handler with a message. The
        /// local store is queried only after both pass, so a user whose working date is rejected
        /// never reaches an open fiche from here.
        /// </summary>
        public async Task SalesInvoice_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            // isWorkingDateCorrect gives its verdict both as the bool return and through the out
            // result. Only the out value carries the Message shown to the user, so both must come
            // from the same call.
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                // Awaiting a 50 ms delay yields control once before the message is shown. The same
                // pause comes before most messages and pushes in this class.
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            // Location permission is checked only when the active user's authorization detail
            // requires GPS. Users without that flag carry on even if location access is denied.
            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                // CheckPermissions returns true when location access is available. A false result
                // stops the handler with the long-duration notice that GPS (location) permission
                // is mandatory.
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            // The parameter object serves first as the lookup key for an open fiche. When none
            // exists, it becomes the template that the customer list carries forward.
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();

            // Both local stores stay open until the pushed page has been awaited, because the
            // awaits sit inside the using blocks. They are disposed only after PushAsync completes
            // or throws.
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                // Source 1 (marked FATURA), the invoice type from the user's authorization, the
                // user's salesman code and direction "C" together describe a sales invoice. The
                // purchase handler differs only by using PurchInvoiceType and "G".
                fiche_parameter.FicheSource = 1; //FATURA
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesInvoiceType;//--SATIŞ FATURASI
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "C";//--SATIŞ YONU
                // isExistActiveFiche returns the open fiche that matches these parameters, or null
                // when there is none. That result alone decides between resuming and starting
                // fresh.
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);
                if (Fiche != null)
                {
                    // The fiche and its parameters are stored in sData before pageFiche is
                    // constructed. As a result, the shared active fiche already points at the
                    // resumed record when the page is created.
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    // With no open fiche, the customer list opens in mode 0 and receives the
                    // prepared parameters. The other callers use mode 1 for customer processing, 2
                    // for collections and 3 for visits, each passing null parameters.
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Mirror of the sales invoice handler for purchases. It uses the same gates, lookup and
        /// fallback, with PurchInvoiceType as the transaction code and "G" as the direction.
        /// </summary>
        public async Task PurchInvoice_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();

            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                fiche_parameter.FicheSource = 1;//--FATURA
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchInvoiceType; //--ALIŞ FATURASI
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "G";//--ALIŞ YONU
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter); ;
                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Lists invoices rather than opening one. Only source and status are set, with no
        /// transaction code, salesman or direction. Status 1 is also passed as the search page's
        /// second argument, and the sibling list handlers pass 2, 3 and 4 in the same paired way.
        /// </summary>
        public async Task WaitingInvoice_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 1;//FATURA
            fiche_parameter.Status = 1;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 1));
        }

        /// <summary>
        /// Same as the waiting list but with 2 as both the status filter and the page mode. It
        /// still requires a correct working date and, where configured, GPS permission.
        /// </summary>
        public async Task UntransfrerredInvoice_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 1;//FATURA
            fiche_parameter.Status = 2;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 2));
        }

        /// <summary>
        /// Status 3 list with no gates at all. Neither the working date nor GPS permission is
        /// checked, so this list opens even when the entry handlers would refuse.
        /// </summary>
        public async Task CompletedInvoice_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 1;//FATURA
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 3));
        }

        /// <summary>
        /// Status 4 list that skips the working-date check but keeps the GPS requirement. This
        /// differs from the completed list, which has neither check.
        /// </summary>
        public async Task CommonInvoice_OnClick(INavigation Navigation)
        {
            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 1;//FATURA
            fiche_parameter.Status = 4;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 4));
        }

        #endregion

        #region İRSALİYE

        /// <summary>
        /// Waybill counterpart of the sales invoice handler. Source 2 (marked IRSALIYE) and the
        /// SalesWaybillType code from the user's authorization select the open fiche to resume. The
        /// gates and the fallback to customer list mode 0 are unchanged.
        /// </summary>
        public async Task SalesWaybill_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                fiche_parameter.FicheSource = 2; //IRSALIYE
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesWaybillType; //--KAGIT İRSALİYE SATIŞ
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "C";//--SATIŞ YONU
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter); ;
                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Purchase waybill entry using source 2, PurchWaybillType and direction "G". The gates,
        /// lookup and fallback match the other entry handlers.
        /// </summary>
        public async Task PurchWaybill_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                fiche_parameter.FicheSource = 2; //IRSALIYE
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchWaybillType; //--KAGIT İRSALİYE ALIŞ
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "G";//--ALIŞ YONU
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);
                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Waybill list for status 1, filtered only by source 2. It uses the same gates as the
        /// invoice list of the same status.
        /// </summary>
        public async Task WaitingWaybill_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 2;//İRSALİYE
            fiche_parameter.Status = 1;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 1));
        }

        /// <summary>
        /// Waybill list for status 2, gated by the working date and, when required, GPS permission.
        /// </summary>
        public async Task UntransfrerredWaybill_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 2;//İRSALİYE
            fiche_parameter.Status = 2;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 2));
        }

        /// <summary>
        /// Status 3 waybill list, opened without any date or GPS check.
        /// </summary>
        public async Task CompletedWaybill_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 2;//İRSALİYE
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 3));
        }

        /// <summary>
        /// Status 4 waybill list, which checks GPS permission but not the working date, matching
        /// the invoice list of the same status.
        /// </summary>
        public async Task CommonWaybill_OnClick(INavigation Navigation)
        {
            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 2;//İRSALİYE
            fiche_parameter.Status = 4;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 4));
        }

        #endregion

        #region SİPARİŞ

        /// <summary>
        /// Order entry with source 3 (marked SİPARİS) and SalesOrderType. Here the general store is
        /// opened before the fiche store. Nested using blocks dispose in reverse, so the fiche
        /// store is closed first and the general store last.
        /// </summary>
        public async Task SalesOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            {
                fiche_parameter.FicheSource = 3; //SİPARİS
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesOrderType; //--SİPARİS SATIŞ
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "C";//--SATIŞ YONU
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);

                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Purchase order entry: source 3, PurchOrderType and direction "G". It otherwise follows
        /// the sales order handler step for step.
        /// </summary>
        public async Task PurchOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                fiche_parameter.FicheSource = 3; //SİPARİS
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchOrderType; //SİPARİS ALIŞ
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "G";//--ALIŞ YONU
                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);

                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Opens the confirmation screen for source-3 fiches with status 4 in mode 1. Only the
        /// working date is checked, so no GPS permission is needed. OfferConfirm_OnClick reuses the
        /// same page with source 5 and mode 2.
        /// </summary>
        public async Task OrderConfirm_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3;//SİPARİS
            fiche_parameter.Status = 4;
            await Navigation.PushAsync(new OrderConfirm(fiche_parameter, 1));
        }

        /// <summary>
        /// Order list for status 1, gated by the working date and, where configured, GPS
        /// permission.
        /// </summary>
        public async Task WaitingOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3;//SİPARİS
            fiche_parameter.Status = 1;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 1));
        }

        /// <summary>
        /// Order list for status 2, with the same two gates as the waiting list.
        /// </summary>
        public async Task UntransferredOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3; //SİPARİS
            fiche_parameter.Status = 2;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 2));
        }

        /// <summary>
        /// Status 3 order list, opened without any gate.
        /// </summary>
        public async Task CompletedOrder_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3; //SİPARİS
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 3));
        }

        /// <summary>
        /// Tracking uses status 3, the same filter as the completed list, but passes 5 as the
        /// page's second argument. The two entries therefore differ only in how SearchFicheList
        /// treats that value.
        /// </summary>
        public async Task OrderTracking_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3; //SİPARİS
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 5));
        }

        /// <summary>
        /// Runs the same working-date and GPS gates as the order entry handlers.
        /// </summary>
        public async Task OrderDelivery_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            FICHE FICHE = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters
            {
                FicheSource = 3,
                TRCODE = 1,
                InputOutput = "C",//--SATIŞ YÖNÜ
            };

            if (FICHE != null)
            {
                sData.SetActiveFiche(FICHE.FicheHeader, fiche_parameter);
                await Task.Delay(50);
            }
            else
            {
                fiche_parameter = new eTempFicheParameters
                {
                    FicheSource = 3,
                    Status = 0
                };
            }
        }

        /// <summary>
        /// Runs the working-date and GPS gates before preparing source-3 parameters with status 1.
        /// </summary>
        public async Task WaitingDeliveryOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3;//SİPARİS 
            fiche_parameter.Status = 1;
        }

        /// <summary>
        /// Runs the working-date and GPS gates before preparing source-3 parameters with status 2.
        /// </summary>
        public async Task UncompletedDeliveryOrder_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 3;//SİPARİS
            fiche_parameter.Status = 2;
        }

        /// <summary>
        /// Status 4 order list with no gates. Unlike the status 4 invoice and waybill lists, it
        /// does no GPS check, and like them it skips the working date.
        /// </summary>
        public async Task CommonOrder_OnClick(INavigation Navigation)
        {
            eTempFicheParameters FicheParameters = new eTempFicheParameters();
            FicheParameters.FicheSource = 3;
            FicheParameters.Status = 4;
            await Navigation.PushAsync(new SearchFicheList(FicheParameters, 4));
        }

        #endregion

        #region TEKLİF

        /// <summary>
        /// Offer entry with source 5 (marked TEKLİF), SalesOfferType and direction "C". It uses the
        /// same gates, lookup and customer-list fallback as the sales invoice handler.
        /// </summary>
        public async Task SalesOffer_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            {
                fiche_parameter.FicheSource = 5; // TEKLİF
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.SalesOfferType; //--TEKLİF SATIŞ
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "C"; //--SATIŞ YONU

                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);
                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Purchase offer entry with source 5, PurchOfferType and direction "G".
        /// </summary>
        public async Task PurchOffer_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (FicheLocalDB fiche_localDB = new FicheLocalDB())
            using (GeneralLocalDB general_localDB = new GeneralLocalDB())
            {
                fiche_parameter.FicheSource = 5;// TEKLİF
                fiche_parameter.TRCODE = sData.ActiveUser.AuthorizationDetail.PurchOfferType;//--ALIŞ TEKLİF
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "G";//--ALIŞ YÖNÜ

                Fiche = fiche_localDB.isExistActiveFiche(fiche_parameter);
                if (Fiche != null)
                {
                    sData.SetActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageFiche(Fiche));
                }
                else
                {
                    await Navigation.PushAsync(new CustomerCardList(0, fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Offer confirmation that checks only the working date. It then opens OrderConfirm with
        /// source 5, status 4 and mode 2, where orders use mode 1.
        /// </summary>
        public async Task OfferConfirm_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 5;//TEKLİF
            fiche_parameter.Status = 4;
            await Navigation.PushAsync(new OrderConfirm(fiche_parameter, 2));
        }

        /// <summary>
        /// Offer list for status 1, gated by the working date and, where configured, GPS
        /// permission.
        /// </summary>
        public async Task WaitingOffer_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 5;//TEKLİF
            fiche_parameter.Status = 1;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 1));
        }

        /// <summary>
        /// Offer list for status 2, with the same gates as the waiting offer list.
        /// </summary>
        public async Task UntransferredOffer_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 5;//TEKLİF
            fiche_parameter.Status = 2;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 2));
        }

        /// <summary>
        /// Status 3 offer list, opened without any gate.
        /// </summary>
        public async Task CompletedOffer_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.FicheSource = 5;//TEKLİF
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new SearchFicheList(fiche_parameter, 3));
        }

        #endregion

        #region VISIT

        /// <summary>
        /// Resumes an open visit if the local visit store has one. Otherwise it opens the customer
        /// list in mode 3 so a registered customer can be picked.
        /// </summary>
        public async Task OldCustomerVisit_OnClick(INavigation Navigation)
        {
            // The visit store is opened before the gates run. It is therefore created and disposed
            // even when the date or GPS check fails.
            using (VisitLocalDB visit_localDB = new VisitLocalDB())
            {
                {
                    eOperationResult<bool> dateOperationResult;
                    if (!sData.isWorkingDateCorrect(out dateOperationResult))
                    {
                        await Task.Delay(50);
                        sData.ShortMessage(dateOperationResult.Message);
                        return;
                    }

                    if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                    {
                        var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                        if (!locationResult)
                        {
                            await Task.Delay(50);
                            sData.LongMessage("GPS (Konum) izni zorunludur.");
                            return;
                        }
                    }

                    eVisit visit = null;
                    // isExistActiveVisit takes no arguments. A non-null result is announced with a
                    // short notice and reopened in VisitPage, and the return stops a second visit
                    // from starting.
                    eVisit _Visit = visit_localDB.isExistActiveVisit();
                    if (_Visit != null)
                    {
                        visit = _Visit;
                        await Task.Delay(50);
                        sData.ShortMessage("Aktif ziyaret kaydı bulundu");
                        await Task.Delay(50);
                        await Navigation.PushAsync(new VisitPage(visit));
                        return;
                    }
                    // No fiche parameters are passed, since the visit flow carries no fiche
                    // template.
                    await Navigation.PushAsync(new CustomerCardList(3, null));
                }
            }
        }

        /// <summary>
        /// Starts a visit for a customer with no card. It first runs the same active-visit check as
        /// the old-customer handler, then asks for confirmation on the main page. If the user
        /// accepts, it prepares a visit with an empty customer code and ID 0.
        /// </summary>
        public async Task NewCustomerVisit_OnClick(INavigation Navigation)
        {
            using (VisitLocalDB visit_localDB = new VisitLocalDB())
            {
                {
                    eOperationResult<bool> dateOperationResult;
                    if (!sData.isWorkingDateCorrect(out dateOperationResult))
                    {
                        await Task.Delay(50);
                        sData.ShortMessage(dateOperationResult.Message);
                        return;
                    }

                    if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
                    {
                        var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                        if (!locationResult)
                        {
                            await Task.Delay(50);
                            sData.LongMessage("GPS (Konum) izni zorunludur.");
                            return;
                        }
                    }

                    eVisit visit = null;
                    eVisit _Visit = visit_localDB.isExistActiveVisit();
                    if (_Visit != null)
                    {
                        visit = _Visit;
                        await Task.Delay(50);
                        sData.ShortMessage("Aktif ziyaret kaydı bulundu");
                        await Task.Delay(50);
                        await Navigation.PushAsync(new VisitPage(visit));
                        return;
                    }

                    // The alert is raised from a page found in the navigation stack, because the
                    // handler receives only INavigation and no page. If no page matches, the
                    // handler ends without any alert or navigation.
                    IList<Page> navigationPages = Navigation.NavigationStack.ToList();
                    if (navigationPages != null)
                    {
                        // Matching compares ToString() with a full type name. For a page type that
                        // doesn't override ToString, this is its namespace-qualified name, so
                        // renaming or moving MasterMainPage stops the match.
                        Page mainPage = navigationPages.FirstOrDefault(x => x.ToString() == "GalnoLor.Mobile.Views.Main.MasterMainPage");
                        if (mainPage != null)
                        {
                            // DisplayAlert returns true for the first button (continue) and false
                            // for the second. On false the handler falls through and ends without
                            // creating a visit.
                            bool result = await mainPage.DisplayAlert("UYARI !.", "Dorlevel kayıtlarında bulunmayan bir cari hesap için ziyaret başlatıyorsunuz.\nDevam edilsin mi?", "Devam Et", "Vazgeç");
                            if (result)
                            {
                                // An empty code, ID 0 and status 0 describe a visit not tied to
                                // any customer card.
                                eVisitSP visitStruct = new eVisitSP();
                                visitStruct.CustomerCode = "";
                                visitStruct.CustomerID = 0;
                                visitStruct.Status = 0;
                                // PrepareVisit reports both the outcome and the new visit through
                                // eOperationResult. On success the visit opens in VisitPage. On
                                // failure its Message is shown and nothing is pushed.
                                eOperationResult<eVisit> visitResult = visit_localDB.PrepareVisit(visitStruct);
                                if (visitResult.IsSucceeded)
                                {
                                    visit = visitResult.ReturnData as eVisit;
                                    await Task.Delay(50);
                                    await Navigation.PushAsync(new VisitPage(visit));
                                    return;
                                }
                                else
                                {
                                    await Task.Delay(50);
                                    sData.ShortMessage(visitResult.Message);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Visit lists take only a mode, 1 here and 2 for the completed list. Neither list runs the
        /// date or GPS gates.
        /// </summary>
        public async Task UntransferredVisit_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new VisitListPage(1));
        }

        public async Task CompletedVisit_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new VisitListPage(2));
        }

        #endregion

        #region MUSTERİ İŞLEMLERİ

        /// <summary>
        /// Opens the customer list in mode 1 with no fiche parameters and no gates.
        /// </summary>
        public async Task CustomerProcess_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new CustomerCardList(1, null));
        }

        #endregion

        #region TAHSİLAT

        /// <summary>
        /// Collection entry: after the gates, the customer is chosen in the customer list's mode 2.
        /// Unlike the other handlers, the working-date message here is shown without the 50 ms
        /// delay before it.
        /// </summary>
        public async Task NewCollection_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }
            await Navigation.PushAsync(new CustomerCardList(2, null));
        }

        /// <summary>
        /// List of collections in mode 1, guarded by the working-date and GPS gates.
        /// </summary>
        public async Task UntransferredCollection_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            if (sData.ActiveUser.AuthorizationDetail.GPSInfoRequired)
            {
                var locationResult = await Permissions.CheckPermissions(Plugin.Permissions.Abstractions.Permission.Location);
                if (!locationResult)
                {
                    await Task.Delay(50);
                    sData.LongMessage("GPS (Konum) izni zorunludur.");
                    return;
                }
            }

            await Navigation.PushAsync(new CollectionList(1));
        }

        /// <summary>
        /// Collection list in mode 2, opened without any gate.
        /// </summary>
        public async Task CompletedCollection_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new CollectionList(2));
        }

        #endregion

        #region RAPORLAR

        /// <summary>
        /// Top-level report menus pass null, so no customer or stock item is preselected.
        /// OrdersReports, InvoiceReports and WaybillReports also receive a filled parameter from
        /// the customer-card handlers below.
        /// </summary>
        public async Task StockReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new StockReports(null));
        }

        public async Task CustomerReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new CustomerReports(null));
        }

        public async Task InvoiceReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new InvoiceReports(null));
        }

        public async Task WaybillReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new WaybillReports(null));
        }

        public async Task OrderReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new OrdersReports(null));
        }

        public async Task OtherReport_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new OtherReports());
        }
        #endregion

        #region STOK İŞLEMLERİ
        /// <summary>
        /// Clears the shared active fiche before opening item search in mode 1. This way no fiche
        /// from an earlier document screen stays set in sData while the search runs.
        /// </summary>
        public async Task StockProcess_OnClick(INavigation Navigation)
        {
            sData.ActiveFiche = null;
            await Navigation.PushAsync(new SearchItem(1));
        }

        /// <summary>
        /// Clears the shared active fiche before opening the barcode page with no preselected item.
        /// </summary>
        public async Task AddBarcode_OnClick(INavigation Navigation)
        {
            sData.ActiveFiche = null;
            await Navigation.PushAsync(new AddBarcode(null));
        }

        /// <summary>
        /// Stock-fiche entry for warehouse movements. Only the working date is checked, then
        /// transaction code 25 (marked DEPO GIRIS) with direction "C" is looked up in the stock
        /// fiche store. FicheSource is never set, so it keeps whatever default eTempFicheParameters
        /// gives it.
        /// </summary>
        public async Task WarehouseFiche_OnClick(INavigation Navigation)
        {
            eOperationResult<bool> dateOperationResult;
            if (!sData.isWorkingDateCorrect(out dateOperationResult))
            {
                await Task.Delay(50);
                sData.ShortMessage(dateOperationResult.Message);
                return;
            }

            eTempStockFiche Fiche = null;
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (StockFicheLocalDB localDB = new StockFicheLocalDB())
            {
                fiche_parameter.TRCODE = 25; //--DEPO GIRIS
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "C";
                Fiche = localDB.isExistActiveStockFiche(fiche_parameter);
                if (Fiche != null)
                {
                    // An open stock fiche is stored through SetStockActiveFiche, not the
                    // SetActiveFiche used by document handlers, and is then opened in
                    // pageStockFiche.
                    sData.SetStockActiveFiche(Fiche, fiche_parameter);
                    await Navigation.PushAsync(new pageStockFiche(Fiche));
                }
                else
                {
                    await Task.Delay(50);
                    // With no open stock fiche, the branch and warehouse popup is pushed through
                    // the Rg.Plugins.Popup extension and receives the prepared parameters.
                    await Navigation.PushPopupAsync(new popBranchWarehouse(fiche_parameter));
                }
            }
        }

        /// <summary>
        /// Counting entry using transaction code 50 (marked SAYIM) and direction "G". Unlike the
        /// warehouse handler, it runs no working-date check, and it waits 100 ms rather than 50
        /// before pushing a resumed fiche.
        /// </summary>
        public async Task CountFiche_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            using (StockFicheLocalDB localDB = new StockFicheLocalDB())
            {
                fiche_parameter.TRCODE = 50; //--SAYIM
                fiche_parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
                fiche_parameter.InputOutput = "G";
                eTempStockFiche Fiche = localDB.isExistActiveStockFiche(fiche_parameter);
                if (Fiche != null)
                {
                    sData.SetStockActiveFiche(Fiche, fiche_parameter);
                    await Task.Delay(100);
                    await Navigation.PushAsync(new pageStockFiche(Fiche));
                }
                else
                {
                    await Task.Delay(50);
                    await Navigation.PushPopupAsync(new popBranchWarehouse(fiche_parameter));
                }
                return;
            }
        }

        /// <summary>
        /// Stock fiche lists filter on status alone, 2 here and 3 in StockFicheList_OnClick. No
        /// source, transaction code or salesman narrows them.
        /// </summary>
        public async Task StockFicheListUntransferred_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.Status = 2;
            await Navigation.PushAsync(new FicheList(fiche_parameter));
        }

        public async Task StockFicheList_OnClick(INavigation Navigation)
        {
            eTempFicheParameters fiche_parameter = new eTempFicheParameters();
            fiche_parameter.Status = 3;
            await Navigation.PushAsync(new FicheList(fiche_parameter));
        }
        #endregion

        #region SETTINGS - AYARLAR
        /// <summary>
        /// Settings entries push their page directly, with no arguments and no gates.
        /// </summary>
        public async Task CurrencyRate_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new CurrencyRate());
        }

        public async Task ChangeCompany_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new ChangeCompany()); //ŞİRKET DEĞİŞTİRME 
        }

        public async Task Transfer_OnClick(INavigation Navigation)
        {
            await Navigation.PushAsync(new TransferMain());
        }
        #endregion


        #region Cari ' dan gidilen işlemler

        // CARI BAKIYE
        public async void CustomerBalance_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            // Every customer-card handler follows one pattern. It creates a fresh
            // eReportParameter, copies the card's code, definition and e-mail when a card is
            // given, and sets a ReportName string that selects the report on CustomerParameters.
            // With a null card only the report name and any fixed flags are set, so the page opens
            // with no customer filled in.
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                // A non-null card must also carry a CardDefination, because all three customer
                // fields are read from it.
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "CariBakiyeListe";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// Statement report "CariExtre". The stock variant below differs only in its report name,
        /// "StokluCariExtre".
        /// </summary>
        public async void CustomerExtre_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "CariExtre";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerExtreWithStock_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "StokluCariExtre";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// Customer transaction list report "CariHareketListe", filled the same way as the balance
        /// report.
        /// </summary>
        public async void CustomerDailyTransaction_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "CariHareketListe";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerTopStocksSales_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            // Both top-stock reports use "CariStokTercih" and differ only in GCFlaq: "C" here for
            // sales and "G" in the purchase handler. These are the same direction letters the
            // fiche handlers use. The flag is set before the card check, so it applies even with a
            // null card.
            Parameter.GCFlaq = "C";
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "CariStokTercih";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerTopStocksPurch_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            Parameter.GCFlaq = "G";
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "CariStokTercih";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// "HareketGormeyenCariler" report, filled the same way as the balance report.
        /// </summary>
        public async void CustomerNotSales_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "HareketGormeyenCariler";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// Top-selling customer report; the top-buying handler below differs only in its report
        /// name.
        /// </summary>
        public async void CustomerTopSales_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }

            Parameter.ReportName = "EncokSatisYapilanCari";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerTopBuy_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            Parameter.ReportName = "EncokAlimYapilanCari";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerChecks_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            // Checks and bonds both use "MusteriCekSenetListe". GeneralCode "1" here and "2" in
            // CustomerBonds_OnClick tell the two lists apart.
            Parameter.GeneralCode = "1";
            Parameter.ReportName = "MusteriCekSenetListe";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        public async void CustomerBonds_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            Parameter.GeneralCode = "2";
            Parameter.ReportName = "MusteriCekSenetListe";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// Goes to the order report menu instead of the parameters page, passing the customer
        /// fields on. The invoice and waybill handlers below do the same for their own menus.
        /// </summary>
        public async void CustomerOrders_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            await Navigation.PushAsync(new OrdersReports(Parameter));
        }

        public async void CustomerInvoice_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            await Navigation.PushAsync(new InvoiceReports(Parameter));
        }

        public async void CustomerWaybill_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = _Card.CardDefination.EMAILADDR;
            }
            await Navigation.PushAsync(new WaybillReports(Parameter));
        }

        /// <summary>
        /// Unlike the other card handlers, this one sets the e-mail to an empty string instead of
        /// copying it from the card. It also fixes GeneralCode at "1", the fiche reference at 0 and
        /// the document number at an empty string.
        /// </summary>
        public async void FisMaliyet_OnClick(eCustomerCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.CustomerCode = _Card.CardDefination.CODE;
                Parameter.CustomerName = _Card.CardDefination.DEFINITION_;
                Parameter.EmailAddress = "";
            }
            Parameter.GeneralCode = "1";
            Parameter.ReportName = "FisMaliyet";
            Parameter.FicheRefNo = 0;
            Parameter.FicheDocumentNumber = "";
            await Navigation.PushAsync(new CustomerParameters(Parameter));
        }

        /// <summary>
        /// Handlers taking an eReportParameter build a new object rather than changing the one
        /// passed in. They copy only customer code, name and e-mail, so any report name, flags or
        /// stock fields on the incoming parameter are dropped. IsEMailVisible is off for each of
        /// these list reports, while the visit list further down turns it on.
        /// </summary>
        public async void SalesInvoiceReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "FaturaListesi";
            parameter.GCFlaq = "C";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }


        /// <summary>
        /// Purchase invoice list: the same report name as the sales handler, told apart by GCFlaq
        /// "G".
        /// </summary>
        public async void PurchInvoiceReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "FaturaListesi";
            parameter.GCFlaq = "G";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }

        /// <summary>
        /// Sales order list "SiparisListesi" with GCFlaq "C". The purchase handler below changes
        /// only the flag to "G".
        /// </summary>
        public async void SalesOrderReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "SiparisListesi";
            parameter.GCFlaq = "C";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }

        public async void PurchOrderReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "SiparisListesi";
            parameter.GCFlaq = "G";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }

        /// <summary>
        /// Pending order report "BekleyenSiparisler" for direction "C". The purchase twin below
        /// uses "G".
        /// </summary>
        public async void PendingOrderSalesReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "BekleyenSiparisler";
            parameter.GCFlaq = "C";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }

        public async void PendingOrderPurchReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "BekleyenSiparisler";
            parameter.GCFlaq = "G";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }
        #endregion

        #region Stok dan gidilen menü raporları

        /// <summary>
        /// Stock-card reports copy only the card's CODE and NAME and open StockParameters. A null
        /// card leaves both unset, and only the report name reaches the page.
        /// </summary>
        public async void ItemBalance_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }
            Parameter.ReportName = "StokBakiye";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// Inventory report "StokEnvanter", filled from the stock card like the balance report.
        /// </summary>
        public async void ItemEnvanter_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }
            Parameter.ReportName = "StokEnvanter";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// "UrunHangiDepolarda" report for the given item, opened on StockParameters.
        /// </summary>
        public async void ItemWhichWarehouse_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }

            Parameter.ReportName = "UrunHangiDepolarda";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// "DepodakiUrunler" report, filled from the stock card in the same way.
        /// </summary>
        public async void WarehouseBalance_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }

            Parameter.ReportName = "DepodakiUrunler";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// "HareketGormeyenStoklar" report, filled from the stock card in the same way.
        /// </summary>
        public async void StockNotSales_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }

            Parameter.ReportName = "HareketGormeyenStoklar";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// Top-selling stock report; the top-bought handler below differs only in its report name.
        /// </summary>
        public async void TopStocksSales_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }

            Parameter.ReportName = "EncokSatilanStok";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        public async void TopStocksBuy_OnClick(eStockCard _Card, INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            if (_Card != null)
            {
                Parameter.StockCode = _Card.CODE;
                Parameter.StockName = _Card.NAME;
            }

            Parameter.ReportName = "EncokAlinanStok";
            await Navigation.PushAsync(new StockParameters(Parameter));
        }

        /// <summary>
        /// Though it sits among the stock reports, this waybill list takes customer fields and
        /// opens CustomerParameters. It follows the invoice list pattern with report name
        /// "IrsaliyeListesi" and GCFlaq "C". The purchase twin uses "G".
        /// </summary>
        public async void SalesWaybillReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "IrsaliyeListesi";
            parameter.GCFlaq = "C";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }

        public async void PurchWaybillReport_OnClick(eReportParameter _Parameters, INavigation Navigation)
        {
            eReportParameter parameter = new eReportParameter();
            parameter.ReportName = "IrsaliyeListesi";
            parameter.GCFlaq = "G";

            parameter.IsEMailVisible = false;
            if (_Parameters != null)
            {
                parameter.CustomerCode = _Parameters.CustomerCode;
                parameter.CustomerName = _Parameters.CustomerName;
                parameter.EmailAddress = _Parameters.EmailAddress;
            }
            await Navigation.PushAsync(new CustomerParameters(parameter));
        }
        #endregion

        #region DİĞER RAPORLAR

        /// <summary>
        /// The GPS report is filled with the active user's salesman code before the page opens. No
        /// customer or stock field is set, and e-mail is turned off.
        /// </summary>
        public async void SalesmanGPSReport_OnClick(INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            Parameter.ReportName = "SaticiGPSRapor";
            Parameter.SalesmanCode = sData.ActiveUser.UserDetail.Salesman.CODE;
            Parameter.IsEMailVisible = false;
            await Navigation.PushAsync(new OtherReportParameters(Parameter));
        }

        /// <summary>
        /// The visit list sets no salesman code, unlike the GPS report, and is the only report here
        /// that turns e-mail visibility on.
        /// </summary>
        public async void VisitList_OnClick(INavigation Navigation)
        {
            eReportParameter Parameter = new eReportParameter();
            Parameter.ReportName = "ZiyaretListesi";
            Parameter.IsEMailVisible = true;
            await Navigation.PushAsync(new OtherReportParameters(Parameter));
        }

        #endregion

    }
}
