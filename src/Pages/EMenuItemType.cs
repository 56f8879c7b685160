/*
 * Sixteen implicitly numbered entries run from ManagerDashboard 0 to Validate 15. Inserting a
 * member shifts every later value.
 */
namespace RalleLia.Pages
{
    public enum EMenuItemType
    {
        ManagerDashboard,
        EmployeeZone,
        TimeRecordPanel,
        WorkdayList, // Mi jornada
        Calendar,   // Mi calendario
        TimeRecordList, // Mis fichajes
        Procedures,
        Reports,
        Profile,
        Help,
        WeHearYou,
        Logout,
        Pin,
        DiscoverPremium,
        Enterprise,
        Validate,
    }
}
