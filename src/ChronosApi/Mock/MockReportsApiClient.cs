/*
 * IReportsApiClient implementation that produces no files: the three async generators finish at
 * once with no effect, and the other Excel generators throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using RalleLia.ChronosApi.Interfaces;

namespace RalleLia.ChronosApi.Mock
{
    public class MockReportsApiClient : IReportsApiClient
    {
        public MockReportsApiClient()
        {
        }

        /// <summary>
        /// An async method with an empty body, so it returns an already completed Task and ignores
        /// its arguments.
        /// </summary>
        public async Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year)
        {

        }

        public async Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {

        }

        public async Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {

        }

        public Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            // This method is not async, so NotSupportedException escapes from the call itself
            // before any Task exists; a try block around only the await would not catch it.
            throw new NotSupportedException();
        }

        public Task GenerateWorkDoneInProjectInExcel(long projectId, DateTime localStartDate, DateTime localEndDate)
        {
            throw new NotSupportedException();
        }

        public Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            throw new NotSupportedException();
        }

        public Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            throw new NotSupportedException();
        }

        public Task GenerateWorkSummaryInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            throw new NotSupportedException();
        }

        public void SetAccessToken(string accessToken)
        {
        }
    }
}
