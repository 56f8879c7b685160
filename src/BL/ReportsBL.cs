/*
 * Requests Excel reports from an IReports store, for one user, several users or one project over a
 * local date range, or for several users over a calendar month. Each method awaits exactly one
 * store call and only then registers a RateStatus event with the value 5, so a request that throws
 * records nothing. No argument is checked here: ids, ranges, month and year all reach the store as
 * given.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class ReportsBL
    {
        IReports reportsStore;

        /// <summary>
        /// Every method needs a store; with the null default, each call fails inside its try block
        /// and the exception is rethrown.
        /// </summary>
        public ReportsBL(IReports _reportsStore = null)
        {
            this.reportsStore = _reportsStore;
        }

        /// <summary>
        /// No time conversion happens here, so the store receives the caller's DateTime values with
        /// their Kind unchanged.
        /// </summary>
        public async Task GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, localStartDate, localEndDate);
                // This call comes after the await, so the event is counted only when the report
                // request finishes without an exception.
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                // Both catch clauses rethrow the same object, so callers see the store's exception
                // type unchanged, as in every method of this class.
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// usersId is passed on as the same list reference, so an empty list is left for the store
        /// to handle.
        /// </summary>
        public async Task GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(usersId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task GenerateWorkSummaryInExcelAsync(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkSummaryInExcelAsync(usersId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task GenerateWorkDoneInAnyProjectByUserInExcel(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkDoneInAnyProjectByUserInExcel(userId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This report is keyed by a project id instead of user ids; the date handling and event
        /// value are the same as in the other reports.
        /// </summary>
        public async Task GenerateWorkDoneInProjectInExcel(long projectId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkDoneInProjectInExcel(projectId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method and the next take the same inputs and differ only in which store report they
        /// request.
        /// </summary>
        public async Task GenerateWorkingAndExtraHoursSummaryReportInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkingAndExtraHoursSummaryReportInExcel(usersId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task GenerateWorkingAndExtraHoursSummaryPerUserInExcel(List<long> usersId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                await this.reportsStore.GenerateWorkingAndExtraHoursSummaryPerUserInExcel(usersId, localStartDate, localEndDate);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Month and year arrive as plain ints instead of a date range, and no bounds are checked,
        /// so a month of 0 or 13 reaches the store unchanged.
        /// </summary>
        public async Task GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(List<long> usersId, int month, int year)
        {
            try
            {
                await this.reportsStore.GenerateWorkingByMultiEmployeesProjectsPerMonthInExcelAsync(usersId, month, year);
                RateStatus.Instance.RegisterEvent(5);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
