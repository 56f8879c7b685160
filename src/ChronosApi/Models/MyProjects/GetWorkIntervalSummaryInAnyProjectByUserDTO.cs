/*
 * Holds one user's worked time across projects: a total in seconds, plus one entry per interval
 * that gives the project, customer, start and end, duration in seconds and task.
 */
using System;
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class GetWorkIntervalSummaryInAnyProjectByUserDTO
    {
        public string username { get; set; }
        public long totalSeconds { get; set; }
        public List<IntervalSummaryInAnyProjectByUserDTO> intervals { get; set; }
    }

    public class IntervalSummaryInAnyProjectByUserDTO
    {
        public string projectName { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        /// <summary>
        /// In seconds, the same unit as totalSeconds on the summary.
        /// </summary>
        public long durationInSeconds { get; set; }
        public ETaskType taskType { get; set; }
        public string taskDescription { get; set; }
        public string myCustomerName { get; set; }
    }
}
