/*
 * Timeline entry for a single time record event: its local time, type, optional pause reason and
 * record id.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    public class TimeRecordTimeLineAction : TimeRecordTimeLineData
    {
        public DateTime LocalDateTime { get; set; }

        public ETimeRecordType Type { get; set; }

        public EPauseReason? PauseReason { get; set; }

        public long TimeRecordId { get; set; }
    }
}
