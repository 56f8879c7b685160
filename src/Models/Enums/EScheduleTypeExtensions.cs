/*
 * Maps EScheduleType to a localized label. Only Variable and Annual have texts, and every other
 * value gives an empty string.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EScheduleTypeExtensions
    {
        public static string ToFriendlyString(this EScheduleType code)
        {
            string message = "";
            switch (code)
            {
                case EScheduleType.Variable:
                    message = AppResources.EScheduleType_Variable;
                    break;

                case EScheduleType.Annual:
                    message = AppResources.EScheduleType_Annual;
                    break;
            }

            return message;
        }
    }
}
