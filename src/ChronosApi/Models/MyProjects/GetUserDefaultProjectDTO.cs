/*
 * Carries a user's default project: its customer id, project id and name, and the task type and
 * description to work under.
 */
namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class GetUserDefaultProjectDTO
    {
        public long MyCustomerId { get; set; }
        public long ProjectId { get; set; }
        public string ProjectName { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
