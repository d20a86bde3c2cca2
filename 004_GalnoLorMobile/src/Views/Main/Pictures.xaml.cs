/*
 * Shows base64-encoded pictures in a popup gallery. The constructor stores the strings and a
 * header flag. OnAppearing decodes each string into a tappable thumbnail in stackImages and shows
 * the first one in the large imgBig view. Tapping a thumbnail copies its source into imgBig. When
 * the flag is false, the thumbnail strip and header are hidden, but the thumbnails are still
 * built.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Pictures : PopupPage
    {
        /// <summary>
        /// Base64 strings, one per picture; a null or empty list leaves the gallery blank.
        /// </summary>
        IList<string> _Pictures;
        bool _isHeaderVisible;
        public Pictures(IList<string> Pictures,string ItemName, bool isHeaderVisible)
        {
            _Pictures = Pictures;
            _isHeaderVisible = isHeaderVisible;
            this.InitializeComponent();
            lblItemName.Text = ItemName;
            this.Title = "Resimler";
            // This runs after InitializeComponent, because the named XAML elements exist only once
            // it has run.
            if (!_isHeaderVisible)
            {
                stackMiniPictures.IsVisible = false;
                stackPictureHeader.IsVisible = false;
            }
        }
        protected override void OnAppearing()
        {
            if (_Pictures != null && _Pictures.Count > 0)
            {
                for (int i = 0; i < _Pictures.Count; i++)
                {
                    var Image = new Image();
                    // FromBase64String throws FormatException on invalid base64, which stops the
                    // loop and skips the remaining pictures.
                    byte[] ImageFotoBase64 = Convert.FromBase64String(_Pictures[i]);
                    // The factory opens a new stream over the same bytes on each call, so both the
                    // thumbnail and imgBig can load this source.
                    Image.Source = ImageSource.FromStream(() => new MemoryStream(ImageFotoBase64));
                    TapGestureRecognizer TapGesture = new TapGestureRecognizer();
                    TapGesture.Tapped += TapGestureRecognizer_Tapped;
                    Image.GestureRecognizers.Add(TapGesture);
                    stackImages.Children.Add(Image);

                    if (i == 0)
                    {
                        imgBig.Source = Image.Source;
                        imgBig.VerticalOptions = LayoutOptions.FillAndExpand;
                        imgBig.HorizontalOptions = LayoutOptions.FillAndExpand;
                        scrollBigImage.Content = imgBig;
                        scrollBigImage.Padding = new Thickness(10);
                    }
                }
            }
            base.OnAppearing();
        }
        protected override bool OnBackgroundClicked()
        {
            // Returning false keeps the popup open when the user taps outside it.
            return false;
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The sender is the Image that this recognizer was attached to in OnAppearing.
            var image = sender as Image;
            imgBig.Source = image.Source;
            image.VerticalOptions = LayoutOptions.FillAndExpand;
            image.HorizontalOptions = LayoutOptions.FillAndExpand;
            scrollBigImage.Content = imgBig;
            scrollBigImage.Padding = new Thickness(10);
        }
        private async void btnClose_Clicked(object sender, EventArgs e)
        {
            await Task.Delay(100);
            await Navigation.PopPopupAsync();
        }
    }
}
