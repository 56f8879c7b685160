/*
 * Holds the row types of the time-records list and the per-user detail logic for the year and
 * custom ranges. A row is an ItemsDTO; MoreInfoCommandYear and MoreInfoCommandCustom return a
 * toggled copy of it. When opening, they fetch time records, schedule, holidays and project time
 * for selectedDateStart to selectedDateEnd, sum the seconds, and format totals, planned values and
 * deviations with GetDHMS. A schedule total of -1 means there is no schedule and selects the
 * no-schedule text. The text helpers format the selected week interval and the selected month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalleLia.BL;
using RalleLia.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Threading.Tasks;
using RalleLia.Models.Enums;
using Acr.UserDialogs;
using RalleLia.Resources;
using RalleLia.Services;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        #region Properties
        /// <summary>
        /// One user row of the list. The visibility and button-text properties are computed from
        /// the other fields on each read, so they follow as soon as the lists or IsVisible are
        /// replaced.
        /// </summary>
        public class ItemsDTO
        {
            public ItemsDTO()
            {

            }
            /// <summary>
            /// Copies field by field. The TimeRecords and Schedule references are shared with the
            /// source, not cloned, so the more-info methods replace these lists rather than edit
            /// them.
            /// </summary>
            public ItemsDTO(ItemsDTO valueToCopy)
            {
                this.UserPhoto = valueToCopy.UserPhoto;
                this.UserId = valueToCopy.UserId;
                this.UserName = valueToCopy.UserName;
                this.IsVisible = valueToCopy.IsVisible;
                this.WorkcalendarDay = valueToCopy.WorkcalendarDay;
                this.UserName = valueToCopy.UserName;
                this.TimeRecords = valueToCopy.TimeRecords;
                this.Schedule = valueToCopy.Schedule;
                this.Worked = valueToCopy.Worked;
                this.WorkedEstimated = valueToCopy.WorkedEstimated;
                this.WorkedDeviation = valueToCopy.WorkedDeviation;
                this.Paused = valueToCopy.Paused;
                this.PausedEstimated = valueToCopy.PausedEstimated;
                this.PausedDeviation = valueToCopy.PausedDeviation;
                this.WorkedProjects = valueToCopy.WorkedProjects;
                this.HolidaysApproved = valueToCopy.HolidaysApproved;
                this.HolidaysPending = valueToCopy.HolidaysPending;
            }

            public string UserPhoto { get; set; }
            public long UserId { get; set; }
            public string UserName { get; set; }
            public bool IsVisible { get; set; }
            /// <summary>
            /// True only for a non-null, non-empty list, so a collapsed row, whose lists are set to
            /// null, hides the records section.
            /// </summary>
            public bool TimeRecordsVisible
            {
                get
                {
                    if (this.TimeRecords != null && this.TimeRecords.Count > 0)
                    { return true; }
                    else { return false; }
                }
            }
            public bool ScheduleVisible
            {
                get
                {
                    if (this.Schedule != null && this.Schedule.Count > 0)
                    { return true; }
                    else { return false; }
                }
            }
            /// <summary>
            /// Expand/collapse button text: "-" while the details are open, "+" while they are
            /// closed.
            /// </summary>
            public string MoreInfoBtnTXT
            {
                get
                {
                    if (this.IsVisible) { return "-"; }
                    else { return "+"; }
                }
            }
            public string WorkcalendarDay { get; set; }
            /// <summary>
            /// Shown only when WorkcalendarDay has text.
            /// </summary>
            public bool WorkcalendarVisible
            {
                get
                {
                    if (string.IsNullOrEmpty(this.WorkcalendarDay))
                    { return false; }
                    else { return true; }
                }
            }
            public List<TimeRecordsDTO> TimeRecords { get; set; }
            public List<ScheduleDTO> Schedule { get; set; }
            public string Worked { get; set; }
            public string WorkedEstimated { get; set; }
            public string WorkedDeviation { get; set; }
            public string Paused { get; set; }
            public string PausedEstimated { get; set; }
            public string PausedDeviation { get; set; }
            public string WorkedProjects { get; set; }
            public string HolidaysApproved { get; set; }
            public string HolidaysPending { get; set; }
        }
        /// <summary>
        /// One clock event or per-period total in the details list. The summary methods use
        /// WorkedInSeconds and PausedInSeconds; the day-level ones pair events by Type, Date and
        /// WorkdayId.
        /// </summary>
        public class TimeRecordsDTO
        {
            public ImageSource TimeIcon { get; set; }
            public string PreLabel { get; set; }
            public ETimeRecordType? Type { get; set; }
            public string Time { get; set; }
            public string DaysDiff { get; set; }
            public DateTime Date { get; set; }
            public long WorkedInSeconds { get; set; }
            public long PausedInSeconds { get; set; }
            public Color TimeColor { get; set; }
            public long WorkdayId { get; set; }
            public long TimeRecordId { get; set; }
            public long UserId { get; set; }
        }
        /// <summary>
        /// Planned counterpart of TimeRecordsDTO, without workday or record ids. The day-level
        /// planned sums pair its Pause and Resume events by Date.
        /// </summary>
        public class ScheduleDTO
        {
            public ImageSource TimeIcon { get; set; }
            public ETimeRecordType? Type { get; set; }
            public string Time { get; set; }
            public DateTime Date { get; set; }
            public long WorkedInSeconds { get; set; }
            public long PausedInSeconds { get; set; }
            public Color TimeColor { get; set; }
        } 
        #endregion
        #region Constructors
        #endregion
        #region Commands
        /// <summary>
        /// Returns a new row with IsVisible flipped instead of changing the argument, so the caller
        /// must put the returned item in place of the old one for the view to change. Closing
        /// clears the lists and the worked and paused texts but keeps the holiday and project
        /// texts.
        /// </summary>
        private async Task<ItemsDTO> MoreInfoCommandYear(ItemsDTO itemToModify)
        {
            try
            {
                ItemsDTO item = new ItemsDTO(itemToModify);
                item.IsVisible = !item.IsVisible;

                // Resetting to null and empty strings makes TimeRecordsVisible and ScheduleVisible
                // false and hides the totals of the collapsed row.
                if (!item.IsVisible)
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
                else
                {
                    // Awaited one after another over the same selected range; any failure
                    // propagates out of the method.
                    item.TimeRecords = await GetMyCalendarTimeRecordsByUserAndDateAsync(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    item.Schedule = await GetScheduleByYear(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    var values = await GetHolidays(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    // Item1 is the approved day count and Item2 the pending one, each appended to
                    // its localized label.
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + values.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + values.Item2.ToString();

                    // Both worked totals come from the stored WorkedInSeconds of each record and
                    // schedule entry, not from event timestamps.
                    long workedSecondsTotal = GetSummaryTimeRecordsByYear(item.TimeRecords);
                    long workedScheduleSecondsTotal = GetSummaryScheduleToWorkByYear(item.Schedule);
                    item.Worked = $"{AppResources.MyCalendarTimerecordsPage_Worked}{GetDHMS(workedSecondsTotal)}";
                    // Deviation is worked minus planned, so a shortfall is negative. For example,
                    // 27000 worked against 28800 planned gives -1800, which GetDHMS prints as
                    // "-0h30m". Without a schedule the deviation text is a single space.
                    item.WorkedEstimated = workedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Planned}{GetDHMS(workedScheduleSecondsTotal)}" : $"{AppResources.MyCalendarTimerecordsPage_Planned}{AppResources.MyCalendarTimerecordsPage_NoSchedule}";
                    item.WorkedDeviation = workedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Deviation}{GetDHMS(workedSecondsTotal - workedScheduleSecondsTotal)}" : " ";


                    long pausedSecondsTotal = GetSummaryPausesRecordsByYear(item.TimeRecords);
                    long pausedScheduleSecondsTotal = GetSummaryScheduleToPauseByYear(item.Schedule);
                    item.Paused = $"{AppResources.MyCalendarTimerecordsPage_Pauses}{GetDHMS(pausedSecondsTotal)}";
                    item.PausedEstimated = pausedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Planned}{GetDHMS(pausedScheduleSecondsTotal)}" : $"{AppResources.MyCalendarTimerecordsPage_Planned}{AppResources.MyCalendarTimerecordsPage_NoSchedule}";
                    item.PausedDeviation = pausedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Deviation}{GetDHMS(pausedSecondsTotal - pausedScheduleSecondsTotal)}" : " ";

                    // Project time comes from a separate query, so it need not match the worked
                    // total.
                    long projectsSeconds = await GetSummaryProjects(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    item.WorkedProjects = $"{AppResources.MyCalendarTimerecordsPage_Projects}{GetDHMS(projectsSeconds)}";
                }
                return item;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Plain sum of the stored per-record seconds. An empty list gives 0; the list must not be
        /// null.
        /// </summary>
        private long GetSummaryTimeRecordsByYear(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long result = 0;
                foreach (TimeRecordsDTO item in timeRecords)
                {
                    result = result + item.WorkedInSeconds;
                }

                return result;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same as the worked sum but over PausedInSeconds; an empty list gives 0.
        /// </summary>
        private long GetSummaryPausesRecordsByYear(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long result = 0;
                foreach (TimeRecordsDTO item in timeRecords)
                {
                    result = result + item.PausedInSeconds;
                }

                return result;

            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Needs more than one schedule entry: zero or one entry returns -1, which the caller shows
        /// as no schedule. For example, entries of 28800 and 25200 seconds give 54000.
        /// </summary>
        private long GetSummaryScheduleToWorkByYear(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long result = 0;
                    foreach (ScheduleDTO item in schedule)
                    {
                        result = result + item.WorkedInSeconds;
                    }

                    return result;
                }
                else
                    return -1;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Pause counterpart of the planned work sum with the same more-than-one-entry rule, so the
        /// planned worked and paused texts fall back to no schedule together.
        /// </summary>
        private long GetSummaryScheduleToPauseByYear(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 1)
                {
                    long result = 0;
                    foreach (ScheduleDTO item in schedule)
                    {
                        result = result + item.PausedInSeconds;
                    }

                    return result;
                }
                else
                { return -1; }
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as MoreInfoCommandYear but with the custom-range fetchers and summaries. The
        /// only difference in the sums is that a single schedule entry already counts as a
        /// schedule.
        /// </summary>
        private async Task<ItemsDTO> MoreInfoCommandCustom(ItemsDTO itemToModify)
        {
            try
            {
                ItemsDTO item = new ItemsDTO(itemToModify);
                item.IsVisible = !item.IsVisible;

                if (!item.IsVisible)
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
                else
                {
                    item.TimeRecords = await GetMyCalendarByCustom(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    item.Schedule = await GetSchedulesByUserAndInterval(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    var values = await GetHolidays(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    item.HolidaysApproved = AppResources.MyCalendarTimerecordsPage_ApprovedHolidays + values.Item1.ToString();
                    item.HolidaysPending = AppResources.MyCalendarTimerecordsPage_PendingHolidays + values.Item2.ToString();

                    long workedSecondsTotal = GetSummaryTimeRecordsByCustom(item.TimeRecords);
                    long workedScheduleSecondsTotal = GetSummaryScheduleToWorkByCustom(item.Schedule);
                    item.Worked = $"{AppResources.MyCalendarTimerecordsPage_Worked}{GetDHMS(workedSecondsTotal)}";
                    item.WorkedEstimated = workedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Planned}{GetDHMS(workedScheduleSecondsTotal)}" : $"{AppResources.MyCalendarTimerecordsPage_Planned}{AppResources.MyCalendarTimerecordsPage_NoSchedule}";
                    item.WorkedDeviation = workedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Deviation}{GetDHMS(workedSecondsTotal - workedScheduleSecondsTotal)}" : " ";


                    long pausedSecondsTotal = GetSummaryPausesRecordsByCustom(item.TimeRecords);
                    long pausedScheduleSecondsTotal = GetSummaryScheduleToPauseByCustom(item.Schedule);
                    item.Paused = $"{AppResources.MyCalendarTimerecordsPage_Pauses}{GetDHMS(pausedSecondsTotal)}";
                    item.PausedEstimated = pausedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Planned}{GetDHMS(pausedScheduleSecondsTotal)}" : $"{AppResources.MyCalendarTimerecordsPage_Planned}{AppResources.MyCalendarTimerecordsPage_NoSchedule}";
                    item.PausedDeviation = pausedScheduleSecondsTotal != -1 ? $"{AppResources.MyCalendarTimerecordsPage_Deviation}{GetDHMS(pausedSecondsTotal - pausedScheduleSecondsTotal)}" : " ";

                    long projectsSeconds = await GetSummaryProjects(item.UserId, this.selectedDateStart, this.selectedDateEnd);
                    item.WorkedProjects = $"{AppResources.MyCalendarTimerecordsPage_Projects}{GetDHMS(projectsSeconds)}";
                }
                return item;

            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Same computation as GetSummaryTimeRecordsByYear.
        /// </summary>
        private long GetSummaryTimeRecordsByCustom(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long result = 0;
                foreach (TimeRecordsDTO item in timeRecords)
                {
                    result = result + item.WorkedInSeconds;
                }

                return result;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private long GetSummaryPausesRecordsByCustom(List<TimeRecordsDTO> timeRecords)
        {
            try
            {
                long result = 0;
                foreach (TimeRecordsDTO item in timeRecords)
                {
                    result = result + item.PausedInSeconds;
                }

                return result;

            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private long GetSummaryScheduleToWorkByCustom(List<ScheduleDTO> schedule)
        {
            try
            {
                // Unlike the year version, one entry is enough; only an empty schedule returns -1.
                if (schedule.Count > 0)
                {
                    long result = 0;
                    foreach (ScheduleDTO item in schedule)
                    {
                        result = result + item.WorkedInSeconds;
                    }

                    return result;
                }
                else
                    return -1;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Pause counterpart with the same non-empty rule. For the custom range, both planned texts
        /// show no schedule only when the schedule list is empty.
        /// </summary>
        private long GetSummaryScheduleToPauseByCustom(List<ScheduleDTO> schedule)
        {
            try
            {
                if (schedule.Count > 0)
                {
                    long result = 0;
                    foreach (ScheduleDTO item in schedule)
                    {
                        result = result + item.PausedInSeconds;
                    }

                    return result;
                }
                else
                { return -1; }
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Total seconds one user booked to any project in the range; a null result counts as 0.
        /// </summary>
        private async Task<long> GetSummaryProjects(long userid, DateTime startDate, DateTime endDate)
        {
            try
            {
                GetWorkIntervalSummaryInAnyProjectByUserDTO result = await myProjectsBL.GetWorkIntervalInAnyProjectSummaryAsync(userid, startDate, endDate);

                if (result == null) { return 0; }
                return result.totalSeconds;
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Queries a single user, so only result[0] is read. Returns the approved and pending day
        /// counts, or (0, 0) when the result is null or has no day states.
        /// </summary>
        private async Task<Tuple<int,int>> GetHolidays(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var result = await this.holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(
                    new List<long>() { userid }, dateStart, dateEnd);

                if (result != null && result[0].daysState.Count > 0)
                {
                    int approved = result[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).Count();
                    int pending = result[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.Request).Count();
                    return new Tuple<int, int>(approved, pending);
                }

                return new Tuple<int, int>(0, 0);
            }
            catch (Exceptions.RentariaException bixEx)
            {
                throw bixEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        #endregion

        #region Functions        

        /// <summary>
        /// Start and end of the selected range, each as day without leading zero, abbreviated month
        /// and four-digit year in the current culture, joined by " - ".
        /// </summary>
        private string GetWeekIntervalTXT()
        {
            return this.selectedDateStart.ToString("d MMM yyyy") + " - " + this.selectedDateEnd.ToString("d MMM yyyy");
        }
        /// <summary>
        /// Month name from the EMonths friendly string of selectedDate, followed by its year;
        /// selectedDate is a separate field from the start and end of the range.
        /// </summary>
        private string GetMonthTXT()
        {
            return ((EMonths)this.selectedDate.Month).ToFriendlyString() + " - " + this.selectedDate.Year.ToString();
        }

        /// <summary>
        /// Formats a signed duration given in seconds. 0 gives "0h", 1 to 59 gives seconds such as
        /// "45s", and anything else gives whole hours and minutes with the seconds dropped. For
        /// example, 3725 is 1h 2m 5s and prints "1h2m". Hours are not capped at 24, so 90000 prints
        /// "25h0m".
        /// </summary>
        private string GetDHMS(long seconds)
        {
            if (seconds == 0)
            { return "0h"; }
            else
            {
                if (seconds > 0 & seconds < 60)
                { return seconds.ToString() + "s"; }
                else
                {
                    TimeSpan t = TimeSpan.FromSeconds(seconds);
                    // Negative values are formatted from their absolute value with a leading
                    // minus. So -3725 prints "-1h2m", and -45 prints "-0h0m" because the seconds
                    // branch covers only positive values.
                    return ((seconds < 0) ? "-" : "") + ((long)t.Duration().TotalHours).ToString() + "h" + t.Duration().Minutes.ToString() + "m";
                }
            }
        }
        #endregion
    }
}
