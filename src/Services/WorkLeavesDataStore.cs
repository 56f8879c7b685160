/*
 * Client for work-leave endpoints, whose base path is "Holidays/". It sets up the HttpClient in
 * the same way as the other data stores. Reads come back as JSON lists of users, leaves or ids.
 * Two methods read the same approver endpoint, one reducing it to a yes/no and the other to user
 * ids. Writes send a serialized model or DTO and count only an empty response body as success,
 * while the delete returns nothing. On an empty read body, the approver reads give false or an
 * empty list, while the other reads give null.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.DTOs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class WorkLeavesDataStore : BaseDataStore, IWorkLeaves
    {
        /// <summary>
        /// A factory client with its own base address keeps it. Otherwise BaseURL, ending in
        /// "Holidays/", becomes the base address.
        /// </summary>
        public WorkLeavesDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Holidays/";
            if (httpClientFactory == null)
            {
                client = new HttpClient();
            }
            else
            {
                client = httpClientFactory.CreateClient("ChronosApi");
            }
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri($"{BaseURL}");
            }
        }

        public async Task<bool> IsApproverForWorkLeavesAsync()
        {
            try
            {
                // This gives true only when at least one user comes back. An empty body and an
                // empty JSON array both give false.
                string content = await GetAsync($"WorkLeaveGetUsersByApprover");
                if (String.IsNullOrEmpty(content))
                {
                    return false;
                }
                else
                {
                    List<User> responsibleUsers = JsonConvert.DeserializeObject<List<User>>(content);
                    return responsibleUsers.Count > 0;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<long>> GetUsersByApproverAsync()
        {
            try
            {
                // This reads the same endpoint as IsApproverForWorkLeavesAsync. An empty body
                // gives an empty list, so callers can enumerate without a null check.
                string content = await GetAsync($"WorkLeaveGetUsersByApprover");
                if (String.IsNullOrEmpty(content))
                {
                    return new List<long>();
                }
                else
                {
                    List<User> responsibleUsers = JsonConvert.DeserializeObject<List<User>>(content);
                    // Only the Id of each returned user is kept, in the order received.
                    return responsibleUsers.Select(s => s.Id).ToList();
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<WorkLeave>> WorkLeaveGetByUserAsync(long userId)
        {
            try
            {
                string content = await GetAsync($"WorkLeaveGetByUser?userId={userId}");
                // Unlike the approver reads above, an empty body gives null here rather than an
                // empty list.
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    List<WorkLeave> workLeaves = JsonConvert.DeserializeObject<List<WorkLeave>>(content);
                    return workLeaves;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<WorkLeave>> WorkLeaveGetByCustomerAsync(long customerId)
        {
            try
            {
                // The customer id goes in the query. As in WorkLeaveGetByUserAsync, an empty body
                // gives null.
                string content = await GetAsync($"WorkLeaveGetByCustomer?customerId={customerId}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    List<WorkLeave> workLeaves = JsonConvert.DeserializeObject<List<WorkLeave>>(content);
                    return workLeaves;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<long>> WorkLeaveGetApproversByUserAsync(long userId)
        {
            try
            {
                string content = await GetAsync($"WorkLeaveGetApproversByUser?userId={userId}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    // The reply is read directly as a JSON array of approver ids. An empty body
                    // gives null.
                    List<long> approvers = JsonConvert.DeserializeObject<List<long>>(content);
                    return approvers;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> WorkLeaveAddWorkLeavesToRequesterUserAsync(WorkLeaveAddWorkLeavesToRequesterUserDTO workleavesTypes)
        {
            try
            {
                string content = JsonConvert.SerializeObject(workleavesTypes);
                string result = await PostAsync("WorkLeaveAddWorkLeavesToRequesterUser", content);
                // Success means an empty response body. Any returned text gives false, and so does
                // a null result, because null == "" is false in C#.
                return result == "";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> WorkLeaveAssignApproversToUserAsync(WorkLeaveAssignApproversToUserDTO workleavesApprovers)
        {
            try
            {
                string content = JsonConvert.SerializeObject(workleavesApprovers);
                // The approver DTO is posted as JSON, and success follows the same empty-body
                // rule.
                string result = await PostAsync("WorkLeaveAssignApproversToUser", content);
                return result == "";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task DeleteWorkLeaveAsync(long workLeaveId)
        {
            try
            {
                // The id goes in the query. The task carries no result, so failure shows only as
                // an exception.
                await DeleteAsync($"WorkLeaveDelete?id={workLeaveId}");
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> UpdateWorkLeaveAsync(WorkLeave workLeave)
        {
            try
            {
                string content = JsonConvert.SerializeObject(workLeave);
                // The whole leave is sent by PUT. An empty reply is success, and any text gives
                // false.
                string result = await PutAsync("WorkLeaveUpdate", content);
                return result == "";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> InsertWorkLeaveAsync(WorkLeave workLeave)
        {
            try
            {
                string content = JsonConvert.SerializeObject(workLeave);
                // Insert uses POST with the same serialized model and the same empty-reply rule as
                // update.
                string result = await PostAsync("WorkLeaveInsert", content);
                return result == "";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
