/*
 * Asks to start work on a project with a given task type and description.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class StartWorkingInProjectDTO
    {
        public long ProjectId { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
