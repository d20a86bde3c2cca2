/*
 * Refreshes module databases from the server when a module frame is tapped, once the user confirms
 * and the server answers. The tapped frame's ClassId lists module names separated by commas. These
 * names go to wFicheManager.FileTransfer while the busy indicator is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Worker.Fiche;

namespace GalnoLor.Mobile.Views.Transfer
{
    /// <summary>
    /// Downloads the module databases from the server, as the login does when UpdateOnLogin is set.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiveData : CustomControls.mCntPage
    {
        public ReceiveData()
        {
            InitializeComponent();
            Title = "Verileri Güncelle";
        }

        async void TapModule_Tapped(object sender, EventArgs e)
        {
            // A ClassId with no comma gives a one-item list, so a frame may name a single module.
            List<string> modules = ((Frame)sender).ClassId.Split(',').ToList();
            if (!await DisplayAlert("UYARI.", "Veriler sunucudan güncellenecektir.Emin misiniz ?.", "Güncelle", "Vazgeç"))
                return;
            if (!await sData.isServerConnected())
            {
                sData.ShortMessage("Sunucu bağlatısı sağlanamadı."); return;
            }
            sData.showIndicator(indicator);
            using (wFicheManager FichMng = new wFicheManager())
            {
                // Rota goes on its own and without a message, as on login.
                bool withRota = modules.Remove("Rota");
                if (modules.Count > 0)
                    await FichMng.FileTransfer(modules, true);
                if (withRota)
                    await FichMng.FileTransfer(new List<string>() { "Rota" }, modules.Count == 0);
            }
            sData.hideIndicator(indicator);
        }
    }
}
