/*
 * Declares the asynchronous time-record operations that Startup binds to TimeRecordsDataStore.
 * They cover queries by customer, user, workday and date range, pending change requests for whole
 * workdays, validation, and registering the start, pause, resumption and end of a workday. Every
 * member returns a Task, and the commands return Task<bool>.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ITimeRecords
    {
        /// <summary>
        /// Both LastX queries take only a count of records and return TimeRecordExtended lists.
        /// </summary>
        Task<List<TimeRecordExtended>> GetLastXByCustomerAsync(int numberRecords);
        Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords);
        Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId);
        Task<TimeRecord> GetTimeRecordByIdAsync(long timeRecordId);
        /// <summary>
        /// These four take a local start and end DateTime, two of them also take a userId, and all
        /// return TimeRecordWorkDay lists.
        /// </summary>
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByCustomerAsync(DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByAssignedUsersAsync(DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId);
        Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        /// <summary>
        /// Three lookups return UpdateTimeRecordsWorkdayDTO: the first is keyed by workday id, the
        /// other two by pending-request id.
        /// </summary>
        Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long workdayId);
        Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId);
        Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId);
        Task<int> GetNumberPendingRequestsByCustomerAsync();
        Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId);
        Task<List<TimeRecord>> GetTimeRecordsNotValidatedAsync();
        Task<bool> ValidateTimeRecordAsync(long timeRecordId);
        Task<bool> UnvalidateTimeRecordAsync(long timeRecordId);
        /// <summary>
        /// The four Register calls share the user id, local moment, GeoInformation and photo bytes;
        /// only the pause adds an EPauseReason and free-text extra information.
        /// </summary>
        Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData);
        Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData);
        Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, EPauseReason reason, string extraInformation, byte[] photoData);
        Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData);
        Task<bool> DeleteWorkdayAsync(long workdayId);
        Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval);
        Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync();
        Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId);
        /// <summary>
        /// Approval and rejection take only the pending-request id and return Task&lt;bool&gt;.
        /// </summary>
        Task<bool> ApprovePendingRequestAsync(long pendingRequestId);
        Task<bool> RejectPendingRequestAsync(long pendingRequestId);
        Task<bool> UpdateAsync(TimeRecord timeRecord);
        Task<bool> RenewToken();
    }
}
