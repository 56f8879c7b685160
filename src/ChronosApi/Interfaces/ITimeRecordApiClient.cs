/*
 * Client contract for time records and workdays. It registers start, pause, resume and end events
 * for a user with location and photo data, and reads records and workdays by user, customer or
 * assigned users over local date ranges. It also edits, validates and deletes records. Pending
 * requests are counted, listed, read by kind, and then approved or rejected by id.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Models.AddOfflineWorkday;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface ITimeRecordApiClient: IBaseApiClient
    {
        /// <summary>
        /// The four Register members share userId, a local time, GeoInformation and photo bytes;
        /// only pause adds a reason and extra text.
        /// </summary>
        Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData);
        Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData);
        Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, EPauseReason reason, string extraInformation, GeoInformation geoInformation, byte[] photoData);
        Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData);
        Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<bool> UpdateAsync(TimeRecord timeRecord);
        Task<TimeRecord> GetTimeRecordByIdAsync(long timeRecordId);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByCustomerAsync(DateTime localStartDate, DateTime localEndDate);
        /// <summary>
        /// GetLastXByCustomer and GetLastXByAssignedUsersAsync take a record count instead of a
        /// date range.
        /// </summary>
        Task<List<TimeRecordExtended>> GetLastXByCustomer(int numberRecords);
        Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords);
        Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId);
        Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByAssignedUsersAsync(DateTime localStartDate, DateTime localEndDate);
        /// <summary>
        /// Adds a whole workday at once from AddOfflineWorkdayDTO rather than through the Register
        /// calls.
        /// </summary>
        Task AddOfflineWorkdayAsync(AddOfflineWorkdayDTO dto);
        Task<bool> DeleteWorkdayAsync(long workdayId);
        Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId);
        Task<List<TimeRecord>> GetTimeRecordsNotValidatedAsync();
        Task<bool> ValidateTimeRecordAsync(long timeRecordId);
        Task<bool> UnvalidateTimeRecordAsync(long timeRecordId);
        Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId);
        /// <summary>
        /// Two ways to replace a workday's records: one with the records only, and one that also
        /// carries work intervals.
        /// </summary>
        Task<bool> UpdateCompleteWorkdayAsync(UpdateTimeRecordsWorkdayDTO updatecompleteworkday);
        Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval);
        /// <summary>
        /// Three readers return the same UpdateTimeRecordsWorkdayDTO: one by workday id for a
        /// pending update, and two by pending request id, for an update or for an addition.
        /// </summary>
        Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long workdayId);
        Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId);
        Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId);
        Task<int> GetNumberPendingRequestsByCustomerAsync();
        Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync();
        Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId);
        /// <summary>
        /// Approve and reject take the same pending request id that the readers above use.
        /// </summary>
        Task<bool> ApprovePendingRequestAsync(long pendingRequestId);
        Task<bool> RejectPendingRequestAsync(long pendingRequestId);
    }
}
