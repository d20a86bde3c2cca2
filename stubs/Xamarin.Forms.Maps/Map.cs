// Stand-in for Xamarin.Forms.Maps: a map view holding its pins and the region it shows. The
// Geocoder answers the nearest known place (Plugin.Geolocator/Places.cs), if one is near enough.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public enum MapType { Street }
    public enum PinType { Generic, Place }

    public struct Position
    {
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        public double Meters { get; private set; }
        public static Distance FromMeters(double meters) => new Distance { Meters = meters };
    }

    public sealed class MapSpan
    {
        public Position Center { get; private set; }
        public Distance Radius { get; private set; }
        public static MapSpan FromCenterAndRadius(Position center, Distance radius) => new MapSpan { Center = center, Radius = radius };
    }

    public class Pin : Element
    {
        public PinType Type { get; set; }
        public string Address { get; set; }
        public string Label { get; set; }
        public Position Position { get; set; }
        public event EventHandler Clicked;
    }

    public class Map : View
    {
        public bool HasScrollEnabled { get; set; }
        public bool HasZoomEnabled { get; set; }
        public bool IsShowingUser { get; set; }
        public MapType MapType { get; set; }
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();
        public MapSpan VisibleRegion { get; private set; }

        /// <summary>
        /// Here VisibleRegion is set at once. In Xamarin.Forms.Maps, MoveToRegion only asks the
        /// platform map to move, and the renderer updates VisibleRegion after the map shows the new
        /// region.
        /// </summary>
        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }

    public class Geocoder
    {
        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
        {
            var place = Geocoding.Place.Nearest(position.Latitude, position.Longitude);
            return Task.FromResult(place == null ? Enumerable.Empty<string>() : new[] { place.ToString() });
        }
    }
}
