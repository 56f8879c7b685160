/*
 * Declares the asynchronous schedule operations a client offers on top of IBaseApiClient. They
 * create, update and delete variable schedule templates, assign users to schedules and unassign
 * them, and list schedules for the customer. They also read templates and assigned users, and read
 * per-day or per-interval work summaries. The template, delete and assignment calls return a bare
 * Task, so callers get no result value back from them. The other calls return DTOs or id lists.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IUsersSchedulesApiClient : IBaseApiClient
    {
        /// <summary>
        /// Minutes to work are passed as seven separate ints, one per weekday, Monday first and
        /// Sunday last.
        /// </summary>
        Task AddVariableScheduleTemplateAsync(
            string name,
            int mustWorkMinutesOnMonday,
            int mustWorkMinutesOnTuesday,
            int mustWorkMinutesOnWednesday,
            int mustWorkMinutesOnThursday,
            int mustWorkMinutesOnFriday,
            int mustWorkMinutesOnSaturday,
            int mustWorkMinutesOnSunday);

        /// <summary>
        /// Takes the same seven per-day minute values as the add call, plus the template id to
        /// change.
        /// </summary>
        Task UpdateVariableScheduleTemplateAsync(
            long id,
            string name,
            int mustWorkMinutesOnMonday,
            int mustWorkMinutesOnTuesday,
            int mustWorkMinutesOnWednesday,
            int mustWorkMinutesOnThursday,
            int mustWorkMinutesOnFriday,
            int mustWorkMinutesOnSaturday,
            int mustWorkMinutesOnSunday);

        Task DeleteScheduleTemplateAsync(long id);

        Task AssignUserToScheduleAsync(
            long assignedUserId,
            long scheduleId);

        Task UnassignUserToScheduleAsync(
            long assignedUserId,
            long scheduleId);

        Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer();

        Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id);

        Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId);

        Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id);

        /// <summary>
        /// Addresses a day by year and day-of-year number instead of a DateTime, as do the two
        /// workday summary methods below.
        /// </summary>
        Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(long userId, int year, int dayOfYear);

        Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkday(int year, int dayOfYear);
        Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId, int year, int dayOfYear);

        /// <summary>
        /// Unlike the per-day summaries above, this takes a start and an end DateTime for one user.
        /// </summary>
        Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(
            long userId,
            DateTime startDate,
            DateTime endDate);
    }
}
