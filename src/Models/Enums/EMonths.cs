/*
 * Explicit values 1 to 12 match DateTime.Month, so a month number such as 3 casts straight to
 * MARCH.
 */
namespace RalleLia.Models.Enums
{
    public enum EMonths
    {
        JANUARY = 1,
        FEBRUARY = 2,
        MARCH = 3,
        APRIL = 4,
        MAY = 5,
        JUNE = 6,
        JULY = 7,
        AUGUST = 8,
        SEPTEMBER = 9,
        OCTOBER = 10,
        NOVEMBER = 11,
        DECEMBER = 12
    }
}
