/*
 * Holds a user's default project pick: the customer and project ids, the project name, and the
 * task type and task description.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public  class GetUserDefaultProjectDTO
    {
        public long MyCustomerId { get; set; }
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
