namespace RalleLia.ChronosApi.Models
{
    public enum EPendingRequestOperationType
    {
        AddWorkday,
        DeleteWorkday,
        UpdateTimeRecord,
        AddPause,
        AddUpdateCompleteWorkday
    }
}
