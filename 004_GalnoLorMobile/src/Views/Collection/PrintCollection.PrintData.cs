/*
 * Turns a stored collection record into report header and line entities, and lets the user share a
 * collection report as a file. Header merges the record with the customer's card definition and
 * salesman data from the local databases. Lines wraps the record as a single report line. The
 * share handler checks storage permission and server connectivity, gets print data through
 * getLocalPrintData, forces PDF output, downloads the file into the share folder and then opens
 * the platform share dialog on it.
 */
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Model.lorlarixProcess.Collection;
using GalnoLor.Mobile.SQLiteManager.Customer;
using GalnoLor.Mobile.SQLiteManager.General;
using GalnoLor.Mobile.Helper.ShareDialog;
using GalnoLor.Mobile.Worker.Reports;

using Plugin.Permissions.Abstractions;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using eCollectionHeader = GalnoLor.EntityMain.Report.Collection.eCollectionHeader;


using SD = GalnoLor.Mobile.Helper.ShareDialog;



namespace GalnoLor.Mobile.Views.Collection
{
    public partial class PrintCollection : mCntPage
    {
        #region

        /// <summary>
        /// Returns null when no customer card exists for f.CUSTOMER_CODE; otherwise address and tax
        /// fields come from the card definition and document fields come from f.
        /// </summary>
        private eCollectionHeader Header(eCollection f)
        {
            // Both databases are opened up front and disposed by the using blocks on every return
            // path, including the null one.
            using (GeneralLocalDB oDBGeneral = new GeneralLocalDB())
            {
                using (CustomerLocalDB oDB = new CustomerLocalDB())
                {
                    eCollectionHeader item = null;
                    EntityMain.Customer.CARD.eCustomerCardDefination info = null;
                    EntityMain.Customer.CARD.eCustomerCard customerCard = oDB.customerCardDetail(f.CUSTOMER_CODE);
                    if (customerCard != null)
                    {
                        item = new eCollectionHeader();
                        info = customerCard.CardDefination;
                        item.Adres1 = info.ADDR1;
                        item.IL = info.CITY;
                        item.Ilce = info.TOWN;
                        item.Ulke = info.COUNTRY;
                        item.Aciklama1 = f.EXPLAIN1;
                        item.Aciklama2 = f.EXPLAIN2;
                        item.Aciklama3 = "";
                        item.CariKodu = f.CUSTOMER_CODE;
                        item.CariUnvan = f.CUSTOMER_NAME;
                        item.EvrakNo = f.DOCUMENT_NUMBER;
                        item.FisTarihi = sData.DateTimeFromDatabase(f.DATE);
                        // If the salesman code is not found, SaticiKodu and SaticiAdi stay unset
                        // and the header is still returned.
                        EntityMain.User.eSalesman salesman = oDBGeneral.GetSalesman(f.SALESMAN_CODE);
                        if (salesman != null)
                        {
                            item.SaticiKodu = salesman.CODE;
                            item.SaticiAdi = salesman.DEFINITION_;
                        }
                        item.TCKNo = info.TCKNO;
                        item.VergiDairesi = info.TAXOFFICE;
                        item.VergiNo = info.TAXNR;
                    }
                    return item;
                }
            }
        }

        /// <summary>
        /// Always yields a one-element list, since a collection record maps to exactly one report
        /// line.
        /// </summary>
        private List<EntityMain.Report.Collection.eCollectionLine> Lines(eCollection Line)
        {
            List<EntityMain.Report.Collection.eCollectionLine> items = new List<EntityMain.Report.Collection.eCollectionLine>();
            EntityMain.Report.Collection.eCollectionLine item = new EntityMain.Report.Collection.eCollectionLine();
            eCollection obj = Line;
            item.Aciklama = obj.EXPLAIN1;
            item.BankaAd = obj.BANK_CODE;
            item.BankaSube = obj.BANK_BRANCH_CODE;
            item.CekNo = obj.CHECK_BOND_NUMBER;
            // Currency fields are fixed to an empty code and 0.0, so each line is reported only in
            // the record's own TOTAL.
            item.DovizKodu = "";
            item.DovizTutar = 0.0;
            item.HesapNo = obj.BANK_ACOUNT_NUMBER;
            item.Tarih = sData.DateTimeFromDatabase(obj.DATE);
            item.Tutar = obj.TOTAL;
            item.VadeTarihi = sData.DateTimeFromDatabase(obj.EXPIRY_DATE);
            // TutarYAZI holds TOTAL rendered as text by sData.NumberToText, beside the numeric
            // Tutar.
            item.TutarYAZI = sData.NumberToText(obj.TOTAL);
            items.Add(item);
            return items;
        }

        #endregion

        private async void btnShareDocument_Clicked(object sender, EventArgs e)
        {
            // Storage permission is checked first because the report is written to the share
            // folder before it is shared.
            if (!await Helper.Permissions.CheckPermissions(Permission.Storage))
                return;

            if (!await sData.isServerConnected())
            {
                sData.ShortMessage("Sunucu bağlantısı sağlanamadı.");
                return;
            }
            using (wReports oW = new wReports())
            {
                // The indicator is shown only after both checks pass, so the early returns above
                // have nothing to hide.
                sData.showIndicator(indicator);

                eOperationResult<GalnoLor.EntityMain.Report.Collection.eCollectionPrint> ReportData = null;
                // ReportData is filled through the out parameter and read right away, so
                // getLocalPrintData must always assign it.
                getLocalPrintData(_Collection, false, true, out ReportData);

                if (!ReportData.IsSucceeded)
                {
                    // The indicator is hidden before the alert so it does not keep spinning behind
                    // the dialog.
                    sData.hideIndicator(indicator);
                    await DisplayAlert("UYARI", ReportData.Message, "Tamam");
                    return;
                }

                EntityMain.Report.Collection.eCollectionPrint Params = ReportData.ReturnData as EntityMain.Report.Collection.eCollectionPrint;
                // E-mail sending is turned off and the format is forced to PDF, so the extension
                // below always resolves to ".pdf".
                Params.Parameters.SendEmail = false;
                Params.Parameters.FileType = "PDF";

                using (SD.DownloadFile dFile = new SD.DownloadFile())
                {
                    string sharePath = dFile.GetSharePath();
                    // "EXCEL" maps to ".xlsx" and any other type to no extension; with ReportName
                    // "R" and PDF, the file is "R.pdf" inside sharePath.
                    string FileExtensions = Params.Parameters.FileType == "PDF" ? ".pdf" : Params.Parameters.FileType == "EXCEL" ? ".xlsx" : "";
                    string filePath = System.IO.Path.Combine(sharePath, Params.Parameters.ReportName + FileExtensions);
                    // The share dialog opens only when the download reports success; on failure
                    // control falls through to hide the indicator.
                    if (await dFile.DownloadFileForCollection(indicator, Params, sharePath))
                    {
                        SD.IShare share = DependencyService.Get<SD.IShare>();
                        await Task.Delay(100);
                        await share.Show(Params.Parameters.ReportName + FileExtensions, "Dosya", filePath);
                    }
                }

                // Reached after both a successful share and a failed download, so the indicator is
                // cleared in both cases.
                sData.hideIndicator(indicator);
            }
        }
    }
}
