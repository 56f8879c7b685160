/*
 * The same start-work data as StartWorkingInProjectDTO, plus the id of the supplanted user it
 * applies to.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class StartWorkingInProjectForSupplantedUserDTO
    {
        public long SupplantedUserId { get; set; }
        public long ProjectId { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
