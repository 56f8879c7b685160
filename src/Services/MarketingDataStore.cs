/*
 * Sends a free-text message to the 'Marketing/' endpoint. The text is wrapped in a
 * MarketingMessage and posted as JSON, and the reply is read as a yes/no answer.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class MarketingDataStore : BaseDataStore, IMarketing
    {

        public MarketingDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Marketing/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }

        }

        public async Task<bool> SendMessageToMarketingAsync(string message)
        {
            try
            {
                MarketingMessage marketingMessage = new MarketingMessage() { Message = message };

                var content = JsonConvert.SerializeObject(marketingMessage);

                // The text returned by the POST is read. Only a reply equal to 'TRUE', ignoring
                // case, returns true; a null or empty reply returns false without calling ToUpper.
                var result = await PostAsync($"SendMessageToMarketing", content, true);

                if (!string.IsNullOrEmpty(result) && result.ToUpper() == "TRUE")
                    return true;
                else
                    return false;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
