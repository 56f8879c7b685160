/*
 * Client-side access to an HTTP API for work-leave requests and their notes, plus related
 * approver, badge and active-leave lookups. The constructor sets BaseURL and client, which are
 * inherited from BaseDataStore, before any method runs. Each method builds a path relative to that
 * base address and calls an inherited GetAsync, PostAsync, PutAsync or DeleteAsync helper, always
 * passing true. Read methods turn the returned JSON into models with Newtonsoft.Json and return
 * null when the body is null or empty. Write methods count a call as successful only when the
 * response is exactly an empty string.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class WorkLeavesRequestDataStore : BaseDataStore, IWorkLeavesRequest
    {
        #region Constructor

        /// <summary>
        /// With no factory, a plain HttpClient is created here; otherwise the named client is taken
        /// from the factory.
        /// </summary>
        public WorkLeavesRequestDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Holidays/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            // The base address is filled in when no factory was given or when the named client has
            // none configured. A factory client that already has a base address keeps it, and
            // BaseURL is then not applied to it.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                // BaseURL ends in a slash, so relative paths are appended to it. For example,
                // "WorkLeaveRequestInsert" resolves to ".../Holidays/WorkLeaveRequestInsert";
                // without the slash, Uri resolution would replace the last path segment instead.
                client.BaseAddress = new Uri($"{BaseURL}");
            }

        }
        #endregion

        #region HolidayWorkLeaveRequestGetDTO

        public async Task<GetWorkLeavesRequestDTO> GetWorkLeaveRequestAsync(long id)
        {

            GetWorkLeavesRequestDTO workLeaveRequest = null;


            // Both catch blocks in each method rethrow, so HTTP failures and JSON errors reach the
            // caller unchanged in type.
            try
            {
                string content = await GetAsync($"WorkLeaveRequestGetByIdIncludeWorkleave?id={id}", true);

                // An empty or null body means nothing was found, and null is returned without
                // deserializing.
                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                workLeaveRequest = JsonConvert.DeserializeObject<GetWorkLeavesRequestDTO>(content);



            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return workLeaveRequest;


        }


        public async Task<List<GetWorkLeavesRequestDTO>> GetWorkLeaveRequestGetByDatesUsersAsync(List<long> userIds, DateTime fromDate, DateTime toDate, List<int> statusList,
                bool? isPaid = null, bool? isJustificationSubmitted = null)
        {
            List<GetWorkLeavesRequestDTO> workLeaveRequest = null;

            try
            {
                // The ids become a comma-separated query value: [3, 7] gives "3,7", and an empty
                // list gives an empty value. A null list makes string.Join throw.
                string userIdsInString = string.Join(",", userIds);
                string statusListInString = string.Join(",", statusList);
                // A null filter is sent as an empty parameter. Otherwise bool.ToString gives
                // "True" or "False".
                string isJustificationSubmittedString = isJustificationSubmitted == null ? "" : isJustificationSubmitted.ToString();
                string isPaidString = isPaid == null ? "" : isPaid.ToString();

                // Dates use invariant formatting into 14 digits (year, month, day, hour, minute,
                // second) with no separators, so the current culture cannot change them. Every
                // parameter is always sent, even when its value is empty.
                string content = await GetAsync($"WorkLeaveRequestGetByDatesUsers?userIdsInString={userIdsInString}" +
                      FormattableString.Invariant($"&fromLocalDate={fromDate:yyyyMMddHHmmss}") +
                      FormattableString.Invariant($"&toLocalDate={toDate:yyyyMMddHHmmss}") +
                      $"&isJustificationSubmitted={isJustificationSubmittedString}" +
                      $"&statusListInString={statusListInString}" +
                      $"&isPaid={isPaidString}", true);


                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                workLeaveRequest = JsonConvert.DeserializeObject<List<GetWorkLeavesRequestDTO>>(content);


            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return workLeaveRequest;
        }


        public async Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync()
        {
            HolidaysWorkleavesBadges holidaysWorkleavesBadges = null;
            try
            {
                // The query always asks for totals only, which fills the badge counts.
                string content = await GetAsync($"GetPendingHolidaysAndWorkLeaves?returnOnlyTotals=true", true);

                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                holidaysWorkleavesBadges = JsonConvert.DeserializeObject<HolidaysWorkleavesBadges>(content);

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return holidaysWorkleavesBadges;
        }

        public async Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId)
        {

            GetHolidayAndWorkLeaveActiveDTO getHolidayAndWorkLeaveActiveDTO = null;

            try
            {
                string content = "";

                // A null userId selects the endpoint without a user parameter; any other value
                // selects the per-user endpoint.
                if (userId == null)
                    content = await GetAsync($"GetHolidayAndWorkLeaveActive", true);
                else
                    content = await GetAsync($"GetHolidayAndWorkLeaveActiveByUser?userId={userId}", true);

                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                getHolidayAndWorkLeaveActiveDTO = JsonConvert.DeserializeObject<GetHolidayAndWorkLeaveActiveDTO>(content);



            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }


            return getHolidayAndWorkLeaveActiveDTO;

        }



        #endregion


        public async Task<List<User>> WorkLeaveGetUsersByApproverAsync()
        {

            List<User> users = null;


            try
            {
                // This call takes no parameters, so the server decides which users are returned.
                string content = await GetAsync($"WorkLeaveGetUsersByApprover", true);

                if (string.IsNullOrEmpty(content))
                {
                    return null;
                }

                users = JsonConvert.DeserializeObject<List<User>>(content);

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return users;

        }

        public async Task<bool> InsertWorkLeaveRequestAsync(WorkLeaveRequest workLeaveRequest)
        {

            try
            {
                // The whole model is serialized as the request body.
                string msgBody = JsonConvert.SerializeObject(workLeaveRequest);

                string response = await PostAsync($"WorkLeaveRequestInsert", msgBody, true);
                // Only an empty response counts as success. Any other text, or null, returns false
                // rather than throwing.
                return response == "";

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        public async Task<bool> UpdateWorkLeaveRequestAsync(WorkLeaveRequest workLeaveRequest)
        {
            try
            {
                string msgBody = JsonConvert.SerializeObject(workLeaveRequest);

                // Updates use PUT with the same serialized body shape as inserts.
                string response = await PutAsync($"WorkLeaveRequestUpdate", msgBody, true);

                return response == "";

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        public async Task<bool> UpdateWorkLeaveRequestNoteAsync(WorkLeaveRequestNote workLeaveRequestNote)
        {
            try
            {
                string msgBody = JsonConvert.SerializeObject(workLeaveRequestNote);

                // The note is sent with POST to the notes-insert endpoint, and the same
                // empty-response rule decides the result.
                string response = await PostAsync($"WorkLeaveRequestNotesInsert", msgBody, true);

                return response == "";

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


        #region DeleteHolidayRequestAsync

        public async Task DeleteWorkLeaveRequestAsync(long workLeaveRequestId)
        {

            try
            {
                // Nothing is returned. Completing without an exception is the only sign that the
                // delete succeeded.
                await DeleteAsync($"WorkLeaveRequestDelete?Id={workLeaveRequestId}", true);

            }
            catch (Exceptions.RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion



    }
}
