/*
 * Create, read, update and delete calls for customer records under the MyCustomers/ segment
 * appended to BaseURL. Add and update send the DTO as JSON in the body, reads deserialize the
 * reply, and get-by-id and delete pass the id in the query string. Add, list and update all use an
 * empty relative path, so they are told apart only by HTTP verb: POST, GET and PUT.
 */
using RalleLia.Models;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class MyCustomersClient:BaseApiClient, IMyCustomersApiClient
    {
        public MyCustomersClient():base()
        {
            this.BaseURL += "MyCustomers/";
        }

        /// <summary>
        /// Registers a new customer
        /// </summary>
        /// <param name="myCustomerDTO"></param>
        /// <returns></returns>
        public async Task AddAsync(AddMyCustomerDTO myCustomerDTO)
        {
            string json = JsonConvert.SerializeObject(myCustomerDTO);
            await PostAsync("", json);
        }

        /// <summary>
        /// Get the customer by id
        /// </summary>
        /// <param name="myCustomerId"></param>
        /// <returns></returns>
        public async Task<MyCustomerDTO> GetByIdAsync(long myCustomerId)
        {
            string response = await GetAsync($"GetById?myCustomerId={myCustomerId}");

            // An empty or null reply maps to null instead of a deserialized object, so callers
            // must check for it.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var myCustomer = JsonConvert.DeserializeObject<MyCustomerDTO>(response);
            return myCustomer;
        }

        /// <summary>
        /// Get all the customers
        /// </summary>
        /// <returns></returns>
        public async Task<List<GetAllDTO>> GetAllAsync()
        {
            string response = await GetAsync("");

            // No body means null, not an empty list.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<GetAllDTO>>(response);
            return result;
        }

        /// <summary>
        /// Updates the customer
        /// </summary>
        /// <param name="myCustomerDTO"></param>
        /// <returns></returns>
        public async Task UpdateAsync(MyCustomerDTO myCustomerDTO)
        {
            string json = JsonConvert.SerializeObject(myCustomerDTO);
            await PutAsync("", json);
        }

        /// <summary>
        /// Deletes the given customer
        /// </summary>
        /// <param name="myCustomerId"></param>
        /// <returns></returns>
        public async Task DeleteAsync(long myCustomerId)
        {
            // The string argument cannot bind to this method's long parameter, so this calls the
            // inherited DeleteAsync(string), not itself.
            await DeleteAsync($"Delete?myCustomerId={myCustomerId}");
        }
    }
}
