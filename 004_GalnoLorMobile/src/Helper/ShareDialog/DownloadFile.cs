using System;
using System.IO;
using System.Threading.Tasks;
using GalnoLor.EntityMain.Report;
using GalnoLor.EntityMain.Report.Collection;
using GalnoLor.EntityMain.Report.FichePrint;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Helper.ShareDialog
{
    /// <summary>
    /// Fetches a report, fiche or collection rendered by the server and saves it as
    /// "ReportName.pdf" (".xlsx" for EXCEL) in the given folder, for the caller to share.
    /// </summary>
    public class DownloadFile : WorkerBase
    {
        public string GetSharePath()
        {
            return DependencyService.Get<ISharePath>().FolderPath();
        }

        public Task<bool> DownloadFilesForReport(SfBusyIndicator indicator, eReportParameter Parameters, string SavePath)
        {
            return Download(indicator, "Download/Report", new { Company = sData.Company, Parameters = Parameters }, Parameters, SavePath);
        }
        public Task<bool> DownloadFileForFiche(SfBusyIndicator indicator, eFichePrint Params, string SavePath)
        {
            return Download(indicator, "Download/Fiche", new { Company = sData.Company, Params = Params }, Params.Parameters, SavePath);
        }
        public Task<bool> DownloadFileForCollection(SfBusyIndicator indicator, eCollectionPrint Params, string SavePath)
        {
            return Download(indicator, "Download/Collection", new { Company = sData.Company, Params = Params }, Params.Parameters, SavePath);
        }

        /// <summary>
        /// The server sends the file as base64 in ReturnData. A failure shows its message and
        /// hides the indicator.
        /// </summary>
        async Task<bool> Download(SfBusyIndicator indicator, string route, object payload, eReportParameter Parameters, string SavePath)
        {
            ServiceObject<string> _ObjService = new ServiceObject<string>();
            eOperationResult<string> result = await _ObjService.GetData(120, route, payload);
            if (!result.IsSucceeded || result.ReturnData == null)
            {
                sData.hideIndicator(indicator);
                sData.ShortMessage(result.Message);
                return false;
            }
            string extension = Parameters.FileType == "EXCEL" ? ".xlsx" : ".pdf";
            Directory.CreateDirectory(SavePath);
            File.WriteAllBytes(Path.Combine(SavePath, Parameters.ReportName + extension), Convert.FromBase64String(result.ReturnData.ToString()));
            return true;
        }
    }
}
