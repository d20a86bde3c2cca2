/*
 * Shows a customer card's general details, binding the card to the page and colouring and
 * formatting its balance label, while hiding the balance section for users not allowed to see
 * balances.
 */
using GalnoLor.EntityMain.Customer.CARD;
using GalnoLor.Mobile.CustomControls;
using GalnoLor.Mobile.Helper;
using GalnoLor.Mobile.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers.CustomerDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailGeneral : mCntPage
    {
        public DetailGeneral(eCustomerCardDefination CardDefination)
        {
            Icon = "infoCard.png";
            InitializeComponent();
            BindingContext = CardDefination;
            // A null card still becomes the binding context but skips all balance setup.
            if (CardDefination == null) return;
            if (!sData.ActiveUser.AuthorizationDetail.ShowCustomerBalance)
            {
                this.stackCustomerBalance.IsVisible = false;
            }
            // A balance of -12.5 turns red, 3 turns green and exactly 0 stays black.
            this.lblBakiye.TextColor = CardDefination.BALANCE > 0 ? Color.Green : CardDefination.BALANCE < 0 ? Color.Red : Color.Black;
            this.lblBakiye.Text = sData.convertStringFromDouble(sData.TotalDecimal(), (double)CardDefination.BALANCE);
        }
    }
}
