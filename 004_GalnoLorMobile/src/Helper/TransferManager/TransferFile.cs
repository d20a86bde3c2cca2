using System;
using System.IO;
using System.Threading.Tasks;
using GalnoLor.EntityMain.CreateSQLITE;
using GalnoLor.Mobile.Model;
using GalnoLor.Mobile.Services;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace GalnoLor.Mobile.Helper.TransferManager
{
    /// <summary>
    /// Brings the module database files (e.g. Stock.db3) from the server into the company folder.
    /// </summary>
    public class TransferFile : WorkerBase
    {
        /// <summary>
        /// The server answers DataTransfer/TransferDatabase with a list of
        /// {ModuleName, FileName, Content (base64)}; each file is written to a download folder,
        /// copied into CompanyDBPath() through IDBFiles, and the download folder is cleared.
        /// </summary>
        public async Task<eOperationResult<eDataTransfer>> TransferDatabase(eDataTransfer Transfer, double TimeoutSeconds)
        {
            ServiceObject<eDataTransfer> _ObjService = new ServiceObject<eDataTransfer>();
            eOperationResult<eDataTransfer> result = await _ObjService.GetData((int)TimeoutSeconds, "DataTransfer/TransferDatabase", Transfer);
            if (!result.IsSucceeded || result.ReturnData == null) { return result; }

            IDBFiles files = DependencyService.Get<IDBFiles>();
            string downloadFolder = Path.Combine(Path.GetTempPath(), "GalnoLorTransfer", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(downloadFolder);
            try
            {
                foreach (JToken file in JArray.Parse(result.ReturnData.ToString()))
                {
                    string fileName = Path.GetFileName((string)file["FileName"]);
                    string source = Path.Combine(downloadFolder, fileName);
                    File.WriteAllBytes(source, Convert.FromBase64String((string)file["Content"]));
                    if (!await files.CopyFiles(source, Path.Combine(sData.CompanyDBPath(), fileName)))
                    {
                        return new eOperationResult<eDataTransfer>(eOperationResultType.Failed, "Veri Aktarımı", fileName + " kopyalanamadı.");
                    }
                }
            }
            finally
            {
                await files.DeleteFiles(downloadFolder);
            }
            result.ReturnData = Transfer;
            return result;
        }
    }
}
