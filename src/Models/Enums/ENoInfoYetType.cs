/*
 * Two kinds, time records and workdays; TIMERECORDS is 0, the default.
 */
namespace RalleLia.Models.Enums
{
    public enum ENoInfoYetType
    {
        TIMERECORDS,
        WORKDAYS
    }
}
