/*
 * One user's workday, identified by id and name, with its list of short-form work intervals.
 */
using System.Collections.Generic;

namespace RalleLia.Models
{
    public  class WorkIntervalsDTO
    {
        public long userId { get; set; }
        public string username { get; set; }
        public long workDayId { get; set; }
        public List<WorkInterval_shortDTO> workIntervals { get; set; }

    }
}
