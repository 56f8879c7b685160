/*
 * Extension that maps an EHolidaysRequestNoteType to its localized label from AppResources,
 * covering request, approved, denied and information notes.
 */
using RalleLia.Resources;

namespace RalleLia.Models.Enums
{
    public static class EHolidaysRequestNoteTypeExtension
    {
        public static string ToFriendlyString(this EHolidaysRequestNoteType code)
        {
            // Stays empty for any other value, such as an integer cast to the enum that names no
            // case.
            var message = "";

            switch (code)
            {
                case EHolidaysRequestNoteType.Request:
                    message = AppResources.HolidaysRequestNoteType_Request;
                    break;

                case EHolidaysRequestNoteType.RequestApproved:
                    message = AppResources.HolidaysRequestNoteType_RequestApproved;
                    break;

                case EHolidaysRequestNoteType.RequestDenied:
                    message = AppResources.HolidaysRequestNoteType_RequestDenied;
                    break;

                case EHolidaysRequestNoteType.Information:
                    message = AppResources.HolidaysRequestNoteType_Information;
                    break;
            }

            return message;
        }
    }
}
