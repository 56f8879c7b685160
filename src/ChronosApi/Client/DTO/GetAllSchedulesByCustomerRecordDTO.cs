using System;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class GetAllSchedulesByCustomerRecordDTO
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public ScheduleType Type { get; set; }
    }
}
