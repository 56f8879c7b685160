/*
 * Forwards work calendar creation, lookup, listing, update and deletion to the IWorkCalendars
 * store given at construction. Each call is awaited, and the store's result is returned unchanged.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class WorkCalendarsBL
    {
        private IWorkCalendars _workCalendarsStore;

        /// <summary>
        /// The store is optional in the signature, but every method calls through it, so one must
        /// be supplied.
        /// </summary>
        public WorkCalendarsBL(IWorkCalendars workCalendarsStore = null)
        {
            _workCalendarsStore = workCalendarsStore;
        }

        public async Task AddWorkCalendarAsync(WorkCalendar workCalendar)
        {
            await _workCalendarsStore.AddWorkCalendarAsync(workCalendar);
        }

        public async Task<WorkCalendar> GetWorkCalendarByIdAsync(long workCalendarId)
        {
            return await _workCalendarsStore.GetWorkCalendarByIdAsync(workCalendarId);
        }

        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserAsync(long userId)
        {
            return await _workCalendarsStore.GetWorkCalendarAssignedToUserAsync(userId);
        }

        /// <summary>
        /// Adds a year to the user lookup above, for users whose assigned calendar depends on the
        /// year.
        /// </summary>
        public async Task<WorkCalendar> GetWorkCalendarAssignedToUserPerYearAsync(long userId, int year)
        {
            return await _workCalendarsStore.GetWorkCalendarAssignedToUserPerYearAsync(userId, year);
        }

        public async Task<List<WorkCalendar>> GetAllWorkCalendarsAsync()
        {
            return await _workCalendarsStore.GetAllWorkCalendarsAsync();
        }

        public async Task UpdateWorkCalendarAsync(WorkCalendar workCalendar)
        {
            await _workCalendarsStore.UpdateWorkCalendarAsync(workCalendar);
        }


        public async Task DeleteWorkCalendarAsync(long workCalendarId)
        {
            await _workCalendarsStore.DeleteWorkCalendarAsync(workCalendarId);
        }

    }
}
