/*
 * Aggregates a user's expected working and paused time into fixed buckets for period views: seven
 * weekdays, twelve months, or the week slots sized by DateUtils. Each method fetches the interval
 * summary and collects approved holidays as day-of-year numbers. It then places every summary
 * detail in a bucket, using the date rebuilt from the detail's Year and DayOfYear. Finally it
 * emits one ScheduleDTO per bucket, converting minutes to seconds. A null summary yields a single
 * light-gray no-schedule row, and any exception is caught and rethrown.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class MyCalendarTimeRecordsViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns seven rows in Monday-first order. Each weekday slot is assigned, not summed, so
        /// it keeps the last detail that falls on that weekday. A slot with no detail stays 0 and
        /// appears as a gray zero row.
        /// </summary>
        public async Task<List<ScheduleDTO>> GetScheduleByWeek(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var scheduleResult = await this.usersSchedulesBL.GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);

                if (scheduleResult != null)
                {
                    // A slot value of -1 marks a holiday, and the output loop tests for it.
                    long[] times = new long[7];
                    long[] pausedTimes = new long[7];

                    List<int> dayOfYearsHolidays = new List<int>();
                    var holidaysResult = await this.holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { userid }, dateStart, dateEnd);
                    // Only the first list element is read, and only RequestApproved days whose
                    // text parses as a date are kept, as day-of-year numbers.
                    if (holidaysResult != null && holidaysResult[0].daysState.Count > 0)
                    {
                        foreach (var day in holidaysResult[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                        {
                            if (DateTime.TryParse(day.dayHoliday, out DateTime dayHoliday))
                                dayOfYearsHolidays.Add(dayHoliday.DayOfYear);
                        }
                    }

                    foreach (var item in scheduleResult.Details)
                    {
                        // A detail whose DayOfYear is 0 or less is skipped, since rebuilding its
                        // date would need DayOfYear - 1 days from 1 January.
                        if (item.DayOfYear > 0)
                        {
                            var dateDetail = (new DateTime(item.Year, 1, 1)).AddDays(item.DayOfYear - 1);
                            if (dayOfYearsHolidays.Where(w => w == item.DayOfYear).Count() == 0)
                            {
                                // DayOfWeek counts from Sunday = 0, and adding 6 modulo 7 shifts
                                // the start to Monday = 0: Monday (1+6)%7 = 0, Saturday (6+6)%7 =
                                // 5, Sunday (0+6)%7 = 6.
                                times[((ushort)dateDetail.DayOfWeek + 6) % 7] = item.ExpectedWorkingMinutes;
                                pausedTimes[((ushort)dateDetail.DayOfWeek + 6) % 7] = item.ExpectedPausedMinutes;
                            }
                            else
                            {
                                // A holiday sets both slots to -1, so the output shows a red
                                // holidays row with zero times.
                                times[((ushort)dateDetail.DayOfWeek + 6) % 7] = -1;
                                pausedTimes[((ushort)dateDetail.DayOfWeek + 6) % 7] = -1;
                            }
                        }
                    }

                    List<ScheduleDTO> listSchedule = new List<ScheduleDTO>();
                    // date is the slot index, kept in step with the foreach so the rows follow
                    // slot order.
                    int date = 0;
                    foreach (var time in times)
                    {
                        // Minutes become seconds for WorkedInSeconds, PausedInSeconds and the
                        // GetDHMS text; for example, 450 minutes become 27000 seconds.
                        if (time > -1)
                        {
                            listSchedule.Add(new ScheduleDTO()
                            {
                                TimeIcon = null,
                                Type = null,
                                Time = GetDHMS(times[date] * 60),
                                Date = DateTime.MinValue,
                                WorkedInSeconds = times[date] * 60,
                                PausedInSeconds = pausedTimes[date] * 60,
                                TimeColor = times[date] == 0 ? Xamarin.Forms.Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]
                            });
                        }
                        else
                        {
                            listSchedule.Add(new ScheduleDTO()
                            {
                                TimeIcon = null,
                                Type = null,
                                Time = AppResources.MyCalendarTimerecordsPage_Holidays,
                                Date = DateTime.MinValue,
                                WorkedInSeconds = 0,
                                PausedInSeconds = 0,
                                TimeColor = Xamarin.Forms.Color.Red
                            });
                        }

                        date++;
                    }

                    return listSchedule;
                }

                // The no-summary fallback is a single row, not seven.
                return new List<ScheduleDTO>()
                {
                    new ScheduleDTO()
                    {
                        Type = null,
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                        Date = DateTime.MinValue,
                        TimeColor = Color.LightGray
                    }
                };
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Returns twelve rows, January to December, each summing the expected minutes of the
        /// non-holiday details that fall in that month. Holidays are simply left out rather than
        /// flagged, so no month row carries a holiday label. Details from different years that
        /// share a month add into the same slot.
        /// </summary>
        public async Task<List<ScheduleDTO>> GetScheduleByMonth(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var scheduleResult = await this.usersSchedulesBL.GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);

                if (scheduleResult != null)
                {
                    long[] times = new long[12];
                    long[] pausedTimes = new long[12];

                    List<int> dayOfYearsHolidays = new List<int>();
                    var holidaysResult = await this.holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { userid }, dateStart, dateEnd);
                    if (holidaysResult != null && holidaysResult[0].daysState.Count > 0)
                    {
                        foreach (var day in holidaysResult[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                        {
                            if (DateTime.TryParse(day.dayHoliday, out DateTime dayHoliday))
                                dayOfYearsHolidays.Add(dayHoliday.DayOfYear);
                        }
                    }

                    foreach (var item in scheduleResult.Details)
                    {
                        if (item.DayOfYear > 0)
                        {
                            if (dayOfYearsHolidays.Where(w => w == item.DayOfYear).Count() == 0)
                            {
                                var dateDetail = (new DateTime(item.Year, 1, 1)).AddDays(item.DayOfYear - 1);
                                // The index is the month minus one: DayOfYear 32 rebuilds as 1
                                // February, whose Month is 2, giving slot 1.
                                times[dateDetail.Month - 1] += item.ExpectedWorkingMinutes;
                                pausedTimes[dateDetail.Month - 1] += item.ExpectedPausedMinutes;
                            }
                        }
                    }

                    List<ScheduleDTO> listSchedule = new List<ScheduleDTO>();
                    int date = 0;
                    // All twelve rows are emitted, and a month with no counted minutes appears as
                    // a gray zero row.
                    foreach (var time in times)
                    {
                        listSchedule.Add(new ScheduleDTO()
                        {
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(times[date] * 60),
                            Date = DateTime.MinValue,
                            WorkedInSeconds = times[date] * 60,
                            PausedInSeconds = pausedTimes[date] * 60,
                            TimeColor = times[date] == 0 ? Xamarin.Forms.Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]
                        });

                        date++;
                    }

                    return listSchedule;
                }

                // The no-summary fallback is a single row, not twelve.
                return new List<ScheduleDTO>()
                {
                    new ScheduleDTO()
                    {
                        Type = null,
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                        Date = DateTime.MinValue,
                        TimeColor = Xamarin.Forms.Color.LightGray
                    }
                };
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Buckets expected time by week within the month of dateStart. The array length comes from
        /// DateUtils.GetTotalWeeksInMonth(dateStart), and each detail's slot comes from
        /// DateUtils.GetWeekNumberOfMonth on its rebuilt date, minus 1 to form an array index.
        /// Non-holiday details are summed per slot, and one row is returned for each slot.
        /// </summary>
        public async Task<List<ScheduleDTO>> GetScheduleByYear(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var scheduleResult = await this.usersSchedulesBL.GetSummaryByUserInIntervalAsync(userid, dateStart, dateEnd);

                if (scheduleResult != null)
                {
                    long[] timesByMonth = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];
                    long[] timesPausedByMonth = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];

                    List<int> dayOfYearsHolidays = new List<int>();
                    var holidaysResult = await this.holidaysRequestBL.HolidaysRequestAndApprovedByUsersAsync(new List<long> { userid }, dateStart, dateEnd);
                    if (holidaysResult != null && holidaysResult[0].daysState.Count > 0)
                    {
                        foreach (var day in holidaysResult[0].daysState.Where(w => w.dayHolidayState == EHolidaysRequestStatus.RequestApproved).ToList())
                        {
                            if (DateTime.TryParse(day.dayHoliday, out DateTime dayHoliday))
                                dayOfYearsHolidays.Add(dayHoliday.DayOfYear);
                        }
                    }

                    foreach (var item in scheduleResult.Details)
                    {
                        if (item.DayOfYear > 0)
                        {
                            if (dayOfYearsHolidays.Where(w => w == item.DayOfYear).Count() == 0)
                            {
                                // The date is rebuilt as 1 January of item.Year plus DayOfYear - 1
                                // days before its week number is looked up.
                                int value = DateUtils.GetWeekNumberOfMonth(new DateTime(item.Year, 1, 1).AddDays(item.DayOfYear - 1)) - 1;
                                timesByMonth[value] += item.ExpectedWorkingMinutes;
                                timesPausedByMonth[value] += item.ExpectedPausedMinutes;
                            }
                        }
                    }

                    List<ScheduleDTO> listSchedule = new List<ScheduleDTO>();
                    int date = 0;
                    // One row is produced for each slot in order; a slot with 0 minutes is gray
                    // and shows a zero time through GetDHMS.
                    foreach (var time in timesByMonth)
                    {
                        listSchedule.Add(new ScheduleDTO()
                        {
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(timesByMonth[date] * 60),
                            Date = DateTime.MinValue,
                            WorkedInSeconds = timesByMonth[date] * 60,
                            PausedInSeconds = timesPausedByMonth[date] * 60,
                            TimeColor = timesByMonth[date] == 0 ? Xamarin.Forms.Color.Gray : (Color)Application.Current.Resources["LabelTextColor"]
                        });

                        date++;
                    }

                    return listSchedule;
                }

                // The no-summary fallback is a single row whatever the slot count would have been.
                return new List<ScheduleDTO>()
                {
                    new ScheduleDTO()
                    {
                        Type = null,
                        Time = AppResources.MyCalendarTimerecordsPage_NoScheduleAssigned,
                        Date = DateTime.MinValue,
                        TimeColor = Color.LightGray
                    }
                };
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
