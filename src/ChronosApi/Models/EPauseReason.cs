namespace RalleLia.ChronosApi.Models
{
    public enum EPauseReason
    {
        Breakfast,
        Lunch,
        Dinner,
        Doctor,
        Personal,
        Other
    }
}
