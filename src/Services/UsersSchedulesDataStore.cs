/*
 * Client for the users-schedules endpoints: variable weekly schedule templates, their assignment
 * to users, and day or interval work summaries. The constructor sets up the HttpClient in the same
 * way as the other data stores. Writes send their data either as a JSON DTO body or, for
 * assignment calls, as query parameters with an empty body. They ignore the response text, so a
 * caller learns of a failure only through an exception. Single-object reads return null on an
 * empty body, while list and template reads deserialize the body directly. The summary and
 * annual-template reads use paths that begin with "/api/UsersSchedules/" rather than a bare
 * endpoint name.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Services
{
    public class UsersSchedulesDataStore : BaseDataStore, IUsersSchedules
    {
        /// <summary>
        /// BaseURL ends in "UsersSchedules/". A factory client keeps its own base address when it
        /// has one; otherwise BaseURL is used.
        /// </summary>
        public UsersSchedulesDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "UsersSchedules/";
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

        /// <summary>
        /// Each day argument is a number of minutes, such as 480 for an eight-hour Monday or 0 for
        /// a day off. They are copied into the DTO as given, with no range check.
        /// </summary>
        public async Task AddVariableScheduleTemplateAsync(string name,
                                                           int mustWorkMinutesOnMonday,
                                                           int mustWorkMinutesOnTuesday,
                                                           int mustWorkMinutesOnWednesday,
                                                           int mustWorkMinutesOnThursday,
                                                           int mustWorkMinutesOnFriday,
                                                           int mustWorkMinutesOnSaturday,
                                                           int mustWorkMinutesOnSunday)
        {
            try
            {
                var usersSchedulesVariableDTO = new AddVariableScheduleTemplateDTO
                {
                    Name = name,
                    MustWorkMinutesOnMonday = mustWorkMinutesOnMonday,
                    MustWorkMinutesOnTuesday = mustWorkMinutesOnTuesday,
                    MustWorkMinutesOnWednesday = mustWorkMinutesOnWednesday,
                    MustWorkMinutesOnThursday = mustWorkMinutesOnThursday,
                    MustWorkMinutesOnFriday = mustWorkMinutesOnFriday,
                    MustWorkMinutesOnSaturday = mustWorkMinutesOnSaturday,
                    MustWorkMinutesOnSunday = mustWorkMinutesOnSunday
                };

                string content = JsonConvert.SerializeObject(usersSchedulesVariableDTO);
                // The string that PostAsync returns is not read. The task completes once the post
                // has been awaited.
                await PostAsync("AddVariableScheduleTemplate", content);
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

        public async Task AssignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            try
            {
                // Both ids go in the query string, and the body is the empty string.
                await PostAsync($"AssignUserToSchedule?assignedUserId={assignedUserId}&scheduleId={scheduleId}", "");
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

        public async Task DeleteScheduleTemplateAsync(long id)
        {
            try
            {
                // The path is only a query string, so the delete targets BaseURL itself with the
                // id as a parameter; id 7 becomes "?id=7".
                await DeleteAsync($"?id={id}");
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

        public async Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer()
        {
            try
            {
                // The body is deserialized directly, with no empty check, unlike the single-object
                // reads further down.
                return JsonConvert.DeserializeObject<List<GetAllSchedulesByCustomerRecordDTO>>(await GetAsync("GetAllByCustomer"));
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

        public async Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id)
        {
            try
            {
                // The id parameter is sent under the key userId. An empty body gives null instead
                // of a DTO.
                string content = await GetAsync($"GetScheduleTemplateAssignedToUser?userId={id}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<GetScheduleTemplateAssignedToUserDTO>(content);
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

        public async Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId)
        {
            try
            {
                // The reply is read as a JSON array of user ids.
                return JsonConvert.DeserializeObject<List<long>>(await GetAsync($"GetUsersAssignedToSchedule?userScheduleId={userScheduleId}"));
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

        public async Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id)
        {
            try
            {
                // The id is sent to GetVariableScheduleTemplateById, and the body is deserialized
                // with no empty check.
                return JsonConvert.DeserializeObject<GetVariableScheduleTemplateDTO>(await GetAsync($"GetVariableScheduleTemplateById?id={id}"));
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

        public async Task UnassignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            try
            {
                // This mirrors AssignUserToScheduleAsync, with the same query parameters and empty
                // body, against the unassign endpoint.
                await PostAsync($"UnassignUserToSchedule?assignedUserId={assignedUserId}&scheduleId={scheduleId}", "");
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

        public async Task UpdateVariableScheduleTemplateAsync(long id,
                                                              string name,
                                                              int mustWorkMinutesOnMonday,
                                                              int mustWorkMinutesOnTuesday,
                                                              int mustWorkMinutesOnWednesday,
                                                              int mustWorkMinutesOnThursday,
                                                              int mustWorkMinutesOnFriday,
                                                              int mustWorkMinutesOnSaturday,
                                                              int mustWorkMinutesOnSunday)
        {
            try
            {
                // The Id picks the template to change. The name and all seven day totals are sent
                // together as one DTO by PUT, so every day is replaced at once.
                var usersSchedulesVariableDTO = new UpdateVariableScheduleTemplateDTO()
                {
                    Id = id,
                    Name = name,
                    MustWorkMinutesOnMonday = mustWorkMinutesOnMonday,
                    MustWorkMinutesOnTuesday = mustWorkMinutesOnTuesday,
                    MustWorkMinutesOnWednesday = mustWorkMinutesOnWednesday,
                    MustWorkMinutesOnThursday = mustWorkMinutesOnThursday,
                    MustWorkMinutesOnFriday = mustWorkMinutesOnFriday,
                    MustWorkMinutesOnSaturday = mustWorkMinutesOnSaturday,
                    MustWorkMinutesOnSunday = mustWorkMinutesOnSunday
                };
                string content = JsonConvert.SerializeObject(usersSchedulesVariableDTO);
                // The PUT response is ignored, just as in AddVariableScheduleTemplateAsync.
                await PutAsync("UpdateVariableScheduleTemplate", content);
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

        public async Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(long userId,
                                                                                                       int year,
                                                                                                       int dayOfYear)
        {
            try
            {
                // This path starts with "/" and spells out the controller segment instead of a
                // bare endpoint name. The three values are appended as query parameters, for
                // example userId=5&year=2023&dayOfYear=60.
                string content = await GetAsync("/api/UsersSchedules/GetScheduleForSpecificDayOfYearInAnnualTemplate?" +
                                                $"userId={userId}" +
                                                $"&year={year}" +
                                                $"&dayOfYear={dayOfYear}");
                // An empty body gives null, so callers must handle a day with no schedule
                // returned.
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO>(content);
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

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayAsync(int year,
                                                                                         int dayOfYear)
        {
            try
            {
                // No userId is sent. GetSummaryCurrentUserWorkdayByUserAsync below calls a
                // different endpoint and names the user explicitly.
                string content = await GetAsync("/api/UsersSchedules/GetSummaryCurrentUserWorkday?" +
                                                $"year={year}" +
                                                $"&dayOfYear={dayOfYear}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<GetSummaryCurrentWorkdayDTO>(content);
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

        public async Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(long userId,
                                                  DateTime startDate,
                                                  DateTime endDate)
        {
            try
            {
                // The format gives 14 digits with no separators: year, month, day, 24-hour hour,
                // minute and second. A time of 14:05:09 therefore ends in "140509", and the
                // invariant culture keeps the digits and calendar independent of the device
                // locale.
                string stringStartDate = startDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string stringEndDate = endDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                // The two formatted strings are sent as fromDate and toDate. Nothing here checks
                // that startDate comes before endDate.
                string content = await GetAsync("/api/UsersSchedules/GetSummaryByUserInInterval?" +
                                                $"userId={userId}&fromDate={stringStartDate}&toDate={stringEndDate}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<GetSummaryByUserInIntervalDTO>(content);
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

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId, int year, int dayOfYear)
        {
            try
            {
                // This uses the GetSummaryCurrentWorkdayByUser endpoint with userId added to year
                // and dayOfYear. It returns the same DTO type, or null on an empty body.
                string content = await GetAsync("/api/UsersSchedules/GetSummaryCurrentWorkdayByUser?" +
                    $"userId={userId}" +
    $"&year={year}" +
    $"&dayOfYear={dayOfYear}");
                if (String.IsNullOrEmpty(content))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<GetSummaryCurrentWorkdayDTO>(content);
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
    }
}
