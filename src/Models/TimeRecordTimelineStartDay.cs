/*
 * Timeline entry holding a single local date for a day start.
 */
using System;

namespace RalleLia.Models
{
    public class TimeRecordTimeLineStartDay : TimeRecordTimeLineData
    {
        public DateTime LocalDate { get; set; }
    }
}
