/*
 * Wraps the remote holidays-policy endpoints. Each method builds an endpoint path with query
 * values, or a JSON body for writes, and awaits one of the inherited GetAsync, PostAsync, PutAsync
 * or DeleteAsync helpers. Reads turn the returned string into a model with Json.NET. The
 * constructor has to run first, because it sets BaseURL and the HttpClient that those helpers
 * share. Reads return null when the response text is null or empty, so callers must check for null
 * rather than for an empty list. Every catch block rethrows, so failures from the helpers or from
 * deserialization reach the caller.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class HolidaysDataStore : BaseDataStore, IHolidays
    {

        public HolidaysDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Holidays/";

            // Without a factory, a new HttpClient is created. With one, the named client is
            // requested from the factory instead.
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            // The base address is overwritten only when this class created the client, or when the
            // factory's client has no BaseAddress. A BaseAddress configured on the factory client
            // therefore takes precedence over BaseURL.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }

        }

        public async Task AddPolicyAsync(HolidaysPolicy holidaysPolicy)
            {
            try
            {
                //insert 
                var content = JsonConvert.SerializeObject(holidaysPolicy);
                // The policy is sent as a JSON body and the response text is not read, so success
                // is signalled only by the absence of an exception.
                await PostAsync("InsertHolidaysPolicy", content, true);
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

        public async Task<HolidaysPolicy> GetPolicyByIdAsync(long holidaysPolicyId)
        {
            try
            {

                // The id goes into the query string; for id 42 the path is
                // 'GetHolidaysPolicyById?Id=42'.
                var content = await GetAsync($"GetHolidaysPolicyById?Id={holidaysPolicyId}", true);

                // An empty response is treated as not found and returns null without reaching the
                // deserializer.
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    // Json.NET maps the response fields onto HolidaysPolicy; a body holding the
                    // literal JSON null also yields null.
                    var deserialize = JsonConvert.DeserializeObject<HolidaysPolicy>(content);

                    return deserialize;
                }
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

        public async Task<HolidaysPolicy> GetPolicyByUserAsync(long userId)
        {
            try
            {
                var content = await GetAsync($"GetHolidaysPolicyAssignedToUser?userId={userId}", true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<HolidaysPolicy>(content);

                    return deserialize;
                }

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

        public async Task<HolidaysStatusDTO> GetHolidaysStatusByUserId(long userId)
        {
            try
            {
                var content = await GetAsync($"GetHolidaysStatusByUserId?userId={userId}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<HolidaysStatusDTO>(content);

                    return deserialize;
                }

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

        public async Task<List<HolidaysPolicy>> GetAllPoliciesAsync()
        {
            try
            {
                // No filter value is sent with this request. Null, not an empty list, comes back
                // for an empty response, while a JSON '[]' body gives an empty list.
                var content = await GetAsync("GetAllHolidaysPoliciesByCustomer", true);


                if (string.IsNullOrEmpty(content))
                    return null;

                return JsonConvert.DeserializeObject<List<HolidaysPolicy>>(content);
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

        public async Task<List<HolidaysPolicy>> GetAllPoliciesByApproverAsync(long userId)
        {
            try
            {
                // The userId argument is sent under the query name approverId.
                var content = await GetAsync($"GetAllHolidaysPoliciesByApprover?approverId={userId}", true);


                if (string.IsNullOrEmpty(content))
                    return null;

                return JsonConvert.DeserializeObject<List<HolidaysPolicy>>(content);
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

        public async Task UpdatePolicyAsync(HolidaysPolicy holidaysPolicy)
        {
            try
            {
                //update
                var content = JsonConvert.SerializeObject(holidaysPolicy);
                // Sends the same body shape as AddPolicyAsync, but with PutAsync and to a
                // different endpoint.
                await PutAsync("UpdateHolidaysPolicy", content, true);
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

        public async Task DeletePolicyAsync(long holidaysPolicyId)
        {
            try
            {
                // Only the id travels, in the query string, and no body is serialized.
                await DeleteAsync($"DeleteHolidaysPolicy?Id={holidaysPolicyId}", true);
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

        /// <summary>
        /// Asks the server to check a policy before an insert or update. The policy's fields are
        /// sent as query values instead of a JSON body, and the reply is read as a
        /// HolidaysPolicyCheck.
        /// </summary>
        public async Task<HolidaysPolicyCheck> GetHolidaysPolicyCheckBeforeInsertUpdateAsync(HolidaysPolicy holidaysPolicy)
        {
            try
            {
                var commaAssignedusers = "";
                // A null holidaysPolicy throws NullReferenceException here, and it is rethrown.
                // Null and empty AssignedUsers both give an empty value, so the parameter is still
                // sent as 'CommaAssignedUsers='. Users 3 and 7 give '3,7'.
                if (holidaysPolicy.AssignedUsers == null || holidaysPolicy.AssignedUsers.Count == 0)
                    commaAssignedusers = "";
                else
                    commaAssignedusers = string.Join(",", holidaysPolicy.AssignedUsers);

                // Each fragment ends in '&' except c7, so joining c1 through c7 produces one query
                // string. The values use ordinary interpolation and the current culture. With Id
                // 5, HolidaysTypeId 2 and users 3 and 7, the path starts
                // 'GetHolidaysPolicyCheckBeforeInsertUpdate?holidaysPolicyId=5&holidaysType=2&'
                // and ends '&CommaAssignedUsers=3,7'.
                var c1 = $"holidaysPolicyId={holidaysPolicy.Id}&";
                var c2 = $"holidaysType={holidaysPolicy.HolidaysTypeId}&";
                var c3 = $"totalDaysPerYear={holidaysPolicy.TotalDaysPerYear}&";
                var c4 = $"maxMonthValid={holidaysPolicy.MaxMonthValid}&";
                var c5 = $"maxDayValid={holidaysPolicy.MaxDayValid}&";
                var c6 = $"maxValidDateIsCurrentYear={holidaysPolicy.MaxValidDateIsCurrentYear}&";
                var c7 = $"CommaAssignedUsers={commaAssignedusers}";
                var content = await GetAsync($"GetHolidaysPolicyCheckBeforeInsertUpdate?{c1}{c2}{c3}{c4}{c5}{c6}{c7}", true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<HolidaysPolicyCheck>(content);

                    return deserialize;
                }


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
