/*
 * Groups worked intervals under one project name with their total in seconds; each item is a
 * WorkIntervalInProjectDTO.
 */
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class WorkIntervalInAnyProjectSummaryDTO
    {
        public string ProjectName { get; set; }
        public long TotalSeconds { get; set; }
        public List<WorkIntervalInProjectDTO> Intervals { get; set; }
    }
}
