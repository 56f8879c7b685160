using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class HolidaysClient:BaseApiClient,IHolidaysApiClient
    {
        public HolidaysClient():base()
        {
            this.BaseURL += "Holidays/";
        }

        /// <summary>
        /// Adds a new holidays policy
        /// </summary>
        /// <param name="holidaysPolicy"></param>
        /// <returns></returns>
        public async Task AddPolicyAsync(HolidaysPolicy holidaysPolicy)
        {
            string json = JsonConvert.SerializeObject(holidaysPolicy);
            await PostAsync("InsertHolidaysPolicy", json);
        }

        /// <summary>
        /// Get the holidays policy by id
        /// </summary>
        /// <param name="holidaysPolicyId"></param>
        /// <returns></returns>
        public async Task<HolidaysPolicy> GetPolicyByIdAsync(long holidaysPolicyId)
        {
            string response = await GetAsync($"GetHolidaysPolicyById?Id={holidaysPolicyId}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var policy = JsonConvert.DeserializeObject<HolidaysPolicy>(response);
            return policy;
        }

        /// <summary>
        /// Gets the policy assigned to the user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<HolidaysPolicy> GetPolicyByUserAsync(long userId)
        {
            string response = await GetAsync($"GetHolidaysPolicyAssignedToUser?userId={userId}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var policy = JsonConvert.DeserializeObject<HolidaysPolicy>(response);
            return policy;
        }

        /// <summary>
        /// Gets the status of holidays for the given user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<HolidaysStatusDTO> GetHolidaysStatusByUserId(long userId)
        {
            string response = await GetAsync($"GetHolidaysStatusByUserId?userId={userId}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var status = JsonConvert.DeserializeObject<HolidaysStatusDTO>(response);
            return status;
        }

        /// <summary>
        /// Get all policies for the company
        /// </summary>
        /// <returns></returns>
        public async Task<List<HolidaysPolicy>> GetAllPoliciesAsync()
        {
            string response = await GetAsync("GetAllHolidaysPoliciesByCustomer");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<HolidaysPolicy>>(response);
            return result;
        }

        /// <summary>
        /// Gets all policies where the given userId is the approver
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async Task<List<HolidaysPolicy>> GetAllPoliciesByApproverAsync(long userId)
        {
            string response = await GetAsync($"GetAllHolidaysPoliciesByApprover?approverId={userId}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<HolidaysPolicy>>(response);
            return result;
        }

        /// <summary>
        /// Updates the policy
        /// </summary>
        /// <param name="holidaysPolicy"></param>
        /// <returns></returns>
        public async Task UpdatePolicyAsync(HolidaysPolicy holidaysPolicy)
        {
            string json = JsonConvert.SerializeObject(holidaysPolicy);
            await PutAsync("UpdateHolidaysPolicy", json);
        }

        /// <summary>
        /// Delete the policy
        /// </summary>
        /// <param name="holidaysPolicyId"></param>
        /// <returns></returns>
        public async Task DeletePolicyAsync(long holidaysPolicyId)
        {
            await DeleteAsync($"DeleteHolidaysPolicy?Id={holidaysPolicyId}");
        }

        /// <summary>
        /// Determines if the given policy can be saved (based on checking if it destroys
        /// any previous stored holidays)
        /// </summary>
        /// <param name="holidaysPolicy"></param>
        /// <returns></returns>
        public async Task<HolidaysPolicyCheck> GetHolidaysPolicyCheckBeforeInsertUpdateAsync(HolidaysPolicy holidaysPolicy)
        {
            string strCommaAssignedUsers;
            if (holidaysPolicy.AssignedUsers==null || holidaysPolicy.AssignedUsers.Count==0)
            {
                strCommaAssignedUsers = "";
            }
            else
            {
                strCommaAssignedUsers = string.Join(",", holidaysPolicy.AssignedUsers);
            }

            string response = await GetAsync("GetHolidaysPolicyCheckBeforeInsertUpdate?"
                + $"holidaysPolicyId={holidaysPolicy.Id}&"
                + $"holidaysType={holidaysPolicy.HolidaysTypeId}&"
                + $"totalDaysPerYear={holidaysPolicy.TotalDaysPerYear}&"
                + $"maxMonthValid={holidaysPolicy.MaxMonthValid}&"
                + $"maxDayValid={holidaysPolicy.MaxDayValid}&"
                + $"maxValidDateIsCurrentYear={holidaysPolicy.MaxValidDateIsCurrentYear}&"
                + "CommaAssignedUsers=" + strCommaAssignedUsers);

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<HolidaysPolicyCheck>(response);
            return result;
        }
    }
}
