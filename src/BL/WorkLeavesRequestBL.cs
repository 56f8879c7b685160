/*
 * Forwards leave and holiday request calls to the IWorkLeavesRequest store given at construction.
 * Lookups, badges, deletion and the approver's user list each map to one store call. Saving is the
 * one place that chooses between two store calls, based on whether the request already has an id.
 */
using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class WorkLeavesRequestBL
    {
        private IWorkLeavesRequest workLeavesRequestStore;

        public WorkLeavesRequestBL(IWorkLeavesRequest _workLeavesRequestStore = null)
        {
            workLeavesRequestStore = _workLeavesRequestStore;
        }

        /// <summary>
        /// A null userId is passed on as null, leaving the store to pick the user.
        /// </summary>
        public async Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId = null)
        {
            return await workLeavesRequestStore.GetHolidayAndWorkLeaveActiveAsync(userId);
        }

        public async Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync()
        {
            return await workLeavesRequestStore.GetHolidaysWorkleavesBadgesAsync();
        }

        public async Task<GetWorkLeavesRequestDTO> GetWorkLeaveRequestAsync(long id)
        {
            return await workLeavesRequestStore.GetWorkLeaveRequestAsync(id);
        }

        /// <summary>
        /// Null for isPaid or isJustificationSubmitted is passed on unchanged, which lets the store
        /// skip that filter.
        /// </summary>
        public async Task<List<GetWorkLeavesRequestDTO>> GetWorkLeaveRequestGetByDatesUsersAsync(List<long> userIds, DateTime fromDate, DateTime toDate, List<int> statusList, bool? isPaid = null, bool? isJustificationSubmitted = null)
        {
            return await workLeavesRequestStore.GetWorkLeaveRequestGetByDatesUsersAsync(userIds, fromDate, toDate, statusList, isPaid, isJustificationSubmitted);
        }

        public async Task<List<User>> WorkLeaveGetUsersByApproverAsync()
        {
            return await workLeavesRequestStore.WorkLeaveGetUsersByApproverAsync();
        }

        public async Task WorkLeaveRequestDelete(long workLeaveRequestId)
        {
            await workLeavesRequestStore.DeleteWorkLeaveRequestAsync(workLeaveRequestId);
        }

        /// <summary>
        /// Inserts a request that has no id yet, else updates it with its status and note.
        /// </summary>
        public async Task<bool> WorkLeaveRequestUpdate(WorkLeaveRequest workLeaveRequest)
        {
            // A null Id and an Id of 0 both become 0 here and take the insert path; for example,
            // an Id of 42 goes to the update below.
            if (workLeaveRequest.Id.GetValueOrDefault() == 0)
                return await workLeavesRequestStore.InsertWorkLeaveRequestAsync(workLeaveRequest);
            return await workLeavesRequestStore.UpdateWorkLeaveRequestAsync(workLeaveRequest);
        }
    }
}
