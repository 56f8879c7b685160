/*
 * Stands in for the time-zone service. It returns a fixed dictionary of three zones, keyed by
 * identifier, with a display label as each value, and ignores any access token.
 */
using RalleLia.ChronosApi.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    public class MockTimeZoneApiClient : ITimeZoneApiClient
    {

        public MockTimeZoneApiClient()
        {

        }

        public async Task<Dictionary<string, string>> GetTimeZonesAsync()
        {
            // Create sample timezones
            var result = new Dictionary<string, string>();
            result.Add("UTC", "(UTC) Coordinated Universal Time");
            result.Add("Romance Standard Time", "(UTC+01:00) Brussels, Copenhagen, Madrid, Paris");
            result.Add("Central European Standard Time", "(UTC+01:00) Sarajevo, Skopje, Warsaw, Zagreb");

            // Return them
            return result;
        }

        public void SetAccessToken(string accessToken)
        {
            // do nothing
        }
    }
}
