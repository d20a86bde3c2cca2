/*
 * Shows the companies stored in the local database and lets the user switch the session to one of
 * them. On selection, the saved login is checked against the chosen company, and the shared
 * session in sData is repointed only if that check returns a user. The user's general settings and
 * authorization are then merged in from the local database, and the page closes. After that, if
 * the working date passes and the server answers, module data is downloaded in two transfers and
 * the same settings merge runs again.
 */
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Helper.TransferManager;
using GalnoLor.Mobile.SQLiteManager;
using GalnoLor.Mobile.SQLiteManager.lorlarix;
using GalnoLor.Mobile.Worker.User;
using GalnoLor.EntityMain.Common;
using GalnoLor.EntityMain.Common.Company;
using GalnoLor.EntityMain.User;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeCompany : CustomControls.mCntPage
    {
        /// <summary>
        /// Filled once in the constructor and bound as the list's item source, so the list does not
        /// refresh while the page is open.
        /// </summary>
        private List<eCompanyInfo> _CompanyList;
        public ChangeCompany()
        {
            InitializeComponent();
            Title = "Mobil Şirket Listesi";
            // The local database is opened only to read the company list and is disposed before
            // the indicator is hidden.
            using (var lDB = new lorlarixLocalDB())
            {
                _CompanyList = lDB.geti2bMobileCompany();
                lstCompanyList.ItemsSource = _CompanyList;
            }
            sData.hideIndicator(indicator);
        }

        /// <summary>
        /// Returns early with a message when nothing is selected; a selected item that is not an
        /// eCompanyInfo does nothing.
        /// </summary>
        private async void btnSelect_Clicked(object sender, EventArgs e)
        {

            if (lstCompanyList.SelectedItem == null)
            {
                sData.ShortMessage("Şirket seçimi yapın.");
                return;
            }

            var company = lstCompanyList.SelectedItem as eCompanyInfo;
            if (company != null)
            {
                sData.showIndicator(indicator);
                using (LoginManager LoginMan = new LoginManager())
                {
                    using (wUserManager wUm = new wUserManager())
                    {
                        using (var fileTransfer = new TransferFile())
                        {
                            // Without saved login settings the handler goes no further and the
                            // session is left unchanged.
                            var logSettings = LoginMan.Get();
                            if (logSettings != null)
                            {
                                var deviceInfo = CrossDeviceInfo.Current;
                                // The device code hashes a fixed prefix joined to the device id,
                                // so the same device always yields the same code.
                                var deviceCode = LoginMan.Hash("lorlarix" + deviceInfo.Id);

                                var ev = new eProgramInfo();
                                var sp = new UserSP();
                                sp.UserName = logSettings.Code;
                                sp.Password = logSettings.UserPassword;
                                sp.DeviceCode = deviceCode;
                                sp.VersionNumber = ev.VersionNumber;
                                // Tells CheckUser that this is a company switch rather than a
                                // fresh login.
                                sp.IsFromLoginScreen = false;

                                // A null user ends the handler with sData still on the previous
                                // company.
                                var User = await wUm.CheckUser(company, sp);

                                if (User == null)
                                {
                                    sData.hideIndicator(indicator);
                                    return;
                                }
                                // The company and its database names are copied into the session
                                // before the local database is opened below.
                                sData.Company = company;
                                sData.LocalDb.CompanyID = company.ID;
                                sData.LocalDb.SysDatabase = company.SysDatabase;
                                sData.LocalDb.CompanyDatabase = company.CompanyDatabase;
                                sData.LocalDb.PreviousCompanyDatabase = company.PreviousCompanyDatabase;
                                lstCompanyList.SelectedItem = null;

                                using (var lDB = new lorlarixLocalDB())
                                {
                                    var userGetResult = new Model.eOperationResult<eUser>();

                                    // The out result is overwritten by the next call and never
                                    // read. Both values replace the server-returned ones only when
                                    // both are found; otherwise User keeps what CheckUser gave.
                                    var GeneralSettings = lDB.geti2bGeneralSettings(out userGetResult);
                                    // The authorization is looked up by the code on the user
                                    // returned from CheckUser.
                                    var Authorization = lDB.geti2bAuthorization(User.AuthorizationDetail.AuthCode, out userGetResult);
                                    if (GeneralSettings != null && Authorization != null)
                                    {
                                        User.GeneralSettings = GeneralSettings;
                                        User.AuthorizationDetail = Authorization;
                                    }
                                }
                                // User is a reference type (it is compared with null), so the
                                // later merge after the transfer updates this same session user.
                                sData.ActiveUser = User;
                                sData.hideIndicator(indicator);
                                // The page is popped before the date check and data sync, so those
                                // run after the user has already left the page.
                                await Navigation.PopAsync();

                                Model.eOperationResult<bool> res;
                                // With an incorrect working date, the sync is skipped and the
                                // switch stands without fresh data.
                                if (!sData.isWorkingDateCorrect(out res))
                                {
                                    return;
                                }

                                if (await sData.isServerConnected())
                                {
                                    var transferObj = new EntityMain.CreateSQLITE.eDataTransfer
                                    {
                                        User = sData.ActiveUser,
                                        Company = company,
                                        ModuleName = new List<string> { "Rota" }
                                    };
                                    // The route module is transferred alone first and its result
                                    // is ignored; only the second transfer's failure is reported.
                                    await fileTransfer.TransferDatabase(transferObj, 150d);
                                    transferObj.ModuleName = new List<string> { "Currency", "lorlarix", "General", "Stock", "Customer", "Bank", "Cash" };

                                    var transferRes = await fileTransfer.TransferDatabase(transferObj, 150d);
                                    if (transferRes.IsSucceeded == false)
                                    {
                                        sData.ShortMessage("Sunucu iletişim hatası..Bilgiler güncellenemedi.");
                                        return;
                                    }
                                    sData.ShortMessage("Veriler güncellendi..");

                                    // Settings and authorization are read again so the session
                                    // user reflects the data just downloaded, under the same
                                    // both-or-neither rule.
                                    using (var lDB = new lorlarixLocalDB())
                                    {
                                        var userGetResult = new Model.eOperationResult<eUser>();

                                        var GeneralSettings = lDB.geti2bGeneralSettings(out userGetResult);
                                        var Authorization = lDB.geti2bAuthorization(User.AuthorizationDetail.AuthCode, out userGetResult);
                                        if (GeneralSettings != null && Authorization != null)
                                        {
                                            User.GeneralSettings = GeneralSettings;
                                            User.AuthorizationDetail = Authorization;
                                        }
                                    }
                                }
                                else
                                {
                                    // The company switch has already taken effect locally; only
                                    // the data download is skipped.
                                    sData.ShortMessage("Offline çalışıyorsunuz..");
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
