/*
 * Displays one eTempFiche record as a titled page that binds its controls to that record and
 * toggles an image from one of its flags.
 */
using GalnoLor.Mobile.Model.lorlarixProcess.Fiche;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Fiche
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FicheInfo
    {
        eTempFiche _TempFiche;
        public FicheInfo(eTempFiche TempFiche)
        {

            _TempFiche = TempFiche;
            InitializeComponent();

            Title = "Fiş Bilgisi";
            Icon = "infoFiche.png";

            BindingContext = _TempFiche;

            // Only a flag value of exactly 1 shows the image; any other value hides it.
            imgEInvoice.IsVisible = (_TempFiche.IS_EINVOCE_CUSTOMER == 1);
        }
    }
}
