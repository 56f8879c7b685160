/*
 * Presents the four time-record actions, start, pause, resume and end of a workday, as a localized
 * label and an action image file name. ToFriendlyString and GetImage switch over the same members
 * independently. Both return an empty string for any value they do not name.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class ETimeRecordTypeExtension
    {
        public static string ToFriendlyString(this ETimeRecordType code)
        {
            string message = "";
            switch (code)
            {
                case ETimeRecordType.StartWorkday:
                    message = AppResources.TimeRecordType_StartWorkday;
                    break;

                case ETimeRecordType.PauseWorkday:
                    message = AppResources.TimeRecordType_PauseWorkday;
                    break;

                case ETimeRecordType.ResumeWorkday:
                    message = AppResources.TimeRecordType_ResumeWorkday;
                    break;

                case ETimeRecordType.EndWorkday:
                    message = AppResources.TimeRecordType_EndWorkday;
                    break;
            }

            return message;
        }

        /// <summary>
        /// File names follow the pattern action_&lt;step&gt;_workday.png, so PauseWorkday gives
        /// "action_pause_workday.png".
        /// </summary>
        public static string GetImage(this ETimeRecordType type)
        {
            // Empty for any value outside the four cases.
            string image = "";
            switch (type)
            {
                case ETimeRecordType.StartWorkday:
                    image = "action_start_workday.png";
                    break;

                case ETimeRecordType.PauseWorkday:
                    image = "action_pause_workday.png";
                    break;

                case ETimeRecordType.ResumeWorkday:
                    image = "action_resume_workday.png";
                    break;

                case ETimeRecordType.EndWorkday:
                    image = "action_end_workday.png";
                    break;
            }

            return image;
        }
    }
}
