/*
 * The result of GetScheduleTemplateAssignedToUserAsync: the template's id, EScheduleType and name.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    public class GetScheduleTemplateAssignedToUserDTO
    {
        public long Id { get; set; }

        public EScheduleType Type { get; set; }

        public string Name { get; set; }
    }
}
