namespace RalleLia.Pages.Manager
{
    internal enum EEnterpriseOption
    {
        Customers,
        Projects,
        Employees,
        Licences,
        Schedules,
        HolidaysPolicies,
        WorkCalendars,
    }
}
