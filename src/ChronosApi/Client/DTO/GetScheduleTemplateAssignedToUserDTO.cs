using System;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class GetScheduleTemplateAssignedToUserDTO
    {
        public long Id { get; set; }

        public ScheduleType Type { get; set; }

        public string Name { get; set; }
    }
}
