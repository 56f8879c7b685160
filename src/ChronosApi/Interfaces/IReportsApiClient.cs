/*
 * Report-generation contract in which each member asks for an Excel report covering one or several
 * users, or a project, over a local date range. All members return a bare Task, so no report
 * content comes back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IReportsApiClient: IBaseApiClient
    {
        Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkSummaryInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkDoneInProjectInExcel(long projectId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate);
        Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate);
        /// <summary>
        /// Unlike the other members, this one takes a month and a year instead of a date range.
        /// </summary>
        Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year);
    }
}
