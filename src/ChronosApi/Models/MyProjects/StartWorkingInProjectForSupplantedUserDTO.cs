/*
 * Same fields as a start-working request for a project, plus SupplantedUserId, which names the
 * user the work is started for.
 */
namespace RalleLia.ChronosApi.Models.MyProjects
{
    public class StartWorkingInProjectForSupplantedUserDTO
    {
        public long SupplantedUserId { get; set; }
        public long ProjectId { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
