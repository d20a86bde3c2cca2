/*
 * Builds the sfFicheTotal page without arguments, with its XAML layout compiled ahead of time.
 */
using GalnoLor.Mobile.Views.Base;
using GalnoLor.Mobile.Classes.Cashbox;
using GalnoLor.Mobile.Classes.Master;
using GalnoLor.Mobile.Classes.Sale;
using GalnoLor.Mobile.Classes.Stock;
using GalnoLor.Mobile.CustomControls;
using Plugin.Geolocator;
using Syncfusion.SfBusyIndicator.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Stock.StockFiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class sfFicheTotal : mCntPage
    {
        public sfFicheTotal()
        {
            // Controls named in the XAML stay null until InitializeComponent creates them, so
            // later code must not touch them before this call.
            InitializeComponent();
        }
    }
}
