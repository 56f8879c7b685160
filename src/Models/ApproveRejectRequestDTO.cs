/*
 * Identifies the holidays request to approve or reject and carries the note to attach.
 */
namespace RalleLia.Models
{
    public class ApproveRejectRequestDTO
    {
        public long HolidaysRequestId { get; set; }
        public string Note { get; set; }
    }
}
