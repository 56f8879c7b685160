/*
 * Internal enum of nine report kinds, numbered 0 to 8 in declaration order.
 */
namespace RalleLia.Pages
{
    internal enum EReportTypes
    {
        EWorkDaysByEmployee,
        EWorkDaysMultipleEmployees,
        EWorkSummary,
        EExtraHoursSummary,
        EExtraHoursPerUser,
        EWorkInProject,
        EWorkAnyProjectUser,
        ENewSoon,
        EWorkMonthUserProject,
    }
}
