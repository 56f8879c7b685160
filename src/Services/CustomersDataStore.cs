/*
 * Fetches a customer record by sending a GET to the Customers base address through BaseDataStore
 * and deserializing the JSON body into a Customer.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RalleLia.Exceptions;

namespace RalleLia.Services
{
    /// <summary>
    /// CustomersDataStore
    /// </summary>
    public class CustomersDataStore : BaseDataStore, ICustomers
    {

        /// <summary>
        /// CustomersDataStore
        /// </summary>
        /// <param name="httpClientFactory"></param>
        public CustomersDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = $"{Startup.URL_API}Customers/";

            // Uses the named "ChronosApi" client when a factory is given, falling back to BaseURL
            // as the base address when the client lacks one.
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            if ((httpClientFactory == null) || (client.BaseAddress == null))
                client.BaseAddress = new Uri(BaseURL ?? string.Empty);
        }

        /// <summary>
        /// Obtiene el customer del usuario
        /// </summary>
        /// <returns></returns>
        public async Task<Customer> GetCustomerAsync()
        {
            try
            {
                Customer customer = null;
                // An empty relative URL resolves to the base address itself, so the request
                // targets the Customers/ endpoint directly.
                string result = await GetAsync("");
                if (!String.IsNullOrEmpty(result))
                {
                    // Deserialization runs on the thread pool. An empty body skips it, so the
                    // method returns null, while exceptions from GetAsync or from parsing
                    // propagate unchanged.
                    customer = await Task.Run(() =>
                    {
                        return JsonConvert.DeserializeObject<Customer>(result);
                    });
                }
                return customer;

            }
            catch (RentariaException e)
            {
                throw e;
            }

            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
