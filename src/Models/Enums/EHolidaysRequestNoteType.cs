/*
 * Request is 0, RequestApproved 1 and RequestDenied 2, then Information jumps to 5, so no member
 * has 3 or 4.
 */
namespace RalleLia.Models.Enums
{
    public enum EHolidaysRequestNoteType
    {
        Request,
        RequestApproved,
        RequestDenied,
        Information = 5
    }
}
