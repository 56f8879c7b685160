/*
 * Totals a project's worked seconds and lists its intervals, one WorkIntervalInProjectDTO each,
 * under the project name.
 */
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class WorkIntervalSummaryInProjectDTO
    {
        public string ProjectName { get; set; }
        public long TotalSeconds { get; set; }
        public List<WorkIntervalInProjectDTO> Intervals { get; set; }
    }
}
