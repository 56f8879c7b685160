/*
 * Contract for Excel reports. Each call returns a Task with no result. Most take one user, a list
 * of users or a project id plus local start and end dates; one takes a month and year instead.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IReports
    {
        Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, System.DateTime localStartDate, System.DateTime localEndDate);
        Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, System.DateTime localStartDate, System.DateTime localEndDate);
        Task GenerateWorkSummaryInExcelAsync(List<long> usersId, System.DateTime localStartDate, System.DateTime localEndDate);
        /// <summary>
        /// This call and the next lack the Async suffix, yet they also return Task and can be
        /// awaited.
        /// </summary>
        Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, System.DateTime localStartDate, System.DateTime localEndDate);
        Task GenerateWorkDoneInProjectInExcel(long projectId, System.DateTime localStartDate, System.DateTime localEndDate);
        Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, System.DateTime localStartDate, System.DateTime localEndDate);
        Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, System.DateTime localStartDate, System.DateTime localEndDate);
        /// <summary>
        /// Takes the month and year as ints instead of a local date range.
        /// </summary>
        Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year);
    }
}
