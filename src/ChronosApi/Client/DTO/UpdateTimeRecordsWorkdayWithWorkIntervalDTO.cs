using System.Collections.Generic;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class UpdateTimeRecordsWorkdayWithWorkIntervalDTO
    {
        public long UserId { get; set; }
        public long WorkdayId { get; set; }
        public List<InsertUpdateTimeRecordDTO> TimeRecordsList { get; set; }
        public string PendingRequestNote { get; set; }
        public List<WorkInterval_shortDTO> WorkIntervals { get; set; }
    }
}
