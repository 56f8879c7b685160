/*
 * Wraps a free-text message in a MarketingMessage, posts it as JSON to SendMessageToMarketing
 * under the Marketing/ segment, and turns the text reply into a bool.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class MarketingClient : BaseApiClient, IMarketingClient
    {
        public MarketingClient() : base()
        {
            this.BaseURL += "Marketing/";
        }

        /// <summary>
        /// Sends an email to marketing with the mesage specified
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public async Task<bool> SendMessageToMarketingAsync(string message)
        {
            //Payload
            var _message = new MarketingMessage()
            {
                Message = message
            };
            string json = JsonConvert.SerializeObject(_message);

            // Perform POST Request
            var result = await PostAsync("SendMessageToMarketing",json);
            // Null or empty replies count as failure; other replies are upper-cased before
            // comparing, so "true" and "True" both yield true and anything else false.
            return (!string.IsNullOrEmpty(result))?result.ToUpper() == "TRUE": false;
        }
    }
}
