/*
 * Declares the leave-request operations bound in Startup to WorkLeavesRequestDataStore. They cover
 * reads by id or by users and dates, badge counts, the active holiday and leave, and inserting,
 * updating, annotating and deleting requests.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IWorkLeavesRequest
    {
        Task<GetWorkLeavesRequestDTO> GetWorkLeaveRequestAsync(long id);
        /// <summary>
        /// isPaid and isJustificationSubmitted are optional and default to null; statuses are
        /// passed as a list of ints.
        /// </summary>
        Task<List<GetWorkLeavesRequestDTO>> GetWorkLeaveRequestGetByDatesUsersAsync(List<long> userIds, DateTime fromDate, DateTime toDate, List<int> statusList, bool? isPaid = null, bool? isJustificationSubmitted = null);
        Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync();
        Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId);
        Task<List<User>> WorkLeaveGetUsersByApproverAsync();
        Task<bool> InsertWorkLeaveRequestAsync(WorkLeaveRequest workLeaveRequest);
        Task<bool> UpdateWorkLeaveRequestAsync(WorkLeaveRequest workLeaveRequest);
        Task<bool> UpdateWorkLeaveRequestNoteAsync(WorkLeaveRequestNote workLeaveRequestNote);
        Task DeleteWorkLeaveRequestAsync(long workLeaveRequestId);
    }
}
