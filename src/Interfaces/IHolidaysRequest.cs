/*
 * Contract for holiday requests. It returns a per-user yearly summary and lists requests by year,
 * id, user or approver. It adds, updates, deletes, approves and rejects requests, and reports
 * badges, the active holiday or work leave, and per-day states for several users.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IHolidaysRequest
    {
        Task<HolidaysRequestSummaryDTO> GetHolidaysRequestSummaryByUserYear(long userId, int year);

        Task<List<GetHolidaysRequestDTO>> GetAllHolidaysRequestsAsync(int year);
        Task<GetHolidaysRequestDTO> GetHolidaysRequestsByIdAsync(long holidaysRequestsId);
        /// <summary>
        /// Takes a list of years, unlike the single int year of the other list calls.
        /// </summary>
        Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByUserAsync(long userId, List<int> year);
        Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByApproverAsync(long approverId, int year);
        Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync();
        /// <summary>
        /// userId is nullable, so callers may pass null here.
        /// </summary>
        Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId);
        Task AddHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest);
        Task UpdateHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest);
        Task DeleteHolidaysRequestAsync(long holidaysRequestId);
        Task ApproveRequestAsync(ApproveRejectRequestDTO approveRequest);
        Task RejectRequestAsync(ApproveRejectRequestDTO rejectRequest);
        /// <summary>
        /// Filters by a list of user ids and a from-to date range.
        /// </summary>
        Task<List<UserDayHolidayStateListDTO>> HolidaysRequestAndApprovedByUsersAsync(List<long> users, System.DateTime fromDate, System.DateTime toDate);
    }
}
