namespace RalleLia.ChronosApi.Models
{
    public enum EWorkCalendarDayType
    {
        PublicHoliday = 0,

        NonWorkingDay = 1,

        WorkingDay = 3,

        UserHoliday = 4,

        Unknow = 5,
    }
}
