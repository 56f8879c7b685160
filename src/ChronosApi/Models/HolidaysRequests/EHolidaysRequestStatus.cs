namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public enum EHolidaysRequestStatus
    {
        Request,
        RequestApproved,
        RequestDenied,
    }
}
