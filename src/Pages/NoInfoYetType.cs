/*
 * WORKDAYS is 0 and TIMERECORDS is 1, by implicit numbering.
 */
namespace RalleLia.Pages
{
    public enum NoInfoYetType
    {
        WORKDAYS,
        TIMERECORDS
    }
}
