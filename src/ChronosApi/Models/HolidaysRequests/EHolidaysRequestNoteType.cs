namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public enum EHolidaysRequestNoteType
    {
        Request,
        RequestApproved,
        RequestDenied,
        Information = 5
    }
}
