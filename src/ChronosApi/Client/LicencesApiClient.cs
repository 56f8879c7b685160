/*
 * Fetches the licence and a has-been-premium flag through GET calls under the Licences/ segment,
 * converting the licence's expiry text to a DateTime.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class LicencesApiClient : BaseApiClient, ILicencesApiClient
    {
        public LicencesApiClient() : base()
        {
            this.BaseURL += "Licences/";
        }

        /// <summary>
        /// Gets the licieces for the customer logged in
        /// </summary>
        /// <returns></returns>
        public async Task<Licence> GetLicencesAsync()
        {
            var response = await GetAsync($"GetLicences");
            Licence result = null;
            if (response != null)
            {
                result = JsonConvert.DeserializeObject<Licence>(response);
            }

            // Parsing runs only when a licence came back with expiry text, which must be exactly
            // four year digits then two each for month, day, hour, minute and second under the
            // invariant culture; a mismatch is swallowed, so ExpiresDate keeps its deserialized
            // value and the licence is still returned.
            if (result!=null && !string.IsNullOrEmpty(result.ExpiresDateInString))
            {
                try
                {
                    result.ExpiresDate = DateTime.ParseExact(result.ExpiresDateInString, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    // ignore
                }
            }

            return result;
        }
        /// <summary>
        /// Returns true if the customer has bought premium at any time
        /// </summary>
        /// <returns></returns>
        public async Task<bool> HasItBeenPremium()
        {
            var response = await GetAsync($"HasItBeenPremium");
            // A null reply yields false; otherwise the body is read as a JSON boolean, so a body
            // of true gives true.
            return (response!=null) ? JsonConvert.DeserializeObject<bool>(response) : false;
        }
    }
}
