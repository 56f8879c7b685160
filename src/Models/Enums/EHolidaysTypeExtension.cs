/*
 * Maps EHolidaysType to a localized label: WorkingDay and CalendarDay each get their own
 * AppResources text, and any other value gives an empty string.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EHolidaysTypeExtension
    {
        public static string ToFriendlyString(this EHolidaysType code)
        {
            var message = "";

            switch (code)
            {
                case EHolidaysType.WorkingDay:
                    message = AppResources.HolidaysType_WorkingDay;
                    break;

                case EHolidaysType.CalendarDay:
                    message = AppResources.HolidaysType_CalendarDay;
                    break;
            }

            return message;
        }
    }
}
