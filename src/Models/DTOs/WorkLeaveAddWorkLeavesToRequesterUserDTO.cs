/*
 * Request body pairing one user id with the ids of the work leaves to add for that user.
 */
using System.Collections.Generic;

namespace RalleLia.Models.DTOs
{
    public class WorkLeaveAddWorkLeavesToRequesterUserDTO
    {
        public long UserId { get; set; }
        public List<long> workLeavesIds { get; set; }
    }
}
