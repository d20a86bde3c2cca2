using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    /// <summary>
    /// First tab of pageCustomerDetail: the customer's sales per month and last sold items, as the
    /// card lookup returns them (a card read from the local database has neither).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailGraphics : mCntPage
    {
        public DetailGraphics(eCustomerCard CardDetail)
        {
            Icon = "infoCard.png";
            InitializeComponent();
            BindableLayout.SetItemsSource(stackSalesPerMonth, CardDetail?.SalesPerMonth);
            BindableLayout.SetItemsSource(stackTop5Products, CardDetail?.Top5Products);
        }
    }
}
