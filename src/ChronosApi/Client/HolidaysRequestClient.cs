using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class HolidaysRequestClient : BaseApiClient, IHolidaysRequestApiClient
    {
        public HolidaysRequestClient() : base()
        {
            this.BaseURL += "Holidays/";
        }

        /// <summary>
        /// Gets the holidays request summary for the user and year
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public async Task<HolidaysRequestSummaryDTO> GetHolidaysRequestSummaryByUserYear(long userId, int year)
        {
            string response = await GetAsync($"GetHolidaysRequestSummaryByUserYear?userid={userId}&year={year}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<HolidaysRequestSummaryDTO>(response);
            return result;
        }

        /// <summary>
        /// Returns the whole requesting list for the given customer
        /// </summary>
        /// <param name="year"></param>
        /// <returns></returns>
        public async Task<List<GetHolidaysRequestDTO>> GetAllHolidaysRequestsAsync(int year)
        {
            string response = await GetAsync($"GetHolidaysRequestingListByCustomer?year={year}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(response);
            return result;
        }

        /// <summary>
        /// Returns the holidays requesting list of the user
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="years"></param>
        /// <returns></returns>
        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByUserAsync(long userId, List<int> years)
        {
            string commaYears = string.Join(",", years);
            string response = await GetAsync($"GetHolidaysRequestingList?userId={userId}&years={commaYears}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(response);
            return result;
        }

        /// <summary>
        /// Returns the holidays requesting list where the given user is the approver
        /// </summary>
        /// <param name="approverId"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByApproverAsync(long approverId, int year)
        {
            string response = await GetAsync($"GetHolidaysRequestingListByApprover?approverid={approverId}&year={year}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var result = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(response);
            return result;
        }

        /// <summary>
        /// Adds a new holidays request
        /// </summary>
        /// <param name="holidaysRequest"></param>
        /// <returns></returns>
        public async Task AddHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            string json = JsonConvert.SerializeObject(holidaysRequest);
            await PostAsync("InsertHolidaysRequest", json);
        }

        /// <summary>
        /// Update the holidays  request
        /// </summary>
        /// <param name="holidaysRequest"></param>
        /// <returns></returns>
        public async Task UpdateHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            string json = JsonConvert.SerializeObject(holidaysRequest);
            await PutAsync("UpdateHolidaysRequest", json);
        }

        /// <summary>
        /// Deletes a holidays request
        /// </summary>
        /// <param name="holidaysRequestId"></param>
        /// <returns></returns>
        public async Task DeleteHolidaysRequestAsync(long holidaysRequestId)
        {
            await DeleteAsync($"DeleteHolidaysRequest?id={holidaysRequestId}");
        }

        /// <summary>
        /// Approves the request
        /// </summary>
        /// <param name="approveRequest"></param>
        /// <returns></returns>
        public async Task ApproveRequestAsync(ApproveRejectRequestDTO approveRequest)
        {
            string json = JsonConvert.SerializeObject(approveRequest);
            await PostAsync("ApproveRequest", json);
        }

        /// <summary>
        /// Rejects the request
        /// </summary>
        /// <param name="rejectRequest"></param>
        /// <returns></returns>
        public async Task RejectRequestAsync(ApproveRejectRequestDTO rejectRequest)
        {
            string json = JsonConvert.SerializeObject(rejectRequest);
            await PostAsync("RejectRequest", json);
        }

        /// <summary>
        /// Gets the users and the days that have holidays requested and/or approved
        /// for the given users/dates range
        /// </summary>
        /// <param name="users"></param>
        /// <param name="fromDate"></param>
        /// <param name="toDate"></param>
        /// <returns></returns>
        public async Task<List<UserDayHolidayStateListDTO>> HolidaysRequestAndApprovedByUsersAsync(List<long> users, DateTime fromDate, DateTime toDate)
        {
            string commaUsers = string.Join(",", users);
            string response = await GetAsync($"HolidaysRequestAndApprovedByUserIds?"
                + $"commausers={commaUsers}&"
                + $"fromDate={fromDate:yyyyMMddHHmmss}&"
                + $"toDate={toDate:yyyyMMddHHmmss}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }

            var status = JsonConvert.DeserializeObject<List<UserDayHolidayStateListDTO>>(response);
            return status;
        }
    }
}
