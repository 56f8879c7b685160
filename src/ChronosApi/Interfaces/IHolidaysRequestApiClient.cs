/*
 * Client contract for holidays requests: per-year summaries, lists filtered by user or approver,
 * creating, updating and deleting a request, approving or rejecting it, and per-day holiday states
 * for a set of users over a date range. Add and update share UpdateHolidaysRequestDTO, and approve
 * and reject share ApproveRejectRequestDTO, so one DTO type feeds both actions of each pair. Year
 * filtering differs between members: the user list takes a list of years, while the summary,
 * approver and all-requests members take a single int year.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Models;

namespace RalleLia.ChronosApi.Interfaces
{
    /// <summary>
    /// Every member returns a Task, and the write members return a bare Task, so the task itself is
    /// their only failure signal. The range of HolidaysRequestAndApprovedByUsersAsync is typed
    /// System.DateTime in full because this file does not import System.
    /// </summary>
    public interface IHolidaysRequestApiClient : IBaseApiClient
    {

        // Request

        /// <summary>
        /// Gets the holidays requests summary by each state
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="year">The year.</param>
        /// <returns></returns>
        Task<HolidaysRequestSummaryDTO> GetHolidaysRequestSummaryByUserYear(long userId, int year);

        /// <summary>
        /// Gets all holidays requests asynchronous.
        /// </summary>
        /// <param name="year">The year if set to 0 returns all requests.</param>
        /// <returns></returns>
        Task<List<GetHolidaysRequestDTO>> GetAllHolidaysRequestsAsync(int year);

        /// <summary>
        /// Gets all holidays requests by user asynchronous.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="year">The year.</param>
        /// <returns></returns>
        Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByUserAsync(long userId, List<int> year);

        /// <summary>
        /// Gets all holidays requests by approver identifier.
        /// </summary>
        /// <param name="approverId">The approver identifier.</param>
        /// <param name="year">The year.</param>
        /// <returns></returns>
        Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByApproverAsync(long approverId, int year);

        /// <summary>
        /// Adds the holidays request asynchronous.
        /// Create a new holidays request in a Pending state
        /// </summary>
        /// <param name="holidaysRequest">The holidays request.</param>
        /// <returns></returns>
        Task AddHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest);

        /// <summary>
        /// Updates the holidays request asynchronous.
        /// </summary>
        /// <param name="holidaysRequest">The holidays request.</param>
        /// <returns></returns>
        Task UpdateHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest);

        /// <summary>
        /// Deletes the holidays request asynchronous.
        /// </summary>
        /// <param name="holidaysRequestId">The holidays request identifier.</param>
        /// <returns></returns>
        Task DeleteHolidaysRequestAsync(long holidaysRequestId);

        /// <summary>
        /// Approves the request asynchronous.
        /// </summary>
        /// <param name="approveRequest">The approve request.</param>
        /// <returns></returns>
        Task ApproveRequestAsync(ApproveRejectRequestDTO approveRequest);

        /// <summary>
        /// Rejects the request asynchronous.
        /// </summary>
        /// <param name="rejectRequest">The reject request.</param>
        /// <returns></returns>
        Task RejectRequestAsync(ApproveRejectRequestDTO rejectRequest);

        /// <summary>
        /// Holidays the request and approved by users asynchronous.
        /// </summary>
        /// <param name="users">The users.</param>
        /// <param name="fromDate">From date.</param>
        /// <param name="toDate">To date.</param>
        /// <returns></returns>
        Task<List<UserDayHolidayStateListDTO>> HolidaysRequestAndApprovedByUsersAsync(List<long> users, System.DateTime fromDate, System.DateTime toDate);
    }
}
