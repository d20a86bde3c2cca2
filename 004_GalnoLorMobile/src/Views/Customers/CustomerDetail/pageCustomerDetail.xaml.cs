/*
 * Builds a tabbed customer detail screen from one customer card, adding tabs in display order.
 * Graphics, process, general and address tabs are always added, while risk and reports tabs depend
 * on the card's risk data and the active user's permissions.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Views.Report.Reports;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pageCustomerDetail : TabbedPage
    {
        private eCustomerCard _CardDetail;

        public pageCustomerDetail(eCustomerCard CardDetail)
        {
            _CardDetail = CardDetail;

            InitializeComponent();

            Children.Add(new DetailGraphics(_CardDetail));
            Children.Add(new DetailProcess(_CardDetail));
            Children.Add(new DetailGeneral(_CardDetail.CardDefination));
            Children.Add(new DetailAddress(_CardDetail.CardDefination));
            // The null test comes first so a card without a risk list skips the tab instead of
            // throwing, and an empty list also adds no tab.
            if (_CardDetail.CustomerRisk != null && _CardDetail.CustomerRisk.Count > 0)
            {
                Children.Add(new DetailRisk(_CardDetail.CustomerRisk));
            }
            // The reports tab appears only when the active user's authorization enables the
            // reports module.
            if (sData.ActiveUser.AuthorizationDetail.ReportsModule)
                Children.Add(new CustomerReports(_CardDetail));
        }
    }
}
