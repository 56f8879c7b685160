using RalleLia.ChronosApi.Models;
using System;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class pauseScheduleDTO
    {
        /// <summary>
        /// Local start date of the pause 
        /// </summary>
        public DateTime pauseStartDate { get; set; }
        /// <summary>
        /// Local end date of the pause 
        /// </summary>
        public DateTime pauseEndDate { get; set; }
        /// <summary>
        /// Pause reason of the pause 
        /// </summary>
        public EPauseReason pauseReason { get; set; }
    }
}
