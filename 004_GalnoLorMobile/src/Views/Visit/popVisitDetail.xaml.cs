using System;
using GalnoLor.Mobile.Model.Visit;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Visit
{
    /// <summary>
    /// Read-only view of one visit, opened from VisitListPage ("İncele") and from the visit list
    /// report.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popVisitDetail : PopupPage
    {
        public popVisitDetail(eVisit Visit)
        {
            InitializeComponent();
            BindingContext = Visit;
        }

        async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAllPopupAsync(true);
        }
    }
}
