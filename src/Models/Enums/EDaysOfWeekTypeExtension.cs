/*
 * Maps each EDaysOfWeek value to its abbreviated day name from AppResources, so the text follows
 * the resource language instead of a fixed English form.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EDaysOfWeekTypeExtension
    {
        public static string ToFriendlyAbbString(this EDaysOfWeek code)
        {
            // Returned unchanged for a value that is not one of the seven named days, such as an
            // integer cast to the enum, so the result is an empty string.
            var message = "";

            switch (code)
            {
                case EDaysOfWeek.Monday:
                    message = AppResources.DayAbb_Monday;
                    break;

                case EDaysOfWeek.Tuesday:
                    message = AppResources.DayAbb_Tuesday;
                    break;

                case EDaysOfWeek.Wednesday:
                    message = AppResources.DayAbb_Wednesday;
                    break;

                case EDaysOfWeek.Thursday:
                    message = AppResources.DayAbb_Thursday;
                    break;

                case EDaysOfWeek.Friday:
                    message = AppResources.DayAbb_Friday;
                    break;

                case EDaysOfWeek.Saturday:
                    message = AppResources.DayAbb_Saturday;
                    break;

                case EDaysOfWeek.Sunday:
                    message = AppResources.DayAbb_Sunday;
                    break;
            }

            return message;
        }
    }
}
