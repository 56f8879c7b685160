/*
 * Describes one worked interval inside a project: which customer and user it belongs to, when it
 * started and ended, and how many seconds it lasted.
 */
using System;

namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class WorkIntervalInProjectDTO
    {
        public string CustomerName { get; set; }
        public string UserName { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public long DurationInSeconds { get; set; }
    }
}
