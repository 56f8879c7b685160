/*
 * Eight options numbered implicitly from Customers 0 to WorkLeaves 7; declaration order sets each
 * value.
 */
namespace RalleLia.Models.Enums
{
    public enum EEnterpriseOption
    {
        Customers,
        Projects,
        Employees,
        Licences,
        Schedules,
        HolidaysPolicies,
        WorkCalendars,
        WorkLeaves,
    }
}
