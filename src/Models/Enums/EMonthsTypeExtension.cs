/*
 * Two parallel lookups turn an EMonths value into localized text from AppResources:
 * ToFriendlyString gives the full month name and ToFriendlyAbbString the abbreviation. Both switch
 * over the same twelve members and return an empty string for any value they do not name. A new
 * member therefore needs a case in each method for the two outputs to stay in step.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EMonthsTypeExtension
    {
        public static string ToFriendlyString(this EMonths code)
        {
            // Empty unless the value matches one of the twelve months below.
            var message = "";

            switch (code)
            {
                // Cases are matched by enum member, not by number, so the result does not depend
                // on which integer JANUARY has.
                case EMonths.JANUARY:
                    message = AppResources.Month_January;
                    break;

                case EMonths.FEBRUARY:
                    message = AppResources.Month_February;
                    break;

                case EMonths.MARCH:
                    message = AppResources.Month_March;
                    break;

                case EMonths.APRIL:
                    message = AppResources.Month_April;
                    break;

                case EMonths.MAY:
                    message = AppResources.Month_May;
                    break;

                case EMonths.JUNE:
                    message = AppResources.Month_June;
                    break;

                case EMonths.JULY:
                    message = AppResources.Month_July;
                    break;

                case EMonths.AUGUST:
                    message = AppResources.Month_August;
                    break;

                case EMonths.SEPTEMBER:
                    message = AppResources.Month_September;
                    break;

                case EMonths.OCTOBER:
                    message = AppResources.Month_October;
                    break;

                case EMonths.NOVEMBER:
                    message = AppResources.Month_November;
                    break;

                case EMonths.DECEMBER:
                    message = AppResources.Month_December;
                    break;
            }

            return message;
        }

        /// <summary>
        /// Uses the same case set as ToFriendlyString but reads the MonthAbb_ resources instead of
        /// the Month_ ones.
        /// </summary>
        public static string ToFriendlyAbbString(this EMonths code)
        {
            // Empty for a value outside the twelve cases, such as an integer cast to EMonths that
            // names no member.
            var message = "";

            switch (code)
            {
                case EMonths.JANUARY:
                    message = AppResources.MonthAbb_January;
                    break;

                case EMonths.FEBRUARY:
                    message = AppResources.MonthAbb_February;
                    break;

                case EMonths.MARCH:
                    message = AppResources.MonthAbb_March;
                    break;

                case EMonths.APRIL:
                    message = AppResources.MonthAbb_April;
                    break;

                case EMonths.MAY:
                    message = AppResources.MonthAbb_May;
                    break;

                case EMonths.JUNE:
                    message = AppResources.MonthAbb_June;
                    break;

                case EMonths.JULY:
                    message = AppResources.MonthAbb_July;
                    break;

                case EMonths.AUGUST:
                    message = AppResources.MonthAbb_August;
                    break;

                case EMonths.SEPTEMBER:
                    message = AppResources.MonthAbb_September;
                    break;

                case EMonths.OCTOBER:
                    message = AppResources.MonthAbb_October;
                    break;

                case EMonths.NOVEMBER:
                    message = AppResources.MonthAbb_November;
                    break;

                case EMonths.DECEMBER:
                    message = AppResources.MonthAbb_December;
                    break;
            }

            return message;
        }
    }
}
