/*
 * Two holiday snapshots for a user. The first is a per-year summary of days requested against the
 * yearly allowance under a policy and holidays type. The second is a status with total, used and
 * remaining days.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class HolidaysRequestSummaryDTO
    {
        public long UserId { get; set; }
        public string UserName { get; set; }
        public int Year { get; set; }
        public int DaysRequested { get; set; }
        public int DaysPerYear { get; set; }
        public long HolidaysPolicyId { get; set; }
        public EHolidaysType HolidaysTypeID { get; set; }
    }

    public class HolidaysStatusDTO
    {
        public long UserId { get; set; }
        public long HolidaysPolicyId { get; set; }
        public string HolidaysTypeName { get; set; }
        public int TotalDaysPerYear { get; set; }
        public int DaysUsed { get; set; }
        public int DaysLeft { get; set; }
    }
}
