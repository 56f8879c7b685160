/*
 * Drives the calendar time-records screen for a chosen period and builds the schedule rows it
 * shows. RefreshData stores the filter, highlights the matching filter label, sets the period
 * caption and then awaits LoadData. The two private builders turn business-layer summaries into
 * ScheduleDTO lists, one for a single day and one for a date range. The day builder also writes
 * the shared workCalendarDay field with the name of a non-working day type. The range builder
 * switches between per-day rows and one total row according to CustomDetail. Every method catches
 * and rethrows whatever exception it meets.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        /// <summary>
        /// Every case paints the selected filter's label white and the other four gray, and awaits
        /// LoadData only after TypeFilter and the caption are set, so LoadData sees the new state.
        /// A value that matches none of the five cases still sets TypeFilter and shows both arrows,
        /// but loads nothing.
        /// </summary>
        public async Task RefreshData(TypeFilterEnum typefilter)
        {
            try
            {
                // Both arrows are shown first and only the custom case hides them again, so
                // leaving the custom filter makes them visible once more.
                PrevTXTVisible = true;
                NextTXTVisible = true;
                TypeFilter = typefilter;
                switch (typefilter)
                {
                    case (TypeFilterEnum.week):
                        {
                            DayTextColor = Color.Gray;
                            WeekTextColor = Color.White;
                            MonthTextColor = Color.Gray;
                            YearTextColor = Color.Gray;
                            CustomTextColor = Color.Gray;
                            // Week caption is the interval text built by GetWeekIntervalTXT.
                            FilterDateTXT = GetWeekIntervalTXT();
                            await LoadData();
                            break;
                        }
                    case (TypeFilterEnum.day):
                        {
                            DayTextColor = Color.White;
                            WeekTextColor = Color.Gray;
                            MonthTextColor = Color.Gray;
                            YearTextColor = Color.Gray;
                            CustomTextColor = Color.Gray;
                            // Day caption uses the long date pattern "D" of the current culture,
                            // which includes the weekday, day, month and year.
                            FilterDateTXT = selectedDate.ToString("D");
                            await LoadData();
                            break;
                        }
                    case (TypeFilterEnum.month):
                        {
                            DayTextColor = Color.Gray;
                            WeekTextColor = Color.Gray;
                            MonthTextColor = Color.White;
                            YearTextColor = Color.Gray;
                            CustomTextColor = Color.Gray;
                            // Month caption is the text built by GetMonthTXT.
                            FilterDateTXT = GetMonthTXT();
                            await LoadData();
                            break;
                        }
                    case (TypeFilterEnum.year):
                        {
                            DayTextColor = Color.Gray;
                            WeekTextColor = Color.Gray;
                            MonthTextColor = Color.Gray;
                            YearTextColor = Color.White;
                            CustomTextColor = Color.Gray;
                            // Year caption is only the year number of selectedDate.
                            FilterDateTXT = selectedDate.Year.ToString();
                            await LoadData();
                            break;
                        }
                    // Custom leaves FilterDateTXT as it was and hides the previous and next arrows
                    // before loading.
                    case (TypeFilterEnum.custom):
                        {
                            DayTextColor = Color.Gray;
                            WeekTextColor = Color.Gray;
                            MonthTextColor = Color.Gray;
                            YearTextColor = Color.Gray;
                            CustomTextColor = Color.White;
                            PrevTXTVisible = false;
                            NextTXTVisible = false;
                            await LoadData();
                            break;
                        }
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception exn)
            {
                throw exn;
            }
        }
        /// <summary>
        /// Builds the rows for one day of one user, given as a year and a day of that year (1 is 1
        /// January). Besides the returned list, it sets the workCalendarDay field, which callers
        /// can read once the task completes. One of three shapes comes back: the timeline of an
        /// Annual schedule, a single expected-time row, or a single no-schedule row when the
        /// business layer returns no workday summary.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetDaySchedulesByUserAndDay(long userid, int year, int dayofyear)
        {
            try
            {
                // Set only when the user's work calendar gives this day a type other than
                // WorkingDay; it forces the expected time below to 0.
                bool UNWorkDay = false;
                WorkCalendar workCalendar = await workCalendarsBL.GetWorkCalendarAssignedToUserPerYearAsync(userid, year);
                // workCalendarDay ends up empty when there is no calendar for the year, no entry
                // for the day, or the day is a working day; otherwise it holds the friendly name
                // of the day type.
                if (workCalendar != null)
                {
                    WorkCalendarDay calendarDay = workCalendar.CalendarDays.FirstOrDefault(f => f.DayOfYear == dayofyear);
                    if (calendarDay != null)
                    {
                        if (calendarDay.TypeOfDay == (int)EWorkCalendarDayType.WorkingDay)
                        {
                            workCalendarDay = "";
                        }
                        else
                        {
                            workCalendarDay = ((EWorkCalendarDayType)calendarDay.TypeOfDay).ToFriendlyString();
                            UNWorkDay = true;
                        }
                    }
                    else
                    {
                        workCalendarDay = "";
                    }
                }
                else
                {
                    workCalendarDay = "";
                }
                // The workday summary is fetched whatever the calendar said, so a non-working day
                // can still produce a timeline or an expected-time row.
                GetSummaryCurrentWorkdayDTO currentWorkday = await usersSchedulesBL.GetSummaryCurrentUserWorkdayByUserAsync(userid, year, dayofyear);
                if (currentWorkday != null)
                {
                    // Annual schedules produce a timeline in this order: start, then a pause row
                    // and a resume row for each pause, then end. Two pauses give 1 + 2×2 + 1 = 6
                    // rows. Times are shown as HH:mm, and each kind of row has its own icon and
                    // color.
                    if (currentWorkday.scheduleTypeId == EScheduleType.Annual)
                    {
                        List<ScheduleDTO> schDetail = new List<ScheduleDTO>();
                        // Only the start row sets WorkedInSeconds and PausedInSeconds explicitly.
                        schDetail.Add(new ScheduleDTO { WorkedInSeconds = 0, PausedInSeconds = 0, TimeIcon = ImageSource.FromFile(ETimeRecordType.StartWorkday.GetImage()), Type = ETimeRecordType.StartWorkday, Date = currentWorkday.startDate, Time = currentWorkday.startDate.ToString("HH:mm"), TimeColor = Color.Green });
                        foreach (PauseScheduleDTO pause in currentWorkday.pauseList)
                        {
                            schDetail.Add(new ScheduleDTO { TimeIcon = ImageSource.FromFile(ETimeRecordType.PauseWorkday.GetImage()), Type = ETimeRecordType.PauseWorkday, Date = pause.pauseStartDate, Time = pause.pauseStartDate.ToString("HH:mm"), TimeColor = Color.Orange });
                            schDetail.Add(new ScheduleDTO { TimeIcon = ImageSource.FromFile(ETimeRecordType.ResumeWorkday.GetImage()), Type = ETimeRecordType.ResumeWorkday, Date = pause.pauseEndDate, Time = pause.pauseEndDate.ToString("HH:mm"), TimeColor = Color.LightBlue });
                        }
                        schDetail.Add(new ScheduleDTO { TimeIcon = ImageSource.FromFile(ETimeRecordType.EndWorkday.GetImage()), Type = ETimeRecordType.EndWorkday, Date = currentWorkday.endDate, Time = currentWorkday.endDate.ToString("HH:mm"), TimeColor = Color.Red });
                        return schDetail;
                    }
                    else
                    {
                        // Any other schedule type gives a single row holding the expected time in
                        // seconds. For example, 480 minutes becomes 28800 seconds, formatted
                        // through GetDHMS. On a non-working day both values are 0. The row has no
                        // record type and its Date is MinValue.
                        return new List<ScheduleDTO>
                        {
                            new ScheduleDTO
                            {
                                WorkedInSeconds = UNWorkDay?0:currentWorkday.expectedWorkingMinutes*60,
                                PausedInSeconds = 0,
                                TimeIcon = (ImageSource)"",
                                Type = null,
                                Date = DateTime.MinValue,
                                Time = GetDHMS(UNWorkDay?0:currentWorkday.expectedWorkingMinutes*60),
                                TimeColor = (Color)Application.Current.Resources["LabelTextColor"]
                            }
                        };
                    }
                }
                else
                    return new List<ScheduleDTO>() { new ScheduleDTO { Type = null, Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, Date = DateTime.MinValue, TimeColor = (Color)Application.Current.Resources["LabelTextColor"], WorkedInSeconds = 0, PausedInSeconds = 0 } };
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception exn)
            {
                throw exn;
            }
        }
        /// <summary>
        /// Builds rows for a user over the inclusive range dateStart to dateEnd. Approved holidays
        /// are reduced to day-of-year numbers, and summary details are matched to each day by
        /// DayOfYear alone. With CustomDetail on, each day gets its own row; with it off, the
        /// expected time of non-holiday days is summed and a single total row is returned.
        /// </summary>
        private async Task<List<ScheduleDTO>> GetSchedulesByUserAndInterval(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                GetSummaryByUserInIntervalDTO summary = await usersSchedulesBL.GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);
                if (summary != null)
                {
                    // Only entries whose state is RequestApproved count, and an entry whose
                    // dayHoliday text does not parse as a date is dropped.
                    List<int> holidaysDaysOfYear = new List<int>();
                    List<UserDayHolidayStateListDTO> holidates = await holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { userid }, dateStart, dateEnd);
                    // Only the first element of the returned list is read, matching the single
                    // user id passed in.
                    if (holidates != null && holidates[0].daysState.Count > 0)
                    {
                        foreach (DayHolidayStateDTO dayState in holidates[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                        {
                            if (DateTime.TryParse(dayState.dayHoliday, out DateTime holidayDate))
                                holidaysDaysOfYear.Add(holidayDate.DayOfYear);
                        }
                    }
                    long totalWorkedSeconds = 0;
                    long totalPausedSeconds = 0;
                    List<ScheduleDTO> detail = new List<ScheduleDTO>();
                    // The loop runs (dateEnd - dateStart).Days + 1 times, so both ends are
                    // included: a Monday-to-Sunday range has Days = 6 and gives seven iterations.
                    for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                    {
                        var day = dateStart.AddDays(i);
                        GetSummaryByUserInIntervalDetailDTO scheduleFound = summary.Details.FirstOrDefault(f => f.DayOfYear == day.DayOfYear);
                        if (scheduleFound != null)
                        {
                            // A holiday adds nothing to the totals; in per-day mode it appears as
                            // a red holidays row.
                            if (holidaysDaysOfYear.Where(w => w == scheduleFound.DayOfYear).Count() > 0)
                            {
                                if (CustomDetail)
                                {
                                    // The row's date is rebuilt as 1 January of Year plus
                                    // DayOfYear - 1 days, so DayOfYear 32 gives 1 February.
                                    DateTime dayOfYear = new DateTime(scheduleFound.Year, 1, 1);
                                    DateTime day2 = dayOfYear.AddDays(scheduleFound.DayOfYear - 1);
                                    detail.Add(new ScheduleDTO { TimeIcon = null, Type = null, Time = AppResources.MyCalendarTimerecordsPage_Holidays, Date = day2, WorkedInSeconds = 0, PausedInSeconds = 0, TimeColor = Color.Red });
                                }

                            }
                            else
                            {
                                if (!CustomDetail)
                                {
                                    // Total mode accumulates minutes times 60 as long seconds; for
                                    // example, five days of 480 minutes give 144000 seconds.
                                    totalWorkedSeconds = totalWorkedSeconds + scheduleFound.ExpectedWorkingMinutes * 60;
                                    totalPausedSeconds = totalPausedSeconds + scheduleFound.ExpectedPausedMinutes * 60;
                                }
                                else
                                {
                                    DateTime dayOfYear = new DateTime(scheduleFound.Year, 1, 1);
                                    DateTime day2 = dayOfYear.AddDays(scheduleFound.DayOfYear - 1);
                                    // A day with 0 expected minutes is drawn gray; other days use
                                    // the LabelTextColor resource.
                                    detail.Add(new ScheduleDTO { TimeIcon = null, Type = null, Time = GetDHMS(scheduleFound.ExpectedWorkingMinutes * 60), Date = day2, WorkedInSeconds = scheduleFound.ExpectedWorkingMinutes * 60, PausedInSeconds = scheduleFound.ExpectedPausedMinutes * 60, TimeColor = scheduleFound.ExpectedWorkingMinutes == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"] });
                                }
                            }
                        }
                        else
                        {
                            // A day with no matching detail yields a light-gray no-schedule row
                            // only when customDetail is set, and that row's Date is MinValue
                            // rather than the day itself.
                            if (customDetail)
                                detail.Add(new ScheduleDTO { Type = null, Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, Date = DateTime.MinValue, TimeColor = Color.LightGray });

                        }
                    }
                    // In total mode, the one appended row carries both sums and is gray when the
                    // worked total is 0.
                    if (!CustomDetail)
                        detail.Add(new ScheduleDTO { TimeIcon = null, Type = null, Time = GetDHMS(totalWorkedSeconds), Date = DateTime.MinValue, WorkedInSeconds = totalWorkedSeconds, PausedInSeconds = totalPausedSeconds, TimeColor = totalWorkedSeconds == 0 ? Color.Gray : (Color)Application.Current.Resources["LabelTextColor"] });
                    return detail;
                }
                else
                {
                    // With no summary at all, total mode gets one no-schedule row, while per-day
                    // mode gets one such row for each day in the range, each dated with its own
                    // day.
                    List<ScheduleDTO> detail = new List<ScheduleDTO>();
                    if (!CustomDetail)
                        detail.Add(new ScheduleDTO { Type = null, Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, Date = DateTime.MinValue, TimeColor = Color.LightGray });
                    else
                        for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                        {
                            detail.Add(new ScheduleDTO { Type = null, Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned, Date = dateStart.AddDays(i), TimeColor = Color.LightGray });
                        }
                    return detail;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception exn)
            {
                throw exn;
            }
        }
    }
}
