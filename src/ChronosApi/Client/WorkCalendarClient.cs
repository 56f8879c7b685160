/*
 * Creates, reads, updates and deletes work calendars through the inherited HTTP helpers. Insert
 * and update serialize the whole WorkCalendar object to JSON, while ids and years go in query
 * strings. Each read returns null instead of deserializing when the reply is null or empty.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class WorkCalendarClient : BaseApiClient, IWorkCalendarApiClient
    {
        public WorkCalendarClient()
        {
            BaseURL += "WorkCalendar/";
        }

        public async Task AddWorkCalendarAsync(Models.WorkCalendars.WorkCalendar workCalendar)
        {
            // The whole WorkCalendar is serialized as the POST body, and the reply is discarded.
            string serializedObject = JsonConvert.SerializeObject(workCalendar);

            await this.PostAsync($"InsertWorkCalendar", serializedObject);
        }

        public async Task<Models.WorkCalendars.WorkCalendar> GetWorkCalendarByIdAsync(long workCalendarId)
        {
            string response = await this.GetAsync($"GetWorkCalendarById?Id={workCalendarId}");

            // A null or empty reply reaches the caller as null rather than as a deserialization
            // attempt.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<Models.WorkCalendars.WorkCalendar>(response);
        }

        public async Task<Models.WorkCalendars.WorkCalendar> GetWorkCalendarAssignedToUserAsync(long userId)
        {
            // The query key is userid here, while the by-id lookup above uses Id.
            string response = await this.GetAsync($"GetWorkCalendarAssignedToUserId?userid={userId}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<Models.WorkCalendars.WorkCalendar>(response);
        }

        public async Task<Models.WorkCalendars.WorkCalendar> GetWorkCalendarAssignedToUserPerYearAsync(long userId, int year)
        {
            // The same user lookup with the year added to the query.
            string response = await this.GetAsync($"GetWorkCalendarAssignedToUserPerYear?userid={userId}&year={year}");

            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<Models.WorkCalendars.WorkCalendar>(response);
        }

        public async Task<List<Models.WorkCalendars.WorkCalendar>> GetAllWorkCalendarsAsync()
        {
            string response = await this.GetAsync($"GetWorkCalendarsByCustomerId");

            // Returns null, not an empty list, when the reply is empty, so callers must handle
            // both cases.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<List<RalleLia.ChronosApi.Models.WorkCalendars.WorkCalendar>>(response);
        }

        public async Task UpdateWorkCalendarAsync(Models.WorkCalendars.WorkCalendar workCalendar)
        {
            string serializedObject = JsonConvert.SerializeObject(workCalendar);

            await this.PutAsync($"UpdateWorkCalendar", serializedObject);
        }

        public async Task DeleteWorkCalendarAsync(long workCalendarId)
        {
            // A DELETE with the id in the query string; the reply is not returned.
            await this.DeleteAsync($"DeleteWorkCalendar?Id={workCalendarId}");
        }
    }
}
