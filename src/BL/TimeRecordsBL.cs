/*
 * Coordinates time-record operations by forwarding most calls to the injected record store and
 * passing on whatever it raises. The clock events (start, pause, resume and end) follow one path:
 * get a location through GetLocationInformationAsync, reject the event when the user must report a
 * location but none is authorized, send the event to the store, and on success update the
 * session's logged user and call RateStatus. GetUserStatusForTimeRecords builds a status object in
 * five ordered steps against the holiday, user, project, customer and record stores, and each step
 * is retried on its own. Two grouping methods turn flat workday lists into per-day collections for
 * display.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.DTOs;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RalleLia.BL
{
    public class TimeRecordsBL
    {
        /// <summary>
        /// Main record store; nearly every method here forwards to it, and the status method also
        /// reads the current workday from it.
        /// </summary>
        private ITimeRecords timeRecordsStore;
        private AuthenticationBL authenticationBL;
        private IMyProjects myProjectsStore;
        private IMyCustomers myCustomersStore;
        private IUsers usersStore;
        private IAssistedTimeRecords assistedTimeRecordsStore;
        /// <summary>
        /// Queried only in the first step of GetUserStatusForTimeRecords.
        /// </summary>
        private IHolidaysRequest holidaysRequestStore;

        /// <summary>
        /// Every dependency defaults to null and no method checks for it, so a caller must pass
        /// each store that the methods it calls use. GetUserStatusForTimeRecords, for example,
        /// needs the holiday, user, project, customer and record stores.
        /// </summary>
        public TimeRecordsBL(ITimeRecords _timeRecordsStore = null, AuthenticationBL _authenticationBL = null, IMyProjects _myProjectsStore = null, IMyCustomers _myCustomersStore = null, IUsers _usersStore = null, IAssistedTimeRecords _assistedTimeRecordsStore = null, IHolidaysRequest _holidaysRequestStore = null)
        {
            timeRecordsStore = _timeRecordsStore;
            authenticationBL = _authenticationBL;
            myProjectsStore = _myProjectsStore;
            myCustomersStore = _myCustomersStore;
            holidaysRequestStore = _holidaysRequestStore;
            usersStore = _usersStore;
            assistedTimeRecordsStore= _assistedTimeRecordsStore;
        }

        /// <summary>
        /// Builds the status in a fixed order: holiday or leave flag, user, default project, that
        /// project's customer name, then total pause time in the current workday. Each step has its
        /// own loop of at most three attempts with a two-second wait after every failed one. A step
        /// that keeps failing therefore costs about six seconds, then DidntHaveGoodCoverage is
        /// thrown and the later steps never run.
        /// </summary>
        public async Task<GetUserStatusForTimeRecordsDTO> GetUserStatusForTimeRecords(long userId)
        {
            try
            {
                GetUserStatusForTimeRecordsDTO dto = new GetUserStatusForTimeRecordsDTO();

                // loaded marks the current step as done and xTry counts its attempts; both are
                // reset before each later step, so every step gets a fresh three attempts.
                bool loaded = false;
                int xTry = 0;

                do
                {
                    try
                    {
                        dto.HolidayOrWorkLeaveActive = await holidaysRequestStore.GetHolidayAndWorkLeaveActiveAsync(userId);
                        loaded = true;

                    }
                    catch (Exception ex)
                    {
                        // Any exception from the store counts as a failed attempt and is followed
                        // by a two-second wait, including after the third attempt.
                        await Task.Delay(2000);
                    }

                    // Counted after the try/catch, so a success and a failure both use up one
                    // attempt.
                    xTry++;

                } while (!loaded && xTry < 3);
                // After three failures the whole call fails; the partly filled dto is not
                // returned.
                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                loaded = false;
                xTry = 0;

                do
                {
                    try
                    {
                        var user = await usersStore.GetByIdAsync(userId);

                        // A null user also counts as a failure, but without the delay, so the next
                        // attempt starts at once.
                        if (user != null)
                        {
                            dto.User = user;

                            loaded = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        await Task.Delay(2000);
                    }

                    xTry++;

                } while (!loaded && xTry < 3);
                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                loaded = false;
                xTry = 0;

                do
                {

                    try
                    {
                        // Cleared on every attempt, so the field is null whenever the store finds
                        // no default project, and the customer step below then does nothing.
                        dto.DefaultProject = null;
                        var defaultProject = await myProjectsStore.GetUserDefaultProjectForSupplantedUserAsync(userId);
                        if (defaultProject != null)
                        {
                            // Only these fields are copied into the new UserDefaultProject;
                            // CustomerName is filled in by the next step.
                            dto.DefaultProject = new UserDefaultProject() { ProjectId = defaultProject.ProjectId, MyCustomerId = defaultProject.MyCustomerId, ProjectName = defaultProject.ProjectName, TaskDescription = defaultProject.TaskDescription, TaskType = defaultProject.TaskType };

                        }

                        loaded = true;
                    }
                    catch (Exception ex)
                    {
                        await Task.Delay(2000);
                    }

                    xTry++;

                } while (!loaded && xTry < 3);
                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                loaded = false;
                xTry = 0;

                do
                {
                    try
                    {
                        // Relies on the previous step having run. With no default project, this
                        // step succeeds at once without calling the customer store.
                        if (dto.DefaultProject != null)
                        {
                            var customer = await myCustomersStore.GetByIdAsync(dto.DefaultProject.MyCustomerId);
                            if (customer != null)
                            {
                                dto.DefaultProject.CustomerName = customer.Name;
                            }
                        }

                        loaded = true;
                    }
                    catch (Exception ex)
                    {
                        await Task.Delay(2000);
                    }

                    xTry++;

                } while (!loaded && xTry < 3);
                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                loaded = false;
                xTry = 0;

                // Stays zero when the current workday has no pause or resume records.
                TimeSpan totalTimeInPause = new TimeSpan();

                do
                {
                    try
                    {
                        // Reads every record of the current workday; the filtering to pauses and
                        // resumes happens here, not in the store.
                        var records = await timeRecordsStore.GetCurrentWorkDayAsync(userId);

                        if (records.Count > 0)
                        {
                            // Set by each pause and read by the resume that follows it.
                            DateTime lastPause = DateTime.MinValue;

                            // Keeps only pause and resume events, ordered by local time so each
                            // resume comes after the pause it ends. Example: pause 10:00, resume
                            // 10:15, pause 13:00, resume 13:30 adds 15 and then 30 minutes, 45
                            // minutes in all. A final pause with no resume yet adds nothing.
                            records = records.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalTime).ToList();
                            foreach (TimeRecord tR in records)
                            {
                                if (tR.Type == ETimeRecordType.ResumeWorkday)
                                {
                                    // Measured from the latest pause only; two pauses in a row
                                    // count from the later one.
                                    TimeSpan diff = tR.LocalTime - lastPause;
                                    totalTimeInPause += diff;
                                }
                                else
                                {
                                    lastPause = tR.LocalTime;
                                }
                            }
                        }

                        loaded = true;
                    }
                    catch (Exception ex)
                    {
                        await Task.Delay(2000);
                    }

                    xTry++;

                } while (!loaded && xTry < 3);
                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                // Set only after all five steps have succeeded.
                dto.TotalTimeInPause = totalTimeInPause;

                if (!loaded)
                {
                    throw new DidntHaveGoodCoverage();
                }

                return dto;
            }
            catch (Exception e)
            {
                // Every exception, including DidntHaveGoodCoverage from any step, goes on to the
                // caller.
                throw e;
            }

        }

        /// <summary>
        /// Chooses the location attached to a clock event from the user's
        /// RequestLocationOnTimeRecord setting.
        /// </summary>
        private async Task<GeoInformation> GetLocationInformationAsync(User user)
        {
            GeoInformation infoLocation = null;

            // When the user is not asked for a location, no lookup runs. A GeoInformation marked
            // NotAuthorized is returned instead, and the register methods still pass it to the
            // store.
            if (user.RequestLocationOnTimeRecord)
            {
                // The false argument and the user go to LocationUtils as given. The register
                // methods treat a null result the same as NotAuthorized.
                infoLocation = await LocationUtils.GetLocationInformationAsync(false, user);
            }
            else
            {
                infoLocation = new GeoInformation();
                infoLocation.Source = ELocationSource.NotAuthorized;
            }
            return infoLocation;
        }

        /// <summary>
        /// Pass-through: the store's list is returned unchanged, and any exception from it reaches
        /// the caller through either catch block alike. Most methods below follow the same pattern.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetLastXByCustomerAsync(int numberRecords)
        {
            try
            {
                return await timeRecordsStore.GetLastXByCustomerAsync(numberRecords);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords)
        {
            try
            {
                return await timeRecordsStore.GetLastXByAssignedUsersAsync(numberRecords);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId)
        {
            try
            {
                return await timeRecordsStore.GetCurrentWorkDayAsync(userId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns null when the store finds no record with that id; otherwise the record is
        /// converted with TimeRecordExtended.FromTimeRecord.
        /// </summary>
        public async Task<TimeRecordExtended> GetByTimeRecordId(long timeRecordId)
        {
            try
            {
                var timerecord = await timeRecordsStore.GetTimeRecordByIdAsync(timeRecordId);
                if (timerecord != null)
                {
                    return TimeRecordExtended.FromTimeRecord(timerecord);
                }
                return null;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                return await timeRecordsStore.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userId, localStartDate, localEndDate);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// A null userId selects every workday of the customer in the local date range; a value
        /// selects that user's workdays only.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayAsync(long? userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                if (userId == null)
                {
                    return await timeRecordsStore.GetTimeRecordWorkdayByCustomerAsync(localStartDate, localEndDate);
                }
                else
                {
                    return await timeRecordsStore.GetTimeRecordWorkdayByUserAsync((long)userId, localStartDate, localEndDate);
                }
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Groups the assigned users' workdays by the current culture's short-date text of
        /// StartDate, keeping the order in which the store returned them.
        /// </summary>
        public async Task<ObservableCollection<TimeRecordWorkdayGroup>> GetTimeRecordWorkdayByAssignedUsersGroupByDayAsync(DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                var listTimeRecord = await timeRecordsStore.GetTimeRecordWorkDayByAssignedUsersAsync(localStartDate, localEndDate);

                // Starts empty and stays empty when the store returns null.
                ObservableCollection<TimeRecordWorkdayGroup> timerecordsByDay = new ObservableCollection<TimeRecordWorkdayGroup>();

                TimeRecordWorkdayGroup currentGroup = null;
                // Agrupamos los recursos por fecha
                if (listTimeRecord != null)
                {
                    foreach (TimeRecordWorkDay trwd in listTimeRecord)
                    {
                        // Only neighbouring records share a group: a new group opens whenever the
                        // date text differs from the current group's, so the list must already be
                        // ordered by start date. Example: two workdays on one day followed by one
                        // on the next give two groups holding two and one items. The same date
                        // appearing again later would open a third group.
                        if (currentGroup == null || currentGroup.DateInText != trwd.StartDate.ToString("d"))
                        {
                            currentGroup = new TimeRecordWorkdayGroup();
                            currentGroup.DateInText = trwd.StartDate.ToString("d");
                            // DateOrder keeps the full StartDate, time included, of the group's
                            // first workday, for sorting groups.
                            currentGroup.DateOrder = trwd.StartDate;
                            timerecordsByDay.Add(currentGroup);
                        }
                        currentGroup.Add(trwd);
                    }
                }

                return timerecordsByDay;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same grouping as GetTimeRecordWorkdayByAssignedUsersGroupByDayAsync, but the workdays
        /// come from GetTimeRecordWorkdayAsync, so a null userId groups the whole customer's
        /// workdays.
        /// </summary>
        public async Task<ObservableCollection<TimeRecordWorkdayGroup>> GetTimeRecordWorkdayGroupByDayAsync(long? userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                var listTimeRecord = await GetTimeRecordWorkdayAsync(userId, localStartDate, localEndDate);

                ObservableCollection<TimeRecordWorkdayGroup> timerecordsByDay = new ObservableCollection<TimeRecordWorkdayGroup>();

                TimeRecordWorkdayGroup currentGroup = null;
                // Agrupamos los recursos por fecha
                if (listTimeRecord != null)
                {
                    foreach (TimeRecordWorkDay trwd in listTimeRecord)
                    {
                        // Same neighbour rule as above: an unordered input splits one date into
                        // several groups.
                        if (currentGroup == null || currentGroup.DateInText != trwd.StartDate.ToString("d"))
                        {
                            currentGroup = new TimeRecordWorkdayGroup();
                            currentGroup.DateInText = trwd.StartDate.ToString("d");
                            currentGroup.DateOrder = trwd.StartDate;
                            timerecordsByDay.Add(currentGroup);
                        }
                        currentGroup.Add(trwd);
                    }
                }

                return timerecordsByDay;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId)
        {
            try
            {
                return await timeRecordsStore.GetByWorkDayAsync(workDayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the store's timeline for one user and local date range unchanged.
        /// </summary>
        public async Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                return await timeRecordsStore.GetInTimeLineAsync(userId, localStartDate, localEndDate);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                return await timeRecordsStore.GetTimeRecordByUserAsync(userId, localStartDate, localEndDate);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Finds the pending update request by workday id, while
        /// GetUpdateCompleteWorkdayPendingRequest below finds it by request id.
        /// </summary>
        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long woorkdayId)
        {
            try
            {
                return await timeRecordsStore.GetUpdateCompleteWorkdayPendingRequestByWorkdayId(woorkdayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            try
            {
                return await timeRecordsStore.GetUpdateCompleteWorkdayPendingRequest(pendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public async Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            try
            {
                return await timeRecordsStore.GetAddCompleteWorkdayPendingRequest(pendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<int> GetNumberPendingRequestsByCustomerAsync()
        {
            try
            {
                return await timeRecordsStore.GetNumberPendingRequestsByCustomerAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId)
        {
            try
            {
                return await timeRecordsStore.GetTimeRecordHistoryById(timeRecordId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecordExtended>> GetTimeRecordsNotValidatedAsync()
        {
            try
            {
                // A null result from the store becomes an empty list, so callers can iterate
                // without a null check.
                var records = await timeRecordsStore.GetTimeRecordsNotValidatedAsync();
                if (records == null)
                {
                    return new List<TimeRecordExtended>();
                }
                List<TimeRecordExtended> results = new List<TimeRecordExtended>();
                foreach (var timeRecord in records)
                {
                    // Each stored record is converted to the extended form one by one, keeping the
                    // store's order.
                    results.Add(TimeRecordExtended.FromTimeRecord(timeRecord));
                }
                return results;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The store changes the validation state; its bool result is returned as is.
        /// </summary>
        public async Task<bool> ValidateTimeRecordAsync(long timeRecordId)
        {
            try
            {
                return await timeRecordsStore.ValidateTimeRecordAsync(timeRecordId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> UnvalidateTimeRecordAsync(long timeRecordId)
        {
            try
            {
                return await timeRecordsStore.UnvalidateTimeRecordAsync(timeRecordId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Clock-in at an explicit local time. The location is read and checked before anything is
        /// sent, so a user who must report a location but has none authorized gets
        /// NoGPSEnabledException and nothing is stored.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(User user, DateTime localDateTime, byte[] photoData)
        {
            try
            {
                GeoInformation infoLocation = await GetLocationInformationAsync(user);

                // Only users with RequestLocationOnTimeRecord are rejected here; for others the
                // NotAuthorized placeholder is accepted.
                if (user.RequestLocationOnTimeRecord)
                {
                    if (infoLocation == null || infoLocation.Source == ELocationSource.NotAuthorized)
                    {
                        throw new NoGPSEnabledException(AppResources.NoGPSEnabledException);
                    }
                }

                bool result = await timeRecordsStore.RegisterStartWorkdayAsync(user.Id, localDateTime, infoLocation, photoData);

                if (result == true)
                {// Update local value
                    // The session copy changes only when the user passed in equals the session's
                    // logged user under ==, so recording for another user leaves the session as it
                    // was.
                    if (user == SessionData.LoggedUser)
                    {
                        SessionData.LoggedUser.LastStartWorkdayDateLocal = localDateTime;
                        SessionData.LoggedUser.WorkdayStatus = EWorkDayStatus.Working;
                    }
                    // Called once per successful clock event, for any user; skipped when the store
                    // returns false.
                    RateStatus.Instance.RegisterEvent(1);
                }
                return result;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uses the device's local time from DateTime.Now at the moment of the call.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(User user, byte[] photoData = null)
        {
            try
            {
                return await RegisterStartWorkdayAsync(user, DateTime.Now, photoData);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Same flow as the start overload; on success the session user's LastEndPauseDateLocal is
        /// set and the status returns to Working.
        /// </summary>
        public async Task<bool> RegisterResumeWorkdayAsync(User user, DateTime localDateTime, byte[] photoData)
        {
            try
            {
                GeoInformation infoLocation = await GetLocationInformationAsync(user);

                if (user.RequestLocationOnTimeRecord)
                {
                    if (infoLocation == null || infoLocation.Source == ELocationSource.NotAuthorized)
                    {
                        throw new NoGPSEnabledException(AppResources.NoGPSEnabledException);
                    }
                }

                bool result = await timeRecordsStore.RegisterResumeWorkdayAsync(user.Id, localDateTime, infoLocation, photoData);

                if (result == true)
                {// Update local value
                    if (user == SessionData.LoggedUser)
                    {
                        SessionData.LoggedUser.LastEndPauseDateLocal = localDateTime;
                        SessionData.LoggedUser.WorkdayStatus = EWorkDayStatus.Working;
                    }
                    RateStatus.Instance.RegisterEvent(1);
                }
                return result;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> RegisterResumeWorkdayAsync(User user, byte[] photoData = null)
        {
            try
            {
                // Resumes at the device's current local time.
                return await RegisterResumeWorkdayAsync(user, DateTime.Now, photoData);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same flow again; reason and extraInformation go to the store, and a success sets
        /// LastStartPauseDateLocal and the Paused status.
        /// </summary>
        public async Task<bool> RegisterPauseWorkdayAsync(User user, DateTime localDateTime, EPauseReason reason, string extraInformation, byte[] photoData)
        {
            try
            {
                GeoInformation infoLocation = await GetLocationInformationAsync(user);

                if (user.RequestLocationOnTimeRecord)
                {
                    if (infoLocation == null || infoLocation.Source == ELocationSource.NotAuthorized)
                    {
                        throw new NoGPSEnabledException(AppResources.NoGPSEnabledException);
                    }
                }

                bool result = await timeRecordsStore.RegisterPauseWorkdayAsync(user.Id, localDateTime, infoLocation, reason, extraInformation, photoData);

                if (result == true)
                {// Update local value
                    if (user == SessionData.LoggedUser)
                    {
                        SessionData.LoggedUser.LastStartPauseDateLocal = localDateTime;
                        SessionData.LoggedUser.WorkdayStatus = EWorkDayStatus.Paused;
                    }
                    RateStatus.Instance.RegisterEvent(1);
                }
                return result;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> RegisterPauseWorkdayAsync(User user, EPauseReason reason, string extraInfo, byte[] photoData = null)
        {
            try
            {
                // Pauses at the device's current local time with the given reason.
                return await RegisterPauseWorkdayAsync(user, DateTime.Now, reason, extraInfo, photoData);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same flow as the other clock events; a success sets LastEndWorkdayDateLocal and
        /// NotWorking, and then a token renewal is started.
        /// </summary>
        public async Task<bool> RegisterEndWorkdayAsync(User user, DateTime localDateTime, byte[] photoData)
        {
            try
            {
                GeoInformation infoLocation = await GetLocationInformationAsync(user);

                if (user.RequestLocationOnTimeRecord)
                {
                    if (infoLocation == null || infoLocation.Source == ELocationSource.NotAuthorized)
                    {
                        throw new NoGPSEnabledException(AppResources.NoGPSEnabledException);
                    }
                }

                bool result = await timeRecordsStore.RegisterEndWorkdayAsync(user.Id, localDateTime, infoLocation, photoData);

                if (result == true)
                {// Update local value
                    if (user == SessionData.LoggedUser)
                    {
                        SessionData.LoggedUser.LastEndWorkdayDateLocal = localDateTime;
                        SessionData.LoggedUser.WorkdayStatus = EWorkDayStatus.NotWorking;
                    }
                    RateStatus.Instance.RegisterEvent(1);
                }

                //fire and forget
                _ = Task.Run(async () =>
                {
                    // Runs on the thread pool whether the result is true or false, but not when an
                    // exception was thrown above. The task is discarded, so its outcome and any
                    // exception it raises never reach this method's caller.
                    await timeRecordsStore.RenewToken();
                });

                return result;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> RegisterEndWorkdayAsync(User user, byte[] photoData = null)
        {
            try
            {
                // Ends the workday at the device's current local time; the token renewal runs as
                // in the full overload.
                return await RegisterEndWorkdayAsync(user, DateTime.Now, photoData);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> DeleteWorkdayAsync(long workdayId)
        {
            try
            {
                return await timeRecordsStore.DeleteWorkdayAsync(workdayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Not async: the store's task is returned as it is, so the try block catches only
        /// exceptions thrown while creating it. A failure inside the task appears where the caller
        /// awaits it.
        /// </summary>
        public Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval)
        {
            try
            {
                return timeRecordsStore.InsertUpdateCompleteWorkdayWithWorkintervalsAsync(updatetimerecordsworkdaywithworkinterval);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync()
        {
            try
            {
                return await timeRecordsStore.GetPendingRequestsByCustomerAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId)
        {
            try
            {
                return await timeRecordsStore.GetDeleteWorkdayPendingRequestAsync(pendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Approval or rejection is decided by the store; the bool is its result unchanged.
        /// </summary>
        public async Task<bool> ApprovePendingRequestAsync(long pendingRequestId)
        {
            try
            {
                return await timeRecordsStore.ApprovePendingRequestAsync(pendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> RejectPendingRequestAsync(long pendingRequestId)
        {
            try
            {
                return await timeRecordsStore.RejectPendingRequestAsync(pendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the store's task directly, like
        /// InsertUpdateCompleteWorkdayWithWorkintervalsAsync, so failures appear where the caller
        /// awaits.
        /// </summary>
        public Task<bool> UpdateAsync(TimeRecord timeRecord)
        {
            try
            {
                return timeRecordsStore.UpdateAsync(timeRecord);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
