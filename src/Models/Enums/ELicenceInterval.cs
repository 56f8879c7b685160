/*
 * Month is 0 and Year is 1, by implicit numbering.
 */
namespace RalleLia.Models.Enums
{
    public enum ELicenceInterval
    {
        Month,
        Year
    }
}
