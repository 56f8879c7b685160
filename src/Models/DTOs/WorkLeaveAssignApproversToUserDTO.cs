/*
 * Request body pairing a work-leave user id with the ids of the approvers to assign.
 */
using System.Collections.Generic;

namespace RalleLia.Models.DTOs
{
    public class WorkLeaveAssignApproversToUserDTO
    {
        public long WorkLeaveUserId { get; set; }
        public List<long> ApproverIds { get; set; }
    }
}
