using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    /// <summary>
    /// One element of the list GetAllByCustomer deserializes; it inherits from SwipeAnimation and
    /// adds an id, a name and a type.
    /// </summary>
    public class GetAllSchedulesByCustomerRecordDTO : SwipeAnimation
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public EScheduleType Type { get; set; }
    }
}
