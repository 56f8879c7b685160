/*
 * WorkingDay is 0 and CalendarDay is 1, by implicit numbering.
 */
namespace RalleLia.Models.Enums
{
    public enum EHolidaysType
    {
        WorkingDay,

        CalendarDay,
    }
}
