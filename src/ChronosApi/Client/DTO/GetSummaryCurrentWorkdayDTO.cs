using System;
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class GetSummaryCurrentWorkdayDTO
    {
        public ScheduleType scheduleTypeId { get; set; }
        /// <summary>
        /// Expected minutes to work in a day
        /// </summary>
        public int expectedWorkingMinutes;
        /// <summary>
        /// Local start date of the schedule
        /// </summary>
        public DateTime startDate { get; set; }
        /// <summary>
        /// Local end date of the schedule
        /// </summary>
        public DateTime endDate { get; set; }
        /// <summary>
        /// List of pauses in schedule
        /// </summary>
        public List<pauseScheduleDTO> pauseList { get; set; }
    }
}
