/*
 * Maps EWorkDayStatus (working, paused, not working) to a localized label and to a status image
 * file name. Both methods give an empty string for any other value.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EWorkDayTypeExtension
    {
        public static string ToFriendlyString(this EWorkDayStatus code)
        {
            // Empty for any status outside the three cases below.
            var message = "";

            switch (code)
            {
                case EWorkDayStatus.Working:
                    message = AppResources.Working;
                    break;

                case EWorkDayStatus.Paused:
                    message = AppResources.Paused;
                    break;

                case EWorkDayStatus.NotWorking:
                    message = AppResources.NotWorking;
                    break;
            }

            return message;
        }

        /// <summary>
        /// File names follow the pattern status_&lt;state&gt;.png, so NotWorking gives
        /// "status_not_working.png".
        /// </summary>
        public static string ToImage(this EWorkDayStatus code)
        {
            var image = "";

            switch (code)
            {
                case EWorkDayStatus.Working:
                    image = "status_working.png";
                    break;

                case EWorkDayStatus.Paused:
                    image = "status_paused.png";
                    break;

                case EWorkDayStatus.NotWorking:
                    image = "status_not_working.png";
                    break;
            }

            return image;
        }
    }
}
