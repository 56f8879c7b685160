/*
 * Maps each holidays request note type to its localised label from AppResources;
 * HolidaysRequestNotes uses it to build note titles.
 */
using RalleLia.Resources;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public static class EHolidaysRequestNoteTypeExtension
    {
        /// <summary>
        /// This is a plain static method, not an extension method, so callers write
        /// EHolidaysRequestNoteTypeExtension.ToFriendlyString(type).
        /// </summary>
        public static string ToFriendlyString(EHolidaysRequestNoteType code)
        {
            // Stays empty for any value without a case below, so an unknown note type gets no
            // label.
            string result = "";

            switch (code)
            {
                case EHolidaysRequestNoteType.Request:
                    result = AppResources.HolidaysRequestNoteType_Request;
                    break;
                case EHolidaysRequestNoteType.RequestApproved:
                    result = AppResources.HolidaysRequestNoteType_RequestApproved;
                    break;
                case EHolidaysRequestNoteType.RequestDenied:
                    result = AppResources.HolidaysRequestNoteType_RequestDenied;
                    break;
                case EHolidaysRequestNoteType.Information:
                    result = AppResources.HolidaysRequestNoteType_Information;
                    break;
            }

            return result;
        }
    }
}
