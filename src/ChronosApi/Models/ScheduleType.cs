namespace RalleLia.ChronosApi.Models
{
    public enum ScheduleType
    {
        VARIABLE,
        ANNUAL,
    }
}
