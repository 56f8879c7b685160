/*
 * One scheduled pause: start and end DateTime plus the reason for it.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    public class PauseScheduleDTO
    {
        public DateTime pauseStartDate { get; set; }
        public DateTime pauseEndDate { get; set; }
        public EPauseReason pauseReason { get; set; }
    }
}
