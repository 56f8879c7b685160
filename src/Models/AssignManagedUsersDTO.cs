/*
 * Carries one manager's user id together with the ids of the users assigned to them.
 */
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class AssignManagedUsersDTO
    {
        public long ManagedByUserId { get; set; }
        public List<long> ManagedUsersId { get; set; }
    }
}
