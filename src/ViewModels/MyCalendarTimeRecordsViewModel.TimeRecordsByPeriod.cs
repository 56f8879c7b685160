/*
 * Builds the rows of the calendar screen for one user's time records, with one method per period
 * view. Each method reads the user's workdays between dateStart and dateEnd once through
 * timeRecordsBL. Most methods then add up working and pause seconds into buckets: calendar days,
 * weeks of the month, days of the week, or one total. Each bucket becomes a TimeRecordsDTO whose
 * Time text comes from GetDHMS. When the fetch returns null or an empty list, each method still
 * returns the same layout of rows filled with "0h", so the list keeps its shape. The per-day
 * method instead lists every single time record of each workday.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.Models.Enums;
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
        /// Returns either one row per calendar day of the range or one total row. The CustomDetail
        /// flag, which is shared state on the view model, chooses which.
        /// </summary>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarByCustom(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var result = new List<TimeRecordsDTO>();
                // Workdays come back as summaries that already carry WorkingDurationInSeconds and
                // PauseDurationInSeconds, so no time record is read one by one here.
                var records = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
                if (records != null && records.Count > 0)
                {
                    if (CustomDetail)
                    {
                        // The bound is inclusive, and TimeSpan.Days drops partial days. For
                        // example, dateStart on the 1st at 00:00 and dateEnd on the 3rd at 23:59
                        // gives Days = 2, so i runs 0..2 and the method makes three rows.
                        for (int i = 0; i <= (dateEnd - dateStart).Days; i++)
                        {
                            // Matching is by date only. A workday belongs to the day it started
                            // on, even if it ends after midnight. This scans every record once per
                            // day of the range.
                            var dayRecords = records.Where(r => r.StartLocalDate.Date == dateStart.AddDays(i).Date).ToList();
                            if (dayRecords.Count > 0)
                            {
                                long worked = 0;
                                long paused = 0;
                                foreach (var r in dayRecords)
                                {
                                    worked += r.WorkingDurationInSeconds;
                                    paused += r.PauseDurationInSeconds;
                                }
                                // The row's Date is the start of the first workday of that day, so
                                // it keeps that workday's time of day. PreLabel uses the current
                                // culture's short date format.
                                result.Add(new TimeRecordsDTO
                                {
                                    PreLabel = dayRecords[0].StartLocalDate.ToString("d"),
                                    TimeIcon = null,
                                    Type = null,
                                    Time = GetDHMS(worked),
                                    Date = dayRecords[0].StartLocalDate,
                                    WorkedInSeconds = worked,
                                    PausedInSeconds = paused,
                                    TimeColor = (Color)App.Current.Resources["LabelTextColor"]
                                });
                            }
                            else
                            {
                                // A day with no workday still gets a gray "0h" row, so the
                                // detailed list has no gaps. Date here keeps the time of day of
                                // dateStart.
                                result.Add(new TimeRecordsDTO
                                {
                                    PreLabel = dateStart.AddDays(i).ToString("d"),
                                    TimeIcon = null,
                                    Type = null,
                                    Time = "0h",
                                    Date = dateStart.AddDays(i),
                                    WorkedInSeconds = 0,
                                    PausedInSeconds = 0,
                                    TimeColor = Color.Gray
                                });
                            }
                        }
                    }
                    else
                    {
                        // In summary mode, every fetched workday counts toward one total, whatever
                        // day it started on.
                        long totalWorked = 0;
                        long totalPaused = 0;
                        foreach (var r in records)
                        {
                            totalWorked += r.WorkingDurationInSeconds;
                            totalPaused += r.PauseDurationInSeconds;
                        }
                        // The total row has no real date, so Date is DateTime.MinValue. Code that
                        // reads Date must treat that value as meaning "no date".
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = AppResources.MyCalendarTimerecordsPage_TotalWorked,
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(totalWorked),
                            Date = DateTime.MinValue,
                            WorkedInSeconds = totalWorked,
                            PausedInSeconds = totalPaused,
                            TimeColor = (Color)App.Current.Resources["LabelTextColor"]
                        });
                    }
                    return result;
                }
                else//default
                {
                    // These are the same row layouts as in the branch above, with all counts at
                    // zero. The summary row keeps the normal label colour, not gray.
                    if (CustomDetail)
                    {
                        for (int d = 0; d <= (dateEnd - dateStart).Days; d++)
                        {
                            result.Add(new TimeRecordsDTO
                            {
                                PreLabel = dateStart.AddDays(d).ToString("d"),
                                TimeIcon = null,
                                Type = null,
                                Time = "0h",
                                Date = dateStart.AddDays(d),
                                WorkedInSeconds = 0,
                                PausedInSeconds = 0,
                                TimeColor = Color.Gray
                            });
                        }
                    }
                    else
                    {
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = AppResources.MyCalendarTimerecordsPage_TotalWorked,
                            TimeIcon = null,
                            Type = null,
                            Time = "0h",
                            Date = DateTime.MinValue,
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = (Color)App.Current.Resources["LabelTextColor"]
                        });
                    }
                    return result;
                }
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
        /// Splits one month into week-of-month buckets. The month is the one containing dateStart.
        /// </summary>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarByWeek(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // Both arrays are sized by the weeks of dateStart's month. Every workday's week
                // number must therefore fall in 1..that count, or the indexing below throws
                // IndexOutOfRangeException.
                var weeklyWorked = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];
                var weeklyPaused = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];
                var result = new List<TimeRecordsDTO>();
                var records = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
                if (records != null && records.Count > 0)
                {
                    foreach (var r in records)
                    {
                        // GetWeekNumberOfMonth is 1-based and the arrays are 0-based, hence the
                        // -1.
                        var weeknumber = DateUtils.GetWeekNumberOfMonth(r.StartLocalDate) - 1;
                        weeklyWorked[weeknumber] += r.WorkingDurationInSeconds;
                        weeklyPaused[weeknumber] += r.PauseDurationInSeconds;
                    }
                    var curr = 0;
                    // Walks the buckets in order. curr keeps the index in step, so week curr+1
                    // supplies both the label and the summed values.
                    foreach (var w in weeklyWorked)
                    {
                        // first and last are day-of-month numbers. They give a label such as "8 -
                        // 14", and first also builds the row's Date in dateStart's month.
                        var first = DateUtils.FirstDayOfWeek(dateStart, curr + 1);
                        var last = DateUtils.LastDayOfWeek(dateStart, curr + 1);
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = first + " - " + last,
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(weeklyWorked[curr]),
                            Date = new DateTime(dateStart.Year, dateStart.Month, first),
                            WorkedInSeconds = weeklyWorked[curr],
                            PausedInSeconds = weeklyPaused[curr],
                            TimeColor = w == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                        });
                        curr++;
                    }
                    return result;
                }
                else//default
                {
                    // With no workdays, the method still emits one gray "0h" row per week of the
                    // month, with the same labels and dates as above.
                    for (int j = 0; j < DateUtils.GetTotalWeeksInMonth(dateStart); j++)
                    {
                        var first = DateUtils.FirstDayOfWeek(dateStart, j + 1);
                        var last = DateUtils.LastDayOfWeek(dateStart, j + 1);
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = first + " - " + last,
                            TimeIcon = null,
                            Type = null,
                            Time = "0h",
                            Date = new DateTime(dateStart.Year, dateStart.Month, first),
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = Color.Gray
                        });

                    }
                    return result;
                }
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
        /// Lists every single time record of each workday in the range, rather than totals. This
        /// needs one extra call per workday.
        /// </summary>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarByDay(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var result = new List<TimeRecordsDTO>();
                var myRecords = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
                if (myRecords != null && myRecords.Count > 0)
                {
                    // This starting value is always overwritten before use, because the loop
                    // assigns dateCurr first.
                    var dateCurr = myRecords[0].StartLocalDate;
                    // Workdays are sorted by start so that the rows come out in time order. Within
                    // a workday, the records keep the order in which GetByWorkDayAsync returns
                    // them.
                    foreach (var record in myRecords.OrderBy(o => o.StartLocalDate).ToList())
                    {
                        dateCurr = record.StartLocalDate;
                        // These calls are awaited one after another, so the load time grows with
                        // the number of workdays in the range.
                        var timerecords = await timeRecordsBL.GetByWorkDayAsync(record.Id);
                        foreach (var item in timerecords)
                        {
                            // Day-level fields such as WorkedInSeconds are not filled here.
                            // Instead the row carries WorkdayId, TimeRecordId and UserId so that
                            // it can point back to the stored record.
                            result.Add(new TimeRecordsDTO
                            {
                                PreLabel = "",
                                TimeIcon = ImageSource.FromFile(item.GetImage),
                                Type = item.Type,
                                Time = item.LocalTime.ToString("HH:mm"),
                                DaysDiff = dateCurr.Date == item.LocalTime.Date ? "" : "(+" + (item.LocalTime.Date - dateCurr.Date).Days.ToString() + "d)",
                                Date = item.LocalTime,
                                WorkdayId = item.WorkDayId,
                                TimeRecordId = item.Id,
                                UserId = userid,
                                TimeColor = item.Type == ETimeRecordType.StartWorkday ? Color.Green :
                                            item.Type == ETimeRecordType.PauseWorkday ? Color.Orange :
                                            item.Type == ETimeRecordType.ResumeWorkday ? Color.LightBlue :
                                            item.Type == ETimeRecordType.EndWorkday ? Color.Red : (Color)App.Current.Resources["LabelTextColor"]
                            });
                        }
                    }
                    return result;
                }
                else//default
                {
                    // With no workdays, a single placeholder row with the "without records" text
                    // is returned. Time is null and Date is DateTime.MinValue.
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.MyCalendarTimerecordsPage_Without,
                        Time = null,
                        Type = null,
                        Date = DateTime.MinValue,
                        TimeColor = (Color)App.Current.Resources["LabelTextColor"]
                    });
                    return result;
                }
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
        /// Uses the same week-of-month bucketing as GetMyCalendarByWeek. The same precondition
        /// applies: each workday's week number must fit the array sized from dateStart's month.
        /// </summary>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarByMonth(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var weeklyWorked = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];
                var weeklyPaused = new long[DateUtils.GetTotalWeeksInMonth(dateStart)];
                var result = new List<TimeRecordsDTO>();
                var records = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
                if (records != null && records.Count > 0)
                {
                    foreach (var r in records)
                    {
                        // The 1-based week of the month becomes a 0-based array index.
                        var weeknumber = DateUtils.GetWeekNumberOfMonth(r.StartLocalDate) - 1;
                        weeklyWorked[weeknumber] += r.WorkingDurationInSeconds;
                        weeklyPaused[weeknumber] += r.PauseDurationInSeconds;
                    }
                    var curr = 0;
                    foreach (var w in weeklyWorked)
                    {
                        var first = DateUtils.FirstDayOfWeek(dateStart, curr + 1);
                        var last = DateUtils.LastDayOfWeek(dateStart, curr + 1);
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = first + " - " + last,
                            TimeIcon = null,
                            Type = null,
                            Time = GetDHMS(weeklyWorked[curr]),
                            Date = new DateTime(dateStart.Year, dateStart.Month, first),
                            WorkedInSeconds = weeklyWorked[curr],
                            PausedInSeconds = weeklyPaused[curr],
                            TimeColor = w == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                        });
                        curr++;
                    }
                    return result;
                }
                else//default
                {
                    // The empty result keeps one gray row per week of dateStart's month.
                    for (int j = 0; j < DateUtils.GetTotalWeeksInMonth(dateStart); j++)
                    {
                        var first = DateUtils.FirstDayOfWeek(dateStart, j + 1);
                        var last = DateUtils.LastDayOfWeek(dateStart, j + 1);
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = first + " - " + last,
                            TimeIcon = null,
                            Type = null,
                            Time = "0h",
                            Date = new DateTime(dateStart.Year, dateStart.Month, first),
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = Color.Gray
                        });

                    }
                    return result;
                }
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
        /// Adds up the whole range by day of the week. Every Monday in the range feeds one row,
        /// every Tuesday another, and so on.
        /// </summary>
        public async Task<List<TimeRecordsDTO>> GetMyCalendarByWeekDay(long userid, DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                // The arrays are indexed by DayOfWeek, where Sunday is 0 and Saturday is 6.
                long[] dailyWorked = new long[7];
                long[] dailyPaused = new long[7];
                var result = new List<TimeRecordsDTO>();
                var records = await timeRecordsBL.GetTimeRecordWorkDayByUserStartDateBetweenAsync(userid, dateStart, dateEnd);
                if (records != null && records.Count > 0)
                {
                    foreach (var r in records)
                    {
                        // For example, two Mondays in the range both add into dailyWorked[1].
                        var daynumber = (int)r.StartLocalDate.DayOfWeek;
                        dailyWorked[daynumber] += r.WorkingDurationInSeconds;
                        dailyPaused[daynumber] += r.PauseDurationInSeconds;
                    }

                    // Rows are emitted Monday first and Sunday last, so Sunday's totals come from
                    // index 0 but appear at the end. Each row's Date is dateStart plus its
                    // position 0..6. It names the matching weekday only when dateStart is a
                    // Monday.
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Monday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[1]),
                        Date = dateStart,
                        WorkedInSeconds = dailyWorked[1],
                        PausedInSeconds = dailyPaused[1],
                        TimeColor = dailyWorked[1] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Tuesday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[2]),
                        Date = dateStart.AddDays(1),
                        WorkedInSeconds = dailyWorked[2],
                        PausedInSeconds = dailyPaused[2],
                        TimeColor = dailyWorked[2] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Wednesday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[3]),
                        Date = dateStart.AddDays(2),
                        WorkedInSeconds = dailyWorked[3],
                        PausedInSeconds = dailyPaused[3],
                        TimeColor = dailyWorked[3] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Thursday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[4]),
                        Date = dateStart.AddDays(3),
                        WorkedInSeconds = dailyWorked[4],
                        PausedInSeconds = dailyPaused[4],
                        TimeColor = dailyWorked[4] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Friday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[5]),
                        Date = dateStart.AddDays(4),
                        WorkedInSeconds = dailyWorked[5],
                        PausedInSeconds = dailyPaused[5],
                        TimeColor = dailyWorked[5] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Saturday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[6]),
                        Date = dateStart.AddDays(5),
                        WorkedInSeconds = dailyWorked[6],
                        PausedInSeconds = dailyPaused[6],
                        TimeColor = dailyWorked[6] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    result.Add(new TimeRecordsDTO
                    {
                        PreLabel = AppResources.DayAbb_Sunday,
                        TimeIcon = null,
                        Type = null,
                        Time = GetDHMS(dailyWorked[0]),
                        Date = dateStart.AddDays(6),
                        WorkedInSeconds = dailyWorked[0],
                        PausedInSeconds = dailyPaused[0],
                        TimeColor = dailyWorked[0] == 0 ? Color.Gray : (Color)App.Current.Resources["LabelTextColor"]
                    });
                    return result;
                }
                else//default
                {
                    // The empty layout takes its labels from EDaysOfWeek values 1..7, not from the
                    // DayAbb resource strings used above. Date still follows dateStart plus 0..6.
                    for (int w = 0; w < 7; w++)
                    {
                        result.Add(new TimeRecordsDTO
                        {
                            PreLabel = ((EDaysOfWeek)(w + 1)).ToFriendlyAbbString(),
                            TimeIcon = null,
                            Type = null,
                            Time = "0h",
                            Date = dateStart.AddDays(w),
                            WorkedInSeconds = 0,
                            PausedInSeconds = 0,
                            TimeColor = Color.Gray
                        });
                    }
                    return result;
                }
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
