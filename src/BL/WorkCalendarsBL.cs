using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class WorkCalendarsBL
    {
        private IWorkCalendars _workCalendarApiClient;

        public WorkCalendarsBL(IWorkCalendars workCalendarApiClient = null)
        {
            _workCalendarApiClient = workCalendarApiClient;
        }

        public async Task AddWorkCalendarAsync(WorkCalendar workCalendar)
        {
            await _workCalendarApiClient.AddWorkCalendarAsync(workCalendar);
        }

        public async Task<WorkCalendar> GetWorkCalendarByIdAsync(long workCalendarId)
        {
            return await _workCalendarApiClient.GetWorkCalendarByIdAsync(workCalendarId);
        }

        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserAsync(long userId)
        {
            return await _workCalendarApiClient.GetWorkCalendarAssignedToUserAsync(userId);
        }

        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserPerYearAsync(long userId, int year)
        {
            return await _workCalendarApiClient.GetWorkCalendarAssignedToUserPerYearAsync(userId, year);
        }

        public async Task<List<WorkCalendar>> GetAllWorkCalendarsAsync()
        {
            return await _workCalendarApiClient.GetAllWorkCalendarsAsync();
        }

        public async Task UpdateWorkCalendarAsync(WorkCalendar workCalendar)
        {
            await _workCalendarApiClient.UpdateWorkCalendarAsync(workCalendar);
        }


        public async Task DeleteWorkCalendarAsync(long workCalendarId)
        {
            await _workCalendarApiClient.DeleteWorkCalendarAsync(workCalendarId);
        }

    }
}
