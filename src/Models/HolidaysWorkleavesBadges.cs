/*
 * Carries two integer counts: total holidays and total work leaves.
 */
namespace RalleLia.Models
{
    public class HolidaysWorkleavesBadges
    {
        public int TotalHolidays { get; set; }

        public int TotalWorkleaves { get; set; }
    }
}
