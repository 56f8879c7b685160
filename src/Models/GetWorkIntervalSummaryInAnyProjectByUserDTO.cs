/*
 * Summarizes one user's work across projects as a total in seconds plus a list of intervals. Each
 * interval has its project, customer, start and end, duration in seconds, and task type and
 * description.
 */
using System.Collections.Generic;

namespace RalleLia.Models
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
        public System.DateTime startDate { get; set; }
        public System.DateTime endDate { get; set; }
        public long durationInSeconds { get; set; }
        public Enums.ETaskType taskType { get; set; }
        public string taskDescription { get; set; }
        public string myCustomerName { get; set; }
    }
}
