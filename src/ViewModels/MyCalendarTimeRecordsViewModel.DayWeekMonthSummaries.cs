/*
 * Adds the day, week and month summaries to MyCalendarTimeRecordsViewModel. The day-level
 * summaries rebuild worked and paused seconds from clock events: each PauseWorkday pairs with the
 * next ResumeWorkday, and open intervals run up to DateTime.Now. The week and month summaries add
 * up the seconds already stored. MoreInfoCommandWeek and MoreInfoCommandMonth toggle a row's
 * details like the year and custom variants, then load records, schedule, holidays and project
 * time and format the results through GetDHMS. Planned sums return -1 when there is no usable
 * schedule, which the callers turn into the no-schedule text.
 */
using RalleLia.Helpers;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {

        /// <summary>
        /// Worked seconds over one or more workdays. For each WorkdayId it takes the span from its
        /// first StartWorkday record in list order to its first EndWorkday, or to now if the day
        /// has not ended, then subtracts the paused time. For example, start 08:00, pause 12:00,
        /// resume 12:30 and end 16:00 give 28800 - 1800 = 27000 seconds, shown as "7h30m".
        /// </summary>
        private long GetSummaryTimeRecordsByDay(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryWorked = 0L;
                long summaryRemoveSeconds = 0L;
                // A null or empty list, or one whose first record has DateTime.MinValue as its
                // Date, returns 0. MinValue marks "no date" here and "no open pause" below.
                if (timeRecords != null && timeRecords.Count > 0 && timeRecords[0].Date != DateTime.MinValue)
                {
                    // Each distinct workday is handled once. Records are matched by WorkdayId, so
                    // events of different workdays never pair with each other.
                    foreach (var workdayid in timeRecords.GroupBy(g => g.WorkdayId).Select(s => s.Key).ToList())
                    {
                        DateTime start = DateTime.MinValue;
                        // Relies on pauses and resumes alternating in time order. A pause sets
                        // start; the following resume adds the gap and resets start to MinValue.
                        foreach (var w in timeRecords.Where(w => w.WorkdayId == workdayid && (w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday)).OrderBy(o => o.Date))
                        {
                            if (w.Type == ETimeRecordType.PauseWorkday)
                            {
                                start = w.Date;
                            }
                            else
                            {
                                // The cast truncates fractional seconds, so each interval loses
                                // less than one second.
                                summaryRemoveSeconds += (long)((w.Date - start).TotalSeconds);
                                start = DateTime.MinValue;
                            }
                        }

                        // A pause without a resume is still running. It is counted up to the
                        // current local time, so the result changes on every call.
                        if (start != DateTime.MinValue)
                        {
                            summaryRemoveSeconds += (long)(DateTime.Now - start).TotalSeconds;
                        }

                        // Each workday must have a StartWorkday record. Without an EndWorkday the
                        // workday counts as ongoing and is measured up to now.
                        if (timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.EndWorkday) == null)
                        {
                            summaryWorked += (long)(DateTime.Now - timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                        }
                        else
                        {
                            summaryWorked += (long)(timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.EndWorkday).Date - timeRecords.FirstOrDefault(f => f.WorkdayId == workdayid && f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                        }
                    }
                }

                // The pauses are subtracted once from the total of all workdays together.
                return summaryWorked - summaryRemoveSeconds;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Paused seconds from Pause/Resume pairs, like the pause step of the worked sum but over
        /// all records at once, without grouping by WorkdayId. A pause left open counts up to now.
        /// For example, pauses 10:00–10:15 and 13:00–13:45 give 900 + 2700 = 3600 seconds.
        /// </summary>
        private long GetSummaryPausesRecordsByDay(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryPauses = 0L;
                // Same guard as the worked sum: null, empty or undated input returns 0.
                if (timeRecords != null && timeRecords.Count > 0 && timeRecords[0].Date != DateTime.MinValue)
                {
                    DateTime start = DateTime.MinValue;

                    foreach (var w in timeRecords.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date))
                    {
                        if (w.Type == ETimeRecordType.PauseWorkday)
                        {
                            start = w.Date;
                        }
                        else
                        {
                            summaryPauses += (long)((w.Date - start).TotalSeconds);
                            start = DateTime.MinValue;
                        }
                    }

                    if (start != DateTime.MinValue)
                    {
                        summaryPauses += (long)(DateTime.Now - start).TotalSeconds;
                    }
                }

                return summaryPauses;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Planned worked seconds for a day; expects at least one entry. With more than one entry
        /// it rebuilds the span from StartWorkday to EndWorkday, or to now, minus the planned
        /// pauses. With exactly one entry it returns that entry's WorkedInSeconds if positive,
        /// otherwise -1 for no schedule.
        /// </summary>
        private long GetSummaryScheduleToWorkByDay(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryWork = 0L;
                    long summaryWorkRemoveSeconds = 0L;
                    DateTime start = DateTime.MinValue;
                    foreach (var w in schedule.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date))
                    {
                        if (w.Type == ETimeRecordType.PauseWorkday)
                        {
                            start = w.Date;
                        }
                        else
                        {
                            summaryWorkRemoveSeconds += (long)((w.Date - start).TotalSeconds);
                            start = DateTime.MinValue;
                        }
                    }

                    if (start != DateTime.MinValue)
                    {
                        summaryWorkRemoveSeconds += (long)(DateTime.Now - start).TotalSeconds;
                    }

                    // Unlike the recorded sum, start and end are the first such entries in the
                    // whole list, so the schedule is taken to describe a single workday.
                    if (schedule.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday) == null)
                    {
                        summaryWork = (long)(DateTime.Now - schedule.FirstOrDefault(f => f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                    }
                    else
                    {
                        summaryWork = (long)(schedule.FirstOrDefault(f => f.Type == ETimeRecordType.EndWorkday).Date - schedule.FirstOrDefault(f => f.Type == ETimeRecordType.StartWorkday).Date).TotalSeconds;
                    }
                    // Planned pauses come out of the planned span here, so the value returned is
                    // net working time.
                    summaryWork -= summaryWorkRemoveSeconds;
                    return summaryWork;
                }
                else
                {
                    // A lone entry is read as a precomputed total; zero or negative stored seconds
                    // count as no schedule.
                    if (schedule[0].WorkedInSeconds > 0)
                    {
                        return schedule[0].WorkedInSeconds;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Planned pause seconds from the schedule's Pause/Resume pairs; one entry or fewer returns
        /// -1. Unlike the work variant there is no fallback to stored seconds, so a one-entry
        /// schedule can show a planned work time next to a no-schedule pause.
        /// </summary>
        private long GetSummaryScheduleToPauseByDay(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryPause = 0L;
                    DateTime start = DateTime.MinValue;
                    foreach (var w in schedule.Where(w => w.Type == ETimeRecordType.PauseWorkday || w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.Date))
                    {
                        if (w.Type == ETimeRecordType.PauseWorkday)
                        {
                            start = w.Date;
                        }
                        else
                        {
                            summaryPause += (long)((w.Date - start).TotalSeconds);
                            start = DateTime.MinValue;
                        }
                    }

                    if (start != DateTime.MinValue)
                    {
                        summaryPause += (long)(DateTime.Now - start).TotalSeconds;
                    }

                    return summaryPause;
                }
                else
                {
                    return -1;
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Toggled copy of the row for the week view. The steps match the year variant but use the
        /// week fetchers and plain sums of stored seconds. The int holiday counts are joined to
        /// their labels by string concatenation.
        /// </summary>
        private async Task<ItemsDTO> MoreInfoCommandWeek(ItemsDTO itemToModify)
        {
            try
            {
                ItemsDTO item = new ItemsDTO(itemToModify);

                item.IsVisible = !item.IsVisible;
                if (item.IsVisible)
                {
                    // The fetches run one after another, all with selectedDateStart and
                    // selectedDateEnd.
                    item.TimeRecords = await GetMyCalendarByWeekDay(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule = await GetScheduleByWeek(item.UserId, selectedDateStart, selectedDateEnd);
                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1;
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2;

                    // Worked totals use stored seconds, not the event-pair rebuild of the day
                    // summaries.
                    var summaryWorked = GetSummaryTimeRecordsByWeek(item.TimeRecords);
                    var summaryWorkingDay = GetSummaryScheduleToWorkByWeek(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(summaryWorked);
                    item.WorkedEstimated = summaryWorkingDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(summaryWorkingDay)) : (AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule);
                    // Deviation is recorded minus planned, and a single space when there is no
                    // schedule. For example, 36000 worked against 40 planned hours (144000) gives
                    // -108000, printed "-30h0m".
                    item.WorkedDeviation = summaryWorkingDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(summaryWorked - summaryWorkingDay)) : " ";

                    var summaryPaused = GetSummaryPausesRecordsByWeek(item.TimeRecords);
                    var summaryPauseDay = GetSummaryScheduleToPauseByWeek(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(summaryPaused);
                    item.PausedEstimated = summaryPauseDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(summaryPauseDay)) : (AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule);
                    item.PausedDeviation = summaryPauseDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(summaryPaused - summaryPauseDay)) : " ";

                    // Project seconds come from a separate query and are shown beside the worked
                    // total, not inside it.
                    var summaryProjects = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(summaryProjects);
                }
                else
                {
                    // Collapsing drops the lists and the worked and paused texts but leaves the
                    // holiday and project texts as they were.
                    item.TimeRecords = null;
                    item.Schedule = null;
                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }
                return item;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Adds each record's WorkedInSeconds; an empty list gives 0, and the list must be
        /// non-null.
        /// </summary>
        private long GetSummaryTimeRecordsByWeek(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryWorked = 0L;
                foreach (var record in timeRecords)
                {
                    summaryWorked += record.WorkedInSeconds;
                }
                return summaryWorked;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Pause counterpart of the week worked sum, over PausedInSeconds.
        /// </summary>
        private long GetSummaryPausesRecordsByWeek(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryPause = 0L;
                foreach (var record in timeRecords)
                {
                    summaryPause += record.PausedInSeconds;
                }
                return summaryPause;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Planned week total from stored seconds. It needs more than one entry, so zero or one
        /// entry returns -1 and the caller shows no schedule. For example, five entries of 28800
        /// give 144000.
        /// </summary>
        private long GetSummaryScheduleToWorkByWeek(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryWork = 0L;
                    foreach (var record in schedule)
                    {
                        summaryWork += record.WorkedInSeconds;
                    }
                    return summaryWork;
                }
                else
                {
                    return -1;
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Pause counterpart with the same more-than-one-entry rule, so both planned texts switch
        /// to no schedule together.
        /// </summary>
        private long GetSummaryScheduleToPauseByWeek(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryPause = 0L;
                    foreach (var record in schedule)
                    {
                        summaryPause += record.PausedInSeconds;
                    }
                    return summaryPause;
                }
                else
                {
                    return -1;
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Month variant of the toggle. It is identical to the week one except for the record and
        /// schedule fetchers, so the two stay in step only if edited together.
        /// </summary>
        private async Task<ItemsDTO> MoreInfoCommandMonth(ItemsDTO itemToModify)
        {
            try
            {
                ItemsDTO item = new ItemsDTO(itemToModify);

                item.IsVisible = !item.IsVisible;
                if (item.IsVisible)
                {
                    // Loads records and schedule for the month, then holidays and project time for
                    // the same range.
                    item.TimeRecords = await GetMyCalendarByMonth(item.UserId, selectedDateStart, selectedDateEnd);
                    item.Schedule = await GetScheduleByMonth(item.UserId, selectedDateStart, selectedDateEnd);
                    var holidays = await GetHolidays(item.UserId, selectedDateStart, selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + holidays.Item1;
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + holidays.Item2;

                    var summaryWorked = GetSummaryTimeRecordsByMonth(item.TimeRecords);
                    var summaryWorkingDay = GetSummaryScheduleToWorkByMonth(item.Schedule);
                    item.Worked = AppResources.MyCalendarTimerecordsPage_Worked + GetDHMS(summaryWorked);
                    item.WorkedEstimated = summaryWorkingDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(summaryWorkingDay)) : (AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule);
                    item.WorkedDeviation = summaryWorkingDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(summaryWorked - summaryWorkingDay)) : " ";

                    var summaryPaused = GetSummaryPausesRecordsByMonth(item.TimeRecords);
                    var summaryPauseDay = GetSummaryScheduleToPauseByMonth(item.Schedule);
                    item.Paused = AppResources.MyCalendarTimerecordsPage_Pauses + GetDHMS(summaryPaused);
                    item.PausedEstimated = summaryPauseDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Planned + GetDHMS(summaryPauseDay)) : (AppResources.MyCalendarTimerecordsPage_Planned + AppResources.MyCalendarTimerecordsPage_NoSchedule);
                    item.PausedDeviation = summaryPauseDay != -1 ? (AppResources.MyCalendarTimerecordsPage_Deviation + GetDHMS(summaryPaused - summaryPauseDay)) : " ";

                    var summaryProjects = await GetSummaryProjects(item.UserId, selectedDateStart, selectedDateEnd);
                    item.WorkedProjects = AppResources.MyCalendarTimerecordsPage_Projects + GetDHMS(summaryProjects);
                }
                else
                {
                    item.TimeRecords = null;
                    item.Schedule = null;
                    item.Worked = "";
                    item.WorkedEstimated = "";
                    item.WorkedDeviation = "";
                    item.Paused = "";
                    item.PausedEstimated = "";
                    item.PausedDeviation = "";
                }

                return item;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Adds each record's stored WorkedInSeconds; an empty list gives 0.
        /// </summary>
        private long GetSummaryTimeRecordsByMonth(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryWorked = 0L;
                foreach (var record in timeRecords)
                {
                    summaryWorked += record.WorkedInSeconds;
                }
                return summaryWorked;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Adds each record's stored PausedInSeconds; an empty list gives 0.
        /// </summary>
        private long GetSummaryPausesRecordsByMonth(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long summaryPause = 0L;
                foreach (var record in timeRecords)
                {
                    summaryPause += record.PausedInSeconds;
                }
                return summaryPause;
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Planned month total under the more-than-one-entry rule; zero or one entry returns -1.
        /// </summary>
        private long GetSummaryScheduleToWorkByMonth(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryWork = 0L;
                    foreach (var record in schedule)
                    {
                        summaryWork += record.WorkedInSeconds;
                    }
                    return summaryWork;
                }
                else
                {
                    return -1;
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }

        /// <summary>
        /// Planned month pauses under the same rule as the planned work total.
        /// </summary>
        private long GetSummaryScheduleToPauseByMonth(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long summaryPause = 0L;
                    foreach (var record in schedule)
                    {
                        summaryPause += record.PausedInSeconds;
                    }
                    return summaryPause;
                }
                else
                {
                    return -1;
                }
            }
            catch (RalleLia.Exceptions.RentariaException ex)
            {
                //To catch expected exceptions.
                throw ex;
            }
            catch (Exception ex)
            {
                //To catch unexpected exceptions.
                throw ex;
            }
        }
    }
}
