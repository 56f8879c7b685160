/*
 * Client for the holiday request endpoints under the same 'Holidays/' base path: summaries, lists
 * by customer, user or approver, single requests, pending-count badges, active absences, and
 * insert, update, delete, approve and reject. Each method formats an endpoint path, plus a JSON
 * body for writes, and awaits an inherited HTTP helper. Non-empty responses are deserialized with
 * Json.NET, and null is returned when the response text is null or empty. The constructor sets
 * BaseURL and the HttpClient the helpers use, keeping a factory client's BaseAddress when it has
 * one. Exceptions are caught only to be rethrown.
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
    public class HolidaysRequestDataStore : BaseDataStore, IHolidaysRequest
    {
        public HolidaysRequestDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Holidays/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            // The BaseURL is applied only to a client created here, or to a factory client that
            // arrived without a BaseAddress.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }

        }

        public async Task<HolidaysRequestSummaryDTO> GetHolidaysRequestSummaryByUserYear(long userId, int year)
        {
            try
            {
                // Both values are interpolated into lower-case query names; for user 8 the path
                // begins 'GetHolidaysRequestSummaryByUserYear?userid=8&year='.
                var content = await GetAsync($"GetHolidaysRequestSummaryByUserYear?userid={userId}&year={year}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<HolidaysRequestSummaryDTO>(content);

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

        public async Task<List<GetHolidaysRequestDTO>> GetAllHolidaysRequestsAsync(int year)
        {
            try
            {
                // Only the year is sent as a filter; no user or customer value appears in the
                // query.
                var content = await GetAsync($"GetHolidaysRequestingListByCustomer?year={year}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(content);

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

        public async Task<GetHolidaysRequestDTO> GetHolidaysRequestsByIdAsync(long holidaysRequestsId)
        {
            try
            {
                // A single request is fetched by id. An empty response returns null, which callers
                // have to treat as not found.
                var content = await GetAsync($"GetHolidaysRequestingById?id={holidaysRequestsId}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<GetHolidaysRequestDTO>(content);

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

        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByUserAsync(long userId, List<int> years)
        {
            try
            {
                // Years are joined without spaces, so two years give 'years=<first>,<second>'. A
                // null list makes string.Join throw ArgumentNullException before any request is
                // made. An empty list sends an empty 'years=' value.
                var commayears = string.Join(",", years);
                var content = await GetAsync($"GetHolidaysRequestingList?userId={userId}&years={commayears}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(content);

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

        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByApproverAsync(long approverId, int year)
        {
            try
            {
                // The approver id is sent under the lower-case query name 'approverid', together
                // with a single year.
                var content = await GetAsync($"GetHolidaysRequestingListByApprover?approverid={approverId}&year={year}", true);
                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<List<GetHolidaysRequestDTO>>(content);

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

        public async Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync()
        {
            try
            {
                // The returnOnlyTotals flag is always sent as true, and the reply is read as a
                // HolidaysWorkleavesBadges.
                var content = await GetAsync("GetPendingHolidaysAndWorkLeaves?returnOnlyTotals=true", true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<HolidaysWorkleavesBadges>(content);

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

        public async Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId)
        {
            try
            {
                var content = "";

                // A null userId selects the endpoint without a user filter. With a value such as
                // 12, the interpolated nullable prints its number, giving
                // 'GetHolidayAndWorkLeaveActiveByUser?userId=12'.
                if (!userId.HasValue)
                {
                    content = await GetAsync($"GetHolidayAndWorkLeaveActive", true);
                }
                else
                {
                    content = await GetAsync($"GetHolidayAndWorkLeaveActiveByUser?userId={userId}", true);
                }

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<GetHolidayAndWorkLeaveActiveDTO>(content);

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

        public async Task AddHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                //insert 
                var content = JsonConvert.SerializeObject(holidaysRequest);
                // Add and update both send an UpdateHolidaysRequestDTO as the body; they differ
                // only in verb (POST or PUT) and endpoint name.
                await PostAsync("InsertHolidaysRequest", content, true);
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

        public async Task UpdateHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                //update
                var content = JsonConvert.SerializeObject(holidaysRequest);
                await PutAsync("UpdateHolidaysRequest", content, true);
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

        public async Task DeleteHolidaysRequestAsync(long holidaysRequestId)
        {
            try
            {
                // The query name here is lower-case 'id', while the policy delete uses 'Id'.
                await DeleteAsync($"DeleteHolidaysRequest?id={holidaysRequestId}", true);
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

        public async Task ApproveRequestAsync(ApproveRejectRequestDTO approveRequest)
        {
            try
            {
                //update
                var content = JsonConvert.SerializeObject(approveRequest);
                // Approve and reject post the same ApproveRejectRequestDTO shape, and only the
                // endpoint name tells them apart.
                await PostAsync("ApproveRequest", content, true);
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

        public async Task RejectRequestAsync(ApproveRejectRequestDTO rejectRequest)
        {
            try
            {
                //update
                var content = JsonConvert.SerializeObject(rejectRequest);
                await PostAsync("RejectRequest", content, true);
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

        public async Task<List<UserDayHolidayStateListDTO>> HolidaysRequestAndApprovedByUsersAsync(List<long> users, DateTime fromDate, DateTime toDate)
        {
            try
            {

                // User ids are joined into a comma list, so ids 4 and 9 give 'commausers=4,9'. A
                // null list makes string.Join throw before any request is made.
                var commausers = string.Join(",", users);

                // FormattableString.Invariant formats every hole with the invariant culture. Each
                // date therefore becomes fourteen digits with no separators, in the order year,
                // month, day, 24-hour hour, minute, second, whatever the device locale.
                var content = await GetAsync(FormattableString.Invariant($"HolidaysRequestAndApprovedByUserIds?commausers={commausers}&fromDate={fromDate:yyyyMMddHHmmss}&toDate={toDate:yyyyMMddHHmmss}"), true);

                if (string.IsNullOrEmpty(content))
                    return null;
                else
                {
                    var deserialize = JsonConvert.DeserializeObject<List<UserDayHolidayStateListDTO>>(content);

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
