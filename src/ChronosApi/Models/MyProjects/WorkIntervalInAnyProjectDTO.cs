/*
 * Describes one worked interval: its customer and project names, its start and end times, and its
 * length in whole seconds.
 */
using System;

namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class WorkIntervalInAnyProjectDTO
    {
        public string CustomerName { get; set; }
        public string ProjectName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public long DurationInSeconds { get; set; }
    }
}
