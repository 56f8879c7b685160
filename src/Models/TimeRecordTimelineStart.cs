/*
 * Timeline entry holding a single local start date.
 */
using System;

namespace RalleLia.Models
{
    public class TimeRecordTimeLineStart : TimeRecordTimeLineData
    {
        public DateTime LocalStartDate { get; set; }
    }
}
