// Stand-in for Plugin.Geolocator: the phone's GPS. The position is the one the host gives
// (CrossGeolocator.Position, else the GALNOLOR_GPS variable as "latitude,longitude"); with
// none there is no fix and GetPositionAsync answers null. Reverse geocoding answers the nearest
// known place (Places.cs), if one is near enough.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Address
    {
        public string CountryName { get; set; }
        public string AdminArea { get; set; }
        public string SubAdminArea { get; set; }
        public string Locality { get; set; }
        public string SubLocality { get; set; }
        public string Thoroughfare { get; set; }
        public string FeatureName { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();

        /// <summary>The position the GPS reports; when null, GALNOLOR_GPS is read.</summary>
        public static Position Position { get; set; }

        class GeolocatorImplementation : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;

            /// <summary>
            /// The timeout, token and heading flag are ignored and nothing waits for a fix, unlike
            /// Plugin.Geolocator, which honours them while reading the device's GPS.
            /// </summary>
            public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                var position = CrossGeolocator.Position;
                var parts = (Environment.GetEnvironmentVariable("GALNOLOR_GPS") ?? "").Split(',');
                if (position == null && parts.Length == 2
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var latitude)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var longitude))
                    position = new Position { Latitude = latitude, Longitude = longitude };
                return Task.FromResult(position == null ? null : new Position { Latitude = position.Latitude, Longitude = position.Longitude });
            }

            /// <summary>
            /// The mapKey is ignored and addresses come from a fixed table, not from the platform
            /// geocoder Plugin.Geolocator calls.
            /// </summary>
            public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null)
            {
                var place = position == null ? null : Geocoding.Place.Nearest(position.Latitude, position.Longitude);
                return Task.FromResult(place == null ? Enumerable.Empty<Address>() : new[] { new Address { CountryName = place.CountryName, AdminArea = place.AdminArea, SubAdminArea = place.SubAdminArea,
                    Locality = place.Locality, SubLocality = place.SubLocality, Thoroughfare = place.Thoroughfare, FeatureName = place.FeatureName } });
            }
        }
    }
}
