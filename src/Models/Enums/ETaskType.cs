/*
 * Explicit values 0 to 3 pin each task type to its number.
 */
namespace RalleLia.Models.Enums
{
    public enum ETaskType
    {
        Meeting = 0,
        Travel = 1,
        Management = 2,
        Other = 3,
    }
}
