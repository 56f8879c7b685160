/*
 * Defines work-calendar day types, some of them under two names, and builds options for picking a
 * day type as pairs of id and localized text. ListOfDayTypes takes each distinct underlying
 * number, drops user holidays and labels the rest through ToFriendlyString.
 */
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLia.Models.Enums
{
    public enum EWorkCalendarDayType
    {
        PublicHoliday = 0,

        NonWorkingDay = 1,

        /// <summary>
        /// The number 2 is unused. CompanyWorker and WorkingDate below are aliases with this same
        /// value.
        /// </summary>
        WorkingDay = 3,

        UserHoliday = 4,

        Unknow = 5,

        CompanyWorker = WorkingDay,

        WorkingDate = WorkingDay,

        Vacations = UserHoliday,
    }

    public class CalendarDayType
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }

    public static class EWorkCalendarDayTypeExtension
    {
        public static string ToFriendlyString(this EWorkCalendarDayType code)
        {
            var message = "";

            switch (code)
            {
                case EWorkCalendarDayType.PublicHoliday:
                    message = AppResources.WorkCalendarDayType_PublicHoliday;
                    break;

                case EWorkCalendarDayType.NonWorkingDay:
                    message = AppResources.WorkCalendarDayType_NonWorkingDay;
                    break;

                // Also matches CompanyWorker and WorkingDate, which share this value. Unknow has
                // no case and gets an empty label.
                case EWorkCalendarDayType.WorkingDay:
                    message = AppResources.WorkCalendarDayType_WorkingDay;
                    break;

                case EWorkCalendarDayType.UserHoliday:
                    message = AppResources.WorkCalendarDayType_UserHoliday;
                    break;
            }

            return message;
        }

        public static List<CalendarDayType> ListOfDayTypes()
        {
            List<CalendarDayType> typeList = new List<CalendarDayType>();
            // Enum.GetValues lists aliases as separate entries, so Distinct reduces the eight
            // names to the numbers 0, 1, 3, 4 and 5.
            foreach (int enumValue in Enum.GetValues(typeof(EWorkCalendarDayType)).Cast<int>().Distinct())
            {
                // Leaves out UserHoliday (4) and its alias Vacations, so the result holds ids 0,
                // 1, 3 and 5 in ascending order, with an empty label for 5.
                if (enumValue != (int)EWorkCalendarDayType.UserHoliday)
                {
                    typeList.Add(new CalendarDayType
                    {
                        Id = enumValue,
                        Value = ToFriendlyString((EWorkCalendarDayType)enumValue)
                    });
                }
            }

            return typeList;
        }
    }
}
