/*
 * Hands every leave-policy request to an injected IHolidays store. These requests read one policy
 * by id or by user, list all policies or an approver's, add, update and delete policies, check a
 * policy before saving, and read a user's leave balance. Each method makes one awaited store call
 * and returns its result as is; nothing is cached or validated here. Both catch clauses rethrow,
 * so every store exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;

namespace RalleLia.BL
{
    #region public class HolidaysBL
    public class HolidaysBL
    {
        #region Private Attributes
        /// <summary>
        /// Set once by the constructor and never null-checked, so a store has to be supplied before
        /// any method runs.
        /// </summary>
        private IHolidays holidaysStore;
        #endregion

        #region Public Constructors
        public HolidaysBL(IHolidays _holidaysStore = null)
        {
            this.holidaysStore = _holidaysStore;
        }
        #endregion

        #region Public Override Methods: Get
        public async Task<HolidaysPolicy> GetPolicyByIdAsync(long holidaysPolicyId)
        {
            try
            {
                return await holidaysStore.GetPolicyByIdAsync(holidaysPolicyId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Looks the policy up through the user id rather than the policy id that
        /// GetPolicyByIdAsync takes.
        /// </summary>
        public async Task<HolidaysPolicy> GetPolicyByUserAsync(long userId)
        {
            try
            {
                return await holidaysStore.GetPolicyByUserAsync(userId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the user's leave status DTO; the name lacks the Async suffix, yet it is awaited
        /// like the others.
        /// </summary>
        public async Task<HolidaysStatusDTO> GetHolidaysStatusByUserId(long userId)
        {
            try
            {
                return await holidaysStore.GetHolidaysStatusByUserId(userId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<HolidaysPolicy>> GetAllPoliciesAsync()
        {
            try
            {
                return await holidaysStore.GetAllPoliciesAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// userId is passed to the store as the approver to filter policies by.
        /// </summary>
        public async Task<List<HolidaysPolicy>> GetAllPoliciesByApproverAsync(long userId)
        {
            try
            {
                return await holidaysStore.GetAllPoliciesByApproverAsync(userId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// No check runs before the insert; GetHolidaysPolicyCheckBeforeInsertUpdateAsync is a
        /// separate call the caller makes first if it wants the result.
        /// </summary>
        public async Task AddPolicyAsync(HolidaysPolicy holidaysPolicy)
        {
            try
            {
                await holidaysStore.AddPolicyAsync(holidaysPolicy);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task UpdatePolicyAsync(HolidaysPolicy holidaysPolicy)
        {
            try
            {
                await holidaysStore.UpdatePolicyAsync(holidaysPolicy);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Deletion is by id only, so the caller needs the policy's id, not the whole object.
        /// </summary>
        public async Task DeletePolicyAsync(long holidaysPolicyId)
        {
            try
            {
                await holidaysStore.DeletePolicyAsync(holidaysPolicyId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the policy under edit to the store and returns its HolidaysPolicyCheck; nothing is
        /// saved by this call in this layer.
        /// </summary>
        public async Task<HolidaysPolicyCheck> GetHolidaysPolicyCheckBeforeInsertUpdateAsync(HolidaysPolicy holidaysPolicy)
        {
            try
            {
                return await holidaysStore.GetHolidaysPolicyCheckBeforeInsertUpdateAsync(holidaysPolicy);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
    #endregion
}
