/*
 * Numbers Monday 1 through Sunday 7, unlike System.DayOfWeek, where Sunday is 0.
 */
namespace RalleLia.Models.Enums
{
    public enum EDaysOfWeek
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7
    }
}
