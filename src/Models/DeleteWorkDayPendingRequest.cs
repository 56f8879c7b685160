/*
 * Pairs the id of a workday with the note attached to a request to delete it.
 */
namespace RalleLia.Models
{
    public class DeleteWorkDayPendingRequest
    {
        public long WorkDayId { get; set; }
        public string note { get; set; }
    }
}
