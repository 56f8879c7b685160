/*
 * Asks the server's Reports routes to produce Excel reports of workdays, work summaries, project
 * work and working versus extra hours. Most methods format their local start and end dates with
 * yyyyMMddHHmmss and send them with user or project ids, while the monthly report passes month and
 * year as integers. The first method uses a GET query string and the rest post a JSON DTO. None of
 * them reads the server's reply, so the returned Task only signals that the request finished.
 */
using RalleLia.Models;
using RalleLia.ChronosApi.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class ReportsApiClient : BaseApiClient, IReportsApiClient
    {
        public ReportsApiClient()
        {
            BaseURL = BaseURL + "Reports/";
        }

        public async Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {            
            // The format yields 14 digits with no separators and no time zone; an end time of
            // 11:59:59 PM ends in 235959.
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");
            // Ids and date strings are digits only, so nothing in this query needs URL encoding.
            await GetAsync("GenerateWorkdaysByEmployeeInDateIntervalInExcel"
                + "?userId=" + userId 
                + "&localStartDateInString=" + localStartDateString 
                + "&localEndDateInString=" + localEndDateString);
        }

        public async Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            // Takes the same dates as the single-employee report but a list of user ids, so they
            // go in a JSON body instead of the query string. A null list serializes as null and an
            // empty list as [].
            var postData = new GenerateWorkdaysMultipleEmployeeDTO()
            {
                UsersId = usersId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString
            };
            string postBody = JsonConvert.SerializeObject(postData);
            // The reply is not read.
            await PostAsync("GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcel", postBody);
        }

        public async Task GenerateWorkSummaryInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            // This DTO names the list UsersID, while GenerateWorkdaysMultipleEmployeeDTO uses
            // UsersId. Each DTO's own property names decide its JSON keys.
            var postData = new GenerateWorkSummaryInExcelDTO()
            {
                UsersID = usersId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString
            };
            string postBody = JsonConvert.SerializeObject(postData);
            await PostAsync("GenerateWorkSummaryInExcel", postBody);
        }

        public async Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            // Sends a single user id, not a list.
            var postData = new GenerateWorkDoneInAnyProjectByUserInExcelDTO()
            {
                UserId = userId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString
            };
            string postBody = JsonConvert.SerializeObject(postData);
            await PostAsync("GenerateWorkDoneInAnyProjectByUserInExcel", postBody);
        }

        public async Task GenerateWorkDoneInProjectInExcel(long projectId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            // Filters by one project id instead of by users.
            var postData = new GenerateWorkDoneInProjectInExcelDTO()
            {
                ProjectId = projectId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString
            };
            string postBody = JsonConvert.SerializeObject(postData);
            await PostAsync("GenerateWorkDoneInProjectInExcel", postBody);
        }

        public async Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            var postData = new GenerateWorkingAndExtraHoursSummaryReportInExcelDTO()
            {
                UsersID = usersId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString

            };
            string postBody = JsonConvert.SerializeObject(postData);
            await PostAsync("GenerateWorkingAndExtraHoursSummaryReportInExcel", postBody);
        }

        public async Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            string localStartDateString = localStartDate.ToString("yyyyMMddHHmmss");
            string localEndDateString = localEndDate.ToString("yyyyMMddHHmmss");

            var postData = new GenerateWorkingAndExtraHoursSummaryPerUserInExcelDTO()
            {
                UsersID = usersId,

                LocalStartDateInString = localStartDateString,
                LocalEndDateInString = localEndDateString

            };
            string postBody = JsonConvert.SerializeObject(postData);
            // The route name begins with Get, unlike the method name, and is posted to exactly as
            // written.
            await PostAsync("GetWorkingAndExtraHoursSummaryPerUserInExcel", postBody);
        }

        public async Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year)
        {
            // Month and year are sent as plain integers with no range check here, unlike the other
            // reports, which take full date bounds.
            var postData = new GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelDTO()
            {
                UsersID = usersId,
                Month = month,
                Year = year
            };
            string postBody = JsonConvert.SerializeObject(postData);
            await PostAsync("GenerateWorkingByMultiEmployeesProjectsPerMonthInExcel", postBody);
        }
    }
}
