/*
 * Summarises a user's holidays for one year: days requested against days per year, with the policy
 * id and the policy's EHolidaysType (working or calendar days).
 */
using RalleLia.ChronosApi.Models.HolidaysPolicies;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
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
}
