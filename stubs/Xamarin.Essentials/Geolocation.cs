// Stand-in for Xamarin.Essentials Geolocation, a device: it answers the position given in the
// environment variable RALLELIA_LOCATION ("latitude,longitude"), or else a plain one in Madrid.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
    }

    public static class Geolocation
    {
        /// <summary>
        /// The request and the token are ignored here, so nothing times out or cancels, unlike
        /// Xamarin.Essentials, which honours both.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            var parts = (Environment.GetEnvironmentVariable("RALLELIA_LOCATION") ?? "40.4168,-3.7038").Split(',');
            return Task.FromResult(new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)));
        }
    }
}
