/*
 * Default popup constructor that builds the XAML-defined controls, then gives the page a
 * translucent dark backdrop.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche.Search
{
    public partial class popFicheDetail : Rg.Plugins.Popup.Pages.PopupPage
    {
        public popFicheDetail()
        {
            InitializeComponent();
            // ARGB hex: alpha 0x80 makes black about half transparent.
            BackgroundColor = Color.FromHex("#80000000");
        }
    }
}
