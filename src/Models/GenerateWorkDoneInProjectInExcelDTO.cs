/*
 * Keyed by ProjectId, with start and end dates that stay plain, unparsed strings.
 */
namespace RalleLia.Models
{
    public class GenerateWorkDoneInProjectInExcelDTO
    {
        public long ProjectId { get; set; }

        public string LocalStartDateInString { get; set; }

        public string LocalEndDateInString { get; set; }
    }
}
