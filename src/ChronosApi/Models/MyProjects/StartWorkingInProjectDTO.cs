/*
 * Names the project to start working in, and the task type and description to record for that
 * work.
 */
namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class StartWorkingInProjectDTO
    {
        public long ProjectId { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
