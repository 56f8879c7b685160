/*
 * Forwards work leave type and approver calls to the IWorkLeaves store given at construction and
 * returns the awaited results unchanged. Only the customer lookup adds anything of its own: it
 * reads the customer id from the logged-in session rather than taking one as an argument.
 */
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class WorkLeavesBL
    {
        private IWorkLeaves workLeavesStore;

        public WorkLeavesBL(IWorkLeaves _workLeavesStore = null)
        {
            workLeavesStore = _workLeavesStore;
        }

        public async Task DeleteWorkLeaveAsync(long workLeaveId)
        {
            await workLeavesStore.DeleteWorkLeaveAsync(workLeaveId);
        }

        /// <summary>
        /// No approver id is passed, so the store decides whose approved users are listed.
        /// </summary>
        public async Task<List<long>> GetUsersByApproverAsync()
        {
            return await workLeavesStore.GetUsersByApproverAsync();
        }

        /// <summary>
        /// The bool result comes straight from the store; this class does not inspect it.
        /// </summary>
        public async Task<bool> InsertWorkLeaveAsync(WorkLeave workLeave)
        {
            return await workLeavesStore.InsertWorkLeaveAsync(workLeave);
        }

        /// <summary>
        /// The method name drops the Async suffix, but it still awaits IsApproverForWorkLeavesAsync
        /// on the store.
        /// </summary>
        public async Task<bool> IsApproverForWorkLeaves()
        {
            return await workLeavesStore.IsApproverForWorkLeavesAsync();
        }

        public async Task<bool> UpdateWorkLeaveAsync(WorkLeave workLeave)
        {
            return await workLeavesStore.UpdateWorkLeaveAsync(workLeave);
        }

        public async Task<bool> WorkLeaveAddWorkLeavesToRequesterUserAsync(WorkLeaveAddWorkLeavesToRequesterUserDTO workleavesTypes)
        {
            return await workLeavesStore.WorkLeaveAddWorkLeavesToRequesterUserAsync(workleavesTypes);
        }

        public async Task<bool> WorkLeaveAssignApproversToUserAsync(WorkLeaveAssignApproversToUserDTO workleavesApprovers)
        {
            return await workLeavesStore.WorkLeaveAssignApproversToUserAsync(workleavesApprovers);
        }

        public async Task<List<long>> WorkLeaveGetApproversByUserAsync(long userId)
        {
            return await workLeavesStore.WorkLeaveGetApproversByUserAsync(userId);
        }

        /// <summary>
        /// Reads SessionData.LoggedUser.CustomerId at call time, so a user must be logged in before
        /// this is called.
        /// </summary>
        public async Task<List<WorkLeave>> WorkLeaveGetByCustomerAsync()
        {
            return await workLeavesStore.WorkLeaveGetByCustomerAsync(SessionData.LoggedUser.CustomerId);
        }

        public async Task<List<WorkLeave>> WorkLeaveGetByUser(long userId)
        {
            return await workLeavesStore.WorkLeaveGetByUserAsync(userId);
        }
    }
}
