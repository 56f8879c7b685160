/*
 * Client contract for holidays policies: listing all policies or those of an approver, adding,
 * updating and deleting them, fetching one by id or by assigned user, and reading a user's
 * holidays status. GetHolidaysPolicyCheckBeforeInsertUpdateAsync takes the same HolidaysPolicy
 * that AddPolicyAsync and UpdatePolicyAsync take, so a policy can be checked before it is saved.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Models;

namespace RalleLia.ChronosApi.Interfaces
{
    /// <summary>
    /// Extends IBaseApiClient, so SetAccessToken is available on the same instance. Every member is
    /// asynchronous, and the add, update and delete members return a bare Task, so a failure from
    /// them can only surface through the awaited task, never as a return value.
    /// </summary>
    public interface IHolidaysApiClient : IBaseApiClient
    {
        // Policies

        /// <summary>
        /// Gets all policies defined in the customer
        /// </summary>
        /// <returns></returns>
        Task<List<HolidaysPolicy>> GetAllPoliciesAsync();

        ///<summary>
        ///Gets all policies assigned holidays policy assigned = annual day policy or shifts 
        ///</summary>
        ///<returns></returns>
        Task<List<HolidaysPolicy>> GetAllPoliciesByApproverAsync(long userId);

        /// <summary>
        /// Adds the holidays policy. Returns LongError.
        /// </summary>
        /// <param name="holidaysPolicy">The holidays policy.</param>
        /// <returns></returns>
        Task AddPolicyAsync(HolidaysPolicy holidaysPolicy);

        /// <summary>
        /// Updates the policy. Returns LongError
        /// </summary>
        /// <param name="holidaysPolicy">The holidays policy.</param>
        /// <returns></returns>
        Task UpdatePolicyAsync(HolidaysPolicy holidaysPolicy);

        /// <summary>
        /// Deletes the policy. Returns LongError
        /// </summary>
        /// <param name="holidaysPolicyId">The holidays policy identifier.</param>
        /// <returns></returns>
        Task DeletePolicyAsync(long holidaysPolicyId);

        /// <summary>
        /// Gets the policy by policy identifier.
        /// </summary>
        /// <param name="holidaysPolicyId">The holidays policy identifier.</param>
        /// <returns></returns>
        Task<HolidaysPolicy> GetPolicyByIdAsync(long holidaysPolicyId);

        /// <summary>
        /// Gets the policy assigned to a user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        Task<HolidaysPolicy> GetPolicyByUserAsync(long userId);

        /// <summary>
        /// Gets holidays status by user identifier.(Used by @HolidaysRequests)
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns></returns>
        Task<HolidaysStatusDTO> GetHolidaysStatusByUserId(long userId);


        /// <summary>
        /// Gets th holidays policy  check before insert update asynchronous.
        /// </summary>
        /// <param name="holidaysPolicy">The holidays policy.</param>
        /// <returns></returns>
        Task<HolidaysPolicyCheck> GetHolidaysPolicyCheckBeforeInsertUpdateAsync(HolidaysPolicy holidaysPolicy);
    }
}
