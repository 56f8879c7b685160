/*
 * Forwards schedule template and workday summary calls to the IUsersSchedules store given at
 * construction, awaiting each one and returning its result unchanged. Templates are added,
 * updated, deleted and assigned to or removed from users through it. The summary and day lookups
 * address a day as a year plus a day of that year, or as a pair of dates.
 */
using RalleLia.Models;
using RalleLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class UsersSchedulesBL
    {
        private IUsersSchedules _usersSchedulesStore;

        public UsersSchedulesBL(IUsersSchedules usersSchedulesStore = null)
        {
            _usersSchedulesStore = usersSchedulesStore;
        }

        /// <summary>
        /// The seven minute counts are the work required on each weekday, in Monday-to-Sunday
        /// order. They are all plain ints, so a swapped argument still compiles; for example, 480
        /// for Monday means eight hours on Mondays.
        /// </summary>
        public async Task AddVariableScheduleTemplateAsync(string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday)
        {
            await _usersSchedulesStore.AddVariableScheduleTemplateAsync(name, mustWorkMinutesOnMonday, mustWorkMinutesOnTuesday, mustWorkMinutesOnWednesday, mustWorkMinutesOnThursday, mustWorkMinutesOnFriday, mustWorkMinutesOnSaturday, mustWorkMinutesOnSunday);
        }

        public async Task AssignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            await _usersSchedulesStore.AssignUserToScheduleAsync(assignedUserId, scheduleId);
        }

        public async Task DeleteScheduleTemplateAsync(long id)
        {
            await _usersSchedulesStore.DeleteScheduleTemplateAsync(id);
        }

        /// <summary>
        /// It has no Async suffix, but it awaits the store like the rest.
        /// </summary>
        public async Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer()
        {
            return await _usersSchedulesStore.GetAllByCustomer();
        }

        public async Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId)
        {
            return await _usersSchedulesStore.GetUsersAssignedToScheduleAsync(userScheduleId);
        }

        public async Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id)
        {
            return await _usersSchedulesStore.GetVariableScheduleTemplateAsync(id);
        }

        /// <summary>
        /// Removes the user and schedule link that AssignUserToScheduleAsync creates for the same
        /// pair of ids.
        /// </summary>
        public async Task UnassignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            await _usersSchedulesStore.UnassignUserToScheduleAsync(assignedUserId, scheduleId);
        }

        /// <summary>
        /// Takes the same seven weekday minute counts, in the same order as the add method, plus
        /// the id of the template to overwrite.
        /// </summary>
        public async Task UpdateVariableScheduleTemplateAsync(long id, string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday)
        {
            await _usersSchedulesStore.UpdateVariableScheduleTemplateAsync(id, name, mustWorkMinutesOnMonday, mustWorkMinutesOnTuesday, mustWorkMinutesOnWednesday, mustWorkMinutesOnThursday, mustWorkMinutesOnFriday, mustWorkMinutesOnSaturday, mustWorkMinutesOnSunday);
        }

        public async Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id)
        {
            return await _usersSchedulesStore.GetScheduleTemplateAssignedToUserAsync(id);
        }

        /// <summary>
        /// The store member called here ends in DTO rather than Async; dayOfYear counts within the
        /// given year, so 1 is the first day of that year.
        /// </summary>
        public async Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateAsync(long userId, int year, int dayOfYear)
        {
            return await _usersSchedulesStore.GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(userId, year, dayOfYear);
        }

        /// <summary>
        /// Unlike the ByUser variant below, no user id is passed, so the store decides whose
        /// workday is summarized.
        /// </summary>
        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayAsync(int year, int dayOfYear)
        {
            return await _usersSchedulesStore.GetSummaryCurrentUserWorkdayAsync(year, dayOfYear);
        }

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId, int year, int dayOfYear)
        {
            return await _usersSchedulesStore.GetSummaryCurrentUserWorkdayByUserAsync(userId, year, dayOfYear);
        }

        /// <summary>
        /// Both dates go through unchanged, so whether the interval includes its end days is
        /// decided by the store.
        /// </summary>
        public async Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(long userId, DateTime startDate, DateTime endDate)
        {
            return await _usersSchedulesStore.GetSummaryByUserInIntervalAsync(userId, startDate, endDate);
        }
    }
}
