using System;
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class GetScheduleForSpecificDayOfYearInAnnualTemplateDTO
    {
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
        public List<PauseScheduleDTO> pauseList { get; set; }
    }
}
