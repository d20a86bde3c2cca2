// Stand-in for the geocoding service behind Plugin.Geolocator and Xamarin.Forms.Maps (this file is
// built into both): a small table of known places. A position is answered with the nearest place
// within a kilometre of it, and with none farther away.
using System;
using System.Linq;

namespace Geocoding
{
    internal class Place
    {
        public double Latitude, Longitude;
        public string CountryName, AdminArea, SubAdminArea, Locality, SubLocality, Thoroughfare, FeatureName;

        /// <summary>The address on one line, as a map's geocoder gives it.</summary>
        public override string ToString() => Thoroughfare + " " + FeatureName + ", " + SubLocality + ", " + SubAdminArea + "/" + AdminArea + ", " + CountryName;

        static readonly Place[] Table =
        {
            new Place { Latitude = 41.0082, Longitude = 28.9784, CountryName = "Türkiye", AdminArea = "İstanbul", SubAdminArea = "Fatih", Locality = "Fatih", SubLocality = "Sultanahmet", Thoroughfare = "Divan Yolu Cd.", FeatureName = "No:1" },
            new Place { Latitude = 40.9800, Longitude = 29.0600, CountryName = "Türkiye", AdminArea = "İstanbul", SubAdminArea = "Kadıköy", Locality = "Kadıköy", SubLocality = "Caddebostan", Thoroughfare = "Bağdat Cd.", FeatureName = "No:1" },
            new Place { Latitude = 41.0200, Longitude = 29.0150, CountryName = "Türkiye", AdminArea = "İstanbul", SubAdminArea = "Üsküdar", Locality = "Üsküdar", SubLocality = "Mimar Sinan", Thoroughfare = "Çarşı Sk.", FeatureName = "No:5" },
            new Place { Latitude = 39.9200, Longitude = 32.8500, CountryName = "Türkiye", AdminArea = "Ankara", SubAdminArea = "Çankaya", Locality = "Çankaya", SubLocality = "Kızılay", Thoroughfare = "Atatürk Blv.", FeatureName = "No:10" },
        };

        public static Place Nearest(double latitude, double longitude) =>
            Table.Select(p => (Place: p, Meters: Meters(latitude, longitude, p.Latitude, p.Longitude))).Where(x => x.Meters <= 1000).OrderBy(x => x.Meters).Select(x => x.Place).FirstOrDefault();

        /// <summary>The great-circle distance between two positions.</summary>
        static double Meters(double lat1, double lon1, double lat2, double lon2)
        {
            double rad = Math.PI / 180, dLat = (lat2 - lat1) * rad, dLon = (lon2 - lon1) * rad;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * 6371000 * Math.Asin(Math.Sqrt(a));
        }
    }
}
