/*
 * Turns JSON response text into typed objects for derived HTTP services, always applying the same
 * deserialization settings.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System.Net.Http;
using Xamarin.Forms;

namespace RalleLia.Services
{
    public class BaseHttpClientService
    {
        protected T GetContent<T>(string responseContent)
        {
            // Unknown JSON members and null values are skipped instead of raising errors, and ISO
            // dates are converted to local time.
            var deserializeSettings = new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Local,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            return JsonConvert.DeserializeObject<T>(responseContent, deserializeSettings);
        }
    }
}
