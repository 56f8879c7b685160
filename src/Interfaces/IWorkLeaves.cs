/*
 * Declares work-leave operations bound in Startup to WorkLeavesDataStore. They cover approver
 * checks and lookups, leaves by user or customer, assigning leave types and approvers to users,
 * and inserting, updating and deleting leaves.
 */
using RalleLia.Models;
using RalleLia.Models.DTOs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IWorkLeaves
    {
        Task<bool> IsApproverForWorkLeavesAsync();
        Task<List<long>> GetUsersByApproverAsync();
        Task<List<WorkLeave>> WorkLeaveGetByUserAsync(long userId);
        Task<List<WorkLeave>> WorkLeaveGetByCustomerAsync(long customerId);
        Task<List<long>> WorkLeaveGetApproversByUserAsync(long userId);
        /// <summary>
        /// Both assignment calls take one DTO and return Task&lt;bool&gt;.
        /// </summary>
        Task<bool> WorkLeaveAddWorkLeavesToRequesterUserAsync(WorkLeaveAddWorkLeavesToRequesterUserDTO workleavesTypes);
        Task<bool> WorkLeaveAssignApproversToUserAsync(WorkLeaveAssignApproversToUserDTO workleavesApprovers);
        Task DeleteWorkLeaveAsync(long workLeaveId);
        Task<bool> UpdateWorkLeaveAsync(WorkLeave workLeave);
        Task<bool> InsertWorkLeaveAsync(WorkLeave workLeave);
    }
}
