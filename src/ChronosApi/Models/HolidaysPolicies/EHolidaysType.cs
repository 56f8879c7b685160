namespace RalleLia.ChronosApi.Models.HolidaysPolicies
{
    public enum EHolidaysType
    {
        WorkingDay,

        CalendarDay,
    }
}
