/*
 * Maps a holidays type, working day or calendar day, to its localised label from AppResources.
 */
using RalleLia.Resources;

namespace RalleLia.ChronosApi.Models.HolidaysPolicies
{
    public static class EHolidaysTypeExtension
    {
        public static string ToFriendlyString(EHolidaysType code)
        {
            // Any other value, such as an int cast to a member that does not exist, returns an
            // empty string.
            string result = "";

            switch (code)
            {
                case EHolidaysType.WorkingDay:
                    result = AppResources.HolidaysType_WorkingDay;
                    break;
                case EHolidaysType.CalendarDay:
                    result = AppResources.HolidaysType_CalendarDay;
                    break;
            }

            return result;
        }
    }
}
