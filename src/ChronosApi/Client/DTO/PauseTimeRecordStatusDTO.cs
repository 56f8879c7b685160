using RalleLia.ChronosApi.Models;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class PauseTimeRecordStatusDTO : TimeRecordStatusDTO
    {
        public EPauseReason Reason { get; set; }
        public string ExtraInformation { get; set; }
    }
}
