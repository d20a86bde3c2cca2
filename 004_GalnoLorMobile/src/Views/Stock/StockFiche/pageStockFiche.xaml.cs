/*
 * Builds a three-tab page for a temporary stock fiche, with item search, item list and fiche
 * totals, opens on the search tab and titles it with the fiche's customer code. Leaving by the
 * back button asks for confirmation first.
 */
using GalnoLor.EntityMain.lorlarixProcess.Stock;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageStockFiche : TabbedPage
    {
        public pageStockFiche(eTempStockFiche TempFiche)
        {
            InitializeComponent();
            this.Children.Add(new SearchItem(2));
            this.Children.Add(new sfItemList());
            this.Children.Add(new sfFicheTotal(TempFiche));
            this.CurrentPageChanged += PageFiche_CurrentPageChanged;
            this.CurrentPage = this.Children[0];
            // A null fiche gives an empty title.
            this.Title = TempFiche == null ? string.Empty : TempFiche.CUSTOMERCODE;
        }

        private void PageFiche_CurrentPageChanged(object sender, EventArgs e)
        {
        }
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var result = await DisplayAlert("UYARI.", "Fiş sayfasından ayrılıyorsunuz.Devam ?", "Ayrıl", "Vazgeç");
                if (result == true)
                {
                    await Navigation.PopAsync();
                }
            });
            // Returning true stops the default back navigation, so the page is popped only when
            // the user confirms.
            return true;
        }
    }
}
