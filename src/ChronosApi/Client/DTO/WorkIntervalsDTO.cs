using RalleLia.ChronosApi.Models.MyProjects;
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class WorkIntervalsDTO
    {
        public long userId { get; set; }
        public string username { get; set; }
        public long workDayId { get; set; }
        public List<WorkInterval_shortDTO> workIntervals { get; set; }
    }

    public class WorkInterval_shortDTO
    {
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string StartDateInString { get; set; }
        public string EndDateInString { get; set; }
        public long DurationInSeconds { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskTypeDescriptor { get; set; }
        public string TaskDescription { get; set; }
        public long MyCustomerId { get; set; }
        public string MyCustomerName { get; set; }
    }
}
