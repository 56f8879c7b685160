using System.Collections.Generic;

namespace RalleLia.Models
{
    /// <summary>
    /// Has the same fields as the work summary request, but the list is named UsersId, so it
    /// serializes under another name.
    /// </summary>
    public class GenerateWorkdaysMultipleEmployeeDTO
    {
        public List<long> UsersId { get; set; }

        public string LocalStartDateInString { get; set; }

        public string LocalEndDateInString { get; set; }
    }
}
