/*
 * Probes the API with an authenticated GET to its Values endpoint through the BaseDataStore
 * pipeline and reports the outcome as a boolean instead of throwing.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Services;

namespace RalleLia.Services
{
    /// <summary>
    /// CheckConnectionDataStore
    /// </summary>
    public class CheckConnectionDataStore : BaseDataStore, ICheckConnection
    {
        /// <summary>
        /// CheckConnectionDataStore
        /// </summary>
        /// <param name="httpClientFactory"></param>
        public CheckConnectionDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = $"{Startup.URL_API}Values/";

            // Uses the named "ChronosApi" client when a factory is supplied. BaseURL becomes the
            // base address when no factory is given or the factory's client has none.
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            if ((httpClientFactory == null) || (client.BaseAddress == null))
                client.BaseAddress = new Uri(BaseURL ?? string.Empty);
        }

        /// <summary>
        /// Comprueba la conexión con el API
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CheckConnectionAsync()
        {
            try
            {
                // A fresh random number forms the relative path, so the GET goes to
                // Values/{number} under the base address.
                int randomValor = new Random(Environment.TickCount).Next();
                string result = await GetAsync($"{randomValor}");
                // Only a non-empty body counts as connected. An empty success body gives false,
                // and so does every exception, including offline, token and timeout failures.
                if (!String.IsNullOrEmpty(result))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (RentariaException e)
            {
                return false;
            }
            catch (Exception e)
            {
                return false;
            }
        }
    }
}
