using RalleLia.Models.Enums;
/*
 * Describes a workday recorded offline for one owner: start and end as local date strings, plus a
 * list of pauses, each with its own start, end, reason and description.
 */
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.AddOfflineWorkday
{
    public class AddOfflineWorkdayDTO
    {
        public long TimeRecordOwnerId { get; set; }
        public string StartWorkDayLocalDateInString { get; set; }
        public string EndWorkDayLocalDateInString { get; set; }
        public List<TimeRecordPauseInfoDTO> TimeRecordPauseInfoDTOs { get; set; }
    }

    public class TimeRecordPauseInfoDTO
    {
        public string StartPauseLocalDateInString { get; set; }
        public EPauseReason PauseReason { get; set; }
        public string PauseDescription { get; set; }
        public string EndPauseLocalDateInString { get; set; }
    }
}
