/*
 * Stands in for the time-record service by implementing ITimeRecordApiClient with canned answers.
 * Methods that read data mostly await MockUtilities.SimulateLoad and then build fresh objects from
 * the current time or from the caller's start date. Results therefore move with the clock but
 * never depend on stored state. Writes, deletes and approval calls ignore their arguments and
 * report success. Pending-request lookups return null, zero or an empty list. No fields are kept,
 * so calls can be made in any order and one result never affects the next.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.ChronosApi.Models.AddOfflineWorkday;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    /// <summary>
    /// Can be used wherever ITimeRecordApiClient is expected; the empty constructor needs no
    /// configuration or token.
    /// </summary>
    public class MockTimeRecordApiClient : ITimeRecordApiClient
    {
        public MockTimeRecordApiClient()
        {
        }

        /// <summary>
        /// Returns true for any id, including zero or negative ones, once the simulated delay has
        /// passed. Nothing is removed, so a later read still returns the same canned records.
        /// </summary>
        public async Task<bool> DeleteAsync(long timeRecordId)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;
        }

        /// <summary>
        /// Ignores workDayId and reuses GetLastXByCustomer, so every workday yields the same two
        /// records, ids 1 and 2, whatever id is passed.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId)
        {
            // return records
            return await GetLastXByCustomer(10);
        }

        /// <summary>
        /// Builds one timeline anchored on localStartDate; localEndDate only sets the result's
        /// LocalEndDate and does not limit the entries. Traced from an 08:00 start, the entries are
        /// StartWorkday at 08:20, a breakfast pause at 09:20, an interval to 23:59:59, a day marker
        /// at midnight, ResumeWorkday at 08:00 the next day, EndWorkday at 11:00 and the end marker
        /// at 12:00. userId is not read and no delay is simulated.
        /// </summary>
        public async Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            // Create one time line
            TimeRecordTimeLine timeLine = new TimeRecordTimeLine();

            // Init timeline
            timeLine.LocalStartDate = localStartDate;
            timeLine.LocalEndDate = localEndDate;
            // Entries are added in chronological order, each interval starting where the previous
            // action or marker sits, so the list reads front to back as one continuous line.
            timeLine.Data = new List<TimeRecordTimeLineData>();

            // Add start timecard
            var start = new TimeRecordTimeLineStart();
            start.LocalStartDate = localStartDate;
            timeLine.Data.Add(start);

            // Add interval
            var interval1 = new TimeRecordTimeLineInterval();
            interval1.LocalStartDate = localStartDate;
            // The first 20 minutes are an interval with no action before clocking in.
            interval1.LocalEndDate = localStartDate.AddMinutes(20);
            timeLine.Data.Add(interval1);

            // Add action
            var action1 = new TimeRecordTimeLineAction();
            action1.LocalDateTime = localStartDate.AddMinutes(20);
            action1.Type = ETimeRecordType.StartWorkday;
            timeLine.Data.Add(action1);

            // Add interval
            var interval2 = new TimeRecordTimeLineInterval();
            interval2.LocalStartDate = action1.LocalDateTime;
            interval2.LocalEndDate = action1.LocalDateTime.AddHours(1);
            timeLine.Data.Add(interval2);

            // Add action
            var action2 = new TimeRecordTimeLineAction();
            // The breakfast pause begins one hour after StartWorkday, at localStartDate plus 80
            // minutes.
            action2.LocalDateTime = interval2.LocalEndDate;
            action2.Type = ETimeRecordType.PauseWorkday;
            action2.PauseReason = EPauseReason.Breakfast;
            timeLine.Data.Add(action2);

            // Add interval
            var interval3 = new TimeRecordTimeLineInterval();
            interval3.LocalStartDate = action2.LocalDateTime;
            // Runs to the last second of the pause's calendar day rather than for a fixed length.
            // If localStartDate plus 80 minutes crosses midnight, for example a 23:00 start, this
            // lands on 23:59:59 of the following day.
            interval3.LocalEndDate = new DateTime(action2.LocalDateTime.Year, action2.LocalDateTime.Month, action2.LocalDateTime.Day, 23, 59, 59);
            timeLine.Data.Add(interval3);

            // Add start day
            var startDay = new TimeRecordTimeLineStartDay();
            // One second after 23:59:59 is midnight of the next day, so the day marker sits
            // exactly where the previous interval ends.
            startDay.LocalDate = interval3.LocalEndDate.AddSeconds(1);
            timeLine.Data.Add(startDay);

            // Add interval
            var interval4 = new TimeRecordTimeLineInterval();
            interval4.LocalStartDate = startDay.LocalDate;
            // The pause spans the night and lasts until 8 hours past midnight, when the workday
            // resumes.
            interval4.LocalEndDate = startDay.LocalDate.AddHours(8);
            timeLine.Data.Add(interval4);

            // Add action
            var action3 = new TimeRecordTimeLineAction();
            action3.LocalDateTime = interval4.LocalEndDate;
            action3.Type = ETimeRecordType.ResumeWorkday;
            timeLine.Data.Add(action3);

            // Add interval
            var interval5 = new TimeRecordTimeLineInterval();
            interval5.LocalStartDate = action3.LocalDateTime;
            // Three working hours follow the resume before EndWorkday.
            interval5.LocalEndDate = interval5.LocalStartDate.AddHours(3);
            timeLine.Data.Add(interval5);

            // Add action
            var action4 = new TimeRecordTimeLineAction();
            action4.LocalDateTime = interval5.LocalEndDate;
            action4.Type = ETimeRecordType.EndWorkday;
            timeLine.Data.Add(action4);

            // Add interval
            var interval6 = new TimeRecordTimeLineInterval();
            interval6.LocalStartDate = action4.LocalDateTime;
            // A trailing hour after EndWorkday leads up to the end marker.
            interval6.LocalEndDate = interval6.LocalStartDate.AddHours(1);
            timeLine.Data.Add(interval6);

            // Add end
            var end = new TimeRecordTimeLineEnd();
            // The end marker always falls at noon on the day after the pause begins; for an 08:00
            // start that is noon of the following day.
            end.LocalEndDate = interval6.LocalEndDate;
            timeLine.Data.Add(end);

            // Return
            return timeLine;
        }

        /// <summary>
        /// numberRecords is not read. Two records are returned: a StartWorkday from one day ago and
        /// an EndWorkday at the current time, both with UserId 1 but with different user names.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetLastXByCustomer(int numberRecords)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // Create a list of logs
            var log1 = new TimeRecordExtended();
            log1.Id = 1;
            log1.UserId = 1;
            log1.UserName = "John";
            // Times come from DateTime.Now at the moment of the call, so repeated calls return
            // different timestamps.
            log1.LocalTime = DateTime.Now.AddDays(-1);
            log1.Type = ETimeRecordType.StartWorkday;

            var log2 = new TimeRecordExtended();
            log2.Id = 2;
            log2.UserId = 1;
            log2.UserName = "Peter";
            log2.LocalTime = DateTime.Now;
            log2.Type = ETimeRecordType.EndWorkday;

            // Return them
            return new List<TimeRecordExtended>() { log1, log2 };
        }

        /// <summary>
        /// Ignores the user and the range and returns twelve records for user 1, newest first. From
        /// oldest to newest they repeat Start, Pause, Resume and End three times. The first cycle
        /// is at 55, 50, 49 and 43 hours ago, the second at 40, 32, 25 and 17, and the third at 12,
        /// 7 and 4 hours and 5 minutes ago. The pause reasons are doctor, lunch and breakfast, in
        /// that order.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();          

            /// Create a list of logs
            var log1 = new TimeRecordExtended();
            log1.Id = 1;
            log1.UserId = 1;
            log1.UserName = "John";
            // Each record reads DateTime.Now separately, so the gaps between records can differ
            // from the nominal offsets by the ticks that pass between reads.
            log1.LocalTime = DateTime.Now.AddMinutes(-5);
            log1.Type = ETimeRecordType.EndWorkday;

            var log2 = new TimeRecordExtended();
            log2.Id = 2;
            log2.UserId = 1;
            log2.UserName = "John";
            log2.LocalTime = DateTime.Now.AddHours(-4);
            log2.Type = ETimeRecordType.ResumeWorkday;

            var log3 = new TimeRecordExtended();
            log3.Id = 3;
            log3.UserId = 1;
            log3.UserName = "John";
            log3.LocalTime = DateTime.Now.AddHours(-7);
            log3.Type = ETimeRecordType.PauseWorkday;
            log3.PauseReason = EPauseReason.Breakfast;

            var log4 = new TimeRecordExtended();
            log4.Id = 4;
            log4.UserId = 1;
            log4.UserName = "John";
            log4.LocalTime = DateTime.Now.AddHours(-12);
            log4.Type = ETimeRecordType.StartWorkday;

            var log5 = new TimeRecordExtended();
            log5.Id = 5;
            log5.UserId = 1;
            log5.UserName = "John";
            log5.LocalTime = DateTime.Now.AddHours(-17);
            log5.Type = ETimeRecordType.EndWorkday;

            var log6 = new TimeRecordExtended();
            log6.Id = 6;
            log6.UserId = 1;
            log6.UserName = "John";
            log6.LocalTime = DateTime.Now.AddHours(-25);
            log6.Type = ETimeRecordType.ResumeWorkday;

            var log7 = new TimeRecordExtended();
            log7.Id = 7;
            log7.UserId = 1;
            log7.UserName = "John";
            log7.LocalTime = DateTime.Now.AddHours(-32);
            log7.Type = ETimeRecordType.PauseWorkday;
            log7.PauseReason = EPauseReason.Lunch;

            var log8 = new TimeRecordExtended();
            log8.Id = 8;
            log8.UserId = 1;
            log8.UserName = "John";
            log8.LocalTime = DateTime.Now.AddHours(-40);
            log8.Type = ETimeRecordType.StartWorkday;

            var log9 = new TimeRecordExtended();
            log9.Id = 9;
            log9.UserId = 1;
            log9.UserName = "John";
            log9.LocalTime = DateTime.Now.AddHours(-43);
            log9.Type = ETimeRecordType.EndWorkday;

            var log10 = new TimeRecordExtended();
            log10.Id = 10;
            log10.UserId = 1;
            log10.UserName = "John";
            log10.LocalTime = DateTime.Now.AddHours(-49);
            log10.Type = ETimeRecordType.ResumeWorkday;

            var log11 = new TimeRecordExtended();
            log11.Id = 11;
            log11.UserId = 1;
            log11.UserName = "John";
            log11.LocalTime = DateTime.Now.AddHours(-50);
            log11.Type = ETimeRecordType.PauseWorkday;
            log11.PauseReason = EPauseReason.Doctor;

            var log12 = new TimeRecordExtended();
            log12.Id = 12;
            log12.UserId = 1;
            log12.UserName = "John";
            log12.LocalTime = DateTime.Now.AddHours(-55);
            log12.Type = ETimeRecordType.StartWorkday;

            // Return them
            return new List<TimeRecordExtended>() { log1, log2, log3, log4, log5, log6, log7, log8, log9, log10, log11, log12};

        }

        /// <summary>
        /// Discards both dates and delegates to the per-user method with user 1 and the current
        /// time. That method also ignores its arguments, so the result is the same two workdays.
        /// </summary>
        public Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByCustomerAsync(DateTime localStartDate, DateTime localEndDate)
        {
            return GetTimeRecordWorkdayByUserAsync(1, DateTime.Now, DateTime.Now);
        }

        /// <summary>
        /// Returns two closed workdays for user 1 whatever the arguments are. One runs from today's
        /// midnight to now, the other from yesterday's midnight to the same time yesterday.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            // After the delay, both records are built fresh on each call. Their duration and
            // percentage fields are fixed numbers, not derived from StartDate and EndDate.
            await MockUtilities.SimulateLoad();

            // Create workdays
            var result = new List<TimeRecordWorkDay>();

            // Today
            var today = new TimeRecordWorkDay
            {
                DurationInSeconds = 300,
                Username = "Test user",
                EndDate = DateTime.Now ,
                Id = 1,
                IsOpen = false,
                LastPauseStartDate = default,
                LastResumeDate = default,
                PauseDurationInSeconds = 100,
                PausePercentage = 10,
                StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                UserId = 1,
                WorkingDurationInSeconds = 200,
                WorkingPercentage = 90,
                UserPhoto = "photo1.png"
            };

            // Yesterday
            var yesterday = DateTime.Now.AddDays(-1);
            var middleday = new TimeRecordWorkDay
            {
                DurationInSeconds = 120,         
                EndDate = yesterday,
                Username = "Test user",
                Id = 1,
                IsOpen = false,
                LastPauseStartDate = default,
                LastResumeDate = default,
                PauseDurationInSeconds = 100,
                PausePercentage = 10,
                StartDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day),
                UserId = 1,
                WorkingDurationInSeconds = 200,
                WorkingPercentage = 70,
                UserPhoto = "photo1.png"
            };

            // Return the workdays
            result.Add(today);
            // Today is added before yesterday, so the list runs newest first.
            result.Add(middleday);
            return result;

        }

        /// <summary>
        /// userId and the range are not read. The body repeats GetTimeRecordWorkdayByUserAsync, so
        /// it returns the same two workdays with the same values.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            await MockUtilities.SimulateLoad();

            // Create workdays
            var result = new List<TimeRecordWorkDay>();

            // Today
            var today = new TimeRecordWorkDay
            {
                DurationInSeconds = 300,
                Username = "Test user",
                EndDate = DateTime.Now,
                Id = 1,
                IsOpen = false,
                LastPauseStartDate = default,
                LastResumeDate = default,
                PauseDurationInSeconds = 100,
                PausePercentage = 10,
                StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                UserId = 1,
                WorkingDurationInSeconds = 200,
                WorkingPercentage = 90,
                UserPhoto = "photo1.png"
            };

            // Yesterday
            var yesterday = DateTime.Now.AddDays(-1);
            var middleday = new TimeRecordWorkDay
            {
                DurationInSeconds = 120,
                EndDate = yesterday,
                Username = "Test user",
                Id = 1,
                IsOpen = false,
                LastPauseStartDate = default,
                LastResumeDate = default,
                PauseDurationInSeconds = 100,
                PausePercentage = 10,
                StartDate = new DateTime(yesterday.Year, yesterday.Month, yesterday.Day),
                UserId = 1,
                WorkingDurationInSeconds = 200,
                WorkingPercentage = 70,
                UserPhoto = "photo1.png"
            };

            // Return the workdays
            result.Add(today);
            result.Add(middleday);
            return result;

        }

        /// <summary>
        /// Accepts any user, time, location and photo, including null photoData, since none of them
        /// is read. It reports success after the delay without keeping anything.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;

        }

        /// <summary>
        /// Like the start call, every argument is ignored and true is returned after the delay.
        /// </summary>
        public async Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;
        }

        /// <summary>
        /// The pause reason and extra information are not read, so every reason succeeds the same
        /// way.
        /// </summary>
        public async Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, EPauseReason reason, string extraInformation, GeoInformation geoInformation, byte[] photoData)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;

        }

        /// <summary>
        /// Resuming succeeds whether or not a pause was registered before, since no state is
        /// tracked.
        /// </summary>
        public async Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, GeoInformation geoInformation, byte[] photoData)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;

        }

        /// <summary>
        /// The token is discarded, so the mock behaves the same whether or not this is called
        /// first.
        /// </summary>
        public void SetAccessToken(string accessToken)
        {
            // Do nothing
        }

        /// <summary>
        /// Returns true for any record, including null, since timeRecord is never read.
        /// </summary>
        public async Task<bool> UpdateAsync(TimeRecord timeRecord)
        {
            // Simulate loading
            await MockUtilities.SimulateLoad();

            // return ok
            return true;

        }

        /// <summary>
        /// Completes at once with true and no simulated delay, unlike the other write methods.
        /// </summary>
        public Task<bool> UpdateCompleteWorkdayAsync(UpdateTimeRecordsWorkdayDTO updatecompleteworkday)
        {
            return Task.FromResult(true);
        }

        public Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval)
        {
            // Also returns an already completed true task with no delay, whatever the DTO holds.
            return Task.FromResult(true);
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long workdayId)
        {
            // Returns null for every workday after the delay, so callers see no pending edit.
            await MockUtilities.SimulateLoad();
            return null;
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            // Passes the pending-request id on as a workday id; either way the result is null.
            return await GetUpdateCompleteWorkdayPendingRequestByWorkdayId(pendingRequestId);
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            // Returns null for any id after the delay.
            await MockUtilities.SimulateLoad();
            return null;
        }

        public async Task<int> GetNumberPendingRequestsByCustomerAsync()
        {
            await MockUtilities.SimulateLoad();
            // The count is zero, matching the empty list from GetPendingRequestsByCustomerAsync.
            return 0;
        }

         public async Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync()
        {
            await MockUtilities.SimulateLoad();
            // Returns a new empty list rather than null, so callers can enumerate it directly.
            return new List<TimeRecordPendingRequest>();
        }

        public async Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId)
        {
            // Returns null for any id after the delay.
            await MockUtilities.SimulateLoad();
            return null;
        }

        public async Task<bool> ApprovePendingRequestAsync(long pendingRequestId)
        {
            // Reports success for any id, even though this client never lists a pending request.
            await MockUtilities.SimulateLoad();
            return true;
        }

        public async Task<bool> RejectPendingRequestAsync(long pendingRequestId)
        {
            // Rejecting also reports success for any id after the delay.
            await MockUtilities.SimulateLoad();
            return true;
        }
    }
}
