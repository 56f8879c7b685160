/*
 * Client for the work calendar endpoints under "WorkCalendar/", using the same HttpClient setup as
 * the other data stores. Writes serialize a whole WorkCalendar to JSON and send it by POST or PUT,
 * ignoring the response. Reads look up one calendar by its id, by user, or by user and year, and a
 * list by customer. Every read returns null when the body is empty.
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
    public class WorkCalendarsDataStore : BaseDataStore, IWorkCalendars
    {
        /// <summary>
        /// A factory client with its own base address keeps it. Otherwise BaseURL, ending in
        /// "WorkCalendar/", becomes the base address.
        /// </summary>
        public WorkCalendarsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "WorkCalendar/";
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

        public async Task AddWorkCalendarAsync(WorkCalendar workCalendar)
        {
            try
            {
                // The full model is serialized as is. The string PostAsync returns is discarded,
                // so failures reach the caller only as exceptions.
                string content = JsonConvert.SerializeObject(workCalendar);
                await PostAsync("InsertWorkCalendar", content);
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

        public async Task<WorkCalendar> GetWorkCalendarByIdAsync(long workCalendarId)
        {
            try
            {
                string response = await GetAsync($"GetWorkCalendarById?Id={workCalendarId}");
                if (String.IsNullOrEmpty(response))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<WorkCalendar>(response);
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

        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserAsync(long userId)
        {
            try
            {
                // The query key here is the lowercase "userid".
                string response = await GetAsync($"GetWorkCalendarAssignedToUserId?userid={userId}");
                if (String.IsNullOrEmpty(response))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<WorkCalendar>(response);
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

        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserPerYearAsync(long userId, int year)
        {
            try
            {
                // The user id and year are both sent in the query, so each year's assignment is
                // fetched separately.
                string response = await GetAsync($"GetWorkCalendarAssignedToUserPerYear?userid={userId}&year={year}");
                if (String.IsNullOrEmpty(response))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<WorkCalendar>(response);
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

        public async Task<List<WorkCalendar>> GetAllWorkCalendarsAsync()
        {
            try
            {
                // No id is sent by the client. An empty body gives null, not an empty list, so
                // callers must check for null before enumerating.
                string response = await GetAsync($"GetWorkCalendarsByCustomerId");
                if (String.IsNullOrEmpty(response))
                {
                    return null;
                }
                else
                {
                    return JsonConvert.DeserializeObject<List<WorkCalendar>>(response);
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

        public async Task UpdateWorkCalendarAsync(WorkCalendar workCalendar)
        {
            try
            {
                // The whole calendar is sent by PUT. The response is ignored, as it is for insert.
                string content = JsonConvert.SerializeObject(workCalendar);
                await PutAsync("UpdateWorkCalendar", content);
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

        public async Task DeleteWorkCalendarAsync(long workCalendarId)
        {
            try
            {
                // The id goes in the query under "Id". Nothing is returned.
                await DeleteAsync($"DeleteWorkCalendar?Id={workCalendarId}");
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
