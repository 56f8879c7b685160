/*
 * Client-side store that fetches the time zone list from the API's "TimeZones/" endpoint and
 * returns it as a string-to-string dictionary. The constructor sets up the HttpClient the same way
 * as the other data stores.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class TimeZonesDataStore : BaseDataStore, ITimeZones
    {
        public TimeZonesDataStore(System.Net.Http.IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "TimeZones/";
            client = httpClientFactory == null ? new System.Net.Http.HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            // A factory client keeps its configured base address. Otherwise BaseURL is used.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }

        public async Task<Dictionary<string,string>> GetTimeZonesAsync()
        {
            try
            {
                // An empty path requests the BaseURL root itself.
                string json = await GetAsync("");
                Dictionary<string, string> res = null;
                // An empty or null response yields an empty dictionary. A parse failure is
                // rethrown to the outer handlers.
                if(!string.IsNullOrEmpty(json))
                {
                    try
                    {
                        res = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
                    }
                    catch(Exception)
                    {
                        throw;
                    }
                }
                else
                    res = new Dictionary<string, string>();
                return res;
            }
            catch(RentariaException bex) { throw bex; }
            catch(Exception ex) { throw ex; }
        }
    }
}
