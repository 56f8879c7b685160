/*
 * Four implicit values, running from NoProjectAssigned 0 to ChangeTask 3.
 */
namespace RalleLia.Models.Enums
{
    public enum EOptionType
    {
        NoProjectAssigned,
        ChangeCustomer,
        ChangeProject,
        ChangeTask,
    }
}
