/*
 * Shows a customer's fixed coordinates on a street map page. The constructor stores the latitude
 * and longitude, then GetPosition shows the busy indicator, checks location permission and calls
 * CreateMap. CreateMap reverse-geocodes the coordinates, builds a map with one pin labeled with
 * the resulting address, zooms to it and makes the map the page content. A failed address lookup
 * shows a short message but still draws the pin.
 */
using GalnoLor.Mobile.Helper;
using Plugin.Geolocator;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace GalnoLor.Mobile.Views.Customers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerMap : CustomControls.mCntPage
    {
        /// <summary>
        /// Created only in CreateMap, so GetAddress needs CreateMap to have run first.
        /// </summary>
        Geocoder geoCoder;
        double _Latitude;
        double _Longitude;
        /// <summary>
        /// The coordinates are stored before GetPosition runs because CreateMap reads them.
        /// InitializeComponent must come before the indicator is touched.
        /// </summary>
        public CustomerMap(double Latitude, double Longitude)
        {
            _Latitude = Latitude;
            _Longitude = Longitude;
            InitializeComponent();
            Title = "Müşteri Konum Bilgisi";
            indicator.IsBusy = false;
            indicator.IsVisible = false;
            GetPosition();
        }

        private async void GetPosition()
        {
            indicator.IsBusy = true;
            indicator.IsVisible = true;
            // On a refused permission this hides the busy indicator and returns.
            if (!await Permissions.CheckPermissions(Permission.Location))
            {
                indicator.IsBusy = false;
                indicator.IsVisible = false;
                return;
            }
            // Requested accuracy in meters for the geolocator.
            CrossGeolocator.Current.DesiredAccuracy = 50;
            try
            {
                CreateMap();
            }
            catch (Exception)
            {
                sData.ShortMessage("Konum Bulunamadı");
            }

            indicator.IsBusy = false;
            indicator.IsVisible = false;
        }

        private async void CreateMap()
        {
            // Stays empty if the lookup throws; becomes null if the lookup returns no addresses.
            string address = "";
            geoCoder = new Geocoder();
            try
            {
                // Of the candidate addresses returned, only the first is used.
                address = (await geoCoder.GetAddressesForPositionAsync(new Position(_Latitude, _Longitude))).FirstOrDefault();
            }
            catch (Exception)
            {
                sData.ShortMessage("Konum servisine ulaşılamadı.Servisin aktif olduğundan emin olun.");
            }

            Map cMap = new Map
            {
                HasScrollEnabled = true,
                HasZoomEnabled = true,
                IsShowingUser = true,
                MapType = MapType.Street
            };

            Pin CustomerLocation = new Pin
            {
                Type = PinType.Place,
                Address = address,
                Label = address,
                Position = new Position(_Latitude, _Longitude)
            };
            CustomerLocation.Clicked += customerPin_Clicked;
            cMap.Pins.Add(CustomerLocation);
            // Centers on the customer with a 250 m radius, about 500 m across.
            cMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(_Latitude, _Longitude), Distance.FromMeters(250)));
            // Replaces the whole page content, the indicator included, with the map.
            Content = cMap;
        }

        void customerPin_Clicked(object sender, EventArgs e)
        {
            var Location = (Pin)sender;
        }

        /// <summary>
        /// Joins every candidate address, each followed by a newline. For example, results "A" and
        /// "B" give "A\nB\n". Any exception yields "".
        /// </summary>
        async Task<string> GetAddress(Position pos)
        {
            try
            {
                string adress = "";
                IEnumerable<string> possibleAddresses = await geoCoder.GetAddressesForPositionAsync(pos);
                foreach (string a in possibleAddresses)
                {
                    adress += a + "\n";
                }

                return adress;
            }
            catch (Exception)
            {
                return "";
            }
        }


    }
}
