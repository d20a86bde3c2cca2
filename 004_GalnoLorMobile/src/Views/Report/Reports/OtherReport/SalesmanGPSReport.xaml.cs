/*
 * Shows a list of GPS track entries as numbered pins on a street map. The constructor stores the
 * list and builds the XAML page. It then calls GetPosition, which shows the indicator, configures
 * the shared geolocator and builds the map through CreateMap, turning any exception into a short
 * message. A null or empty list leaves the page's content as it was, with no message.
 */
using GalnoLor.EntityMain.User;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using Plugin.Geolocator;
using GalnoLor.Mobile.Helper;

namespace GalnoLor.Mobile.Views.Report.Reports.OtherReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SalesmanGPSReport : CustomControls.mCntPage
    {
        Geocoder geoCoder;
        /// <summary>
        /// Read by index in CreateMap, so the list's order decides pin numbering and which entry
        /// centres the map.
        /// </summary>
        IList<eGpsTrack> _GpsList { get; set; }
        public SalesmanGPSReport(IList<eGpsTrack> GpsList)
        {
            _GpsList = GpsList;
            InitializeComponent();
            Title = "Plasiyer Konum Bilgisi";
            sData.hideIndicator(indicator);
            // Runs synchronously in the constructor, so the map is in place before the page is
            // first shown.
            GetPosition();
        }
        void GetPosition()
        {
            sData.showIndicator(indicator);
            var locator = CrossGeolocator.Current;
            locator.DesiredAccuracy = 50;
            // Failures, such as a FormatException from a malformed coordinate, are reported
            // instead of propagating, and the indicator is hidden either way.
            try
            {
                CreateMap();
            }
            catch (Exception)
            {
                sData.ShortMessage("Konum Bulunamadı");
            }
            sData.hideIndicator(indicator);
        }
        private void CreateMap()
        {
            if (_GpsList != null && _GpsList.Count > 0)
            {
                geoCoder = new Geocoder();
                var map = new Map
                {
                    HasScrollEnabled = true,
                    HasZoomEnabled = true,
                    IsShowingUser = true,
                    MapType = MapType.Street
                };

                for (int i = 0; i < _GpsList.Count; i++)
                {
                    // Entries missing a coordinate are skipped but still use up their index, so if
                    // the second entry is blank the labels read 1 and 3.
                    if (!string.IsNullOrWhiteSpace(_GpsList[i].Latitude) && !string.IsNullOrWhiteSpace(_GpsList[i].Longtitude))
                    {
                        var customerPin = new Pin
                        {
                            Type = PinType.Generic,
                            Address = _GpsList[i].Address,
                            Label = (i + 1) + " -" + _GpsList[i].ModuleName + " - Saat : " + _GpsList[i].TrackTime + " - " + _GpsList[i].CustomerName,
                            Position = new Position(Convert.ToDouble(_GpsList[i].Latitude, sData.numberFormat), Convert.ToDouble(_GpsList[i].Longtitude, sData.numberFormat))
                        };
                        map.Pins.Add(customerPin);
                        customerPin.Clicked += customerPin_Clicked;
                    }
                }
                // The map centres on the first pinned entry; with no pins it uses the first entry, and a blank or
                // unparsable value throws here and ends in the "location not found" message.
                map.MoveToRegion(MapSpan.FromCenterAndRadius(map.Pins.Count > 0 ? map.Pins[0].Position : new Position(
                       Convert.ToDouble(_GpsList[0].Latitude, sData.numberFormat),
                    Convert.ToDouble(_GpsList[0].Longtitude, sData.numberFormat)),
                    Distance.FromMeters(10000)));
                // Replaces the page's XAML content with the map.
                Content = map;
            }

        }

        void customerPin_Clicked(object sender, EventArgs e)
        {
            var pinSender = (Pin)sender;
        }
    }
}
