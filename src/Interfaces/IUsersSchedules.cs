/*
 * Declares the schedule-template operations that Startup binds to UsersSchedulesDataStore. They
 * cover creating, updating, deleting and listing templates, assigning users to them, and reading
 * per-day schedules and work summaries. Several of the commands return a plain Task with no
 * result.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IUsersSchedules
    {
        /// <summary>
        /// Takes seven minute counts, Monday through Sunday; for example, 480 on each weekday and 0
        /// at the weekend describes an eight-hour, five-day week.
        /// </summary>
        Task AddVariableScheduleTemplateAsync(string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday);
        Task AssignUserToScheduleAsync(long assignedUserId, long scheduleId);
        Task DeleteScheduleTemplateAsync(long id);
        Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer();
        Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id);
        Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId);
        Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id);
        Task UnassignUserToScheduleAsync(long assignedUserId, long scheduleId);
        Task UpdateVariableScheduleTemplateAsync(long id, string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday);
        /// <summary>
        /// Days are addressed by year and day of year; with DateTime.DayOfYear, which starts at 1,
        /// 1 February gives 32.
        /// </summary>
        Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(long userId, int year, int dayOfYear);
        Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayAsync(int year, int dayOfYear);
        Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(long userId, DateTime startDate, DateTime endDate);
        Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId, int year, int dayOfYear);
    }
}
