/*
 * Business layer for time tracking that mostly forwards calls to the injected time-record API
 * client and adds local work on top. Each of the four clock actions (start, end, pause, resume)
 * fetches location data first and sends it with the optional photo. Only on success does it update
 * the shared logged user's workday status and last timestamp and count one rating event in
 * RateStatus. The shorter overloads fill in the logged user's id or the current local time. Two
 * internal methods turn workday lists into per-day groups, and a few reads convert raw records to
 * TimeRecordExtended or replace null with an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.ChronosApi.Models.AddOfflineWorkday;
using RalleLia.ChronosApi.Models.Exceptions;
using RalleLia.Dependencies;
using Xamarin.Forms;

namespace RalleLia.BL
{

    /// <summary>
    /// Group holding the workdays that start on one calendar day. DateInText is the culture's short
    /// date, used as the group key, and DateOrder is the start of the first workday placed in the
    /// group.
    /// </summary>
    internal class TimeRecordWorkDayGroup : ObservableCollection<TimeRecordWorkDay>
    {
        public string DateInText { get; set; }
        public DateTime DateOrder { get; set; }
    }


    /// <summary>
    /// Each instance uses one API client and one GlobalVariables. It reads that object's LoggedUser
    /// for default ids and the location setting, and it updates LoggedUser after successful clock
    /// actions, so a logged-in user must be present before any clock action or parameterless
    /// overload runs.
    /// </summary>
    public class TimeRecordBL
    {
        private ITimeRecordApiClient _iTimeRecordApiClient;
        private GlobalVariables _gv;

        public TimeRecordBL(ITimeRecordApiClient iTimeRecordApiClient, GlobalVariables gv)
        {
            _iTimeRecordApiClient = iTimeRecordApiClient;
            _gv = gv;
        }

        //NOTE:
        //   this call could be done by any user.
        //   the api checks the user id associated to token and the requests
        public async Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            return await _iTimeRecordApiClient.GetTimeRecordByUserAsync(userId, localStartDate, localEndDate);
        }

        public async Task<List<TimeRecordExtended>> GetLastXByCustomer(int numberRecords)
        {
            return await _iTimeRecordApiClient.GetLastXByCustomer(numberRecords);
        }

        public async Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords)
        {
            return await _iTimeRecordApiClient.GetLastXByAssignedUsersAsync(numberRecords);
        }

        /// <summary>
        /// The window starts exactly seven days before the current local time, not at midnight;
        /// called at 15:00, it starts at 15:00 seven days earlier and ends now.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetMyTimeRecordsLastWeek()
        {
            return await _iTimeRecordApiClient.GetTimeRecordByUserAsync(_gv.LoggedUser.Id, DateTime.Now.AddDays(-7), DateTime.Now);
        }

        /// <summary>
        /// Permission is requested on every call, even when the user's profile turns location off.
        /// The profile flag then decides whether a real position is read or whether an empty
        /// GeoInformation with NotAuthorized as its source is sent instead.
        /// </summary>
        private async Task<GeoInformation> GetLocationInformationAsync()
        {
            await DependencyService.Get<IAppPermissions>().RequestLocationPermissionsAsync();

            GeoInformation geoInfo = null;
            if (_gv.LoggedUser.RequestLocationOnTimeRecord)
            {
                geoInfo = await LocationUtils.GetLocationInformationAsync(false);
            }
            else
            {
                geoInfo = new GeoInformation();
                geoInfo.Source = ELocationSource.NotAuthorized;
            }


            return geoInfo;
        }

        public async Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, byte[] photoData)
        {
            // Location is gathered before the API call, so a slow position lookup delays the start
            // registration itself.
            GeoInformation geoInfo = await GetLocationInformationAsync();

            bool bRes = await _iTimeRecordApiClient.RegisterStartWorkdayAsync(userId, localDateTime, geoInfo, photoData);

            // Local state changes only after the server accepts the record; on false, LoggedUser
            // keeps its previous status and timestamps. Each success counts as one event toward
            // the rating prompt.
            if (bRes)
            {
                _gv.LoggedUser.LastStartWorkdayDateLocal = localDateTime;
                _gv.LoggedUser.WorkdayStatus = EWorkDayStatus.Working;
                RateStatus.Instance.RegisterEvent(1);
            }

            return bRes;
        }
        /// <summary>
        /// Shortcut for the logged-in user clocking in now. DateTime.Now is local time, which
        /// matches the local timestamps the full overload stores.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(byte[] photoData = null)
        {
            return await RegisterStartWorkdayAsync(_gv.LoggedUser.Id, DateTime.Now, photoData);
        }

        /// <summary>
        /// Registers for a given user at the current time. On success the logged user's cached
        /// status is still updated, because the full overload writes to LoggedUser regardless of
        /// userId.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(long userId, byte[] photoData = null)
        {
            return await RegisterStartWorkdayAsync(userId, DateTime.Now, photoData);
        }


        //End Work Day
        public async Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, byte[] photoData)
        {
            GeoInformation geoInfo = await GetLocationInformationAsync();

            bool bRes = await _iTimeRecordApiClient.RegisterEndWorkdayAsync(userId, localDateTime, geoInfo, photoData);

            if (bRes)
            {
                // Ending the day sets the status to NotWorking and records the end time; the last
                // start time is left as it was.
                _gv.LoggedUser.LastEndWorkdayDateLocal = localDateTime;
                _gv.LoggedUser.WorkdayStatus = EWorkDayStatus.NotWorking;
                RateStatus.Instance.RegisterEvent(1);
            }

            return bRes;
        }
        public async Task<bool> RegisterEndWorkdayAsync(byte[] photoData = null)
        {
            return await RegisterEndWorkdayAsync(_gv.LoggedUser.Id, DateTime.Now, photoData);
        }

        public async Task<bool> RegisterEndWorkdayAsync(long userId, byte[] photoData = null)
        {
            return await RegisterEndWorkdayAsync(userId, DateTime.Now, photoData);
        }

        //Pauses
        public async Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, EPauseReason reason, string extraInformation, byte[] photoData)
        {
            // Same flow as start and end, except that the pause reason and the free-text extra
            // information go to the server along with the location and photo.
            GeoInformation geoInfo = await GetLocationInformationAsync();

            bool bRes = await _iTimeRecordApiClient.RegisterPauseWorkdayAsync(userId, localDateTime, reason, extraInformation, geoInfo, photoData);

            if (bRes)
            {
                // Only the pause start is cached here. The matching end time is written by
                // RegisterResumeWorkdayAsync, which also switches the status back to Working.
                _gv.LoggedUser.LastStartPauseDateLocal = localDateTime;
                _gv.LoggedUser.WorkdayStatus = EWorkDayStatus.Paused;
                RateStatus.Instance.RegisterEvent(1);
            }

            return bRes;
        }
        public async Task<bool> RegisterPauseWorkdayAsync(EPauseReason reason, string extraInfo, byte[] photoData = null)
        {
            return await RegisterPauseWorkdayAsync(_gv.LoggedUser.Id, DateTime.Now, reason, extraInfo, photoData);
        }

        public async Task<bool> RegisterPauseWorkdayAsync(long userId, EPauseReason reason, string extraInfo, byte[] photoData = null)
        {
            return await RegisterPauseWorkdayAsync(userId, DateTime.Now, reason, extraInfo, photoData);
        }

        public async Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, byte[] photoData)
        {
            GeoInformation geoInfo = await GetLocationInformationAsync();

            bool bRes = await _iTimeRecordApiClient.RegisterResumeWorkdayAsync(userId, localDateTime, geoInfo, photoData);

            if (bRes)
            {
                _gv.LoggedUser.LastEndPauseDateLocal = localDateTime;
                _gv.LoggedUser.WorkdayStatus = EWorkDayStatus.Working;
                RateStatus.Instance.RegisterEvent(1);
            }

            return bRes;
        }
        public async Task<bool> RegisterResumeWorkdayAsync(byte[] photoData = null)
        {
            return await RegisterResumeWorkdayAsync(_gv.LoggedUser.Id, DateTime.Now, photoData);
        }

        public async Task<bool> RegisterResumeWorkdayAsync(long userId, byte[] photoData = null)
        {
            return await RegisterResumeWorkdayAsync(userId, DateTime.Now, photoData);
        }

        //NOTE:
        //   this call could be done by any user.
        //   the api checks the user id associated to token and the requests
        public Task<bool> UpdateAsync(TimeRecord timeRecord)
        {
            // The client's task is returned without awaiting it, so a synchronous throw from the
            // client escapes at call time instead of being stored in the returned task.
            return _iTimeRecordApiClient.UpdateAsync(timeRecord);
        }


        /// <summary>
        /// A null userId selects the workdays of the whole customer; any value restricts the query
        /// to that user.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayAsync(long? userId, DateTime localStartDate, DateTime localEndDate)
        {
            if (userId == null)
            {
                return await _iTimeRecordApiClient.GetTimeRecordWorkdayByCustomerAsync(localStartDate, localEndDate);
            }

            return await _iTimeRecordApiClient.GetTimeRecordWorkdayByUserAsync(userId.Value, localStartDate, localEndDate);
        }

        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            return await _iTimeRecordApiClient.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userId, localStartDate, localEndDate);
        }


        /// <summary>
        /// Each row is compared only with the current group, so the list must already be ordered by
        /// start date for each day to get a single group. For example, rows starting 3 May 09:00, 3
        /// May 14:00 and 4 May 08:00 give two groups, while 3 May, 4 May, 3 May would give three. A
        /// null list yields an empty collection.
        /// </summary>
        internal async Task<ObservableCollection<TimeRecordWorkDayGroup>> GetTimeRecordWorkdayGroupByDayAsync(long? userId, DateTime localStartDate, DateTime localEndDate)
        {

            var list = await GetTimeRecordWorkdayAsync(userId, localStartDate, localEndDate);

            ObservableCollection<TimeRecordWorkDayGroup> collection = new ObservableCollection<TimeRecordWorkDayGroup>();
            TimeRecordWorkDayGroup group = null;

            if (list != null)
            {
                foreach (var row in list)
                {
                    // Keys use the current culture's "d" short-date format, so rows from the same
                    // day share a key whatever their time of day.
                    if (group == null || group.DateInText != row.StartDate.ToString("d"))
                    {
                        group = new TimeRecordWorkDayGroup();
                        group.DateInText = row.StartDate.ToString("d");
                        group.DateOrder = row.StartDate;

                        collection.Add(group);
                    }

                    group.Add(row);
                }
            }

            return collection;
        }

        public async Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            return await _iTimeRecordApiClient.GetInTimeLineAsync(userId, localStartDate, localEndDate);
        }

        public async Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId)
        {
            return await _iTimeRecordApiClient.GetByWorkDayAsync(workDayId);
        }

        public async Task AddOfflineWorkdayAsync(AddOfflineWorkdayDTO dto)
        {
            await _iTimeRecordApiClient.AddOfflineWorkdayAsync(dto);
        }

        /// <summary>
        /// Fetches the plain record by id and wraps it as TimeRecordExtended. A null from the
        /// client is passed on as null rather than raising an exception.
        /// </summary>
        public async Task<TimeRecordExtended> GetByTimeRecordId(long timeRecordId)
        {
            TimeRecord timeRecord = await _iTimeRecordApiClient.GetTimeRecordByIdAsync(timeRecordId);
            if (timeRecord != null)
            {
                return TimeRecordExtended.FromTimeRecord(timeRecord);
            }

            return null;
        }


        /// <summary>
        /// Same grouping as GetTimeRecordWorkdayGroupByDayAsync, applied to the assigned-users
        /// query, and the same ordering rule holds.
        /// </summary>
        internal async Task<ObservableCollection<TimeRecordWorkDayGroup>> GetTimeRecordWorkdayByAssignedUsersGroupByDayAsync(DateTime localStartDate, DateTime localEndDate)
        {
            var list = await _iTimeRecordApiClient.GetTimeRecordWorkDayByAssignedUsersAsync(localStartDate, localEndDate);

            ObservableCollection<TimeRecordWorkDayGroup> collection = new ObservableCollection<TimeRecordWorkDayGroup>();
            TimeRecordWorkDayGroup group = null;

            if (list != null)
            {
                foreach (var row in list)
                {
                    if (group == null || group.DateInText != row.StartDate.ToString("d"))
                    {
                        group = new TimeRecordWorkDayGroup();
                        group.DateInText = row.StartDate.ToString("d");
                        group.DateOrder = row.StartDate;

                        collection.Add(group);
                    }

                    group.Add(row);
                }
            }

            return collection;
        }

        public async Task<bool> DeleteWorkdayAsync(long workdayId)
        {
            return await _iTimeRecordApiClient.DeleteWorkdayAsync(workdayId);
        }

        public async Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId)
        {
            return await _iTimeRecordApiClient.GetTimeRecordHistoryById(timeRecordId);
        }

        /// <summary>
        /// A null response becomes an empty list, so callers can iterate without a null check.
        /// Otherwise each record is converted one by one, keeping the server's order.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetTimeRecordsNotValidatedAsync()
        {
            List<TimeRecord> results = await _iTimeRecordApiClient.GetTimeRecordsNotValidatedAsync();

            if (results == null)
                return new List<TimeRecordExtended>();

            List<TimeRecordExtended> lstResults = new List<TimeRecordExtended>();

            foreach (var _row in results)
            {
                lstResults.Add(TimeRecordExtended.FromTimeRecord(_row));

            }
            return lstResults;
        }

        public async Task<bool> ValidateTimeRecordAsync(long timeRecordId)
        {
            return await _iTimeRecordApiClient.ValidateTimeRecordAsync(timeRecordId);
        }

        public async Task<bool> UnvalidateTimeRecordAsync(long timeRecordId)
        {
            return await _iTimeRecordApiClient.UnvalidateTimeRecordAsync(timeRecordId);
        }

        public async Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId)
        {
            return await _iTimeRecordApiClient.GetCurrentWorkDayAsync(userId);
        }

        /// <summary>
        /// Like UpdateAsync, these two methods hand back the client's task without awaiting it.
        /// </summary>
        public Task<bool> UpdateCompleteWorkdayAsync(UpdateTimeRecordsWorkdayDTO updatecompleteworkday)
        {
            return _iTimeRecordApiClient.UpdateCompleteWorkdayAsync(updatecompleteworkday);
        }

        public Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval)
        {
            return _iTimeRecordApiClient.InsertUpdateCompleteWorkdayWithWorkintervalsAsync(updatetimerecordsworkdaywithworkinterval);
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long woorkdayId)
        {
            return await _iTimeRecordApiClient.GetUpdateCompleteWorkdayPendingRequestByWorkdayId(woorkdayId);
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            return await _iTimeRecordApiClient.GetUpdateCompleteWorkdayPendingRequest(pendingRequestId);
        }
        public async Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            return await _iTimeRecordApiClient.GetAddCompleteWorkdayPendingRequest(pendingRequestId);
        }

        /// <summary>
        /// The remaining methods pass straight through to the client for the pending-request
        /// workflow. They count and list the customer's requests, read one request of a given kind,
        /// and approve or reject a request by id.
        /// </summary>
        public async Task<int> GetNumberPendingRequestsByCustomerAsync()
        {
            return await _iTimeRecordApiClient.GetNumberPendingRequestsByCustomerAsync();
        }

        public async Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync()
        {
            return await _iTimeRecordApiClient.GetPendingRequestsByCustomerAsync();
        }

        public async Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId)
        {
            return await _iTimeRecordApiClient.GetDeleteWorkdayPendingRequestAsync(pendingRequestId);
        }

        public async Task<bool> ApprovePendingRequestAsync(long pendingRequestId)
        {
            return await _iTimeRecordApiClient.ApprovePendingRequestAsync(pendingRequestId);
        }

        public async Task<bool> RejectPendingRequestAsync(long pendingRequestId)
        {
            return await _iTimeRecordApiClient.RejectPendingRequestAsync(pendingRequestId);
        }
    }
}
