using System.Collections.Generic;
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    /// <summary>
    /// Risk tab of pageCustomerDetail: one row per figure of the customer's risk analysis
    /// (balance, open orders, limit, total risk).
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailRisk : mCntPage
    {
        public DetailRisk(List<eCustomerAnalyze> CustomerRisk)
        {
            Icon = "infoCard.png";
            InitializeComponent();
            BindableLayout.SetItemsSource(stackRisk, CustomerRisk);
        }
    }
}
