/*
 * Shows a titled page whose two tap handlers each push a newly built SendData or ReceiveData page
 * onto the navigation stack, with animation.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalnoLor.Mobile.CustomControls;

namespace GalnoLor.Mobile.Views.Transfer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransferMain : mCntPage
    {
        public TransferMain()
        {
            // Loads the XAML-declared layout and wires its tap handlers before the title is set.
            InitializeComponent();

            this.Title = "Veri Transferi";
        }

        private async void TapSendData_Tapped(object sender, EventArgs e)
        {
            // A new page is built on every tap, so no page state carries over between visits.
            await Navigation.PushAsync(new SendData(), true);
        }

        private async void TapReceiveData_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ReceiveData(), true);
        }
    }
}
