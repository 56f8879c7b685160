// Stand-in for Plugin.Geolocator, a device: it answers the same plain position as the
// Xamarin.Essentials Geolocation stand-in, and has no geocoding service, so no address.
using System;
using System.Collections.Generic;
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
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public string Locality { get; set; }
        public string PostalCode { get; set; }
        public string SubAdminArea { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
    }
}

namespace Plugin.Geolocator
{
    public class GeolocatorImplementation
    {
        public bool IsGeolocationAvailable => true;

        /// <summary>
        /// Fixed true here, whereas the real plugin reports whether location is switched on in the
        /// device settings.
        /// </summary>
        public bool IsGeolocationEnabled => true;

        /// <summary>
        /// includeHeading is ignored and the accuracy is fixed at Medium, so only latitude and
        /// longitude come back.
        /// </summary>
        public async Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            var location = await Xamarin.Essentials.Geolocation.GetLocationAsync(
                new Xamarin.Essentials.GeolocationRequest(Xamarin.Essentials.GeolocationAccuracy.Medium, timeout ?? TimeSpan.FromMinutes(1)),
                token ?? CancellationToken.None);
            return new Position { Latitude = location.Latitude, Longitude = location.Longitude };
        }

        public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null) =>
            Task.FromResult(Enumerable.Empty<Address>());
    }

    public static class CrossGeolocator
    {
        public static bool IsSupported => true;

        public static GeolocatorImplementation Current { get; } = new GeolocatorImplementation();
    }
}
