/*
 * AddNewWorkday is an alias of AddWorkday, so both are 0; the five distinct values run from 0 to
 * 4.
 */
namespace RalleLia.Models.Enums
{
    public enum EPendingRequestOperationType
    {
        AddWorkday,
        DeleteWorkday,
        UpdateTimeRecord,
        AddPause,
        AddUpdateCompleteWorkday,
        AddNewWorkday = AddWorkday
    }
}
