/*
 * Gives a user's standing under a holidays policy: type name, yearly allowance, days used and days
 * left.
 */
namespace RalleLia.ChronosApi.Models.HolidaysPolicies
{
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
