/*
 * Contract for holiday policies. It lists them all or by approver id, adds, updates or deletes
 * one, and fetches one by policy id or by user id. It also returns a user's holidays status and a
 * check result for a policy before insert or update.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IHolidays
    {
        Task<List<HolidaysPolicy>> GetAllPoliciesAsync();
        Task<List<HolidaysPolicy>> GetAllPoliciesByApproverAsync(long userId);
        Task AddPolicyAsync(HolidaysPolicy holidaysPolicy);
        Task UpdatePolicyAsync(HolidaysPolicy holidaysPolicy);
        Task DeletePolicyAsync(long holidaysPolicyId);
        Task<HolidaysPolicy> GetPolicyByIdAsync(long holidaysPolicyId);
        Task<HolidaysPolicy> GetPolicyByUserAsync(long userId);
        Task<HolidaysStatusDTO> GetHolidaysStatusByUserId(long userId);
        Task<HolidaysPolicyCheck> GetHolidaysPolicyCheckBeforeInsertUpdateAsync(HolidaysPolicy holidaysPolicy);
    }
}
