/*
 * Wraps the schedule endpoints: it creates, updates and deletes variable schedule templates,
 * assigns users to them, and reads per-day and per-interval work summaries. Write methods
 * serialize a DTO to JSON or put ids in the query, call the inherited POST, PUT or DELETE helper
 * and ignore the reply. Read methods call GET and deserialize the JSON reply with Newtonsoft, and
 * most of them return null when the reply is null or empty. The class declares no fields; it only
 * extends the base address in its constructor.
 */
using RalleLia.Models;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class UsersSchedulesClient : BaseApiClient, IUsersSchedulesApiClient
    {
        public UsersSchedulesClient()
        {
            // Appends the UsersSchedules/ segment to the inherited base address for this instance.
            BaseURL += "UsersSchedules/";
        }

        public async Task AddVariableScheduleTemplateAsync(string name,
                                                           int mustWorkMinutesOnMonday,
                                                           int mustWorkMinutesOnTuesday,
                                                           int mustWorkMinutesOnWednesday,
                                                           int mustWorkMinutesOnThursday,
                                                           int mustWorkMinutesOnFriday,
                                                           int mustWorkMinutesOnSaturday,
                                                           int mustWorkMinutesOnSunday)
        {
            // Copies the seven per-day minute counts into the DTO; a 40-hour week could be passed
            // as 480 for Monday to Friday and 0 for Saturday and Sunday.
            AddVariableScheduleTemplateDTO request = new AddVariableScheduleTemplateDTO()
            {
                Name = name,
                MustWorkMinutesOnMonday = mustWorkMinutesOnMonday,
                MustWorkMinutesOnTuesday = mustWorkMinutesOnTuesday,
                MustWorkMinutesOnWednesday = mustWorkMinutesOnWednesday,
                MustWorkMinutesOnThursday = mustWorkMinutesOnThursday,
                MustWorkMinutesOnFriday = mustWorkMinutesOnFriday,
                MustWorkMinutesOnSaturday = mustWorkMinutesOnSaturday,
                MustWorkMinutesOnSunday= mustWorkMinutesOnSunday,
            };

            string serializedObject = JsonConvert.SerializeObject(request);

            // The reply is discarded, so the caller gets neither the new template's id nor a
            // success flag.
            await this.PostAsync($"AddVariableScheduleTemplate", serializedObject);
        }

        public async Task AssignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            // Both ids go in the query string and the POST body is empty.
            await this.PostAsync($"AssignUserToSchedule?assignedUserId={assignedUserId}&scheduleId={scheduleId}", "");
        }

        public async Task DeleteScheduleTemplateAsync(long id)
        {
            // The path holds no action name, only the query, so id 12 is sent as ?id=12.
            await this.DeleteAsync($"?id={id}");
        }

        public async Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer()
        {
            // No customer id is included in the request, and the reply goes to the deserializer
            // without an empty check.
            string response = await this.GetAsync("GetAllByCustomer");

            List<GetAllSchedulesByCustomerRecordDTO> schedules = JsonConvert.DeserializeObject<List<GetAllSchedulesByCustomerRecordDTO>>(response);

            return schedules;
        }

        public async Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id)
        {
            // The id parameter is sent under the query key userId.
            string response = await this.GetAsync($"GetScheduleTemplateAssignedToUser?userId={id}");

            // A null or empty reply returns null rather than reaching the deserializer.
            if(String.IsNullOrEmpty(response))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<GetScheduleTemplateAssignedToUserDTO>(response);
        }

        public async Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId)
        {
            string response = await this.GetAsync($"GetUsersAssignedToSchedule?userScheduleId={userScheduleId}");

            // Returns whatever the JSON array holds, so "[4,9]" gives ids 4 and 9; unlike the
            // single-object reads, there is no empty-reply check.
            return JsonConvert.DeserializeObject<List<long>>(response);
        }

        public async Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id)
        {
            // The action name carries a ById suffix, and this read has no empty-reply check,
            // unlike the other single-template lookup.
            string response = await this.GetAsync($"GetVariableScheduleTemplateById?id={id}");

            return JsonConvert.DeserializeObject<GetVariableScheduleTemplateDTO>(response);
        }

        public async Task UnassignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            // Unassignment is a POST with both ids in the query and an empty body, mirroring
            // AssignUserToScheduleAsync rather than using DeleteAsync.
            await this.PostAsync($"UnassignUserToSchedule?assignedUserId={assignedUserId}&scheduleId={scheduleId}",
                "");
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
            // Carries the same per-day fields as the add payload, plus the template Id.
            var dto = new UpdateVariableScheduleTemplateDTO()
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

            string serializedObject = JsonConvert.SerializeObject(dto);

            // Sent by PUT, and as with the add call the reply is ignored.
            await this.PutAsync($"UpdateVariableScheduleTemplate",
                serializedObject);
        }

        public async Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(long userId, 
                                                                                                                                  int year, 
                                                                                                                                  int dayOfYear)
        {
            // This read and the ones after it pass a path beginning with /api/UsersSchedules/
            // instead of a bare action name like the methods above.
            string response = await this.GetAsync($"/api/UsersSchedules/GetScheduleForSpecificDayOfYearInAnnualTemplate?userId={userId}&year={year}&dayOfYear={dayOfYear}");

            // A null or empty reply gives null; otherwise the start, end and pause list are
            // deserialized.
            if (String.IsNullOrEmpty(response))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO>(response);
        }

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkday(int year,
                                                                                             int dayOfYear)
        {
            // No user id is sent, unlike GetSummaryCurrentUserWorkdayByUserAsync, which adds
            // userId to the same year and dayOfYear query.
            string response = await this.GetAsync($"/api/UsersSchedules/GetSummaryCurrentUserWorkday?year={year}&dayOfYear={dayOfYear}");

            if(String.IsNullOrEmpty(response))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<GetSummaryCurrentWorkdayDTO>(response);
        }

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId,
                                                                                               int year,
                                                                                               int dayOfYear)
        {
            string response = await this.GetAsync($"/api/UsersSchedules/GetSummaryCurrentWorkdayByUser?userId={userId}&year={year}&dayOfYear={dayOfYear}");

            if (String.IsNullOrEmpty(response))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<GetSummaryCurrentWorkdayDTO>(response);
        }

        public async Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(long userId,
                                                                                         DateTime startDate,
                                                                                         DateTime endDate)
        {
            // The format uses a 24-hour clock with no separators or zone, so 9:05:03 PM ends in
            // 210503, and the DateTime's Kind is not transmitted.
            string startDateInString = startDate.ToString("yyyyMMddHHmmss");
            string endDateInString = endDate.ToString("yyyyMMddHHmmss");

            // Both bounds go out as fromDate and toDate in that compact fourteen-digit form.
            string response = await this.GetAsync($"/api/UsersSchedules/GetSummaryByUserInInterval?userId={userId}&fromDate={startDateInString}&toDate={endDateInString}");

            if (String.IsNullOrEmpty(response))
            {
                return null;
            }

            return JsonConvert.DeserializeObject<GetSummaryByUserInIntervalDTO>(response);
        }
    }
}
