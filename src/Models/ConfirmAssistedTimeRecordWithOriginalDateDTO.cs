/*
 * Confirms an assisted time record by id and keeps the time it was generated with.
 */
namespace RalleLia.Models
{
    public class ConfirmAssistedTimeRecordWithOriginalDateDTO
    {
        public long Id { get; set; }
    }
}
