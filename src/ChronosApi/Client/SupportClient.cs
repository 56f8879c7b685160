/*
 * Posts a user's free-text message to the support route and reports whether the server replied
 * with a case-insensitive TRUE.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class SupportClient: BaseApiClient, ISupportClient
    {
        public SupportClient()
        {
            BaseURL = BaseURL + "Support/";
        }

        public async Task<bool> SendMessageToSupportAsync(string message)
        {
            var supportMessage = new SupportMessage()
            {
                Message = message
            };
            string postBody = JsonConvert.SerializeObject(supportMessage);
            string data = await PostAsync("SendMessageToSupport", postBody);
            // A null or empty reply counts as failure.
            if (string.IsNullOrEmpty(data)) return false;
            return data.ToUpper() == "TRUE";
        }
    }
}
