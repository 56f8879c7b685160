/*
 * Extensions on a nullable ETaskType that give a localized label and an image file name for a
 * task. Both methods return an empty string when the value is null or is none of the four handled
 * types, so a missing task type can be passed in directly.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class ETaskTypeTypeExtension
    {
        public static string ToFriendlyString(this ETaskType? code)
        {
            string message = "";

            if (code.HasValue)
            {
                // Switching on the nullable works with plain enum constants, and the HasValue test
                // above already sends null to the empty result.
                switch (code)
                {
                    case ETaskType.Management:
                        message = AppResources.ETaskType_Management;
                        break;

                    case ETaskType.Meeting:
                        message = AppResources.ETaskType_Meeting;
                        break;

                    case ETaskType.Travel:
                        message = AppResources.ETaskType_Travel;
                        break;

                    case ETaskType.Other:
                        message = AppResources.ETaskType_Other;
                        break;
                }
            }

            return message;
        }

        public static string GetImageFile(this ETaskType? task)
        {
            string image = "";
            if (task.HasValue)
            {
                switch (task)
                {
                    // Management maps to "document.png" and Travel to "car.png", so the file names
                    // do not follow the type names.
                    case ETaskType.Management:
                        image = "document.png";
                        break;

                    case ETaskType.Meeting:
                        image = "meeting.png";
                        break;

                    case ETaskType.Travel:
                        image = "car.png";
                        break;

                    case ETaskType.Other:
                        image = "other.png";
                        break;
                }
            }

            return image;
        }
    }
}
