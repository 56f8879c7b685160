/*
 * A pending request on a workday interval. It holds the user, customer, project, task type with
 * its descriptor text and description, and duration in seconds. It gives start and end in both
 * local and UTC form, plus Id, WorkdayId and WorkDayPendingRequestId.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    public class PendingRequestDTO
    {
        public long UserId { get; set; }
        public string MyCustomerName { get; set; }
        public long MyCustomerId { get; set; }
        public string TaskDescription { get; set; }
        public string TaskTypeDescriptor { get; set; }
        public ETaskType TaskType { get; set; }
        public long WorkdayId { get; set; }
        public long DurationInSeconds { get; set; }
        public DateTime StartDateLocal { get; set; }
        public DateTime EndDateUTC { get; set; }
        public DateTime StartDateUTC { get; set; }
        public string ProjectName { get; set; }

        public long ProjectId { get; set; }
        public long Id { get; set; }
        public DateTime EndDateLocal { get; set; }
        public long WorkDayPendingRequestId { get; set; }
    }
}
