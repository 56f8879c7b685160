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
        private IUsersSchedules _userScheduleApiClient;

        public UsersSchedulesBL(IUsersSchedules userScheduleApiClient = null)
        {
            _userScheduleApiClient = userScheduleApiClient;
        }

        public async Task AddVariableScheduleTemplateAsync(string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday)
        {
            await _userScheduleApiClient.AddVariableScheduleTemplateAsync(name, mustWorkMinutesOnMonday, mustWorkMinutesOnTuesday, mustWorkMinutesOnWednesday, mustWorkMinutesOnThursday, mustWorkMinutesOnFriday, mustWorkMinutesOnSaturday, mustWorkMinutesOnSunday);
        }

        public async Task AssignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            await _userScheduleApiClient.AssignUserToScheduleAsync(assignedUserId, scheduleId);
        }

        public async Task DeleteScheduleTemplateAsync(long id)
        {
            await _userScheduleApiClient.DeleteScheduleTemplateAsync(id);
        }

        public async Task<List<GetAllSchedulesByCustomerRecordDTO>> GetAllByCustomer()
        {
            return await _userScheduleApiClient.GetAllByCustomer();
        }

        public async Task<List<long>> GetUsersAssignedToScheduleAsync(long userScheduleId)
        {
            return await _userScheduleApiClient.GetUsersAssignedToScheduleAsync(userScheduleId);
        }

        public async Task<GetVariableScheduleTemplateDTO> GetVariableScheduleTemplateAsync(long id)
        {
            return await _userScheduleApiClient.GetVariableScheduleTemplateAsync(id);
        }

        public async Task UnassignUserToScheduleAsync(long assignedUserId, long scheduleId)
        {
            await _userScheduleApiClient.UnassignUserToScheduleAsync(assignedUserId, scheduleId);
        }

        public async Task UpdateVariableScheduleTemplateAsync(long id, string name, int mustWorkMinutesOnMonday, int mustWorkMinutesOnTuesday, int mustWorkMinutesOnWednesday, int mustWorkMinutesOnThursday, int mustWorkMinutesOnFriday, int mustWorkMinutesOnSaturday, int mustWorkMinutesOnSunday)
        {
            await _userScheduleApiClient.UpdateVariableScheduleTemplateAsync(id, name, mustWorkMinutesOnMonday, mustWorkMinutesOnTuesday, mustWorkMinutesOnWednesday, mustWorkMinutesOnThursday, mustWorkMinutesOnFriday, mustWorkMinutesOnSaturday, mustWorkMinutesOnSunday);
        }

        public async Task<GetScheduleTemplateAssignedToUserDTO> GetScheduleTemplateAssignedToUserAsync(long id)
        {
            return await _userScheduleApiClient.GetScheduleTemplateAssignedToUserAsync(id);
        }

        public async Task<GetScheduleForSpecificDayOfYearInAnnualTemplateDTO> GetScheduleForSpecificDayOfYearInAnnualTemplateAsync(long userId, int year, int dayOfYear)
        {
            return await _userScheduleApiClient.GetScheduleForSpecificDayOfYearInAnnualTemplateDTO(userId, year, dayOfYear);
        }

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayAsync(int year, int dayOfYear)
        {
            return await _userScheduleApiClient.GetSummaryCurrentUserWorkdayAsync(year, dayOfYear);
        }

        public async Task<GetSummaryCurrentWorkdayDTO> GetSummaryCurrentUserWorkdayByUserAsync(long userId, int year, int dayOfYear)
        {
            return await _userScheduleApiClient.GetSummaryCurrentUserWorkdayByUserAsync(userId, year, dayOfYear);
        }

        public async Task<GetSummaryByUserInIntervalDTO> GetSummaryByUserInIntervalAsync(long userId, DateTime startDate, DateTime endDate)
        {
            return await _userScheduleApiClient.GetSummaryByUserInIntervalAsync(userId, startDate, endDate);
        }
    }
}
