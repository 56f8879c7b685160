using System.Collections.Generic;

namespace RalleLia.Models
{
    /// <summary>
    /// Field for field, this matches the per-user summary request: UsersID plus local start and end
    /// strings.
    /// </summary>
    public class GenerateWorkingAndExtraHoursSummaryReportInExcelDTO
    {
        public List<long> UsersID { get; set; }

        public string LocalStartDateInString { get; set; }

        public string LocalEndDateInString { get; set; }
    }
}
