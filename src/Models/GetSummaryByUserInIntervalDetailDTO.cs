/*
 * One per-day record with a day type and expected working and paused minutes; Year and DayOfYear
 * are public fields rather than properties.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class GetSummaryByUserInIntervalDetailDTO
    {
        public EWorkCalendarDayType DayType { get; set; }

        public int ExpectedWorkingMinutes { get; set; }

        public int ExpectedPausedMinutes { get; set; }


        public int Year;
        public int DayOfYear;
    }
}
