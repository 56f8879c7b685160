/*
 * Holds a user id plus start and end dates kept as strings rather than DateTime.
 */
namespace RalleLia.Models
{
    public class GenerateWorkDoneInAnyProjectByUserInExcelDTO
    {
        public long UserId { get; set; }

        public string LocalStartDateInString { get; set; }

        public string LocalEndDateInString { get; set; }
    }
}
