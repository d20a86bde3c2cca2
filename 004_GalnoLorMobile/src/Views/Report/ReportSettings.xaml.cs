/*
 * Shows the designs saved for one report and lets the user save the settings text ReportPage
 * passed in, or delete a saved design. DesignFolder creates or opens the folder chain on every
 * call. The list is rebuilt on each appearance, after each save and after each delete, so it
 * always reflects the folder.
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
    /// Saves the grid layout ReportPage hands over as a design (&lt;name&gt;.mrd under the company's
    /// Reports/&lt;report&gt; folder, where ReportPage lists and loads them), or deletes a saved one.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportSettings : mCntPage
    {
        string _ReportName;
        /// <summary>
        /// Written to the file verbatim. This page does not parse it.
        /// </summary>
        string _Settings;

        public ReportSettings(string ReportName, string Settings)
        {
            InitializeComponent();
            Title = "Rapor Ayarları";
            _ReportName = ReportName;
            _Settings = Settings;
        }

        /// <summary>
        /// Runs on every appearance, so the list is fresh when the page is shown again.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await GetDesignFiles();
        }

        /// <summary>
        /// OpenIfExists makes repeated calls reuse the existing company, Reports and report folders
        /// instead of failing.
        /// </summary>
        async Task<IFolder> DesignFolder()
        {
            IFolder folder = await FileSystem.Current.LocalStorage.CreateFolderAsync(sData.CompanyInfo(), CreationCollisionOption.OpenIfExists);
            IFolder settingFolder = await folder.CreateFolderAsync("Reports", CreationCollisionOption.OpenIfExists);
            return await settingFolder.CreateFolderAsync(_ReportName, CreationCollisionOption.OpenIfExists);
        }

        async Task GetDesignFiles()
        {
            List<eDesignFile> designs = new List<eDesignFile>();
            // Every file in the folder is listed, whatever its extension, under its name without
            // extension.
            foreach (IFile file in await (await DesignFolder()).GetFilesAsync())
                designs.Add(new eDesignFile() { Name = Path.GetFileNameWithoutExtension(file.Name), Path = file.Path });
            lblInfo.Text = designs.Count > 0 ? "Kayıtlı dizaynlar ( " + designs.Count + " )" : "Kayıtlı dizayn bulunamadı.";
            lstDesignList.ItemsSource = designs;
        }

        async void btnSave_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtDesignName.Text))
            {
                sData.ShortMessage("Dizayn adı girin.");
                return;
            }
            // The name is trimmed and ".mrd" is added, so "  Daily " becomes Daily.mrd.
            // ReplaceExisting overwrites a design of the same name without asking.
            IFile file = await (await DesignFolder()).CreateFileAsync(txtDesignName.Text.Trim() + ".mrd", CreationCollisionOption.ReplaceExisting);
            await file.WriteAllTextAsync(_Settings);
            sData.ShortMessage("Ayarlar kaydedildi.");
            await GetDesignFiles();
        }

        async void lstDesignList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            eDesignFile design = e.SelectedItem as eDesignFile;
            if (design == null) return;
            // Clearing the selection raises ItemSelected again with no item, which the null check
            // above returns from.
            lstDesignList.SelectedItem = null;
            if (await DisplayAlert("UYARI.", design.Name + " dizaynı silinecektir.Emin misiniz ?.", "Sil", "Vazgeç"))
            {
                // Deletes through System.IO with the path PCLStorage reported, not through the
                // IFile.
                File.Delete(design.Path);
                sData.ShortMessage("Dizayn silindi.");
                await GetDesignFiles();
            }
        }
    }
}
