/*
 * Create, read, update and delete client for the 'MyCustomers/' endpoints. List, add and update
 * pass an empty relative path and differ only by verb (GET, POST, PUT). Single reads and deletes
 * add a named path with a myCustomerId query value. Reads return null for an empty response and
 * otherwise deserialize with Json.NET. Only System.Exception is caught, and it is rethrown.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class MyCustomersDataStore : BaseDataStore, IMyCustomers
    {
        public MyCustomersDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "MyCustomers/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }

        }

        public async Task<MyCustomerDTO> GetByIdAsync(long myCustomerId)
        {
            try
            {
                // For customer 15 the path is 'GetById?myCustomerId=15'.
                var content = await GetAsync($"GetById?myCustomerId={myCustomerId}", true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                    return JsonConvert.DeserializeObject<MyCustomerDTO>(content);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<GetAllDTO>> GetAllAsync()
        {
            try
            {
                // An empty relative path is passed, so this GET has no endpoint name or query of
                // its own.
                var content = await GetAsync($"", true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                    return JsonConvert.DeserializeObject<List<GetAllDTO>>(content);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task AddAsync(AddMyCustomerDTO myCustomerDTO)
        {
            try
            {
                var content = JsonConvert.SerializeObject(myCustomerDTO);
                await PostAsync("", content, true);

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task UpdateAsync(MyCustomerDTO myCustomerDTO)
        {
            try
            {
                var content = JsonConvert.SerializeObject(myCustomerDTO);
                await PutAsync("", content, true);

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task DeleteAsync(long myCustomerId)
        {
            try
            {
                // The call passes a string and a bool, so it binds to the inherited DeleteAsync
                // helper and not back to this one-argument method.
                await DeleteAsync($"Delete?myCustomerId={myCustomerId}", true);

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }

}
