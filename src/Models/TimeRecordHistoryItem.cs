/*
 * Display row for a request history entry: title, request and approval texts, approver, operation
 * image, and whether to show approval data.
 */
namespace RalleLia.Models
{
    public class TimeRecordHistoryItem
    {
        public string Title { get; set; }
        public string RequestedOnInText { get; set; }

        public string ApprovedOnInText { get; set; }

        public string ApprovedBy { get; set; }

        public string OperationImageUrl { get; set; }

        public bool ShowApprovedData { get; set; }
    }
}
