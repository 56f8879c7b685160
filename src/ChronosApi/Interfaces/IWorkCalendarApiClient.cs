/*
 * Declares asynchronous create, read, update and delete calls for WorkCalendar objects on top of
 * IBaseApiClient.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IWorkCalendarApiClient : IBaseApiClient
    {
        Task AddWorkCalendarAsync(WorkCalendar workCalendar);

        Task<WorkCalendar> GetWorkCalendarByIdAsync(long workCalendarId);

        Task<WorkCalendar> GetWorkCalendarAssignedToUserAsync(long userId);

        /// <summary>
        /// Takes a year in addition to the user id, unlike the lookup just above.
        /// </summary>
        Task<WorkCalendar> GetWorkCalendarAssignedToUserPerYearAsync(long userId, int year);

        Task<List<WorkCalendar>> GetAllWorkCalendarsAsync();

        Task UpdateWorkCalendarAsync(WorkCalendar workCalendar);

        Task DeleteWorkCalendarAsync(long workCalendarId);

    }
}
