/*
 * Formats durations as localized text, computes week boundaries and week-of-month numbers for
 * calendar dates, formats timestamps for display, and maps tz database time zone IDs to Windows
 * time zone IDs. The week helpers build on each other: the integer FirstDayOfWeek and
 * LastDayOfWeek overloads step through a month one week at a time. Each step is snapped to the
 * culture's week start by the DateTime FirstDayOfWeek overload, matched against
 * GetWeekNumberOfMonth, and the number of steps is bounded by GetTotalWeeksInMonth. Except for
 * StartOfWeek, which takes its week start from the caller, the week helpers read the current
 * thread culture, so their results change with CurrentCulture and CurrentUICulture. GetTimeZoneId
 * asks a platform service for the device zone name and passes it through OlsonToNetTimeZone, which
 * rebuilds the lookup table from LoadTimeZonesData on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace RalleLia.Helpers.DateTimeHelper
{
    /// <summary>
    /// Holds only static helpers and extension methods with no fields, so nothing is carried
    /// between calls and the methods can be called in any order.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// Gets the date as readable string.
        /// </summary>
        /// <returns>The date as readable string.</returns>
        /// <param name="seconds">Seconds.</param>
        /// <param name="withseconds">If set to <c>true</c> withseconds.</param>
        public static string ToReadableString(this long seconds, bool withseconds = false)
        {
            // TimeSpan.FromSeconds takes a double, so the long converts implicitly; a count
            // outside the TimeSpan range makes FromSeconds throw OverflowException before any
            // formatting happens. Example: 3725 seconds becomes 1 hour, 2 minutes and 5 seconds,
            // which the TimeSpan overload then formats.
            return ToReadableString(TimeSpan.FromSeconds(seconds), withseconds);
        }
        /// <summary>
        /// To the readable string.
        /// </summary>
        /// <returns>The readable string.</returns>
        /// <param name="timeSpan">Time span.</param>
        /// <param name="withseconds">If set to <c>true</c> withseconds.</param>
        public static string ToReadableString(TimeSpan timeSpan, bool withseconds = false)
        {
            // Every branch below assigns this, so the empty start value only matters if neither
            // branch runs, which cannot happen.
            string retString = "";

            // Any span under one whole minute takes this branch, including every negative span
            // because its TotalMinutes is below zero. The else branch therefore only ever sees
            // spans of at least one minute.
            if (timeSpan.TotalMinutes < 1)
            {
                // With withseconds the short case yields the literal "0" rather than a seconds
                // count, so 45 seconds gives "0"; without it the localized less-than-a-minute text
                // is used as is.
                if (withseconds)
                    retString = "0";
                else
                    retString = Resources.AppResources.DateUtils_LessThanOneMinute;
            }
            else
            {
                // Each unit becomes "<count> <resource word>", plus "s" when the count is not
                // exactly 1, then ", ". Units whose value is zero are left out, so gaps do not
                // print. Days are whole days with no upper cap, hours run 0 to 23 and minutes 0 to
                // 59. Example with withseconds: 90061 seconds is 1 day, 1 hour, 1 minute and 1
                // second, giving four singular parts. Example without it: 3725 seconds gives only
                // the hour part and the minute part, the latter with "s" appended for 2.
                if (withseconds)
                    retString = string.Format("{0}{1}{2}{3}",
                                          (timeSpan.Duration().Days > 0) ? timeSpan.Days.ToString("0") + " " + Resources.AppResources.DateUtils_Day + (timeSpan.Days == 1 ? string.Empty : "s") + ", " : string.Empty,
                                          (timeSpan.Duration().Hours > 0) ? timeSpan.Hours.ToString("0") + " " + Resources.AppResources.DateUtils_Hour + (timeSpan.Hours == 1 ? string.Empty : "s") + ", " : string.Empty,
                                          (timeSpan.Duration().Minutes > 0) ? timeSpan.Minutes.ToString("0") + " " + Resources.AppResources.DateUtils_Minute + (timeSpan.Minutes == 1 ? string.Empty : "s") + ", " : string.Empty,
                                          (timeSpan.Duration().Seconds > 0) ? timeSpan.Seconds.ToString("0") + " " + Resources.AppResources.DateUtils_Second + (timeSpan.Seconds == 1 ? string.Empty : "s") + ", " : string.Empty
                                         );
                else
                    retString = string.Format("{0}{1}{2}",
                                                 (timeSpan.Duration().Days > 0) ? timeSpan.Days.ToString("0") + " " + Resources.AppResources.DateUtils_Day + (timeSpan.Days == 1 ? string.Empty : "s") + ", " : string.Empty,
                                                 (timeSpan.Duration().Hours > 0) ? timeSpan.Hours.ToString("0") + " " + Resources.AppResources.DateUtils_Hour + (timeSpan.Hours == 1 ? string.Empty : "s") + ", " : string.Empty,
                                                 (timeSpan.Duration().Minutes > 0) ? timeSpan.Minutes.ToString("0") + " " + Resources.AppResources.DateUtils_Minute + (timeSpan.Minutes == 1 ? string.Empty : "s") + ", " : string.Empty
                                                );
                // Every included part ends with ", ", so only the final separator is cut here.
                // Because the span is at least one minute, at least one of days, hours or minutes
                // is non-zero, and the string is never empty at this point.
                if (retString.EndsWith(", "))
                    retString = retString.Substring(0, retString.Length - 2);

            }
            // The only way to arrive here with null is a null less-than-a-minute resource from the
            // first branch, since string.Format never returns null. This turns that case into an
            // empty string, so callers always get a non-null result.
            if (String.IsNullOrEmpty(retString))
                retString = "";
            return retString;
        }

        /// <summary>
        /// Moves the date back to the most recent occurrence of startOfWeek, or keeps it if it
        /// already falls on that day, and drops the time of day. Unlike the one-argument
        /// FirstDayOfWeek below, the week start comes from the caller, not from the culture.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // DayOfWeek values run from Sunday as 0 to Saturday as 6, so the raw difference lies
            // between -6 and 6. Example: a Wednesday (3) with Monday (1) as start gives 2, so the
            // result is two days earlier.
            int diff = (int)dt.DayOfWeek - (int)startOfWeek;
            // A negative difference means the week start is numbered after the date's weekday;
            // adding 7 wraps it into 0 to 6. Example: a Sunday (0) with Monday (1) as start gives
            // -1, wrapped to 6, so the result is the Monday six days before.
            if (diff < 0)
            {
                diff += 7;
            }

            // Date truncates to midnight after the shift, so a time of day on dt never carries
            // into the result. AddDays throws ArgumentOutOfRangeException only if the shift leaves
            // the DateTime range, which can happen just after DateTime.MinValue.
            return dt.AddDays(-1 * diff).Date;
        }
        /// <summary>
        /// Gets week number of specified date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns>Number of the week in a Month</returns>
        public static int GetWeekNumberOfMonth(this DateTime date)
        {
            //Get first day of the Month
            DateTimeFormatInfo dfi = DateTimeFormatInfo.CurrentInfo;
            // Both week numbers below use this one calendar and the culture's own week rule and
            // first day of week. Their difference therefore counts week rows between the first of
            // the month and the date under the same rules.
            Calendar cal = dfi.Calendar;

            // The first of the month at midnight; the time of day of date plays no part in the
            // result.
            DateTime fd = new DateTime(date.Year, date.Month, 1);

            // Only the day matters to GetWeekOfYear, so the date is taken at midnight; it is the
            // date itself, not the start of its week.
            DateTime firstDayInWeek = date.Date;

            //Get weeknumber for first day in month.
            int firstWeek = cal.GetWeekOfYear(fd, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
            // January spans at most six week rows, so a week number above 6 for a January day can
            // only be the previous year's last week. Rules such as FirstFourDayWeek or
            // FirstFullWeek assign that week to the first days of January. Setting it to 0 keeps
            // the subtraction meaningful: with the first of January in week 52, a date in week 2
            // would give 2 - 52 + 1 = -49, but with 0 it gives 2 - 0 + 1 = 3.
            if (firstWeek > 6 & date.Month == 1)
                firstWeek = 0;


            //Get weeknumber for current date
            int currentWeek = cal.GetWeekOfYear(firstDayInWeek, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
            // The same correction for the date itself. January days that still sit in the previous
            // year's last week become week 0, like the first of the month, so they report 0 - 0 +
            // 1 = 1.
            if (currentWeek > 6 & date.Month == 1)
                currentWeek = 0;

            //Subtract first week from current week and add 1 to correct for weeks starting at 1 instead of 0
            return (currentWeek - firstWeek) + 1;
        }

        /// <summary>
        /// Counts how many week rows the month touches, from the row holding its first day to the
        /// row holding its last day.
        /// </summary>
        public static int GetTotalWeeksInMonth(this DateTime date)
        {
            //Get first day of month
            DateTime fd = new DateTime(date.Year, date.Month, 1);
            //Get last day of month
            DateTime fl = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));

            // CalendarWeekRule.FirstDay makes week 1 begin on the first day of the year, so both
            // numbers come from the same year and the difference cannot wrap around a year end.
            // The calendar is read from CurrentUICulture, while the first day of the week comes
            // from CurrentCulture through DateTimeFormatInfo.CurrentInfo. The week rule here is
            // fixed, whereas GetWeekNumberOfMonth uses the culture's rule.
            int firstWeek = CultureInfo.CurrentUICulture.Calendar.GetWeekOfYear(fd, CalendarWeekRule.FirstDay, DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek);
            int lastWeek = CultureInfo.CurrentUICulture.Calendar.GetWeekOfYear(fl, CalendarWeekRule.FirstDay, DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek);

            // Example: a 31-day month whose first day is the last day of a week covers that one
            // day, four full weeks and two more days, so lastWeek - firstWeek + 1 is 6. A 28-day
            // month starting on the week's first day gives 4.
            return lastWeek - firstWeek + 1;
        }

        /// <summary>
        /// Returns the day-of-month number on which the given week of the month starts, found by
        /// searching forward from dt one week at a time. dt is expected to lie in the month's first
        /// week, because the search begins a week after it and never looks back.
        /// </summary>
        public static int FirstDayOfWeek(this DateTime dt, int week)
        {
            // Week 0 yields 0 without any date work, and a week the search never reaches also
            // leaves the result at 0.
            if (week == 0)
                return 0;
            int FirstDay = 0;
            // The first week of the month is taken to start on day 1 whatever dt is, even when the
            // culture's week began in the previous month.
            if (week == 1)
            {
                FirstDay = 1;
            }
            else
            {
                // Moving seven days on and snapping to that week's start makes dt2 the start of
                // the week after dt's week; when dt is in the first week, that is the month's
                // second week.
                DateTime dt2 = dt.AddDays(7);
                // This is the one-argument DateTime overload further down, not a recursive call to
                // this method.
                dt2 = FirstDayOfWeek(dt2);
                var totalWeeks = GetTotalWeeksInMonth(dt);
                // The loop runs totalWeeks - 1 times, once for each week after the first. Example:
                // in a month of 5 rows, asking for week 3 checks the second week (no match), steps
                // 7 days and matches on the next pass. Asking for week 6 in that month never
                // matches and returns 0.
                for (int i = 1; i < totalWeeks; i++)
                {
                    // GetWeekNumberOfMonth uses dt2's own month, so once the seven-day steps leave
                    // the month the numbers it returns refer to the next month.
                    if (GetWeekNumberOfMonth(dt2) == week)
                    {
                        // dt2 already sits on a week start, so this snap leaves it unchanged; only
                        // its day number is kept.
                        FirstDay = FirstDayOfWeek(dt2).Day;
                        break;
                    }
                    else
                        dt2 = dt2.AddDays(7);
                }

            }
            return FirstDay;
        }
        /// <summary>
        /// Returns the day-of-month number on which the given week of the month ends, clamped to
        /// the month's last day when that week runs into the next month. Like the integer
        /// FirstDayOfWeek, it expects dt in the month's first week and returns 0 when the week is
        /// not found.
        /// </summary>
        public static int LastDayOfWeek(this DateTime dt, int week)
        {
            int LastDay = 0;
            if (week == 1)
            {
                // For week 1 the end is the culture's week start for dt plus six days. When dt is
                // in the first week, that end falls inside dt's month even if the start lies in
                // the previous month, so no clamp is needed.
                var date = FirstDayOfWeek(dt);
                date = date.AddDays(6);
                LastDay = date.Day;
            }
            else
            {
                // Same forward search as the integer FirstDayOfWeek: start at the week after dt's
                // week and step seven days until the week number matches, at most totalWeeks - 1
                // times.
                DateTime dt2 = dt.AddDays(7);
                dt2 = FirstDayOfWeek(dt2);
                var totalWeeks = GetTotalWeeksInMonth(dt);
                for (int i = 1; i < totalWeeks; i++)
                {
                    if (GetWeekNumberOfMonth(dt2) == week)
                    {
                        var date = FirstDayOfWeek(dt2);
                        date = date.AddDays(6);
                        LastDay = date.Day;
                        // Example: a week starting on the 26th of a 30-day month ends six days
                        // later on the 2nd, and 2 < 26 replaces the result with 30. The month
                        // comes from dt2, which is still the week's start and so still in the
                        // month being searched.
                        if (LastDay < FirstDayOfWeek(dt2).Day) //In case first day is like 26 and the last is the 3.
                            LastDay = DateTime.DaysInMonth(dt2.Year, dt2.Month);
                        break;
                    }
                    else
                        dt2 = dt2.AddDays(7);
                }

            }
            // Stays 0 when the requested week is not reached by the search.
            return LastDay;
        }
        /// <summary>
        /// Returns the first day of the week that the specified date is in using the current culture.
        /// </summary>
        public static DateTime FirstDayOfWeek(this DateTime dt)
        {
            // The week start comes from CurrentCulture here, while GetTotalWeeksInMonth takes its
            // calendar from CurrentUICulture.
            CultureInfo ci = CultureInfo.CurrentCulture;
            // Same wrap-around arithmetic as StartOfWeek. Example: under a culture whose week
            // starts on Sunday (0), every date moves back by its own DayOfWeek value, so a
            // Saturday moves back six days.
            int diff = (int)dt.DayOfWeek - (int)ci.DateTimeFormat.FirstDayOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }
            // Truncated to midnight, so callers that add six days or read Day get whole-day values
            // with no carry-over from a time of day.
            return dt.AddDays(-diff).Date;
        }

        /// <summary>
        /// Shows only the 24-hour HH:mm time when the date's day of the year equals that of the
        /// current local time. Otherwise it uses the culture's full pattern "F", which combines the
        /// long date and the long time.
        /// </summary>
        public static string GetSmartDateText(DateTime date)
        {
            if (date.DayOfYear == DateTime.Now.DayOfYear)//Today
                return date.ToString("HH:mm");
            else
                return date.ToString("F");

        }

        /// <summary>
        /// This function converts the timezone  name from the olson format to asp.net timezone format
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> LoadTimeZonesData()
        {
            // A new dictionary is filled and returned on every call, so callers may change it
            // freely, but each lookup pays for building all the entries again. Dictionary.Add
            // throws ArgumentException on a repeated key, so every tz ID below may appear only
            // once. Lookups use the default case-sensitive comparer, so incoming IDs must match
            // the casing here exactly.
            Dictionary<string, string> dt = new Dictionary<string, string>();
            // The mapping is many-to-one: many tz IDs share one Windows ID, so it cannot be turned
            // around into a Windows-to-tz table without losing entries.
            dt.Add("Pacific/Apia", "Samoa Standard Time");
            dt.Add("Pacific/Midway", "Hawaiian Standard Time");
            dt.Add("Pacific/Niue", "Samoa Standard Time");
            dt.Add("Pacific/Pago_Pago", "Samoa Standard Time");
            dt.Add("America/Adak", "Hawaiian Standard Time");
            dt.Add("Pacific/Fakaofo", "Hawaiian Standard Time");
            dt.Add("Pacific/Honolulu", "Hawaiian Standard Time");
            dt.Add("Pacific/Johnston", "Hawaiian Standard Time");
            dt.Add("Pacific/Rarotonga", "Hawaiian Standard Time");
            dt.Add("Pacific/Tahiti", "Hawaiian Standard Time");
            dt.Add("Pacific/Marquesas", "Hawaiian Standard Time");
            dt.Add("America/Anchorage", "Alaskan Standard Time");
            dt.Add("America/Juneau", "Alaskan Standard Time");
            dt.Add("America/Nome", "Alaskan Standard Time");
            dt.Add("America/Yakutat", "Alaskan Standard Time");
            dt.Add("Pacific/Gambier", "Alaskan Standard Time");
            dt.Add("America/Dawson", "Pacific Standard Time");
            dt.Add("America/Los_Angeles", "Pacific Standard Time");
            dt.Add("America/Santa_Isabel", "Pacific Standard Time (Mexico)");
            dt.Add("America/Tijuana", "Pacific Standard Time (Mexico)");
            dt.Add("America/Vancouver", "Pacific Standard Time");
            dt.Add("America/Whitehorse", "Pacific Standard Time");
            dt.Add("Pacific/Pitcairn", "Pacific Standard Time");
            dt.Add("America/Boise", "Mountain Standard Time");
            dt.Add("America/Cambridge_Bay", "Mountain Standard Time");
            dt.Add("America/Chihuahua", "Mountain Standard Time (Mexico)");
            dt.Add("America/Dawson_Creek", "Mountain Standard Time");
            dt.Add("America/Denver", "Mountain Standard Time");
            dt.Add("America/Edmonton", "Mountain Standard Time");
            dt.Add("America/Hermosillo", "Mountain Standard Time");
            dt.Add("America/Inuvik", "Mountain Standard Time");
            dt.Add("America/Mazatlan", "Mountain Standard Time");
            dt.Add("America/Ojinaga", "US Mountain Standard Time");
            dt.Add("America/Phoenix", "US Mountain Standard Time");
            dt.Add("America/Shiprock", "Mountain Standard Time");
            dt.Add("America/Yellowknife", "Mountain Standard Time");
            dt.Add("America/Belize", "Central America Standard Time");
            dt.Add("America/Cancun", "Central Standard Time (Mexico)");
            dt.Add("America/Chicago", "Central Standard Time");
            dt.Add("America/Costa_Rica", "Central America Standard Time");
            dt.Add("America/El_Salvador", "Central America Standard Time");
            dt.Add("America/Guatemala", "Central America Standard Time");
            dt.Add("America/Indiana/Knox", "Central Standard Time");
            dt.Add("America/Indiana/Tell_City", "Central Standard Time");
            dt.Add("America/Managua", "Central Standard Time");
            dt.Add("America/Matamoros", "Central Standard Time");
            dt.Add("America/Menominee", "Central Standard Time");
            dt.Add("America/Merida", "Central Standard Time");
            dt.Add("America/Mexico_City", "Central Standard Time (Mexico)");
            dt.Add("America/Monterrey", "Central Standard Time (Mexico)");
            dt.Add("America/North_Dakota/Center", "Central Standard Time");
            dt.Add("America/North_Dakota/New_Salem", "Central Standard Time");
            dt.Add("America/Rainy_River", "Central Standard Time");
            dt.Add("America/Rankin_Inlet", "Central Standard Time");
            dt.Add("America/Regina", "Central Standard Time");
            dt.Add("America/Swift_Current", "Central Standard Time");
            dt.Add("America/Tegucigalpa", "Central Standard Time");
            dt.Add("America/Winnipeg", "Central Standard Time");
            dt.Add("Pacific/Easter", "Central America Standard Time");
            dt.Add("Pacific/Galapagos", "Central America Standard Time");
            dt.Add("America/Atikokan", "Eastern Standard Time");
            dt.Add("America/Bogota", "SA Pacific Standard Time");
            dt.Add("America/Cayman", "Eastern Standard Time");
            dt.Add("America/Detroit", "Eastern Standard Time");
            dt.Add("America/Grand_Turk", "Eastern Standard Time");
            dt.Add("America/Guayaquil", "Eastern Standard Time");
            dt.Add("America/Havana", "SA Pacific Standard Time");
            dt.Add("America/Indiana/Indianapolis", "US Eastern Standard Time");
            dt.Add("America/Indiana/Marengo", "US Eastern Standard Time");
            dt.Add("America/Indiana/Petersburg", "US Eastern Standard Time");
            dt.Add("America/Indiana/Vevay", "US Eastern Standard Time");
            dt.Add("America/Indiana/Vincennes", "US Eastern Standard Time");
            dt.Add("America/Indiana/Winamac", "US Eastern Standard Time");
            dt.Add("America/Iqaluit", "Eastern Standard Time");
            dt.Add("America/Jamaica", "Eastern Standard Time");
            dt.Add("America/Kentucky/Louisville", "Eastern Standard Time");
            dt.Add("America/Kentucky/Monticello", "Eastern Standard Time");
            dt.Add("America/Lima", "SA Pacific Standard Time");
            dt.Add("America/Montreal", "Eastern Standard Time");
            dt.Add("America/Nassau", "Eastern Standard Time");
            dt.Add("America/New_York", "Eastern Standard Time");
            dt.Add("America/Nipigon", "Eastern Standard Time");
            dt.Add("America/Panama", "SA Pacific Standard Time");
            dt.Add("America/Pangnirtung", "Eastern Standard Time");
            dt.Add("America/Port-au-Prince", "Eastern Standard Time");
            dt.Add("America/Resolute", "Eastern Standard Time");
            dt.Add("America/Thunder_Bay", "Eastern Standard Time");
            dt.Add("America/Toronto", "Eastern Standard Time");
            dt.Add("America/Caracas", "Venezuela Standard Time");
            dt.Add("America/Anguilla", "Pacific SA Standard Time");
            dt.Add("America/Antigua", "Atlantic Standard Time");
            dt.Add("America/Aruba", "Atlantic Standard Time");
            dt.Add("America/Asuncion", "Paraguay Standard Time");
            dt.Add("America/Barbados", "Pacific SA Standard Time");
            dt.Add("America/Blanc-Sablon", "Atlantic Standard Time");
            dt.Add("America/Boa_Vista", "Atlantic Standard Time");
            dt.Add("America/Campo_Grande", "Atlantic Standard Time");
            dt.Add("America/Cuiaba", "Central Brazilian Standard Time");
            dt.Add("America/Curacao", "Central Brazilian Standard Time");
            dt.Add("America/Dominica", "Pacific SA Standard Time");
            dt.Add("America/Eirunepe", "Atlantic Standard Time");
            dt.Add("America/Glace_Bay", "Atlantic Standard Time");
            dt.Add("America/Goose_Bay", "Atlantic Standard Time");
            dt.Add("America/Grenada", "Atlantic Standard Time");
            dt.Add("America/Guadeloupe", "Atlantic Standard Time");
            dt.Add("America/Guyana", "Atlantic Standard Time");
            dt.Add("America/Halifax", "Atlantic Standard Time");
            dt.Add("America/La_Paz", "SA Western Standard Time");
            dt.Add("America/Manaus", "SA Western Standard Time");
            dt.Add("America/Marigot", "Atlantic Standard Time");
            dt.Add("America/Martinique", "Atlantic Standard Time");
            dt.Add("America/Moncton", "Atlantic Standard Time");
            dt.Add("America/Montserrat", "Atlantic Standard Time");
            dt.Add("America/Port_of_Spain", "Atlantic Standard Time");
            dt.Add("America/Porto_Velho", "Central Brazilian Standard Time");
            dt.Add("America/Puerto_Rico", "Central Brazilian Standard Time");
            dt.Add("America/Rio_Branco", "Central Brazilian Standard Time");
            dt.Add("America/Santiago", "Pacific SA Standard Time");
            dt.Add("America/Santo_Domingo", "Atlantic Standard Time");
            dt.Add("America/St_Barthelemy", "Atlantic Standard Time");
            dt.Add("America/St_Kitts", "Atlantic Standard Time");
            dt.Add("America/St_Lucia", "Atlantic Standard Time");
            dt.Add("America/St_Thomas", "Atlantic Standard Time");
            dt.Add("America/St_Vincent", "Atlantic Standard Time");
            dt.Add("America/Thule", "Atlantic Standard Time");
            dt.Add("America/Tortola", "Atlantic Standard Time");
            dt.Add("Antarctica/Palmer", "Atlantic Standard Time");
            dt.Add("Atlantic/Bermuda", "Atlantic Standard Time");
            dt.Add("America/St_Johns", "Newfoundland Standard Time");
            dt.Add("America/Araguaina", "E. South America Standard Time");
            dt.Add("America/Argentina/Buenos_Aires", "Argentina Standard Time");
            dt.Add("America/Argentina/Catamarca", "Argentina Standard Time");
            dt.Add("America/Argentina/Cordoba", "Argentina Standard Time");
            dt.Add("America/Argentina/Jujuy", "Argentina Standard Time");
            dt.Add("America/Argentina/La_Rioja", "Argentina Standard Time");
            dt.Add("America/Argentina/Mendoza", "Argentina Standard Time");
            dt.Add("America/Argentina/Rio_Gallegos", "Argentina Standard Time");
            dt.Add("America/Argentina/Salta", "Argentina Standard Time");
            dt.Add("America/Argentina/San_Juan", "Argentina Standard Time");
            dt.Add("America/Argentina/San_Luis", "Argentina Standard Time");
            dt.Add("America/Argentina/Tucuman", "Argentina Standard Time");
            dt.Add("America/Argentina/Ushuaia", "Argentina Standard Time");
            dt.Add("America/Bahia", "E. South America Standard Time");
            dt.Add("America/Belem", "E. South America Standard Time");
            dt.Add("America/Cayenne", "SA Eastern Standard Time");
            dt.Add("America/Fortaleza", "SA Eastern Standard Time");
            dt.Add("America/Godthab", "Greenland Standard Time");
            dt.Add("America/Maceio", "E. South America Standard Time");
            dt.Add("America/Miquelon", "E. South America Standard Time");
            dt.Add("America/Montevideo", "Montevideo Standard Time");
            dt.Add("America/Paramaribo", "SA Eastern Standard Time");
            dt.Add("America/Recife", "SA Eastern Standard Time");
            dt.Add("America/Santarem", "E. South America Standard Time");
            dt.Add("America/Sao_Paulo", "E. South America Standard Time");
            dt.Add("Antarctica/Rothera", "Argentina Standard Time");
            dt.Add("Atlantic/Stanley", "Argentina Standard Time");
            dt.Add("America/Noronha", "Mid-Atlantic Standard Time");
            dt.Add("Atlantic/South_Georgia", "Mid-Atlantic Standard Time");
            dt.Add("America/Scoresbysund", "Azores Standard Time");
            dt.Add("Atlantic/Azores", "Azores Standard Time");
            dt.Add("Atlantic/Cape_Verde", "Cape Verde Standard Time");
            dt.Add("Africa/Abidjan", "GMT Standard Time");
            dt.Add("Africa/Accra", "GMT Standard Time");
            dt.Add("Africa/Bamako", "GMT Standard Time");
            dt.Add("Africa/Banjul", "GMT Standard Time");
            dt.Add("Africa/Bissau", "GMT Standard Time");
            dt.Add("Africa/Casablanca", "Morocco Standard Time");
            dt.Add("Africa/Conakry", "GMT Standard Time");
            dt.Add("Africa/Dakar", "GMT Standard Time");
            dt.Add("Africa/El_Aaiun", "GMT Standard Time");
            dt.Add("Africa/Freetown", "GMT Standard Time");
            dt.Add("Africa/Lome", "GMT Standard Time");
            dt.Add("Africa/Monrovia", "GMT Standard Time");
            dt.Add("Africa/Nouakchott", "GMT Standard Time");
            dt.Add("Africa/Ouagadougou", "GMT Standard Time");
            dt.Add("Africa/Sao_Tome", "GMT Standard Time");
            dt.Add("America/Danmarkshavn", "GMT Standard Time");
            dt.Add("Antarctica/Vostok", "GMT Standard Time");
            dt.Add("Atlantic/Canary", "GMT Standard Time");
            dt.Add("Atlantic/Faroe", "GMT Standard Time");
            dt.Add("Atlantic/Madeira", "GMT Standard Time");
            dt.Add("Atlantic/Reykjavik", "Greenwich Standard Time");
            dt.Add("Atlantic/St_Helena", "Greenwich Standard Time");
            dt.Add("Europe/Dublin", "GMT Standard Time");
            dt.Add("Europe/Guernsey", "GMT Standard Time");
            dt.Add("Europe/Isle_of_Man", "GMT Standard Time");
            dt.Add("Europe/Jersey", "GMT Standard Time");
            dt.Add("Europe/Lisbon", "GMT Standard Time");
            dt.Add("Europe/London", "GMT Standard Time");
            // Bare abbreviations are keys as well as region/city IDs, so a zone name reported in
            // either form can be looked up.
            dt.Add("GMT", "GMT Standard Time");
            dt.Add("UTC", "UTC");
            dt.Add("Africa/Algiers", "W. Central Africa Standard Time");
            dt.Add("Africa/Bangui", "W. Central Africa Standard Time");
            dt.Add("Africa/Brazzaville", "W. Central Africa Standard Time");
            dt.Add("Africa/Ceuta", "W. Central Africa Standard Time");
            dt.Add("Africa/Douala", "W. Central Africa Standard Time");
            dt.Add("Africa/Kinshasa", "W. Central Africa Standard Time");
            dt.Add("Africa/Lagos", "W. Central Africa Standard Time");
            dt.Add("Africa/Libreville", "W. Central Africa Standard Time");
            dt.Add("Africa/Luanda", "W. Central Africa Standard Time");
            dt.Add("Africa/Malabo", "W. Central Africa Standard Time");
            dt.Add("Africa/Ndjamena", "W. Central Africa Standard Time");
            dt.Add("Africa/Niamey", "W. Central Africa Standard Time");
            dt.Add("Africa/Porto-Novo", "W. Central Africa Standard Time");
            dt.Add("Africa/Tunis", "W. Central Africa Standard Time");
            dt.Add("Africa/Windhoek", "Namibia Standard Time");
            dt.Add("Arctic/Longyearbyen", "W. Europe Standard Time");
            dt.Add("Europe/Amsterdam", "W. Europe Standard Time");
            dt.Add("Europe/Andorra", "W. Europe Standard Time");
            dt.Add("Europe/Belgrade", "Central Europe Standard Time");
            dt.Add("Europe/Berlin", "W. Europe Standard Time");
            dt.Add("Europe/Bratislava", "Central Europe Standard Time");
            dt.Add("Europe/Brussels", "Romance Standard Time");
            dt.Add("Europe/Budapest", "Central Europe Standard Time");
            dt.Add("Europe/Copenhagen", "Romance Standard Time");
            dt.Add("Europe/Gibraltar", "W. Europe Standard Time");
            dt.Add("Europe/Ljubljana", "Central Europe Standard Time");
            dt.Add("Europe/Luxembourg", "W. Europe Standard Time");
            dt.Add("Europe/Madrid", "Romance Standard Time");
            dt.Add("Europe/Malta", "W. Europe Standard Time");
            dt.Add("Europe/Monaco", "W. Europe Standard Time");
            dt.Add("Europe/Oslo", "W. Europe Standard Time");
            dt.Add("Europe/Paris", "Romance Standard Time");
            dt.Add("Europe/Podgorica", "W. Europe Standard Time");
            dt.Add("Europe/Prague", "Central Europe Standard Time");
            dt.Add("Europe/Rome", "W. Europe Standard Time");
            dt.Add("Europe/San_Marino", "W. Europe Standard Time");
            dt.Add("Europe/Sarajevo", "Central Europe Standard Time");
            dt.Add("Europe/Skopje", "Central Europe Standard Time");
            dt.Add("Europe/Stockholm", "W. Europe Standard Time");
            dt.Add("Europe/Tirane", "W. Europe Standard Time");
            dt.Add("Europe/Vaduz", "W. Europe Standard Time");
            dt.Add("Europe/Vatican", "W. Europe Standard Time");
            dt.Add("Europe/Vienna", "W. Europe Standard Time");
            dt.Add("Europe/Warsaw", "Central Europe Standard Time");
            dt.Add("Europe/Zagreb", "Central Europe Standard Time");
            dt.Add("Europe/Zurich", "W. Europe Standard Time");
            dt.Add("Africa/Blantyre", "South Africa Standard Time");
            dt.Add("Africa/Bujumbura", "South Africa Standard Time");
            dt.Add("Africa/Cairo", "Egypt Standard Time");
            dt.Add("Africa/Gaborone", "South Africa Standard Time");
            dt.Add("Africa/Harare", "South Africa Standard Time");
            dt.Add("Africa/Johannesburg", "South Africa Standard Time");
            dt.Add("Africa/Kigali", "South Africa Standard Time");
            dt.Add("Africa/Lubumbashi", "South Africa Standard Time");
            dt.Add("Africa/Lusaka", "South Africa Standard Time");
            dt.Add("Africa/Maputo", "South Africa Standard Time");
            dt.Add("Africa/Maseru", "South Africa Standard Time");
            dt.Add("Africa/Mbabane", "South Africa Standard Time");
            dt.Add("Africa/Tripoli", "Middle East Standard Time");
            dt.Add("Asia/Amman", "Jordan Standard Time");
            dt.Add("Asia/Beirut", "Middle East Standard Time");
            dt.Add("Asia/Damascus", "Syria Standard Time");
            dt.Add("Asia/Gaza", "Middle East Standard Time");
            dt.Add("Asia/Jerusalem", "Israel Standard Time");
            dt.Add("Asia/Nicosia", "GTB Standard Time");
            dt.Add("Europe/Athens", "GTB Standard Time");
            dt.Add("Europe/Bucharest", "GTB Standard Time");
            dt.Add("Europe/Chisinau", "E. Europe Standard Time");
            dt.Add("Europe/Helsinki", "FLE Standard Time");
            dt.Add("Europe/Istanbul", "Turkey Standard Time");
            dt.Add("Europe/Kiev", "E. Europe Standard Time");
            dt.Add("Europe/Mariehamn", "E. Europe Standard Time");
            dt.Add("Europe/Riga", "FLE Standard Time");
            dt.Add("Europe/Simferopol", "E. Europe Standard Time");
            dt.Add("Europe/Sofia", "FLE Standard Time");
            dt.Add("Europe/Tallinn", "FLE Standard Time");
            dt.Add("Europe/Uzhgorod", "E. Europe Standard Time");
            dt.Add("Europe/Vilnius", "FLE Standard Time");
            dt.Add("Europe/Zaporozhye", "E. Europe Standard Time");
            dt.Add("Africa/Addis_Ababa", "E. Africa Standard Time");
            dt.Add("Africa/Asmara", "E. Africa Standard Time");
            dt.Add("Africa/Dar_es_Salaam", "E. Africa Standard Time");
            dt.Add("Africa/Djibouti", "E. Africa Standard Time");
            dt.Add("Africa/Juba", "E. Africa Standard Time");
            dt.Add("Africa/Kampala", "E. Africa Standard Time");
            dt.Add("Africa/Khartoum", "E. Africa Standard Time");
            dt.Add("Africa/Mogadishu", "E. Africa Standard Time");
            dt.Add("Africa/Nairobi", "E. Africa Standard Time");
            dt.Add("Antarctica/Syowa", "Kaliningrad Standard Time");
            dt.Add("Asia/Aden", "Kaliningrad Standard Time");
            dt.Add("Asia/Baghdad", "Arabic Standard Time");
            dt.Add("Asia/Bahrain", "Arabic Standard Time");
            dt.Add("Asia/Kuwait", "Arab Standard Time");
            dt.Add("Asia/Qatar", "Arab Standard Time");
            dt.Add("Asia/Riyadh", "Arab Standard Time");
            dt.Add("Europe/Kaliningrad", "Kaliningrad Standard Time");
            dt.Add("Europe/Minsk", "Kaliningrad Standard Time");
            dt.Add("Indian/Antananarivo", "Arab Standard Time");
            dt.Add("Indian/Comoro", "Arab Standard Time");
            dt.Add("Indian/Mayotte", "Arab Standard Time");
            dt.Add("Asia/Tehran", "Iran Standard Time");
            dt.Add("Asia/Baku", "Caucasus Standard Time");
            dt.Add("Asia/Dubai", "Arabian Standard Time");
            dt.Add("Asia/Muscat", "Arabian Standard Time");
            dt.Add("Asia/Tbilisi", "Georgian Standard Time");
            dt.Add("Asia/Yerevan", "Caucasus Standard Time");
            dt.Add("Europe/Moscow", "Russian Standard Time");
            dt.Add("Europe/Samara", "Russian Standard Time");
            dt.Add("Europe/Volgograd", "Russian Standard Time");
            dt.Add("Indian/Mahe", "Mauritius Standard Time");
            dt.Add("Indian/Mauritius", "Mauritius Standard Time");
            dt.Add("Indian/Reunion", "Mauritius Standard Time");
            dt.Add("Asia/Kabul", "Afghanistan Standard Time");
            dt.Add("Asia/Aqtau", "West Asia Standard Time");
            dt.Add("Asia/Aqtobe", "West Asia Standard Time");
            dt.Add("Asia/Ashgabat", "West Asia Standard Time");
            dt.Add("Asia/Dushanbe", "West Asia Standard Time");
            dt.Add("Asia/Karachi", "Pakistan Standard Time");
            dt.Add("Asia/Oral", "West Asia Standard Time");
            dt.Add("Asia/Samarkand", "West Asia Standard Time");
            dt.Add("Asia/Tashkent", "West Asia Standard Time");
            dt.Add("Indian/Kerguelen", "West Asia Standard Time");
            dt.Add("Indian/Maldives", "West Asia Standard Time");
            dt.Add("Asia/Colombo", "Sri Lanka Standard Time");
            dt.Add("Asia/Kolkata", "India Standard Time");
            dt.Add("Asia/Kathmandu", "Nepal Standard Time");
            dt.Add("Antarctica/Mawson", "Central Asia Standard Time");
            dt.Add("Asia/Almaty", "Central Asia Standard Time");
            dt.Add("Asia/Bishkek", "Central Asia Standard Time");
            dt.Add("Asia/Dhaka", "Bangladesh Standard Time");
            dt.Add("Asia/Qyzylorda", "Central Asia Standard Time");
            dt.Add("Asia/Thimphu", "Central Asia Standard Time");
            dt.Add("Asia/Yekaterinburg", "Ekaterinburg Standard Time");
            dt.Add("Indian/Chagos", "Central Asia Standard Time");
            dt.Add("Asia/Rangoon", "Myanmar Standard Time");
            dt.Add("Indian/Cocos", "Myanmar Standard Time");
            dt.Add("Antarctica/Davis", "SE Asia Standard Time");
            dt.Add("Asia/Bangkok", "SE Asia Standard Time");
            dt.Add("Asia/Ho_Chi_Minh", "SE Asia Standard Time");
            dt.Add("Asia/Hovd", "N. Central Asia Standard Time");
            dt.Add("Asia/Jakarta", "SE Asia Standard Time");
            dt.Add("Asia/Novokuznetsk", "N. Central Asia Standard Time");
            dt.Add("Asia/Novosibirsk", "N. Central Asia Standard Time");
            dt.Add("Asia/Omsk", "N. Central Asia Standard Time");
            dt.Add("Asia/Phnom_Penh", "SE Asia Standard Time");
            dt.Add("Asia/Pontianak", "SE Asia Standard Time");
            dt.Add("Asia/Vientiane", "SE Asia Standard Time");
            dt.Add("Indian/Christmas", "SE Asia Standard Time");
            dt.Add("Antarctica/Casey", "W. Australia Standard Time");
            dt.Add("Asia/Brunei", "North Asia Standard Time");
            dt.Add("Asia/Choibalsan", "China Standard Time");
            dt.Add("Asia/Chongqing", "China Standard Time");
            dt.Add("Asia/Harbin", "China Standard Time");
            dt.Add("Asia/Hong_Kong", "China Standard Time");
            // The caller gets the only reference to this freshly built instance.
            return dt;
        }

        public static string OlsonToNetTimeZone(string olsonTimeZoneId)
        {
            // Known IDs are replaced by their table value, so "Europe/Paris" becomes "Romance
            // Standard Time". An ID missing from the table, including one already in Windows form,
            // comes back exactly as passed. A null ID makes TryGetValue throw
            // ArgumentNullException.
            return LoadTimeZonesData().TryGetValue(olsonTimeZoneId, out string netTimeZoneId) ? netTimeZoneId : olsonTimeZoneId;
        }

        public static string GetTimeZoneId()
        {
            // DependencyService.Get returns the IDateTimeUtils implementation registered by the
            // running platform project, or null when none is registered; in that case the
            // GetTimeZoneName call throws NullReferenceException. The reported name must be in tz
            // database form to match the table's keys; any other form is returned unmapped.
            return OlsonToNetTimeZone(Xamarin.Forms.DependencyService.Get<RalleLia.Dependencies.IDateTimeUtils>().GetTimeZoneName());
        }
    }
}
