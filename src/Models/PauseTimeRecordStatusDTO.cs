/*
 * Extends the time record status with a pause reason and extra free text.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class PauseTimeRecordStatusDTO : TimeRecordStatusDTO
    {
        public EPauseReason Reason { get; set; }
        public string ExtraInformation { get; set; }
    }
}
