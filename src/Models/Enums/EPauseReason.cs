/*
 * Six implicit values from Breakfast 0 to Other 5; declaration order fixes each number.
 */
namespace RalleLia.Models.Enums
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
