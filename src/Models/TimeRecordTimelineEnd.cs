/*
 * Timeline entry holding a single local end date.
 */
using System;

namespace RalleLia.Models
{
    public class TimeRecordTimeLineEnd : TimeRecordTimeLineData
    {
        public DateTime LocalEndDate { get; set; }
    }
}
