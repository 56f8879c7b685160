/*
 * Gives each EPauseReason two presentation values: a localized label from AppResources and the
 * name of an image file. The two switches cover the same six reasons and both fall back to an
 * empty string for anything else. A new reason therefore needs a case in each method.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EPauseReasonTypeExtension
    {
        public static string ToFriendlyString(this EPauseReason code)
        {
            var message = "";

            switch (code)
            {
                case EPauseReason.Breakfast:
                    message = AppResources.PauseReason_Breakfast;
                    break;

                case EPauseReason.Lunch:
                    message = AppResources.PauseReason_Lunch;
                    break;

                case EPauseReason.Dinner:
                    message = AppResources.PauseReason_Dinner;
                    break;

                case EPauseReason.Doctor:
                    message = AppResources.PauseReason_Doctor;
                    break;

                case EPauseReason.Personal:
                    message = AppResources.PauseReason_Personal;
                    break;

                case EPauseReason.Other:
                    message = AppResources.PauseReason_Other;
                    break;
            }

            return message;
        }

        /// <summary>
        /// Returns a bare file name, so Lunch gives "lunch.png". Other uses the same "other.png"
        /// name as ETaskType.Other in ETaskTypeTypeExtension.
        /// </summary>
        public static string GetImageFile(this EPauseReason pauseReason)
        {
            // Stays empty when the reason matches no case, so the caller gets no file name instead
            // of a default image.
            string image = "";
            switch (pauseReason)
            {
                case EPauseReason.Breakfast:
                    image = "breakfast.png";
                    break;
                case EPauseReason.Lunch:
                    image = "lunch.png";
                    break;
                case EPauseReason.Dinner:
                    image = "dinner.png";
                    break;
                case EPauseReason.Doctor:
                    image = "doctor.png";
                    break;
                case EPauseReason.Personal:
                    image = "personal.png";
                    break;
                case EPauseReason.Other:
                    image = "other.png";
                    break;
            }

            return image;
        }
    }
}
