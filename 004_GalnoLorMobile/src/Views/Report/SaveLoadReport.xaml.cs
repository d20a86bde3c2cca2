/*
 * Lists the saved report designs and lets the user delete one. Each time the page appears, it
 * opens the company folder and its Reports folder, creating them if needed. It then takes the
 * files one level down in each report subfolder and binds them with a count label. Choosing a row
 * asks for confirmation, deletes the file and reloads the list.
 */
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using PCLStorage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Report
{
    /// <summary>
    /// The report designs saved on this device (Reports/&lt;report&gt;/&lt;design&gt;.mrd under the
    /// company's folder, as ReportPage loads them); a design picked here can be deleted.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaveLoadReport : mCntPage
    {
        public SaveLoadReport()
        {
            InitializeComponent();
            Title = "Rapor Şablonları";
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await GetDesignFiles();
        }

        async Task GetDesignFiles()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(sData.CompanyInfo(), CreationCollisionOption.OpenIfExists);
            IFolder settingFolder = await folder.CreateFolderAsync("Reports", CreationCollisionOption.OpenIfExists);
            List<eDesignFile> designs = new List<eDesignFile>();
            // Files lying directly in Reports are skipped; only subfolder contents count. For
            // example, Reports/Sales/A.mrd is listed as "Sales / A" and keeps its full path for
            // deletion.
            foreach (IFolder reportFolder in await settingFolder.GetFoldersAsync())
            {
                foreach (IFile file in await reportFolder.GetFilesAsync())
                {
                    designs.Add(new eDesignFile() { Name = reportFolder.Name + " / " + Path.GetFileNameWithoutExtension(file.Name), Path = file.Path });
                }
            }
            lblInfo.Text = designs.Count > 0 ? "Kayıtlı rapor şablonları ( " + designs.Count + " )" : "Kayıtlı rapor şablonu bulunamadı.";
            lstDesignList.ItemsSource = designs;
        }

        async void lstDesignList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            eDesignFile design = e.SelectedItem as eDesignFile;
            if (design == null) return;
            // Clearing the selection lets the same row be chosen again later. The handler then
            // runs once more with a null item, which the check above returns on.
            lstDesignList.SelectedItem = null;
            if (await DisplayAlert("UYARI.", design.Name + " şablonu silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
            {
                // Deletes through System.IO using the path PCLStorage reported, then reloads the
                // list so the count and rows match the disk.
                File.Delete(design.Path);
                sData.ShortMessage("Şablon silindi.");
                await GetDesignFiles();
            }
        }
    }
}
