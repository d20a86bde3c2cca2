/*
 * Builds the customer detail page, then sets the visibility of the balance stack, balance label
 * and lblEfatura from Paramlar flags once, at construction.
 */
using GalnoLor.EntityMain;
using GalnoLor.Mobile.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailGeneral : mCntPage
    {
        public DetailGeneral()
        {
            // Must run first, because it creates the named XAML elements that the following lines
            // set.
            InitializeComponent();

            // Visible unless the flag equals false; changing a flag later does not update an open
            // page.
            stackCustomerBalance.IsVisible = (Paramlar.TahsilatSanalPOS == false) ? false : true;
            lblBakiye.IsVisible = (Paramlar.TahsilatSanalPOS == false) ? false : true;
            lblEfatura.IsVisible = (Paramlar.EFatura == false) ? false : true;
        }
    }
}
