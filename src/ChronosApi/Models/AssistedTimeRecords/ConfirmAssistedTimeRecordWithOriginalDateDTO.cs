/*
 * Confirms an assisted time record by id and keeps the time it was generated with.
 */
namespace RalleLia.ChronosApi.Models.AssistedTimeRecords
{
    public class ConfirmAssistedTimeRecordWithOriginalDateDTO
    {
        public long Id { get; set; }
    }
}
