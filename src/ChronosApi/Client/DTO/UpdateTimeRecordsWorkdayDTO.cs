using System.Collections.Generic;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class UpdateTimeRecordsWorkdayDTO
    {
        public long RequestedByUserId { get; set; }
        public long WorkdayId { get; set; }
        public List<InsertUpdateTimeRecordDTO> TimeRecordsList { get; set; }
        public string PendingRequestNote { get; set; }
    }
}
