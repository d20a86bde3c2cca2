/*
 * Gives the PrintCollection page a parameterless constructor that builds its XAML-defined layout.
 */
using GalnoLor.EntityMain.GlobalClasses;
using GalnoLor.EntityMain.ResponseService.ic;
using GalnoLor.EntityMain.ResponseService.ic.itt;
using GalnoLor.EntityMain.ResponseService.sis;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Models.Collection;
using GalnoLor.Mobile.Models.Global;
using GalnoLor.Mobile.Services;
using GalnoLor.Mobile.Shared;
using Rg.Plugins.Popup.Extensions;
using System.Dynamic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Collection
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrintCollection : mCntPage
    {
        public PrintCollection()
        {
            // Loads the page's build-time compiled XAML and assigns its named elements, so any
            // code that touches those elements must run after this call.
            InitializeComponent();
        }
    }
}
