/*
 * Confirms an assisted time record by id and replaces its time with a new local date given as a
 * string.
 */
namespace RalleLia.Models
{
    public class ConfirmAssistedTimeRecordWithModifiedDateDTO
    {
        public long Id { get; set; }

        public string NewLocalDateInString { get; set; }
    }
}
