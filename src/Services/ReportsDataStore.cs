/*
 * Asks the web API to generate Excel reports of workdays, work summaries, project work, and
 * working and extra hours. Each method formats its local start and end dates as 14-digit
 * yyyyMMddHHmmss strings under the invariant culture, or passes a month and year. It sends them
 * together with the chosen user ids or project id. Only the single-employee workday report uses a
 * GET with a query string; every other method posts a serialized request DTO. No method returns
 * data, so a failure reaches the caller only as a rethrown exception.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    /// <summary>
    /// This class manage the comunication with the backend system (web API)
    /// </summary>
    public class ReportsDataStore : BaseDataStore, IReports
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ReportsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            // Routes resolve under Reports/ unless a factory client already carries a base
            // address.
            BaseURL = Startup.URL_API + "Reports/";
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }


        public async Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                // The format literal has the same layout as DATE_FORMAT in MyProjectsDataStore.
                // The dates are sent as local times with no UTC conversion, so a time of 09:05:00
                // ends the string with 090500.
                string startDateInString = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endDateInString = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // One user id and two digit-only dates fit in a GET query without encoding. The
                // body this call returns is ignored.
                await GetAsync("GenerateWorkdaysByEmployeeInDateIntervalInExcel?userId=" + userId + "&localStartDateInString=" + startDateInString + "&localEndDateInString=" + endDateInString, true);

            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startDateInString = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endDateInString = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // The user ids are sent as a JSON list inside the POST body, alongside the two
                // formatted dates. Nothing here checks the list, so an empty or null list is sent
                // as it is.
                GenerateWorkdaysMultipleEmployeeDTO request = new GenerateWorkdaysMultipleEmployeeDTO { UsersId = usersId, LocalStartDateInString = startDateInString, LocalEndDateInString = endDateInString };
                string json = JsonConvert.SerializeObject(request);
                await PostAsync("GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkSummaryInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startDateInString = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endDateInString = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // The payload has the same shape as the multi-employee workday report, but it uses
                // GenerateWorkSummaryInExcelDTO and posts to a different route.
                GenerateWorkSummaryInExcelDTO dto = new GenerateWorkSummaryInExcelDTO { UsersID = usersId, LocalStartDateInString = startDateInString, LocalEndDateInString = endDateInString };
                string json = JsonConvert.SerializeObject(dto);

                await PostAsync("GenerateWorkSummaryInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startLocalDate = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endLocalDate = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // This report covers one user across all projects, and the user id goes in the
                // body rather than the query.
                GenerateWorkDoneInAnyProjectByUserInExcelDTO dto = new GenerateWorkDoneInAnyProjectByUserInExcelDTO { UserId = userId, LocalStartDateInString = startLocalDate, LocalEndDateInString = endLocalDate };
                string json = JsonConvert.SerializeObject(dto);

                await PostAsync("GenerateWorkDoneInAnyProjectByUserInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkDoneInProjectInExcel(long projectId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startLocalDate = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endLocalDate = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // Here the scope is a project id instead of users, and the date window is
                // formatted the same way.
                GenerateWorkDoneInProjectInExcelDTO dto = new GenerateWorkDoneInProjectInExcelDTO { ProjectId = projectId, LocalStartDateInString = startLocalDate, LocalEndDateInString = endLocalDate };
                string json = JsonConvert.SerializeObject(dto);

                await PostAsync("GenerateWorkDoneInProjectInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startDateInString = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endDateInString = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                GenerateWorkingAndExtraHoursSummaryReportInExcelDTO dto = new GenerateWorkingAndExtraHoursSummaryReportInExcelDTO { UsersID = usersId, LocalStartDateInString = startDateInString, LocalEndDateInString = endDateInString };
                string json = JsonConvert.SerializeObject(dto);

                await PostAsync("GenerateWorkingAndExtraHoursSummaryReportInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string startDateInString = localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string endDateInString = localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // This builds the same kind of payload as the previous method, using its own DTO
                // type.
                GenerateWorkingAndExtraHoursSummaryPerUserInExcelDTO dto = new GenerateWorkingAndExtraHoursSummaryPerUserInExcelDTO { UsersID = usersId, LocalStartDateInString = startDateInString, LocalEndDateInString = endDateInString };
                string json = JsonConvert.SerializeObject(dto);

                // The route string does not follow the method name, so it has to match the
                // server's action name exactly as written.
                await PostAsync("GetWorkingAndExtraHoursSummaryPerUserWithWorkLeavesInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year)
        {
            try
            {
                // Month and year are sent as plain integers with no date formatting. Neither is
                // range-checked here, so a month of 13 is sent as it is.
                GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelDTO dto = new GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelDTO { UsersID = usersId, Month = month, Year = year };
                string json = JsonConvert.SerializeObject(dto);

                await PostAsync("GenerateWorkingByMultiEmployeesProjectsPerMonthInExcel", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }
    }
}
