/*
 * A compact work interval: project, customer, start and end as strings, duration in seconds, and
 * task type with its descriptor text and description. It is the item type in WorkIntervalsDTO and
 * in the workday update payload.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public  class WorkInterval_shortDTO
    {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string StartDateInString { get; set; }
        public string EndDateInString { get; set; }
        public long DurationInSeconds { get; set; }
        //Task Description
        public ETaskType TaskType { get; set; }
        public string TaskTypeDescriptor { get; set; }
        public string TaskDescription { get; set; }

        public long MyCustomerId { get; set; }
        public string MyCustomerName { get; set; }
    }
}
